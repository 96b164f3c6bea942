/*
 * Fills one recycled row of the friend list from FriendsController.List_BribevelFriends, which is
 * found lazily through the Root_Friends_New panel. ScrollCellIndex binds the row to an index,
 * shows the name and chips, and requests the avatar asynchronously. It then polls every second
 * until the friend's sendAbleTime passes, which enables the gift button. Pressing that button
 * sends a gift request, and the reply updates sendAbleTime, may remove a matching friend mail, or
 * shows a toast or a network error.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollItem_FriendBribevel : MonoBehaviour
{
	[SerializeField] Text lbl_name;
	[SerializeField] Text lbl_chips;

	[SerializeField] Image img_profile;

	[SerializeField] Button btn_gift;
	[SerializeField] GameObject Obj_img_BgDiable;

	[SerializeField] Sprite sprite_default;

	private FriendsController _cashingFriendController;
	FriendsController Root_Friends
	{
		get
		{
			// A null lookup is not cached, so the panel search repeats on each access until the
			// panel exists.
			if (_cashingFriendController == null)
			{
				GameObject objFirendRoot = UiRootMgr.Instance.GetRootGameObject("Root_Friends_New");
				
				if (objFirendRoot != null)
				{
					_cashingFriendController = objFirendRoot.GetComponent<FriendsController>();
				}
			}
			return _cashingFriendController;
		}
	}

	int nowIdx = -1;

	public void ScrollCellIndex(int _idx)
	{
		// nowIdx is set before the index is checked. GetAvatarResult and SendAbleGiftCheck
		// bounds-check it themselves.
		nowIdx = _idx;

		//초기 아바타 이미지 설정
		if (sprite_default != null)
		{
			img_profile.sprite = sprite_default;
		}

		//Send Heart Btn 비활성화
		SetBtnState(false);

		// Stops the polling left over from the row's previous binding before a new one starts.
		CancelInvoke("SendAbleGiftCheck");

		if (Root_Friends != null)
		{
			if ((Root_Friends.List_BribevelFriends.Count > _idx))
			{
				string userID = Root_Friends.List_BribevelFriends[_idx].userId;
				string nickName = Root_Friends.List_BribevelFriends[_idx].nickName;
				// Names over 13 characters become the first 11 plus "..", so a 15-character name
				// shows as 13 characters.
				lbl_name.text = (nickName.Length > 13) ? string.Format("{0}..", nickName.Substring(0, 11)) : nickName;
				lbl_chips.text = AppUtilities.GetDisplayChip(Root_Friends.List_BribevelFriends[_idx].chips, true);

				// The check runs once immediately and then every second. SendAbleGiftCheck cancels
				// the repeat once the gift is available.
				SendAbleGiftCheck();
				InvokeRepeating("SendAbleGiftCheck", 1, 1);

				ServerConnectMgr.Instance.RequestUserPic(userID, Root_Friends.List_BribevelFriends[_idx].picUrl, GetAvatarResult);
			}
			else
			{
				GOSLog.LogError(string.Format("ScrollCellIndex Err : Root_Friends.List_BribevelFriends None Exist Index = {0}", _idx));
			}
		}
		else
		{
			GOSLog.LogError("ScrollCellIndex Err : Root_Friends is Null");
		}
	}

	public void GetAvatarResult(string _uid, Sprite _imgAvatar)
	{
		if (nowIdx > -1)
		{
			if (Root_Friends.List_BribevelFriends.Count > nowIdx)
			{
				// The row may have been rebound while the picture loaded, so the picture is
				// applied only if the user id still matches.
				if (Root_Friends.List_BribevelFriends[nowIdx].userId.Equals(_uid))
				{
					img_profile.sprite = _imgAvatar;
				}
			}
		}
	}

	void SendAbleGiftCheck()
	{
		//하트보내기 버튼 상태를 체크 함
		if (nowIdx > -1)
		{
			if (Root_Friends.List_BribevelFriends.Count > nowIdx)
			{
				// The gift is available when sendAbleTime is at or before the current server time.
				if ((Root_Friends.List_BribevelFriends[nowIdx].sendAbleTime - ServerConnectMgr.Instance.NowServerTime).TotalSeconds <= 0)
				{
					CancelInvoke("SendAbleGiftCheck");
					SetBtnState(true);
				}
			}
		}
	}

	void SetBtnState(bool _setInteractable)
	{
		btn_gift.interactable = _setInteractable;

		if (_setInteractable)
		{
			//Gift 버튼 누를 수 있는 상태
			Obj_img_BgDiable.SetActive(false);

			lbl_name.color = Color.white;

			lbl_chips.color = new Color32(255, 237, 115, 255);
		}
		else
		{
			//Gift 버튼 비활성화
			Obj_img_BgDiable.SetActive(true);

			lbl_name.color = new Color32(154, 154, 154, 255);

			lbl_chips.color = new Color32(154, 154, 154, 255);
		}
	}

	public void BtnClicked(Button _btn)
	{
		SoundPlayer.instance.PlayEFS("sound_common_button");

		if (_btn.name.Equals("btn_giftF"))
		{
			//Gift하트버튼
			SetBtnState(false);

			Dictionary<string, object> indata = new Dictionary<string, object>();
			string receiverId = Root_Friends.List_BribevelFriends[nowIdx].userId;
			indata.Add("receiver", receiverId);

            // The receiver id is captured, so the reply finds the friend by id rather than by
            // nowIdx, which may change if the row is recycled.
            ServerConnectMgr.Instance.RequestApiKLP("new_money_friendsend", indata, (_res) => SendHeartFriend_Result(_res, receiverId));
            UiRootMgr.Instance.GetEff.ShowGetHeartEff(_btn.transform);
		}
	}

	void SendHeartFriend_Result(Dictionary<string, object> _reponseData, string _receiverId)
	{
		Dictionary<string, object> inData = _reponseData["data"] as Dictionary<string, object>;

		int sendResult = int.Parse(inData["sendResult"].ToString());

		int friendIdx = Root_Friends.List_BribevelFriends.FindIndex(x => x.userId.Equals(_receiverId));
		// If the friend is no longer in the list, the reply is ignored.
		if (friendIdx < 0)
		{
			return;
		}

		if (sendResult >= 1)
		{
			Root_Friends.List_BribevelFriends[friendIdx].sendAbleTime = System.DateTime.Parse(inData["expireTime"].ToString());

			AppStructs.MailFriendData tempMailFriend = ServerConnectMgr.Instance.Data_FriendMailList.Find(x => x.senderId == Root_Friends.List_BribevelFriends[friendIdx].userId);

			// A pending mail of type 1 from the same friend is removed and the unconfirmed
			// counters are lowered, except while the post panel is the active one.
			if (tempMailFriend != null && tempMailFriend.interection == 1)
			{
				//Mail에서 보내기했을때
				//패키지 교환 팝업 상태에서는 mail에 남겨놓아야함.. 마지막에 데이터가 날라가서 그런거임...
				//단순 보내기만 한 상태일 때는 지워줘야함. 2017.05.15
				if (!UiRootMgr.Instance.NowActiveRootPan.name.Equals("Root_Post"))
				{
					bool result = ServerConnectMgr.Instance.Data_FriendMailList.Remove(tempMailFriend);
					ServerConnectMgr.Instance.UserPostCount.totalUnconfirmedCount--;
					ServerConnectMgr.Instance.UserPostCount.heartUnconfirmedCount--;
				}
			}
		}
		else
		{

			//0에러나 -1에러는 웬만하면 발생하지 않음 Exncp로 체크해도 됨... 아니면 default 값으로 체크.
			if (sendResult == -2)
			{
				// -2 means not yet allowed. The server's expireTime becomes the new sendAbleTime
				// and a toast is shown.
				Root_Friends.List_BribevelFriends[friendIdx].sendAbleTime = System.DateTime.Parse(inData["expireTime"].ToString());
				UiRootMgr.Instance.ToastTooltip.ShowToast(string.Format("Can't send heat to {0}, yet!", Root_Friends.List_BribevelFriends[friendIdx].nickName), 2f);
			}
			else
			{
				// Any other result code logs an error and shows a network alert that restarts the
				// game when closed.
				GOSLog.LogError(string.Format("SendHeartBBMFriend Err : {0} is not exist user!", Root_Friends.List_BribevelFriends[friendIdx].nickName));
				UiRootMgr.Instance.Dialog.ShowNetErrAlert((_result) => { UiRootMgr.Instance.RestartGame(); });
			}
		}
	}

	public void BtnClicked_Profile()
	{
		SoundPlayer.instance.PlayEFS("sound_common_button");//UI버튼

		//정보팝업
		Root_Friends.ClickedPopupProfile(Root_Friends.List_BribevelFriends[nowIdx]);
	}
}
