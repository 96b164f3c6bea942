/*
 * Shows the hottime event widget. It slides in, shows games played against the reward target,
 * counts down to the end of the active hottime window and plays a gift effect when the target is
 * reached. InitializeHottime starts a one-second repeating UpdateTimer, and DisableFunction stops
 * it and slides the widget out. After the gift effect the count resets to zero. The public
 * isHottimeEnd flag then makes the widget close, either after that reset or at the next tick while
 * the target is still unmet.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;

public class HottimeIngameController : MonoBehaviour
{
	[SerializeField]
	private RectTransform rectTransform;

	[SerializeField]
	private ImgNumFont_Mgr countingNum;
	[SerializeField]
	private ImgNumFont_Mgr maxCountNum;

	[SerializeField]
	private Text lbl_timer;

	[SerializeField]
	private GameObject effGift;
	[SerializeField]
	private GameObject effBox;

	private AppStructs.HotTimeData decisionData = null;

	private int currentPlayCount = 0;
	private int maxPlayCount;

	public bool isHottimeEnd = false;

	public void InitializeHottime(int _rewardCount)
	{
		gameObject.SetActive(true);

		isHottimeEnd = false;

		maxPlayCount = _rewardCount;

		// Slides in to x -346; DisableFunction slides the widget back out to -445.
		rectTransform.DOAnchorPosX(-346f, 0.4f).SetEase(Ease.OutQuad);

		countingNum.SetStringImage("0");
		maxCountNum.SetStringImage(maxPlayCount.ToString());

		lbl_timer.text = string.Format("--:--");

		SetHottimeData();

		UpdateTimer();

		InvokeRepeating("UpdateTimer", 1f, 1f);
	}

	public void UpdateHottime(int _current, int _maxCnt)
	{
		this.currentPlayCount = _current;
		this.maxPlayCount = _maxCnt;

		countingNum.SetStringImage(currentPlayCount.ToString());
		maxCountNum.SetStringImage(maxPlayCount.ToString());
	}

	public void UpdateCurrentPlayCount()
	{
		countingNum.SetStringImage(currentPlayCount.ToString());

		if(currentPlayCount == 0)
		{
			effBox.SetActive(false);
		}
		else if(effBox.activeSelf == false)
		{
			effBox.SetActive(true);
		}

		// Reaching the target starts the gift effect, which resets the count through
		// UpdateHottime(0, max) after 1.3 s.
		if(currentPlayCount >= maxPlayCount)
			OnGiftEffect();
	}

	public void SetCurrentHottimePlayCount(int _count)
	{
		this.currentPlayCount = _count;
	}

	public void DisableFunction()
	{
		CancelInvoke("UpdateTimer");
		
		rectTransform.DOAnchorPosX(-445f, 0.5f).SetEase(Ease.OutQuad).OnComplete(()=>{
			decisionData = null;
			this.gameObject.SetActive(false);
		});

	}

	private void OnGiftEffect()
	{
		effGift.SetActive(true);
		Invoke("OffGiftEffect", 1.3f);
	}
	
	private void OffGiftEffect()
	{
		effGift.SetActive(false);
		effBox.SetActive(false);
		UpdateHottime(0, maxPlayCount);

		if(isHottimeEnd)
		{
			DisableFunction();
		}
	}

	private void SetHottimeData()
	{
		DateTime nowTime = ServerConnectMgr.Instance.NowServerTime;

		// Takes the first table entry whose start is strictly before server time and whose end is
		// strictly after it. If none matches, decisionData stays null and the timer keeps showing
		// --:--.
		for(int i = 0; i < TableDataMgr.Instance.TableData_HottimeInformation.Count; i++)
		{
			AppStructs.HotTimeData _hottimeData = TableDataMgr.Instance.TableData_HottimeInformation[i];

			if(DateTime.Compare(nowTime, _hottimeData.startDate) > 0)
			{
				if(DateTime.Compare(_hottimeData.EndDate, nowTime) > 0 )
				{
					decisionData = _hottimeData;
					break;
				}
			}
		}
	}

	public void UpdateTimer()
	{
		//2016-07-18 핫타임 보상기준에 미달하며 && 핫타임 완료가 참(True) { return }
		if (isHottimeEnd && currentPlayCount < maxPlayCount)
		{
			DisableFunction();
			return;
		}

		if(decisionData == null)
		{
			SetHottimeData();

			if(decisionData == null)
				return;
		}

		// Only the Hours and Minutes components are shown, so 90 minutes left reads 01:30 and
		// whole days are not displayed.
		TimeSpan time = decisionData.EndDate - ServerConnectMgr.Instance.NowServerTime;
		lbl_timer.text = string.Format("{0:00}:{1:00}",time.Hours,time.Minutes);
	}
}
