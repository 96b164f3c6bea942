/*
 * Shows one player in a grid. SetPlayerData stores the profile and the owning FriendsController,
 * fills the nickname, sets the friend marker and asks ServerConnectMgr for the avatar, which
 * arrives later in GetAvatarResult. The cell can be disabled or refilled before the image returns,
 * so the callback applies the sprite only if the stored user id still matches.
 */
using UnityEngine;
using UnityEngine.UI;


public class gridItem_Players : MonoBehaviour
{
	[SerializeField] private Image img_Profile;
    [SerializeField] private Text lbl_nickName;
    [SerializeField] private GameObject Obj_MyFriendCover;

    [SerializeField] private Sprite sprite_Default;

    private AppStructs.UserProfileInfo NowUserInfo;

    private FriendsController FriendsCtr;
    
	void Start()
    {
	}

    void OnDisable()
    {
        NowUserInfo = null;
        lbl_nickName.text = "anonymous";
        img_Profile.sprite = sprite_Default;
    }

    public void SetPlayerData(AppStructs.UserProfileInfo _userInfo, FriendsController _frCtr)
    {
        NowUserInfo = _userInfo;
        FriendsCtr = _frCtr;

        img_Profile.sprite = sprite_Default;

        // Names longer than 13 characters become their first 11 characters plus "..", so a
        // 15-character name displays as 13 characters.
        lbl_nickName.text = _userInfo.nickName.Length > 13 ? string.Format("{0}..", _userInfo.nickName.Substring(0, 11)) : _userInfo.nickName;

        RefreshFriendCover();

        ServerConnectMgr.Instance.RequestUserPic(_userInfo.userId, _userInfo.picUrl, GetAvatarResult);
    }

    public void GetAvatarResult(string _uid, Sprite _imgAvatar)
    {
        if (NowUserInfo != null)
        {
            if (NowUserInfo.userId.Equals(_uid))
            {
                img_Profile.sprite = _imgAvatar;

                // Range(0, 100) yields 0 to 99, so the values 0 to 29 (30 in 100 loads) show the
                // gold effect.
                if (UnityEngine.Random.Range(0, 100) < 30)
                    Invoke("ShowGoldEff", 0.2f);   // 0.2 딜레이 줌
            }
        }
    }

    void ShowGoldEff()
    {
        UiRootMgr.Instance.GetEff.ShowGetGoldEff(img_Profile.transform.position);
    }





    public void BtnClicked_Profile()
    {
        SoundPlayer.instance.PlayEFS("sound_common_button");

        FriendsCtr.ClickedPopupProfile(NowUserInfo);
    }



    public void RefreshFriendCover()
    {
        if (NowUserInfo == null) { return; }

        if (ServerConnectMgr.Instance.CheckMyFriend(NowUserInfo.userId) == true)
        {
            Obj_MyFriendCover.SetActive(true);
        }
        else
        {
            Obj_MyFriendCover.SetActive(false);
        }
    }
}
