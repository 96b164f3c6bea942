/*
 * Fills a grid with player items from a server request each time the object is enabled after
 * Start. Items are reused rather than destroyed. InitViewCheck moves every grid child into a pool
 * transform. For each response entry, a pooled item is taken, or the prefab is instantiated if the
 * pool is empty; the item is then re-parented to the grid and given its data.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class FriendsPlayersController : MonoBehaviour {
	[SerializeField] GameObject Pan_NoPlayers;
	[SerializeField] GameObject Prf_PlayerItem;
	[SerializeField] Transform Trans_GridLayout;
	[SerializeField] Transform Trans_PoolPlayersItem;
	[SerializeField] FriendsController FriendsCtr;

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

	void InitViewCheck(){
		// Iterates backwards because each re-parent removes a child from the grid; taking the last
		// one each time keeps the remaining indexes valid.
		for(int i=Trans_GridLayout.childCount-1;i>=0;i--){
			Trans_GridLayout.GetChild(i).SetParent(Trans_PoolPlayersItem,false);
		}
		Pan_NoPlayers.SetActive(false);
		ServerConnectMgr.Instance.RequestApiKLP("new_friend_players",null,PlayersDataCheck,false);
	}




	void PlayersDataCheck(Dictionary<string,object> _reponseData){
		List<object> _list = _reponseData["data"] as List<object>;
		for(int i=0,max = _list.Count;i<max;i++){
			Dictionary<string,object> _prodata = _list[i] as Dictionary<string,object>;
			AppStructs.UserProfileInfo _proInfo = new AppStructs.UserProfileInfo(_prodata["gsn"].ToString(),string.Empty,_prodata["nickname"].ToString(),int.Parse(_prodata["memberType"].ToString()),string.Empty,0,0);
			_proInfo.picUrl = _prodata["profileUrl"].ToString();
			// When the value is "none", mid keeps whatever the constructor set.
			if(!_prodata["memberId"].ToString().Equals("none")){
				_proInfo.mid = _prodata["memberId"].ToString();
			}

			GameObject _gridItem = GetPlayerGridItem();
			_gridItem.transform.SetParent(Trans_GridLayout,false);
			_gridItem.GetComponent<gridItem_Players>().SetPlayerData(_proInfo,FriendsCtr);
		}
		// Based on the response count: for example, 0 entries shows the no-players panel.
		if(_list.Count == 0){
			Pan_NoPlayers.SetActive(true);
		}else{
			Pan_NoPlayers.SetActive(false);
		}
	}

	/// <returns>The grid item.</returns>
	GameObject GetPlayerGridItem(){
		// Returns the pool's first child, so the caller must re-parent it before asking again, or
		// the same item comes back.
		if(Trans_PoolPlayersItem.childCount > 0){
			return Trans_PoolPlayersItem.GetChild (0).gameObject;
		}
		return Instantiate (Prf_PlayerItem);
	}

	public void BtnClicked(Button _btn){
		SoundPlayer.instance.PlayEFS("sound_common_button");
		if (_btn.name.Equals ("btn_loginAuth")) {
			UiRootMgr.Instance.Dialog.ShowGotoLogin();
		}
	}


	public void RefreshFrendsCover(){
		// Each grid child must carry a gridItem_Players component.
		for(int i=Trans_GridLayout.childCount-1;i>=0;i--){
			Trans_GridLayout.GetChild(i).GetComponent<gridItem_Players>().RefreshFriendCover();
		}
	}
}
