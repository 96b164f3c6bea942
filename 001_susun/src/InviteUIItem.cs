/*
 * One row of the invite list. It shows a user's nickname and avatar, loads the avatar
 * asynchronously, and sends a room invite when clicked, reporting it to the parent InGameInviteUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class InviteUIItem : MonoBehaviour 
{
	[SerializeField]
	private Text nickNameText;
	[SerializeField]
	private Image profileImage;

	[SerializeField]
	private Image ButtonImage_;	// 초대하기 버튼

	private InGameInviteUI ParentObj_;

	private AppStructs.UserProfileInfo userInfo;

	/// <summary>
	/// Resetting on disable keeps a reused row from showing the previous user's avatar or invite
	/// button.
	/// </summary>
	private void OnDisable()
	{
		userInfo = null;
		profileImage.sprite = ServerConnectMgr.Instance.UserAvatarDic["Default"];
		ButtonImage_.gameObject.SetActive( false );
	}

	public void SetItem(AppStructs.UserProfileInfo _userInfo, InGameInviteUI _Parent)
	{
		ParentObj_ = _Parent;
		userInfo = _userInfo;
		profileImage.sprite = ServerConnectMgr.Instance.UserAvatarDic["Default"];

		if(string.IsNullOrEmpty(_userInfo.nickName))
		{
			nickNameText.text = "anonymous";
		}
		else
		{
			// Names over 13 characters become the first 11 plus '..', so a 15-character name shows
			// as 13 characters; names of 12 or 13 stay whole.
			nickNameText.text = (_userInfo.nickName.Length > 13) ? string.Format("{0}..", _userInfo.nickName.Substring(0, 11)) : _userInfo.nickName;
		}

		ButtonImage_.gameObject.SetActive( true );

		ServerConnectMgr.Instance.RequestUserPic(_userInfo.userId, _userInfo.picUrl, OnSetAvatarImage);
	}

	private void OnSetAvatarImage(string _friendID, Sprite _image) {
		try
		{
			// The avatar arrives later and is ignored if the parent panel has closed. A destroyed
			// row throws MissingReferenceException, which is caught and logged.
			if (base.gameObject == null)
				return;
			
			if (!ParentObj_.gameObject.activeSelf)
				return;
		
			profileImage.sprite = _image;
		}
		catch(MissingReferenceException)
		{
			GOSLog.Log("InviteUIItem OnSetAvatarImage - GameObject is Missing!!");
		}
	}

	public void OnClickInvite()
	{
		SoundPlayer.instance.PlayEFS("sound_common_button");

		int nPlayCnt = PlayerGameDataMgr.Instance.GetPlayerCount();
		// The invite is sent only while the room has free seats, but the user is recorded as
		// invited and the button hidden either way.
		if(nPlayCnt < PlayerGameDataMgr.Instance.MaxUserCount)
		{
			ServerConnectMgr.Instance.SendKLP_InviteRoomUser(userInfo.userId, nPlayCnt);
			ServerConnectMgr.Instance.SendTrackingEvent("InGame Invitation", "Channel", ServerConnectMgr.Instance.curChannelInfo.tableMoney);
		}


		if(null != ParentObj_)
		{
			ParentObj_.AddInvitedList(userInfo);
		}

		ButtonImage_.gameObject.SetActive( false );
	}
}
