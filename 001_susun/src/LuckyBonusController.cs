/*
 * Drives the lucky bonus panel. It shows the user's hearts and each of the three tiers' heart cost
 * and top reward, taken from table data, and lets the user pay hearts for one draw whose result
 * appears in a scratch popup. A tier button first checks locally that a draw remains and that
 * hearts cover that tier's cost. It then stores the tier number in selectedBonusIndex, prepares
 * the popup and sends the request; ResponseGetLuckyBonus reads the same field back to pick the
 * tracking label. The reply overwrites the shared user totals and remaining count. While the panel
 * is enabled it listens for user data updates and polls the server clock once a minute.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class LuckyBonusController : RootPanUi {
	[SerializeField] private LuckyBonusItem smallBonusSet;
	[SerializeField] private LuckyBonusItem normalBonusSet;
	[SerializeField] private LuckyBonusItem bigBonusSet;

	[SerializeField] private GameObject alreadyGetBonusMessageSet;
	[SerializeField] private LuckyBonusPopup bonusPopupSet;

	[SerializeField] private Text userHearts;

	private int userOwnHeartsValue_ = 0;

	/// <summary>
	/// Read from the shared user info on every access, so it reflects whatever count the last
	/// response wrote; true while at least one draw remains.
	/// </summary>
	private bool isLeftCount { get { return ServerConnectMgr.Instance.UserGameInfo.leftLuckyCount > 0; } }

	/// <summary>
	/// Server time captured in EnableCheck; DateTimeChecker measures elapsed whole days from this
	/// value.
	/// </summary>
	private DateTime startDate = DateTime.MinValue;
	/// <summary>
	/// One instance reused by every wait in DateTimeChecker, giving one check per 60 seconds.
	/// </summary>
	private WaitForSeconds timerWait = new WaitForSeconds (60.0f);

	/// <summary>
	/// Setting the label text also parses it into userOwnHeartsValue_, which becomes 0 when the
	/// text is not a whole number.
	/// </summary>
	private string UserHearts {
		set {
			userHearts.text = value;
			if (int.TryParse (value, out userOwnHeartsValue_) == false) userOwnHeartsValue_ = 0;
		}
		get {
			return userHearts.text;
		}
	}

	/// <summary>
	/// Tier number sent as "num" in the request ("1" small, "2" normal, "3" big); empty until a
	/// tier button passes its checks.
	/// </summary>
	private string selectedBonusIndex = string.Empty;
	private string smallBonusMaxExpectedValue = string.Empty;
	private int heartRequirementSmallBonus = 0;
	/// <summary>
	/// Holds the cost as text for the item label and popup; the setter keeps the int copy
	/// heartRequirementSmallBonus in step, 0 when parsing fails. The normal and big pairs below
	/// work the same way.
	/// </summary>
	private string HeartRequirementSmallBonusLabel {
		get {
			return heartRequirementSmallBonusLabel_;
		}

		set {
			heartRequirementSmallBonusLabel_ = value;
			if(int.TryParse (value, out heartRequirementSmallBonus) == false) heartRequirementSmallBonus = 0;
		}
	}
	private string heartRequirementSmallBonusLabel_ = string.Empty;

	private string normalBonusMaxExpectedValue = string.Empty;
	private int heartRequirementNormalBonus = 0;
	private string HeartRequirementNormalBonusLabel {
		get {
			return heartRequirementNormalBonusHeart_;
		}

		set {
			heartRequirementNormalBonusHeart_ = value;
			if(int.TryParse (value, out heartRequirementNormalBonus) == false) heartRequirementNormalBonus = 0;
		}
	}
	private string heartRequirementNormalBonusHeart_ = string.Empty;

	private string bigBonusMaxExpectedValue = string.Empty;
	private int heartRequirementBigBonus = 0;
	private string HeartRequirementBigBonusLabel {
		get {
			return heartRequirementBigBonusLabel_;
		}

		set {
			heartRequirementBigBonusLabel_ = value;
			if(int.TryParse (value, out heartRequirementBigBonus) == false) heartRequirementBigBonus = 0;
		}
	}
	private string heartRequirementBigBonusLabel_ = string.Empty;

	private bool isStart = false;
	
	void Start () {
		isStart = true;
		EnableCheck ();
	}

	/// <summary>
	/// Unity calls OnEnable before Start on the first activation, so the flag stops EnableCheck
	/// from running then; Start runs it instead, and every later enable comes through here.
	/// </summary>
	void OnEnable () {
		if (isStart == true) EnableCheck ();
	}

	/// <summary>
	/// Restarts the day timer from the current server time, shows the current hearts and subscribes
	/// to user data updates; OnDisable removes the subscription.
	/// </summary>
	private void EnableCheck(){
		startDate = ServerConnectMgr.Instance.NowServerTime;
		StartCoroutine(DateTimeChecker());
		UserHearts = ServerConnectMgr.Instance.UserGameInfo.hearts.ToString ();
		ServerConnectMgr.Instance.UserGameInfo.DataUpdateCallBack += UpdatePopupInformation;
	}

	/// <summary>
	/// TimeSpan.Days counts whole days, so the check passes only once 24 hours of server time have
	/// passed: started at 10:00, it is still 0 at 09:59 the next day and 1 from 10:00. It then
	/// calls SceneStartUpdateApiData once and ends.
	/// </summary>
	private IEnumerator DateTimeChecker(){
		while(true){
			yield return timerWait;
			if((ServerConnectMgr.Instance.NowServerTime - startDate).Days > 0){
				SceneStartUpdateApiData ();
				yield break;
			}
		}
	}

	public override void SetActiveRootPan (bool isActive) {
		// Refreshes labels and button states before the base call activates the panel.
		if (isActive == true) UpdateUiInfomation ();
		base.SetActiveRootPan (isActive);
	}

	void OnDisable () {
		// Returns early when GetInstanceNotNewMake gives null, so Instance is not touched in that
		// case.
		if (ServerConnectMgr.GetInstanceNotNewMake == null) return;
		ServerConnectMgr.Instance.UserGameInfo.DataUpdateCallBack -= UpdatePopupInformation;
		StopCoroutine(DateTimeChecker());
	}

	/// <summary>
	/// Update callback; refreshes only the heart count, not the tier buttons or the received
	/// message.
	/// </summary>
	private void UpdatePopupInformation(){
		UserHearts = ServerConnectMgr.Instance.UserGameInfo.hearts.ToString ();
	}

	/// <summary>
	/// Tier buttons show only while draws remain, and the received message only when none do. Costs
	/// pass through the label setters, which also fill the int fields; top rewards are formatted by
	/// AppUtilities.GetCommaNumber, then both texts go to each tier item.
	/// </summary>
	public override void UpdateUiInfomation () {
		UserHearts = ServerConnectMgr.Instance.UserGameInfo.hearts.ToString ();

		smallBonusSet.SetButtonActive (isLeftCount);
		normalBonusSet.SetButtonActive (isLeftCount);
		bigBonusSet.SetButtonActive (isLeftCount);
		alreadyGetBonusMessageSet.SetActive (!isLeftCount);

		HeartRequirementSmallBonusLabel = TableDataMgr.Instance.Data_LuckyBonusInfo.lowPlayCost.ToString ();
		HeartRequirementNormalBonusLabel = TableDataMgr.Instance.Data_LuckyBonusInfo.midPlayCost.ToString ();
		HeartRequirementBigBonusLabel = TableDataMgr.Instance.Data_LuckyBonusInfo.highPlatCost.ToString ();
		
		smallBonusMaxExpectedValue = AppUtilities.GetCommaNumber (TableDataMgr.Instance.Data_LuckyBonusInfo.lowRewardMaxValue);
		normalBonusMaxExpectedValue = AppUtilities.GetCommaNumber (TableDataMgr.Instance.Data_LuckyBonusInfo.midRewardMaxValue);
		bigBonusMaxExpectedValue = AppUtilities.GetCommaNumber (TableDataMgr.Instance.Data_LuckyBonusInfo.highRewardMaxValue);

		smallBonusSet.SetInformation (smallBonusMaxExpectedValue, heartRequirementSmallBonusLabel_);
		normalBonusSet.SetInformation (normalBonusMaxExpectedValue, heartRequirementNormalBonusHeart_);
		bigBonusSet.SetInformation (bigBonusMaxExpectedValue, heartRequirementBigBonusLabel_);
	}

	/// <summary>
	/// Hides this panel first, then opens the friends panel.
	/// </summary>
	public void BtnClickedAddHeart () {
		SoundPlayer.instance.PlayEFS ("sound_common_button");

		UiRootMgr.Instance.SetActiveRootPan ("Root_LuckyBonus", false);

		UiRootMgr.Instance.SetActiveRootPan ("Root_Friends_New", true);
	}

	/// <summary>
	/// Checks the remaining count, then hearts against lowPlayCost read straight from the table:
	/// with 5 hearts and a cost of 10, the LG_006 toast shows and nothing is sent. The popup gets
	/// its cost and frame now but is shown only after the reply. The normal and big handlers differ
	/// only in cost, tier number and frame.
	/// </summary>
	public void OnEventSmallBonusOpen () {
		SoundPlayer.instance.PlayEFS ("sound_common_button");

		if (isLeftCount == false) {
			UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LG_005"), 2f, true);
			return;
		}

		if (ServerConnectMgr.Instance.UserGameInfo.hearts < TableDataMgr.Instance.Data_LuckyBonusInfo.lowPlayCost) {
			UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LG_006"), 2f, true);
			return;
		}

		selectedBonusIndex = "1";
		bonusPopupSet.SetHeartRequirement (HeartRequirementSmallBonusLabel);
		bonusPopupSet.SetPopupFrame (LuckyBonusPopup.FrameStyle.Lucky);

		RequestGetLuckyBonus ();
	}

	public void OnEventNormalBonusOpen () {
		SoundPlayer.instance.PlayEFS ("sound_common_button");

		if (isLeftCount == false) {
			UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LG_005"), 2f, true);
			return;
		}

		if (ServerConnectMgr.Instance.UserGameInfo.hearts < TableDataMgr.Instance.Data_LuckyBonusInfo.midPlayCost) {
			UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LG_006"), 2f, true);
			return;
		}

		selectedBonusIndex = "2";
		bonusPopupSet.SetHeartRequirement (HeartRequirementNormalBonusLabel);
		bonusPopupSet.SetPopupFrame (LuckyBonusPopup.FrameStyle.Super);

		RequestGetLuckyBonus ();
	}

	public void OnEventBigBonusOpen () {
		SoundPlayer.instance.PlayEFS ("sound_common_button");

		if (isLeftCount == false) {
			UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LG_005"), 2f, true);
			return;
		}

		if (ServerConnectMgr.Instance.UserGameInfo.hearts < TableDataMgr.Instance.Data_LuckyBonusInfo.highPlatCost) {
			UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LG_006"), 2f, true);
			return;
		}

		selectedBonusIndex = "3";
		bonusPopupSet.SetHeartRequirement (HeartRequirementBigBonusLabel);
		bonusPopupSet.SetPopupFrame (LuckyBonusPopup.FrameStyle.Mega);

		RequestGetLuckyBonus ();
	}

	/// <summary>
	/// Sends the chosen tier as "num", with ResponseGetLuckyBonus as the reply callback.
	/// </summary>
	private void RequestGetLuckyBonus () {
		Dictionary<string, object> sendData = new Dictionary<string, object>();
        sendData.Add ("num", selectedBonusIndex);

        ServerConnectMgr.Instance.RequestApiKLP ("new_bonus_lucky", sendData, ResponseGetLuckyBonus);
	}

	/// <summary>
	/// A getResult of -4 shows a toast and returns before any state changes; every other value is
	/// handled as a success. getResult and leftCount use int.Parse, which throws on non-numeric
	/// text, while the totals and reward value fall back to 0.
	/// </summary>
	private void ResponseGetLuckyBonus (Dictionary<string, object> _responseData) {
		Dictionary<string, object> data = _responseData["data"] as Dictionary<string, object>;
        int getResult = int.Parse (data ["getResult"].ToString ());

        if(getResult == -4) {
        	UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_013"), 2f, false);
            return;
        }

        ServerConnectMgr.Instance.UserGameInfo.leftLuckyCount = int.Parse (data["leftCount"].ToString ());

        long accChips = 0;
        int accStars = 0;
        int accHearts = 0;
        string bonusRewardType = data["rewardType"].ToString ();
        int bonusValue = 0;

        if(long.TryParse (data["accChips"].ToString (), out accChips) == false) accChips = 0;
        if(int.TryParse (data["accStars"].ToString (), out accStars) == false) accStars = 0;
        if(int.TryParse (data["accHearts"].ToString (), out accHearts) == false) accHearts = 0;
        if(int.TryParse (data["rewardValue"].ToString (), out bonusValue) == false) bonusValue = 0;

        // The server's accumulated totals replace the local values rather than being added to
        // them.
        ServerConnectMgr.Instance.UserGameInfo.chips = accChips;
        ServerConnectMgr.Instance.UserGameInfo.stars = accStars;
        ServerConnectMgr.Instance.UserGameInfo.hearts = accHearts;

        // Stays true from here until OnEventCloseGetLuckyBonusPopup sets it back to false.
        LockReomteClose = true;

        bonusPopupSet.SetBounus (bonusValue);
        bonusPopupSet.gameObject.SetActive (true);

        // Picks the tracking label from the tier stored before the request; an unknown index sends
        // no tier event, but the heart and money properties below are still sent.
        if(selectedBonusIndex.Equals ("1")) {
			ServerConnectMgr.Instance.SendTrackingEvent ("Play Lotto", "Type", "Lucky Chance");
		} else if(selectedBonusIndex.Equals ("2")) {
			ServerConnectMgr.Instance.SendTrackingEvent ("Play Lotto", "Type", "Super Chance");
		} else if(selectedBonusIndex.Equals ("3")) {
			ServerConnectMgr.Instance.SendTrackingEvent ("Play Lotto", "Type", "Mega Chance");
		}

		ServerConnectMgr.Instance.SendTrackingHeartProperty ();
		ServerConnectMgr.Instance.SendTrackingMoneyProperty ();

        //하루에 한번만 행운의 날개뽑기를 할수있으므로 버튼을 비활성화한후 이미 행운의 보상을 받았다는 텍스트를 출력한다.
        if (ServerConnectMgr.Instance.UserGameInfo.leftLuckyCount == 0) {
        	smallBonusSet.SetButtonActive (false);
			normalBonusSet.SetButtonActive (false);
			bigBonusSet.SetButtonActive (false);
			alreadyGetBonusMessageSet.SetActive (true);
        }
	}

	public void OnEventCloseGetLuckyBonusPopup () {
		SoundPlayer.instance.PlayEFS ("sound_common_button");

		// Hides only the result popup; the panel itself stays open.
		bonusPopupSet.gameObject.SetActive (false);

		LockReomteClose = false;
	}

	public void OnEventClose () {
		SoundPlayer.instance.PlayEFS ("sound_common_button");
		UiRootMgr.Instance.SetActiveRootPan ("Root_LuckyBonus", false);
	}
}
