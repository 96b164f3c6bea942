/*
 * Fills the in-game invite panel. On each enable it asks the server for candidates: lobby users
 * when roomNumber is 0, connected friends otherwise. It drops anyone invited in the last 10
 * seconds, then requests the remaining profiles and fills the item slots. InviteUIItem reports
 * each invite back through AddInvitedList, which records the id and restarts the 10-second window.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class InGameInviteUI : MonoBehaviour 
{
	[SerializeField]
	private InviteUIItem[] itemList;

	[SerializeField]
	private GameObject notInviteObj;

	[SerializeField]
	private GameObject ListParentObj;

	[SerializeField]
	private GameObject LoadingObj_;

	private List<string> InvitedGSNList_ = new List<string>();

	private DateTime LastinviteTime = DateTime.MinValue;

	private void OnEnable()
	{
		Refresh();
	}

	public void Refresh()
	{
		// The invited list is kept only while the last invite is within 10 s of server time; after
		// that, everyone may be listed again.
		if(DateTime.Compare(ServerConnectMgr.Instance.NowServerTime, LastinviteTime.AddSeconds(10)) > 0)
		{
			InvitedGSNList_.Clear();
		}

		ListParentObj.SetActive(false);
		for(int i=0; i<itemList.Length; i++)
		{
			itemList[i].gameObject.SetActive(false);
		}

		LoadingObj_.SetActive(true);
		if( ServerConnectMgr.Instance.roomNumber.Equals(0) )
		{
			ServerConnectMgr.Instance.SendKLPLobbyUserList(10, CheckLobbyUserGsnResult);
		}
		else
		{
			ServerConnectMgr.Instance.SendKLPConnectFriendList(null, CheckLobbyUserGsnResult);
		}
	}

	private void CheckLobbyUserGsnResult(List<string> _list)
	{
		// Iterating backwards lets RemoveAt run without skipping entries.
		for(int i=_list.Count -1; i>=0; i--)
		{
			if(InvitedGSNList_.Contains(_list[i]))
			{
				_list.RemoveAt(i);
			}
		}

		// With no candidates, the empty notice shows and the loading indicator is hidden.
		// Otherwise loading stays on until the profile response arrives.
		bool isZero = 0 >= _list.Count;
		notInviteObj.SetActive( isZero );
		ListParentObj.SetActive( !isZero);
		LoadingObj_.SetActive( !isZero );

		if(_list.Count > 0)
		{
			Dictionary<string, object> request = new Dictionary<string, object>();
			request.Add("user", _list);

			ServerConnectMgr.Instance.RequestApiKLP("new_user_roominvite", request, ( _responseData ) =>
			                                        {
				List<object> list = _responseData["data"] as List<object>;
				
				int itemIdx = 0;
				
				// Profiles beyond the number of slots are dropped; int.Parse and long.Parse throw
				// if memberType or chip is not numeric.
				for(int i=0; i<list.Count; i++)
				{
					if(itemIdx >= itemList.Length)
						break;

					Dictionary<string, object> d = list[i] as Dictionary<string, object>;

					itemList[itemIdx].SetItem(new AppStructs.UserProfileInfo(d["gsn"].ToString(),
					                                                         d["memberId"].ToString(),
					                                                         d["nickname"].ToString(),
					                                                         int.Parse(d["memberType"].ToString()),
					                                                         d["profileUrl"].ToString(),
					                                                         long.Parse(d["chip"].ToString()),
					                                                         0), this);
					itemList[itemIdx].gameObject.SetActive(true);

					itemIdx++;
				}
				
				LoadingObj_.SetActive(false);
			}, false);

		}
	}

	public void RequestKLPFriendList(List<string> _list)
	{
		bool isZero = 0 >= _list.Count;
		notInviteObj.SetActive( isZero );
		ListParentObj.SetActive( !isZero);
		LoadingObj_.SetActive( !isZero );
	}

	/// <summary>
	/// Duplicate ids are not stored, but every call resets LastinviteTime.
	/// </summary>
	public void AddInvitedList(AppStructs.UserProfileInfo _userInfo)
	{
		if(InvitedGSNList_.Contains( _userInfo.userId ) == false)
		{
			InvitedGSNList_.Add(_userInfo.userId);
		}
		LastinviteTime = ServerConnectMgr.Instance.NowServerTime;
	}
}
