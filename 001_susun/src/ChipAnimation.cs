/*
 * Drives one player's end-of-round result panel: the hand-name label and its box outline color,
 * the chip gain or loss text, the mission and gold effects, and a grade badge in observer mode.
 * SetCardList sets the label text, and SetWinLoseObject colors it and decides whether it appears.
 * ChipAniPlay shows the amount, and DisableResultObj hides the box, text and effects again.
 * Reveals set the object's X scale to 0 and tween it to 1 over 0.1 seconds with DOTween, so
 * objects widen into view. Result data and hand scores come from PlayerGameDataMgr and HandsJudge.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class ChipAnimation : MonoBehaviour 
{
	[SerializeField]
	private Image img_boxLine;
	[SerializeField]
	private Text lblGoldText_;
	[SerializeField]
	private Text lblJokboName_;
	[SerializeField]
	private GameObject JokboObject_;
	[SerializeField]
	private GameObject imgMissionSuccess_;
	[SerializeField]
	private GameObject Obj_PanGetGoldEff;

	[SerializeField]
	private Sprite[] imgGradeSpriteList;

	[SerializeField]
	private Image imgGradeObj;

	[SerializeField]
	private Color WinLineColor = Color.white;
	[SerializeField]
	private Color LoseLineColor = Color.white;
	/// <summary>
	/// Win and loss font colors are shared by the gold text and the hand-name label; each RGB
	/// component is a 0–255 value divided by 255.
	/// </summary>
	private static Color WIN_FONT_COLOR = new Color(243f/255f, 183f/255f, 40f/255f);
	private static Color LOSE_FONT_COLOR = new Color(205f/255f, 55f/255f, 41f/255f);

	public void ChipAniPlay(bool _IsBankruptcy, long _AddMoney)
	{
		string resultIndex = string.Empty;
		
		// Only positive amounts get the win color and a '+' prefix; zero and negative amounts use
		// the loss color with no prefix added.
		bool isWin = _AddMoney > 0;

		if(isWin)
		{
			lblGoldText_.color = WIN_FONT_COLOR;
			resultIndex = "+";
		}
		else
		{
			lblGoldText_.color = LOSE_FONT_COLOR;
		}
		
		lblGoldText_.text = resultIndex + AppUtilities.GetDisplayChip(_AddMoney);
		lblGoldText_.gameObject.SetActive(true);
		// Collapsing X to 0 before DOScaleX makes the text widen into view over 0.1 s instead of
		// appearing at full size.
		lblGoldText_.transform.localScale = new Vector3(0f, 1f);
		lblGoldText_.transform.DOScaleX(1f, 0.1f);
	}

	public void SetCardList( GameDefines.HandsName _Jokbo)
	{
		// The enum value indexes the display-name array directly, so the array order must match
		// GameDefines.HandsName.
		lblJokboName_.text = GameDefines.JOKBO_NAME_STR.Jokbo_[(int)_Jokbo];
	}

	public void SetMissionSuccess()
	{
		imgMissionSuccess_.SetActive(true);
	}

	public void SetWinLoseObject(GameDefines.GameResult _GameResult, int _Hand, int _UserSlot, bool _IsBankruptcy)
	{
		// Results other than kWin and kLose leave the previous outline and label colors in place.
		switch(_GameResult)
		{
		case GameDefines.GameResult.kWin:
			img_boxLine.color = WinLineColor;
			lblJokboName_.color = WIN_FONT_COLOR;
			break;

		case GameDefines.GameResult.kLose:
			img_boxLine.color = LoseLineColor;
			lblJokboName_.color = LOSE_FONT_COLOR;
			break;
		}

		GameDefines.InGameResultData resultData = PlayerGameDataMgr.Instance.GetHandResultData(_UserSlot);

		// The grade badge is hidden by default and turned on only for observers below.
		if(imgGradeObj != null)
		{
			imgGradeObj.gameObject.SetActive(false);
		}
		if(InGameMgr.Instance.IsPlayObserver == true)
		{
			// Observers see a neutral color that overrides the win or loss colors set above.
			img_boxLine.color = new Color(255f/255f, 243f/255f, 219f/255f);
			lblJokboName_.color = new Color(255f/255f, 243f/255f, 219f/255f);

			if(imgGradeObj != null)
			{
				imgGradeObj.gameObject.SetActive(true);
				
				List<int> playersPointList = new List<int>();

				// Scores every other seated player's hand of the same type (front, middle or
				// back), skipping slots without result data and hands judged badly arranged.
				for(int i=0; i<4; i++)
				{
					if(PlayerGameDataMgr.Instance.IsPlaying(i))
					{
						GameDefines.InGameResultData hprData = PlayerGameDataMgr.Instance.GetHandResultData(i);
						if(hprData == null || _UserSlot == i)
							continue;

						HandsJudgeResult t = HandsJudge.DoJudge(hprData.resultCardData, false);

						if(t.isBadArrange() == false)
						{
							playersPointList.Add( GetHandsPoint(t, _Hand) );
						}
					}
				}

				// Ranking counts opponents with a strictly higher score, so ties share a place.
				// With opponent scores 5, 8 and 3 and an own score of 5, Ranking is 1 and the
				// second sprite is shown.
				int Ranking = 0;

				HandsJudgeResult tt = HandsJudge.DoJudge(resultData.resultCardData, false);
				for(int i=0; i<playersPointList.Count; i++)
				{
					if(playersPointList[i] > GetHandsPoint(tt, _Hand))
					{
						Ranking++;
					}
				}
				
				imgGradeObj.sprite = imgGradeSpriteList[Ranking];
			}
		}

		GameDefines.HandsName pName = resultData.resultHandName[_Hand];

		// The name is revealed unless the hand is BadArrange; the bankruptcy flag forces it to
		// show even then.
		if(pName.Equals(GameDefines.HandsName.BadArrange) == false || _IsBankruptcy == true)
		{
			lblJokboName_.gameObject.SetActive(true);
			lblJokboName_.transform.localScale = Vector3.one;
			JokboObject_.SetActive(true);
			JokboObject_.transform.localScale = new Vector3(0f, 1f);
			JokboObject_.transform.DOScaleX(1f, 0.1f);
		}
		else
		{
			lblJokboName_.gameObject.SetActive(false);
			JokboObject_.SetActive(false);
			JokboObject_.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Maps a HandType index to the matching per-hand score; any other value scores 0.
	/// </summary>
	private int GetHandsPoint(HandsJudgeResult _result, int _hand)
	{
		switch(_hand)
		{
		case (int)GameDefines.HandType.Front:
			return _result.GetFrontPoint();
		case (int)GameDefines.HandType.Middle:
			return _result.GetMiddlePoint();
		case (int)GameDefines.HandType.Back:
			return _result.GetBackPoint();
		}

		return 0;
	}

	/// <summary>
	/// Same mapping as GetHandsPoint, but for the per-hand good-arrangement flags; other values
	/// give false.
	/// </summary>
	private bool GetHandsGoodArrange(HandsJudgeResult _result, int _hand)
	{
		switch(_hand)
		{
		case (int)GameDefines.HandType.Front:
			return _result.isGoodArrangeFront;
		case (int)GameDefines.HandType.Middle:
			return _result.isGoodArrangeMiddle;
		case (int)GameDefines.HandType.Back:
			return _result.isGoodArrangeBack;
		}

		return false;
	}

	public void ShowGetGoldEff()
	{
		Obj_PanGetGoldEff.SetActive(true);
	}

	public void SetHidejokboName()
	{
		// If the box is hidden, it opens with the label off. Otherwise the label's width shrinks
		// to zero over 0.1 s and the box stays visible.
		if(JokboObject_.activeSelf == false)
		{
			JokboObject_.SetActive(true);
			lblJokboName_.gameObject.SetActive(false);
			JokboObject_.transform.localScale = new Vector3(0f, 1f);
			JokboObject_.transform.DOScaleX(1f, 0.1f);
		}
		else
		{
			lblJokboName_.transform.localScale = Vector3.one;
			lblJokboName_.transform.DOScaleX(0f, 0.1f);
		}
	}

	/// <summary>
	/// The outline color and the grade badge are left as they were.
	/// </summary>
	public void DisableResultObj()
	{
		JokboObject_.SetActive(false);
		lblGoldText_.gameObject.SetActive(false);
		imgMissionSuccess_.SetActive(false);
		Obj_PanGetGoldEff.SetActive(false);
	}
}
