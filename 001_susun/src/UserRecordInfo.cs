/*
 * Shows one player's game record. When data arrives, the panel swaps its loading image for the
 * record group, fills the labels and offers an add-friend button for players who are not yet
 * friends. It hides itself after a fixed delay, and a successful friend request updates the shared
 * friend list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UserRecordInfo : MonoBehaviour
{
    [SerializeField]
    private Text lblWinInfo_;
    [SerializeField]
    private Text lblGoldGain_;
    [SerializeField]
    private Text lblAllKillCnt_;
    [SerializeField]
    private Text lblBonusCnt_;
    [SerializeField]
    private Text lblSpecialCnt_;
    [SerializeField]
    private GameObject imgLoading_;
    [SerializeField]
    private GameObject objRecordGroup_;
	[SerializeField]
	private GameObject Obj_AddFriendBtn;

    /// <summary>
    /// Example: 12 wins with a ratio of 45.5 give "12 WIN (45.50%)", since the ratio is formatted
    /// with two decimals.
    /// </summary>
    readonly string WIN_INFO_FORMAT = "{0} WIN ({1}%)";
    readonly float RECORD_CLOSE_INVOKE_TIME = 3.0f;

	private void OnDisable()
	{
		// Cancels the pending auto-close, so a panel that is hidden and reopened early is not
		// closed by the old timer.
		CancelInvoke ();

		if (Obj_AddFriendBtn != null)
		{
			Obj_AddFriendBtn.SetActive (false);
		}
	}

    public void OnUserProfileRecordReceive (int _UserSlot , float _WinRatio, int _WinCount, long _GoldGain, int _AllKillCnt, int _BonusCnt, int _SpecialCnt)
    {
        SetLoadRecordShow(false);

		// The button is hidden when the seat is empty or the player is already a friend.
		if (Obj_AddFriendBtn != null)
		{
			PlayerData _userData = PlayerGameDataMgr.Instance.GetPlayerDataBySlot (_UserSlot);
				
			if (_userData == null) {
				Obj_AddFriendBtn.SetActive (false);
			} else if (ServerConnectMgr.Instance.CheckMyFriend (_userData.GSN_.ToString ())) {
				Obj_AddFriendBtn.SetActive (false);
			} else {
				Obj_AddFriendBtn.SetActive (true);
			}
		}

		lblWinInfo_.text = string.Format (WIN_INFO_FORMAT, _WinCount, _WinRatio.ToString("F2"));
		lblGoldGain_.text = AppUtilities.GetDisplayChip( _GoldGain , true );
		lblAllKillCnt_.text = _AllKillCnt.ToString();
		lblBonusCnt_.text = _BonusCnt.ToString();
		lblSpecialCnt_.text = _SpecialCnt.ToString();

        // Closes the panel three seconds later through InvokeUserRecordInfoClose.
        Invoke("InvokeUserRecordInfoClose", RECORD_CLOSE_INVOKE_TIME);
    }

    public void SetLoadRecordShow(bool bShow)
    {
        objRecordGroup_.SetActive(!bShow);
        imgLoading_.SetActive(bShow);
    }

    private void InvokeUserRecordInfoClose()
    {
        gameObject.SetActive(false);
    }

	public void ClickedAddBribevelFriend(int _UserSlot)
	{
		// At 30 or more friends, a localized toast is shown and no request is sent.
		if (ServerConnectMgr.Instance.List_MyBribevelFrirendsGSN.Count >=30)
		{
			UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey ("LF_035"),1.0f,true);
			return;
		}

		PlayerData _userData = PlayerGameDataMgr.Instance.GetPlayerDataBySlot (_UserSlot);
		if (_userData != null)
		{
			string _rqUid = _userData.GSN_.ToString ();
			Dictionary<string,object> _data = new Dictionary<string, object>();
			_data.Add ("friend", _rqUid);

			ServerConnectMgr.Instance.RequestApiKLP ( "new_friend_pmanginvite", _data , (_responseData) =>
				{
					Dictionary<string,object> _getData = _responseData["data"] as Dictionary<string,object>;

					int _result = int.Parse(_getData["getResult"].ToString());

					// Results 1 and -1 both count as success: the GSN is added to the friend list
					// once, the button is hidden and all friend covers are refreshed. Result -2
					// shows the same toast as the limit check, and any other result only hides the
					// button.
					if(_result == 1 || _result == -1)
					{
						if (!ServerConnectMgr.Instance.List_MyBribevelFrirendsGSN.Contains(_rqUid))
						{
							ServerConnectMgr.Instance.List_MyBribevelFrirendsGSN.Add (_rqUid);
						}

						Obj_AddFriendBtn.SetActive(false);

						InGameMgr.Instance.UiCTR_Board.userProfileController.UpdateAllUserFriendCoever();
					}
					else if (_result == -2)
					{
						UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey ("LF_035"),1.0f,true);
					}
					else
					{
						Obj_AddFriendBtn.SetActive(false);
					}

				},false);
		}
	}
}
