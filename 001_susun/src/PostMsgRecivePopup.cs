/*
 * Shows one mail message in a popup, either a sent one or a received one, chosen by an index into
 * ServerConnectMgr's sent or received mail list. SetMsgReciverValue copies the entry's postId,
 * other user's id and list index into fields, and OnDisable clears them. The profile picture
 * arrives later through the SetProfileImage callback. A delete click sends the postId to the
 * server, and the reply removes the row from PostController by the stored index and closes the
 * popup. Which buttons show depends on whether the message was sent, is a notice, or is an
 * ordinary received one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PostMsgRecivePopup : MonoBehaviour {

    private PostController _cashedPostController = null;

    [SerializeField] private Image img_profile = null;
    [SerializeField] private Text lbl_nickname = null;
    [SerializeField] private Text lbl_contencts = null;
    [SerializeField] private GameObject obj_reciveBtn = null;
    [SerializeField] private GameObject obj_delBtnBySended = null;
    [SerializeField] private GameObject obj_noticeBtn = null;
    [SerializeField] private Sprite AdminIcon = null;


    private bool isSendMsgPopup = false;
    private string postId = string.Empty;
    private int useIdx = -1;
    private string userId = "0";
    private string profileURL = string.Empty;

    /// <summary>
    /// Finds the "Root_Post" root on first use and caches its PostController; if the root is absent
    /// it returns null and looks again on the next access.
    /// </summary>
    private PostController Root_PostController {
        get {
            if (_cashedPostController == null) {
                var root = UiRootMgr.Instance.GetRootGameObject("Root_Post");
                if (root != null) {
                    _cashedPostController = root.GetComponent<PostController>();
                }
            }
            return _cashedPostController;
        }
    }


    // 삭제를 위한 UserId
    public string UserID {
        get {
            return userId;
        }
    }


    // 이동을 위한 UserNickName
    public string UserNickName {
        get {
            return lbl_nickname.text;
        }
    }


    /// <summary>
    /// Clearing postId means a delete reply that arrives after closing no longer matches, so
    /// nothing is removed; profileURL and isSendMsgPopup keep their old values.
    /// </summary>
    private void OnDisable() {
        postId = string.Empty;
        useIdx = -1;
        userId = "0";
    }


    /// <summary>
    /// An index of -1 leaves the popup as it was. With _isSend true the entry comes from
    /// Data_MsgSendMailList and the other user is the receiver; with false it comes from
    /// Data_MsgMailList and the other user is the sender.
    /// </summary>
    public void SetMsgReciverValue(int _idx, bool _isSend = true) {
        if (_idx == -1)
            return;

        useIdx = _idx;
        isSendMsgPopup = _isSend;

        // The default avatar is set before any picture request, so the previous message's picture
        // is not shown while the new one loads.
        img_profile.sprite = ServerConnectMgr.Instance.UserAvatarDic["Default"];
        obj_reciveBtn.SetActive(false);
        obj_noticeBtn.SetActive(false);

        if(_isSend) {
            AppStructs.SendMailPostData _tempData = ServerConnectMgr.Instance.Data_MsgSendMailList[_idx];
            lbl_nickname.text = _tempData.nickname;
            lbl_contencts.text = _tempData.content;
            postId = _tempData.postId;
            userId = _tempData.receiver;
            profileURL = _tempData.profileUrl;

            ServerConnectMgr.Instance.RequestUserPic(userId, profileURL, SetProfileImage);
            SetVisibleBtns(_isSend);
        } else {
            AppStructs.MailPostData _tempData = ServerConnectMgr.Instance.Data_MsgMailList[_idx];
            lbl_nickname.text = _tempData.nickname;
            lbl_contencts.text = _tempData.content;
            postId = _tempData.postId;
            userId = _tempData.sender;
            profileURL = _tempData.profileUrl;

            // Notice or System
            if (postId.Substring(0, 1).Equals("a") || string.IsNullOrEmpty(_tempData.sender) || _tempData.sender.Equals("0")) {
                img_profile.sprite = AdminIcon;
                SetVisibleBtns(_isSend, true);
            } else {
                ServerConnectMgr.Instance.RequestUserPic(userId, profileURL, SetProfileImage);
                SetVisibleBtns(_isSend);
            }
        }
    }


    /// <summary>
    /// Sent: only the delete button. Received: the notice button when _isNotice, otherwise the
    /// receive button. _isNotice has no effect when _isSend is true.
    /// </summary>
    private void SetVisibleBtns(bool _isSend, bool _isNotice = false) {
        if (_isSend) {
            obj_delBtnBySended.SetActive(true);
            obj_reciveBtn.SetActive(false);
            obj_noticeBtn.SetActive(false);
        } else {
            obj_delBtnBySended.SetActive(false);
            if(_isNotice) {
                obj_reciveBtn.SetActive(false);
                obj_noticeBtn.SetActive(true);
            } else {
                obj_reciveBtn.SetActive(true);
                obj_noticeBtn.SetActive(false);
            }
        }
    }


    // 프로필 이미지가 변경됐을때 실행되는 함수
    private void SetProfileImage(string _gsn, Sprite _sprite) {
        // A picture can arrive after the popup has moved to another message; comparing with the
        // current userId drops pictures for anyone else.
        if (_gsn == userId)
            img_profile.sprite = _sprite;
    }


    #region Button Function


    /// <summary>
    /// Only a button named Btn_close does anything here.
    /// </summary>
    public void OnClickBtn(Button clickBtn) {
        if (clickBtn.name.Equals("Btn_close")) {
            SoundPlayer.instance.PlayEFS("sound_common_button");
            ClosePopup();
        }

    }


    // 팝업 닫기
    private void ClosePopup() {
        gameObject.SetActive(false);
    }


    public void OnClickSendDelete() {
        SoundPlayer.instance.PlayEFS("sound_common_button");

        //삭제 시작
        if (postId.Length > 0) {
            // The postId guard means no request goes out once OnDisable has emptied it.
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("msgId", postId);

            ServerConnectMgr.Instance.RequestApiKLP("new_mail_senddel", dic, ResponseSendDelMail, false);
        }
    }


    
    // 특정 아이템 삭제
    private void ResponseSendDelMail(Dictionary<string, object> _response) {
        Dictionary<string, object> data = (_response["data"] as Dictionary<string, object>);
        // The reply is matched against the current postId, and removal uses useIdx, so that index
        // must still point at the same row of the sent list.
        if (data["msgId"].ToString().Equals(postId)) {
            Root_PostController.RemoveOneItem_SendMSG(useIdx);
            ClosePopup();
        }
    }
    #endregion
}
