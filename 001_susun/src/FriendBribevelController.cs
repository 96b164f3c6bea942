/*
 * Reloads the friend list each time the object is enabled after Start. It empties the list shared
 * with FriendsController, clears the scroll view, shows the guest-login panel for guest members,
 * and requests the list from the server. The response handler converts each entry into a
 * UserProfileInfo and appends it to the shared list. It then sets the scroll's total count, or
 * shows the empty panel if nothing came back.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Friends tab filled from "new_friend_pmanglist" into FriendsCtr.List_BribevelFriends.
/// </summary>
public class FriendBribevelController : MonoBehaviour {
	[SerializeField] LoopScrollRect Scroll_Friends;
	[SerializeField] GameObject Pan_NoBribevelFriends;

	[SerializeField] GameObject Pan_GuestLogin;
	[SerializeField] FriendsController FriendsCtr;
	/// <summary>
	/// Prevents a load in OnEnable before Start, because OnEnable runs before Start on the first
	/// activation; Start performs that first load itself.
	/// </summary>
	bool isStart = false;

	void Start () {
		isStart = true;
		InitViewCheck();
	}

	void OnEnable () {
		if (isStart) {
			InitViewCheck ();
		}
	}

	public void InitViewCheck(){
		// Checks activeSelf, so an object that is inactive only because a parent is inactive still
		// reloads.
		if (gameObject.activeSelf == false) {
			return;
		}

		FriendsCtr.List_BribevelFriends.Clear ();
		Scroll_Friends.ClearCells ();
		Pan_NoBribevelFriends.SetActive (false);

		if(ServerConnectMgr.Instance.UserGameInfo.memberGuest){
			Pan_GuestLogin.SetActive(true);
		}else{
			Pan_GuestLogin.SetActive(false);
		}

		ServerConnectMgr.Instance.RequestApiKLP("new_friend_pmanglist",null,FriendUserDataCheck,false);
	}

	void FriendUserDataCheck(Dictionary<string,object> _reponseData){
		List<object> _list = _reponseData["data"] as List<object>;
		for(int i=0,max = _list.Count;i<max;i++){
			Dictionary<string,object> _prodata = _list[i] as Dictionary<string,object>;
			AppStructs.UserProfileInfo _proInfo = new AppStructs.UserProfileInfo(_prodata["gsn"].ToString(),string.Empty,_prodata["nickname"].ToString(),int.Parse(_prodata["memberType"].ToString()),string.Empty,0,0);
			_proInfo.picUrl = _prodata["profileUrl"].ToString();
			_proInfo.chips = long.Parse(_prodata["chips"].ToString());
			// "none" means no expiry and is stored as DateTime.MinValue. Any other value is parsed
			// as a date, and a malformed one throws.
			if(_prodata["expireTime"].ToString().Equals("none")){
				_proInfo.sendAbleTime = System.DateTime.MinValue;
			}else{
				_proInfo.sendAbleTime = System.DateTime.Parse(_prodata["expireTime"].ToString());
			}

			FriendsCtr.List_BribevelFriends.Add(_proInfo);
		}
		if(FriendsCtr.List_BribevelFriends.Count == 0){
			Pan_NoBribevelFriends.SetActive(true);
		}else{
			Scroll_Friends.totalCount = FriendsCtr.List_BribevelFriends.Count;
		}
	}


	/// <summary>
	/// Raises the button clicked event.
	/// </summary>
	/// <param name="_btn">Button.</param>
	public void BtnClicked(Button _btn){
		SoundPlayer.instance.PlayEFS("sound_common_button");
		// The button is identified by its GameObject name, so the scene object must keep the name
		// "btn_loginAuth".
		if (_btn.name.Equals ("btn_loginAuth")) {
			UiRootMgr.Instance.Dialog.ShowGotoLogin();
		}
	}
}
