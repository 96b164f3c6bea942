/*
 * Slide-up panel that explains special hands. It fills multiplier labels from TableDataMgr's
 * special-hand table, shows one guide page with matching tab states, and animates in and out with
 * DOTween.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class InGameSpecialGuide : MonoBehaviour
{
	[SerializeField]
	private RectTransform myTrans = null;
	
	[SerializeField]
	private GameObject[] Obj_GuideImg = null;
	
	[SerializeField]
	private GameObject[] Obj_SelectTabs = null;
	
	[SerializeField]
	private GameObject[] Obj_DisableTabs = null;

	[SerializeField]
	private Text lbl_RateRoyalDragon = null;
	[SerializeField]
	private Text lbl_RateDragon = null;
	[SerializeField]
	private Text lbl_Rate4Triple = null;
	[SerializeField]
	private Text lbl_Rate6Pairs = null;
	[SerializeField]
	private Text lbl_Rate3Straight = null;
	[SerializeField]
	private Text lbl_Rate3Flush = null;

	private bool isStart = false;

	/// <summary>
	/// Unity calls OnEnable before Start on first activation, so isStart skips that call and Start
	/// does the first InitView; later enables run it again.
	/// </summary>
	private void OnEnable()
	{
		if(isStart == false)
			return;

		InitView();
	}

	private void OnDisable()
	{
		myTrans.DOKill();
		// Parks the panel one panel-height below so the next InitView slides it up to y -30.
		myTrans.anchoredPosition = new Vector2(0, -myTrans.rect.height);
	}

	private void Start ()
	{
		InitView();

		isStart = true;
	}

	private void InitView()
	{
		// Labels are filled only when the first one is assigned; the other five are then used
		// without a null check.
		if(lbl_RateRoyalDragon != null)
		{
			lbl_RateRoyalDragon.text = string.Format("X{0}", TableDataMgr.Instance.TableData_SpecialHandRate[GameDefines.HandsName.RoyalDragon.ToString()]);
			lbl_RateDragon.text = string.Format("X{0}", TableDataMgr.Instance.TableData_SpecialHandRate[GameDefines.HandsName.Dragon.ToString()]);
			lbl_Rate4Triple.text = string.Format("X{0}", TableDataMgr.Instance.TableData_SpecialHandRate[GameDefines.HandsName.FourThrice.ToString()]);
			lbl_Rate6Pairs.text = string.Format("X{0}", TableDataMgr.Instance.TableData_SpecialHandRate[GameDefines.HandsName.SixPairs.ToString()]);
			lbl_Rate3Straight.text = string.Format("X{0}", TableDataMgr.Instance.TableData_SpecialHandRate[GameDefines.HandsName.ThreeStraights.ToString()]);
			lbl_Rate3Flush.text = string.Format("X{0}", TableDataMgr.Instance.TableData_SpecialHandRate[GameDefines.HandsName.ThreeFlushes.ToString()]);
		}

		SetGuideView(0);
		myTrans.DOAnchorPosY( -30, 0.4f).SetEase(Ease.OutQuad);
	}

	private void SetGuideView(int _idx)
	{
		// The guide images and both tab arrays are indexed together, so each tab array needs at
		// least as many entries as Obj_GuideImg.
		for(int i=0, iMax=Obj_GuideImg.Length; i<iMax; i++)
		{
			if(i == _idx)
			{
				Obj_GuideImg[i].SetActive(true);
				Obj_SelectTabs[i].SetActive(true);
				Obj_DisableTabs[i].SetActive(false);
			}
			else
			{
				Obj_GuideImg[i].SetActive(false);
				Obj_SelectTabs[i].SetActive(false);
				Obj_DisableTabs[i].SetActive(true);
			}
		}
	}

	public void BtnClicked(int _idx)
	{
		// Clicking the tab already shown does nothing, not even the sound.
		if(Obj_GuideImg[_idx].activeSelf == false)
		{
			SoundPlayer.instance.PlayEFS("sound_common_button");
			SetGuideView(_idx);
		}
	}

	public void HideGuide()
	{
		if(gameObject.activeSelf)
		{
			// While a tween is running, for example mid slide-in, the panel hides at once instead
			// of sliding down.
			if(DOTween.IsTweening(myTrans) == false)
			{
				myTrans.DOAnchorPosY( -myTrans.rect.height, 0.4f).SetEase(Ease.OutQuad).OnComplete(()=>{
					gameObject.SetActive(false);
				});
				return;
			}
		}

		if(gameObject.activeSelf)
			gameObject.SetActive(false);
	}
}
