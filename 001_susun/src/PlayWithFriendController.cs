/*
 * Controls the play-with-friend panel: on activation it shows a guest-login prompt only for guest
 * members, and its buttons open the login dialog or close this panel and open the create-room or
 * search-room panel.
 */
using UnityEngine;

public class PlayWithFriendController : RootPanUi
{
    [SerializeField] private GameObject Pan_GuestLogin;

    public override void SetActiveRootPan(bool isActive)
    {
        if (isActive)
        {
            // The prompt is updated only on activation, and deactivation leaves it as it was.
            if (ServerConnectMgr.Instance.UserGameInfo.memberGuest)
            {
                Pan_GuestLogin.SetActive(true);
            }
            else
            {
                Pan_GuestLogin.SetActive(false);
            }
        }

        base.SetActiveRootPan(isActive);
    }

    public void BtnClickedLoginBBM()
    {
        UiRootMgr.Instance.Dialog.ShowGotoLogin(null);
    }

    public void OnEventClose()
    {
        SoundPlayer.instance.PlayEFS("sound_common_button", false, true, null);
        UiRootMgr.Instance.SetActiveRootPan("Root_PlayWithFriend", false, null);
    }

    public void OnEventCreateRoom()
    {
        SoundPlayer.instance.PlayEFS("sound_common_button", false, true, null);
        // This panel is closed before the target panel is opened.
        UiRootMgr.Instance.SetActiveRootPan("Root_PlayWithFriend", false, null);
        UiRootMgr.Instance.SetActiveRootPan("Root_CreateRoom", true, null);
    }

    public void OnEventSearchRoom()
    {
        SoundPlayer.instance.PlayEFS("sound_common_button", false, true, null);
        UiRootMgr.Instance.SetActiveRootPan("Root_PlayWithFriend", false, null);
        UiRootMgr.Instance.SetActiveRootPan("Root_SearchRoom", true, null);
    }
}
