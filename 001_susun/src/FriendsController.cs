/*
 * Root panel with two tabs that switches between the child objects for FriendBribevelController
 * and FriendsPlayersController. Opening the panel through SetActiveRootPan, or disabling it,
 * resets the tab to BribevelFr. ViewCheck runs on Start and on each later enable: it increments
 * FriendPopupCount, clears isKickoutRoomVisitShop and shows the current tab. A tab click updates
 * the highlight at once but swaps the content 0.1 s later, under the loading indicator. The class
 * also owns the profile pop-up, which ClickedPopupProfile fills from a visitor request.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class FriendsController : RootPanUi {
	/// <summary>
	/// Values match ClickedTab's index: 0 is BribevelFr, 1 is Players.
	/// </summary>
	enum FriendTab{
		BribevelFr,
		Players,
	}
	[SerializeField] FriendBribevelController Ctr_BribevelFr;
	[SerializeField] FriendsPlayersController Ctr_Players;
	FriendTab NowTab = FriendTab.BribevelFr;

	[SerializeField] GameObject Obj_TabOnBRIBEVEL;
	[SerializeField] GameObject Obj_TabOnPlayers;

	[SerializeField] ProfileController ProfilePopupCtr;

	/// <summary>
	/// Owned here and filled by FriendBribevelController.
	/// </summary>
	public List<AppStructs.UserProfileInfo> List_BribevelFriends = new List<AppStructs.UserProfileInfo>();

	bool isBBMFriendRequestWait = false;
	bool isStart = false;


	void Start () {
		GOSLog.Log ("FriendsController Start");
		isStart = true;
		ViewCheck ();
	}

	/// <param name="isActive">If set to <c>true</c> is active.</param>
	public override void SetActiveRootPan(bool isActive){
		if(isActive){
			NowTab = FriendTab.BribevelFr;
		}
		// The tab is reset before the base call, so a reopened panel starts on BribevelFr.
		base.SetActiveRootPan(isActive);
	}

	public override void SetActiveRootPan(bool _isActive, System.Object _param){
		if(_isActive){
			NowTab = FriendTab.BribevelFr;
		}
		base.SetActiveRootPan(_isActive,_param);
	}

	void ViewCheck(){
		ServerConnectMgr.Instance.FriendPopupCount++;
		ServerConnectMgr.Instance.isKickoutRoomVisitShop = false;

		ChangeTabState ();
		ChangeMainTab ();
	}



	void OnEnable () {
		GOSLog.Log ("FriendsController OnEnable");
		if (isStart) {
			ViewCheck ();
		}
	}
	
	void OnDisable ()
	{
		NowTab = FriendTab.BribevelFr;
		GOSLog.Log ("FriendsController OnDisable");
	}
		

	public override void CustomUpdateApiData(){
		// Closes the profile pop-up if it is open; otherwise closes the whole panel.
		if(ProfilePopupCtr.gameObject.activeSelf){
			ProfilePopupCtr.gameObject.SetActive(false);
		}else{
			UiRootMgr.Instance.SetActiveRootPan("Root_Friends_New", false);
		}
	}

	/// <param name="_btn">Button.</param>
	public void BtnClicked(Button _btn){
		SoundPlayer.instance.PlayEFS("sound_common_button");
		if (_btn.name.Equals ("btn_Close")) {
			CancelInvoke ("ChecNRU_LeftTime");
			UiRootMgr.Instance.SetActiveRootPan("Root_Friends_New", false);
		}else if(_btn.name.Equals ("btn_loginAuth")){
			UiRootMgr.Instance.Dialog.ShowGotoLogin();
		}
	}


	/// <param name="_idx">Index.</param>
	public void ClickedTab(int _idx){
		// Clicking the tab already shown does nothing, and no sound plays.
		if((int)NowTab == _idx){
			return;
		}

		SoundPlayer.instance.PlayEFS("sound_common_button");
		// The cast is unchecked: values other than 0 or 1 leave both highlights and both contents
		// unchanged, and only the loading indicator is later hidden.
		NowTab = (FriendTab)_idx;

		ChangeTabState ();
		UiRootMgr.Instance.SetVisibleLoading(true);
		// ChangeMainTab hides the loading indicator shown here. The string must match the method
		// name for Invoke to find it.
		Invoke ("ChangeMainTab", 0.1f);
	}

	public void ClickedPopupProfile(AppStructs.UserProfileInfo _userInfo){
		Dictionary<string,object> _request = new Dictionary<string, object>();
		// The request sends userId under the "visitor" key; the pop-up then receives both the
		// passed info and the response.
		_request.Add("visitor",_userInfo.userId);
		ServerConnectMgr.Instance.RequestApiKLP("new_user_visitor",_request,(_responsData)=>{
			ProfilePopupCtr.PopupProfileInfoSet(_userInfo,_responsData);
		},false);

	}

	void ChangeTabState(){
		if(NowTab == FriendTab.BribevelFr){
			Obj_TabOnBRIBEVEL.SetActive(true);
			Obj_TabOnPlayers.SetActive(false);
		}else if(NowTab == FriendTab.Players){
			Obj_TabOnPlayers.SetActive(true);
			Obj_TabOnBRIBEVEL.SetActive(false);
		}
	}

	void ChangeMainTab(){
		UiRootMgr.Instance.SetVisibleLoading (false);
		if(NowTab == FriendTab.BribevelFr){
			Ctr_BribevelFr.gameObject.SetActive(true);
			Ctr_Players.gameObject.SetActive(false);
		}else if(NowTab == FriendTab.Players){
			Ctr_Players.gameObject.SetActive(true);
			Ctr_BribevelFr.gameObject.SetActive(false);
		}
	}

	public void RefreshFriendsAddRemove(){
		// On the Bribevel tab, reloads the list from the server and closes the profile pop-up. On
		// the Players tab, only refreshes each item's friend cover.
		if(NowTab == FriendTab.BribevelFr){
			Ctr_BribevelFr.InitViewCheck();
			ProfilePopupCtr.gameObject.SetActive(false);
		}else if(NowTab == FriendTab.Players){
			Ctr_Players.RefreshFrendsCover();
		}
	}
}
