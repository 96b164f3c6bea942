/*
 * Shows the status of one hand (front, middle or back): a single active status node for bad
 * arrangement or bonus, a bonus multiplier image placed according to hand type, and an
 * all-cards-good effect. Bonus multipliers are looked up in TableDataMgr's per-hand table, keyed
 * by the hand name string.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandsObject : MonoBehaviour 
{
	[SerializeField]
	private GameObject[] statusNode;

	[SerializeField]
	private Text jockbo_Text;

	[SerializeField]
	private Transform bonusObjTrans;

	[SerializeField]
	private Sprite[] img_bonusRatioList;

	[SerializeField]
	private Image img_bonusRatio;

	[SerializeField]
	private GameObject handsAllCardGoodEffect;

	public void SetJokboText(GameDefines.HandsName _jockbo)
	{
		if(jockbo_Text != null)
		{
			jockbo_Text.text = _jockbo.ToString();
		}
	}

	public void SetHandState(GameDefines.HandState _state, int _handType, GameDefines.HandsName _Jokbo)
	{
		bool isBadArrange = _state.Equals(GameDefines.HandState.HandState_Bad);
		bool isAllGood = _state.Equals(GameDefines.HandState.HandState_AllCardGood);
		bool includeBonus = TableDataMgr.Instance.TableData_BonusHandRate[_handType].ContainsKey(_Jokbo.ToString());
		
		// -1 matches no index, so every status node is cleared before one is chosen; a bad
		// arrangement takes precedence over a bonus.
		SetHandStatusNode(-1);

		if(isBadArrange == true)
		{
			SetHandStatusNode((int)GameDefines.HandUIType.Bad);
		}
		else if(includeBonus == true)
		{
			SetHandStatusNode((int)GameDefines.HandUIType.GoodHandBonus);
			int bonusRatio = TableDataMgr.Instance.TableData_BonusHandRate[_handType][_Jokbo.ToString()];
			img_bonusRatio.sprite = GetBonusRatioImage( bonusRatio );
			Vector3 pos = bonusObjTrans.transform.localPosition;
			// The front hand sits at x -175 and the others at -255. Ratios 10 and 20 shift a
			// further 8 to the left, so a middle hand at x10 lands at -263.
			if(_handType == (int)GameDefines.HandType.Front)
			{
				pos.x = -175f;
			}
			else
			{
				pos.x = -255f;
			}

			if(bonusRatio == 10 || bonusRatio == 20)
			{
				pos.x += -8f;
			}

			bonusObjTrans.transform.localPosition = pos;
		}

		// The sound plays only when the effect turns on, not on repeated calls while it is already
		// showing.
		if(handsAllCardGoodEffect.activeSelf == false && isAllGood == true)
		{
			SoundPlayer.instance.PlayEFS("sound_common_cardefx_01");
		}

		handsAllCardGoodEffect.SetActive(isAllGood);
	}

	private void SetHandStatusNode(int idx)
	{
		for(int i=0; i<statusNode.Length; i++)
		{
			if(idx == i)
			{
				statusNode[i].SetActive(true);
			}
			else
			{
				statusNode[i].SetActive(false);
			}
		}
	}

	private Sprite GetBonusRatioImage(int iValue)
	{
		// Ratios not listed here fall through default to the x2 image at index 0.
		switch(iValue)
		{
		default:
		case 2:
			return img_bonusRatioList[0];
		case 3:
			return img_bonusRatioList[1];
		case 4:
			return img_bonusRatioList[2];
		case 5:
			return img_bonusRatioList[3];
		case 8:
			return img_bonusRatioList[4];
		case 10:
			return img_bonusRatioList[5];
		case 20:
			return img_bonusRatioList[6];
		}
	}
}
