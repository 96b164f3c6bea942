/*
 * Fills one recycled row of the friend mail list from ServerConnectMgr.Data_FriendMailList, and
 * needs the Root_Post panel's PostController. Binding shows the sender's avatar when it arrives,
 * and the mail's interection value picks the receive or send button set. A remaining-time label is
 * refreshed every 5 seconds until the row is disabled. The buttons pass the row index to
 * PostController to accept or send.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollItem_MailFriend : MonoBehaviour
{
	[SerializeField] Image img_profile;
	[SerializeField] Text lbl_leftDate;

	[SerializeField] GameObject receiveButtonSet;
	[SerializeField] GameObject sendButtonSet;

	[SerializeField] Sprite sprite_default;

	PostController _cashedPostController;
	PostController Root_PostController
	{
		get
		{
			if (_cashedPostController == null)
			{
				GameObject objPostRoot = UiRootMgr.Instance.GetRootGameObject("Root_Post");

				if (objPostRoot != null)
				{
					_cashedPostController = objPostRoot.GetComponent<PostController>();
				}
			}
			return _cashedPostController;
		}
	}

	int nowIdx = -1;

	void OnDisable()
	{
		CancelInvoke("CheckLeftExpireTime");
	}

	public void ScrollCellIndex(int _idx)
	{
		//초기 아바타 이미지 설정
		if (sprite_default != null)
		{
			img_profile.sprite = sprite_default;
		}

		CancelInvoke("CheckLeftExpireTime");

		if (Root_PostController != null)
		{
			if ((ServerConnectMgr.Instance.Data_FriendMailList.Count > _idx))
			{
				nowIdx = _idx;

				CheckLeftExpireTime();
				InvokeRepeating("CheckLeftExpireTime", 5f, 5f);

				AppStructs.MailFriendData tempMailFriendData = ServerConnectMgr.Instance.Data_FriendMailList[_idx];

				//아바타 이미지 설정
				ServerConnectMgr.Instance.RequestUserPic(tempMailFriendData.senderId, tempMailFriendData.profileUrl, OnSetAvatarImage);

				// Only 0 and 1 are handled. Any other value leaves both button sets as the
				// previous binding left them.
				switch (tempMailFriendData.interection)
				{
					case 0: //onClick_Chance;
						receiveButtonSet.SetActive(true);
						sendButtonSet.SetActive(false);
						break;
					case 1: //onClick_Piercing;
						receiveButtonSet.SetActive(false);
						sendButtonSet.SetActive(true);
						break;
				}
			}
			else
			{
				GOSLog.LogError(string.Format("ScrollCellIndex Err : ServerConnectMgr.Instance.Data_FriendMailList None Exist Index = {0}", _idx));
			}

		}
		else
		{
			GOSLog.LogError("ScrollCellIndex Err : Root_Post is Null");
		}
	}

	void CheckLeftExpireTime()//남은시간 체크
	{
		if (nowIdx > -1)
		{
			// nowIdx must still be a valid position in Data_FriendMailList. Only Hours and Minutes
			// are shown, so a span of 1 day 2 h 5 min reads "02:05".
			System.TimeSpan tempTimeSpanLeft = ServerConnectMgr.Instance.Data_FriendMailList[nowIdx].expireDate - ServerConnectMgr.Instance.NowServerTime;

			lbl_leftDate.text = string.Format("{0:D2}:{1:D2}", tempTimeSpanLeft.Hours, tempTimeSpanLeft.Minutes);
		}
		else
		{
			CancelInvoke("CheckLeftExpireTime");
		}
	}

	void OnSetAvatarImage(string _friendID, Sprite _image)
	{
		if (nowIdx > -1)
		{
			if (ServerConnectMgr.Instance.Data_FriendMailList.Count > nowIdx)
			{
				// The picture is applied only if the row still shows the same sender.
				if (ServerConnectMgr.Instance.Data_FriendMailList[nowIdx].senderId.Equals(_friendID))
				{
					img_profile.sprite = _image;
				}
			}
		}
	}

	public void OnBtnClicked(Button _btn)
	{
		SoundPlayer.instance.PlayEFS("sound_common_button");//UI버튼

		// btn_Accept accepts the mail, and any other button name sends.
		if (_btn.name.Equals("btn_Accept"))//Chance, 기회제공
		{
			Root_PostController.GetFriendMailItem(nowIdx);
		}
		else//Piercing, 기회를주다
		{
			Root_PostController.SendFriendMailItem(nowIdx);
		}

        UiRootMgr.Instance.GetEff.ShowGetHeartEff(_btn.transform);
    }
}
