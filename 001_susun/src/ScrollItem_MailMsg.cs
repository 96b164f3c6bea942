/*
 * Binds one received-mail row to an entry of ServerConnectMgr.Instance.Data_MsgMailList and
 * handles its read and profile buttons. ScrollCellIndex keeps the index in nowIdx and the entry in
 * targetData, then fills in the texts, the read-state styling and the expiry time. Later handlers
 * read the list again through nowIdx. Opening and counting go through the PostController on the
 * Root_Post object. Reading either marks the entry at once or waits for the server reply before
 * SetReadState sets hasGot.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class ScrollItem_MailMsg : MonoBehaviour {

    PostController _cashedPostController = null;

    /// <summary>
    /// Finds the Root_Post root object on first use and caches its PostController. If that object
    /// is missing, it returns null and tries again on the next access.
    /// </summary>
    PostController Root_PostController {
        get{
            if(_cashedPostController == null)
            {
                GameObject t_Root_Post = UiRootMgr.Instance.GetRootGameObject("Root_Post");
                if(t_Root_Post != null)
                {
                    _cashedPostController = t_Root_Post.GetComponent<PostController>();
                }
            }
            return _cashedPostController;
        }
    }

    [SerializeField]
    Image    profileicon;
    [SerializeField]
    Sprite  AdminIcon;

    [SerializeField]
    Image    img_msgBox;
    [SerializeField]
    Sprite[]    msgBoxColors; // 0.eyecatch, 1.normal
    [SerializeField]
    Text        description;
    [SerializeField]
    Color[]     descriptionColors; // 0.eyecatch, 1.normal
    [SerializeField]
    Text        nickname;
    [SerializeField]
    Color[]    nicknameColors; // 0.eyecatch, 1.normal
    [SerializeField]
    Image     remainTimeFrame;
    [SerializeField]
    Color[]    remainTimeFrameColors; // 0.eyecatch, 1.normal


    [SerializeField]
    Text    remainTime;
    [SerializeField]
    Color[]    remainTimeColors; // 0.eyecatch, 1.normal

    // 우편을 받지 않았을 경우만 아래 오브젝트 On
    [SerializeField]
    GameObject  activeFormReadButton;
    [SerializeField]
    GameObject  inactiveFormReadButton;

    /// <summary>
    /// The entry currently shown. OnDisable clears it, so a profile picture that arrives after
    /// hiding is dropped by LoadProfileImage.
    /// </summary>
    AppStructs.MailPostData targetData = null;
    /// <summary>
    /// List index of the bound entry. It stays -1 until ScrollCellIndex succeeds, and
    /// CheckLeftExpireTime cancels itself while it is -1.
    /// </summary>
    int nowIdx = (-1);

    private void OnDisable()
    {
        targetData = null;

        // Stops the five-second expiry refresh that ScrollCellIndex may have started.
        CancelInvoke("CheckLeftExpireTime");
    }

    public void ScrollCellIndex (int _idx)
    {
        if (Root_PostController == null) {
            GOSLog.LogError ("ScrollCellIndex Err : Root_Post is Null");
            return;
        }

        if (ServerConnectMgr.Instance.Data_MsgMailList.Count <= _idx) {
            GOSLog.LogError (string.Format ("ScrollCellIndex Err : ServerConnectMgr.Instance.Data_MsgMailList.Count None Exist Index = {0}", _idx));
            return;
        }

        nowIdx = _idx;

        targetData = ServerConnectMgr.Instance.Data_MsgMailList [_idx];

        string t_Content = string.Empty;

        // Posts whose id starts with "a", or that have no sender or sender "0", are handled as
        // system mail. They show the subject instead of the body, get the admin icon further down,
        // and get a fixed nickname when none is set. That nickname is written into the shared
        // entry itself.
        if (targetData.postId.Substring(0, 1).Equals("a") || string.IsNullOrEmpty(targetData.sender) || "0" == targetData.sender)
        {
            t_Content = targetData.subject;

            if (string.IsNullOrEmpty(targetData.nickname))
            {
                targetData.nickname = "BRIBEVEL CAPSA SUSUN";
            }
        }
        else
        {
            t_Content = targetData.content;
        }

        nickname.text = targetData.nickname;

        // Text over 30 characters is cut to 26 and "..." is added. For example, a 40-character
        // body becomes 29 characters, while exactly 30 characters are kept whole.
        if (30 < t_Content.Length) {
            t_Content = t_Content.Substring (0, 26);
            t_Content = string.Format ("{0}{1}", t_Content, "...");
        }

        description.text = t_Content;

        // 남은시간 확인
        TimeSpan leftTimeSpan = targetData.expireDate - ServerConnectMgr.Instance.NowServerTime;

        // With at least one whole day left, the day count fills the localized format. Otherwise
        // hours and minutes are shown now and again every 5 seconds, so 5 h 7 min reads "05:07".
        if (0 < leftTimeSpan.Days) {
            remainTime.text = string.Format (TableDataMgr.Instance.GetLocalizedTextFromKey ("LH_019"), leftTimeSpan.Days);
        } else {
            CheckLeftExpireTime ();
            InvokeRepeating ("CheckLeftExpireTime", 5f, 5f);
        }

        // read 여부에 대한 처리
        activeFormReadButton.SetActive (false == targetData.hasGot);
        inactiveFormReadButton.SetActive (true == targetData.hasGot);

        int hasGotIdx = targetData.hasGot ? 1 : 0; // hasGot :  0.eyecatch, 1.normal

        img_msgBox.sprite = msgBoxColors [hasGotIdx];
        nickname.color = nicknameColors [hasGotIdx];
        description.color = descriptionColors [hasGotIdx];
        remainTimeFrame.color = remainTimeFrameColors [hasGotIdx];
        remainTime.color = remainTimeColors [hasGotIdx];

        // Same system-mail test as above. Other senders request a picture with LoadProfileImage as
        // the callback, and the icon is left unchanged until it answers.
        if (ServerConnectMgr.Instance.Data_MsgMailList [_idx].postId.Substring (0, 1).Equals ("a") || string.IsNullOrEmpty (targetData.sender) || "0" == targetData.sender) {
            profileicon.sprite = AdminIcon;
        } else if(null != targetData)
        {
            ServerConnectMgr.Instance.RequestUserPic (targetData.sender, targetData.profileUrl, LoadProfileImage);
        }

    }

    /// <summary>
    /// Applies the fetched picture only if it belongs to the sender still bound here. A null
    /// sprite, or a row cleared by OnDisable, leaves the icon as it is.
    /// </summary>
    private void LoadProfileImage(string _gsn, Sprite _sprite)
    {
        if (null == targetData || null == _sprite)
            return;

        if (_gsn == targetData.sender)
        {
            profileicon.sprite = _sprite;
        }
    }

    void CheckLeftExpireTime()
    {
        if (nowIdx <= (-1)) {
            CancelInvoke ("CheckLeftExpireTime");
            return;
        }

        // Shows hours and minutes only. ScrollCellIndex starts this only when less than a whole
        // day is left.
        TimeSpan leftTimeSpan = ServerConnectMgr.Instance.Data_MsgMailList [nowIdx].expireDate - ServerConnectMgr.Instance.NowServerTime;

        remainTime.text = string.Format ("{0:D2}:{1:D2}", leftTimeSpan.Hours, leftTimeSpan.Minutes);
    }

    public void OnBtnClicked(Button _btn)
    {
        SoundPlayer.instance.PlayEFS("sound_common_button");

        // A mail whose expiry is earlier than the server time is not opened. It is removed through
        // the controller and a localized toast is shown.
        if (0 > DateTime.Compare (ServerConnectMgr.Instance.Data_MsgMailList [nowIdx].expireDate, ServerConnectMgr.Instance.NowServerTime)) {
            Root_PostController.RemoveOneItem_MSG(nowIdx);
            UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LH_031"));
            return;
        }

        Root_PostController.OpenMsgMailData (nowIdx);

        // For the read button, posts with an "a" id are marked read at once through
        // AddReadAllMsgId. Other posts send new_mail_read with their id and finish in
        // ReadMsgMailCheck.
        if (_btn.name.Equals ("btn_read")) {
            if (ServerConnectMgr.Instance.Data_MsgMailList [nowIdx].postId.Substring (0, 1).Equals ("a")) {

                ServerConnectMgr.Instance.UserPostCount.AddReadAllMsgId (ServerConnectMgr.Instance.Data_MsgMailList [nowIdx].postId);
                SetReadState ();
                Root_PostController.SetTabMailCount ();

                Root_PostController.OpenMsgMailData (nowIdx);
            } else {
                Dictionary<string, object> _param = new Dictionary<string, object> ();
                _param.Add ("msgId", ServerConnectMgr.Instance.Data_MsgMailList [nowIdx].postId);
                ServerConnectMgr.Instance.RequestApiKLP ("new_mail_read", _param, ReadMsgMailCheck);
            }
        } else {
            Root_PostController.OpenMsgMailData (nowIdx);
        }

    }

    /// <summary>
    /// Ignores a reply whose msgId no longer matches the entry at nowIdx. On a match it marks the
    /// entry read, moves one mail from both unconfirmed counts into msgCount, and refreshes the tab
    /// count.
    /// </summary>
    private void ReadMsgMailCheck(Dictionary<string, object> _reponseData)
    {
        Dictionary<string, object> dataParam = _reponseData["data"] as Dictionary<string, object>;
    
        if (false == dataParam["msgId"].ToString().Equals(ServerConnectMgr.Instance.Data_MsgMailList[nowIdx].postId))
        {
            return;
        }

        SetReadState();
        --ServerConnectMgr.Instance.UserPostCount.msgUnconfirmedCount;
        --ServerConnectMgr.Instance.UserPostCount.totalUnconfirmedCount;
        ++ServerConnectMgr.Instance.UserPostCount.msgCount;
        Root_PostController.SetTabMailCount();

        Root_PostController.OpenMsgMailData(nowIdx);



    }

    /// <summary>
    /// Sets hasGot on the shared list entry, not only on this row, so a later rebinding keeps the
    /// read look. The visuals then switch to index 1.
    /// </summary>
    private void SetReadState()
    {

        ServerConnectMgr.Instance.Data_MsgMailList[nowIdx].hasGot = true; // 보지 않은 상태임 오픈하면 열린 상태로 전환

        activeFormReadButton.SetActive(false);
        inactiveFormReadButton.SetActive(true);

        //  그러면서 배경 이미지가 변경됨 

        int hasGotIdx = ServerConnectMgr.Instance.Data_MsgMailList[nowIdx].hasGot ? 1 : 0;//0.eyecatch, 1.normal
        img_msgBox.sprite = msgBoxColors[hasGotIdx];
        nickname.color = nicknameColors[hasGotIdx];
        description.color = descriptionColors[hasGotIdx];
        remainTimeFrame.color = remainTimeFrameColors[hasGotIdx];
        remainTime.color = remainTimeColors[hasGotIdx];

    }

    public void BtnClicked_Profile()
    {

        if (ServerConnectMgr.Instance.Data_MsgMailList [nowIdx].postId.Substring (0, 1).Equals ("a")) {
            return;
        }

        // OnDisable may have cleared targetData, so it is loaded again from the list.
        if (targetData == null) {
            targetData = ServerConnectMgr.Instance.Data_MsgMailList [nowIdx];
        }

        if (string.IsNullOrEmpty (targetData.sender) || "0" == targetData.sender) {
            return;
        }

        SoundPlayer.instance.PlayEFS ("sound_common_button");

        AppStructs.UserProfileInfo tempInfo = new AppStructs.UserProfileInfo (targetData.sender, targetData.sender, targetData.nickname, targetData.memberType, targetData.profileUrl, 0, 0);

        Root_PostController.ClickedPopupProfile(tempInfo);
    }

}
