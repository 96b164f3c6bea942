/*
 * Builds the daily attendance popup from a server dictionary, plays a short reveal sequence, and
 * claims the reward when the popup closes. InitializeAttendanceBonus must run before Unity calls
 * Start, because Start reads the welcome flag that SetAttendanceData sets. After that, each step
 * schedules the next with Invoke by method name. New users see the welcome balloon first (1s
 * delay, click, 3s, 0.5s); everyone then gets the gold pop animation. Closing sends a claim
 * request, and ResponseReward applies the server's chip total.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class AttendanceBonusMgr : MonoBehaviour
{
	AppStructs.AttendanceBonusData cashedData_ = null;
	/// <summary>
	/// The first object returned by the server manager is cached, so every later read and write
	/// here goes to that one object.
	/// </summary>
	AppStructs.AttendanceBonusData CashedData
	{
		get
		{
			if(null == cashedData_)
				cashedData_ = ServerConnectMgr.Instance.attendanceBounsData;
			
			return cashedData_;
		}
	}

	#region Inspector

	[SerializeField] AttendanceBonusItem[] attendanceItems = null;

	#endregion

	#region Welcome, Attend Panel
	[SerializeField] GameObject Pan_Attend;
	[SerializeField] GameObject Pan_Welcome;
	[SerializeField] ImgNumFont_Mgr imgNum_welcomBonus;
	[SerializeField] Animator animator_welcome;
	[SerializeField] Button btn_welcomBalloon;
	[SerializeField] GameObject Obj_clickBalloon;
	[SerializeField] Image img_GoldText;

	[SerializeField] RectTransform rectTransform;
	[SerializeField] RectTransform imgNumTextRectTransform;
	#endregion

	#region Attend Comp
	[SerializeField] Text lbl_attendanceText;
	[SerializeField] ImgNumFont_Mgr imgNum_gold;
	[SerializeField] Image img_btnAmbil;

	[SerializeField] GameObject obj_Accept;
	#endregion

	bool isWelcomeBonus = false;

	// 배너 생성
	public void InitializeAttendanceBonus(Transform _parent, Dictionary<string, object> _attendanceData)
	{
		transform.SetParent(_parent, false);

		this.rectTransform.anchoredPosition = Vector2.zero;

		// json에서 가져온 출석 보너스 데이터 셋팅
		SetAttendanceData(_attendanceData);
	}

	void Start()
	{
		StartGetBonus();
	}

	public void OnEventClose()
	{
		SoundPlayer.instance.PlayEFS("sound_common_button", false);
		ServerConnectMgr.Instance.RequestApiKLP("new_bonus_attendrecv", null, ResponseReward);
	}

	/// <summary>
	/// The response must hold data.getResult and data.accValue, or the parse throws. -4 shows an
	/// alert and closes the panel only when the alert is dismissed. 1 grants the reward. Any other
	/// result just closes the panel.
	/// </summary>
	void ResponseReward(Dictionary<string, object> getRecvData)
	{
		var resultData = getRecvData["data"] as Dictionary<string, object>;

		int getResult = int.Parse(resultData["getResult"].ToString());
		long accValue = long.Parse(resultData["accValue"].ToString());

		//함정! HAZARD 일수가 넘어간 상태
		if(getResult == -4)
		{
			UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LB_035"), delegate (bool _result)
				{
					UiRootMgr.Instance.SetActiveRootPan("Root_AttendanceBonus", false);
				}, "OK");

			return;
		}

		if (getResult == 1)
		{
			ServerConnectMgr.Instance.SendTrackingEvent("OnBoarding - Daily Bonus");
			MenuController menuController = UiRootMgr.Instance.GetRootPanUi("Root_Menu") as MenuController;
			if(null != menuController)
			{
				// attendCount is the zero-based index of today's row, so this is the same amount
				// the popup displayed. For example, with attendCount 2 the third row's reward plus
				// its positive bonus is granted.
				long addGrantValue = CashedData.rewardTableList[CashedData.attendCount].rewardAmount;
				if(0L < CashedData.rewardTableList[CashedData.attendCount].bonusRewardAmount)
				{
					addGrantValue += CashedData.rewardTableList[CashedData.attendCount].bonusRewardAmount;
				}
				menuController.SetRewardActionGold(addGrantValue);
				// 정확한 값으로 체크를 위해 보상 받았을때마다 서버에서도 값을 보내줌
				ServerConnectMgr.Instance.UserGameInfo.chips = accValue;
			}
		}

		UiRootMgr.Instance.SetActiveRootPan("Root_AttendanceBonus", false);
	}

	/// <summary>
	/// Overwrites attendCount, attendComplete and the reward table on the shared cached data, then
	/// paints the day items from that data.
	/// </summary>
	void SetAttendanceData(Dictionary<string, object> _attendanceData)
	{
		CashedData.attendCount = int.Parse(_attendanceData["attendCount"].ToString());
		CashedData.attendComplete = AppUtilities.ConvertStringToBool(_attendanceData["attendChk"].ToString());
		
		// set rewardTableList
		List<object> jsonDataList = _attendanceData["Reward"] as List<object>;
		CashedData.rewardTableList.Clear();
		Dictionary<string, object> jsonData = null;
		AppStructs.AttendanceBonusData.RewardTable rewardTable = null;
		// Each reward row needs Day, Value and BonusValue keys; Value and BonusValue must parse as
		// long.
		for(int i = 0, max = jsonDataList.Count; i < max; ++i)
		{
			jsonData = jsonDataList[i] as Dictionary<string, object>;
			rewardTable = new AppStructs.AttendanceBonusData.RewardTable(jsonData["Day"].ToString(),
			                                                             long.Parse(jsonData["Value"].ToString()), long.Parse(jsonData["BonusValue"].ToString()));
			CashedData.rewardTableList.Add(rewardTable);
		}

		// set AttendanceBonusItem State
		for(int i = 0, max = CashedData.rewardTableList.Count; i < max; ++i)
		{
			attendanceItems[i].SetGold(CashedData.rewardTableList[i].rewardAmount, CashedData.rewardTableList[i].bonusRewardAmount);
			if(i < CashedData.attendCount)
			{
				SetAttendanceItemState(i, AttendanceBonusItem.State.Complete);
			}
			else if(i > CashedData.attendCount)
			{
				SetAttendanceItemState(i, AttendanceBonusItem.State.Idle);
			}
			else
			{
				SetAttendanceItemState(i, AttendanceBonusItem.State.GetReward);
			}
		}

		// Only the date parts are compared, so a zero span means the user registered on the
		// current server day. In that case the welcome panel is shown and the popup sound is
		// skipped.
		if(ServerConnectMgr.Instance.UserGameInfo.isNRU)
		{
			TimeSpan resultSpan = ServerConnectMgr.Instance.NowServerTime.Date.Subtract(ServerConnectMgr.Instance.UserGameInfo.regDate.Date);
			if(0 == resultSpan.TotalSeconds)
			{
				isWelcomeBonus = true;
			}
			else
			{
                SoundPlayer.instance.PlayEFS("sound_common_dailybonus_popup", false);
            }
		}
		else
        {
            SoundPlayer.instance.PlayEFS("sound_common_dailybonus_popup", false);
        }
		
		// set AttendanceText
		lbl_attendanceText.text = string.Format(TableDataMgr.Instance.GetLocalizedTextFromKey("LB_049"), CashedData.attendCount + 1);
		// set reward gold
		long grantValue = CashedData.rewardTableList[CashedData.attendCount].rewardAmount;
		if(0L < CashedData.rewardTableList[CashedData.attendCount].bonusRewardAmount)
		{
			grantValue += CashedData.rewardTableList[CashedData.attendCount].bonusRewardAmount;
		}
		
		imgNum_gold.SetStringImage(AppUtilities.GetCommaNumber(grantValue));

		this.gameObject.SetActive(true);
	}

	/// <summary>
	/// Ignores a null array and any index outside 0..Length-1, so callers may pass any day number.
	/// </summary>
	public void SetAttendanceItemState(int _dayCountZeroToMaxMinusOne, AttendanceBonusItem.State _value)
	{		
		if(null == attendanceItems)
		{
			return;
		}

		if(0 > _dayCountZeroToMaxMinusOne)
		{
			return;
		}

		if (attendanceItems.Length <= _dayCountZeroToMaxMinusOne)
		{
			return;
		}

		attendanceItems[_dayCountZeroToMaxMinusOne].SetState(_value);
	}

	/// <summary>
	/// Invoke runs ActiveWelcomeBoom after 1 second, so the balloon stays non-clickable until then.
	/// </summary>
	void StartGetBonus()
	{
		if(isWelcomeBonus)
		{
			Pan_Attend.SetActive(false);
			Pan_Welcome.SetActive(true);
			Invoke("ActiveWelcomeBoom", 1f);
		}
		else
		{
			StartGetAttendBonus();
		}
	}

	void ActiveWelcomeBoom()
	{
		btn_welcomBalloon.interactable = true;
		Obj_clickBalloon.SetActive(true);
	}

	/// <summary>
	/// Starts the balloon animation and reveals the welcome amount, then after 3s hides the welcome
	/// panel. After another 0.5s it moves on to the attendance reveal.
	/// </summary>
	public void BtnClick_Welcome()
    {        
        SoundPlayer.instance.PlayEFS("sound_common_welcome", false);
        Obj_clickBalloon.SetActive(false);
		animator_welcome.Play("welcomeBoom");

		imgNum_welcomBonus.SetStringImage(AppUtilities.GetCommaNumber(ServerConnectMgr.Instance.WelcomeMoney));
		imgNum_welcomBonus.gameObject.SetActive(true);
		img_GoldText.gameObject.SetActive(true);

		Invoke("DelayGetAttendance", 3f);
	}

	void DelayGetAttendance()
	{
		Pan_Welcome.SetActive(false);
		Invoke("StartGetAttendBonus", 0.5f);
	}

	/// <summary>
	/// Resets both number objects to 0.2 scale, hidden, and makes the claim button transparent.
	/// This way AttendRecvAniStart, running 0.5s later, always pops from the same start state.
	/// </summary>
	void StartGetAttendBonus()
	{
		Pan_Attend.SetActive(true);
		Pan_Welcome.SetActive(false);

		imgNumTextRectTransform.localScale = Vector3.one * 0.2f;
		imgNum_gold.transform.localScale = Vector3.one * 0.2f;

		imgNumTextRectTransform.gameObject.SetActive(false);
		imgNum_gold.gameObject.SetActive(false);

		img_btnAmbil.color = Color.clear;
		img_btnAmbil.gameObject.SetActive(false);

		Invoke("AttendRecvAniStart", 0.5f);
        SoundPlayer.instance.PlayEFS("sound_common_dailybonus", false);
    }
	 
	/// <summary>
	/// Each number scales 0.2→1.2 over 0.2s, then 1.2→1 over 0.1s, so the pop lasts 0.3s. Only
	/// after the gold sequence ends does the claim button appear and fade from clear to white over
	/// 1.3s.
	/// </summary>
	void AttendRecvAniStart()
	{
		obj_Accept.SetActive(true);

		imgNumTextRectTransform.gameObject.SetActive(true);
		imgNum_gold.gameObject.SetActive(true);
		
		Sequence imgMoneyTextSeq = DOTween.Sequence();
		Sequence imgMoneySeq = DOTween.Sequence();
		
		imgMoneyTextSeq.Append(imgNumTextRectTransform.DOScale(1.2f, 0.2f));
		imgMoneyTextSeq.Append(imgNumTextRectTransform.DOScale(1f, 0.1f));
		
		imgMoneySeq.Append(imgNum_gold.transform.DOScale(1.2f, 0.2f));
		imgMoneySeq.Append(imgNum_gold.transform.DOScale(1f, 0.1f));
		imgMoneySeq.OnComplete(()=>
		                       {
			img_btnAmbil.gameObject.SetActive(true);
			img_btnAmbil.DOColor(Color.white, 1.3f);
		});
		
		imgMoneyTextSeq.Play();
		imgMoneySeq.Play();
	}
}
