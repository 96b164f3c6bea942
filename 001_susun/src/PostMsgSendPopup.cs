/*
 * Lets the player pick message recipients and write text, then sends it and records each delivered
 * copy in the local sent-mail list. sendMsgUserList holds the current selection: opening the
 * selector snapshots it into confirmedUserList, each tab switch clears it and requests a friend
 * list whose reply rebuilds memberInfoList for loopScroll_UserSelect. Btn_delete restores the
 * snapshot, while Btn_select_on rebuilds the confirmed recipient view. Input-field events drive
 * the text label, the character counter and the send button, which needs at least one recipient
 * and some text. A successful send refreshes PostController and closes the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One candidate or selected recipient; gsn is what the send request carries, and nickname,
/// profileUrl and memberType are copied into the local sent record after a send.
/// </summary>
public class MsgMemberInfo{
    public int memberType = 0;
    public string gsn = string.Empty;
    public string nickname = string.Empty;
    public string profileUrl = string.Empty;
}

public class PostMsgSendPopup : MonoBehaviour {
    private PostController _cashedPostController = null;

    [SerializeField] private GameObject obj_writeSelectPopup = null;
    [SerializeField] private GameObject btn_SendUserSelect = null;
    [SerializeField] private GameObject contentsNode = null;
    [SerializeField] private GameObject obj_noneUserSelectText = null;
    [SerializeField] private InputField lpl_sendMsgText = null;
    [SerializeField] private Text lbl_sendMsgText = null;
    [SerializeField] private Text lbl_sendMsgTextCount = null;
    [SerializeField] private Button btn_sendMsgText = null;
    [SerializeField] private GameObject btn_EnableSendMsg = null;
    [SerializeField] private GameObject btn_DisableSendMsg = null;
    [SerializeField] private ScrollRect Scroll_sendMsg = null;


    [SerializeField] private GameObject btn_EnableSelectUser = null;
    [SerializeField] private GameObject btn_DisableSelectUser = null;
    [SerializeField] private Text lbl_EnableSelectUserCount = null;

    [SerializeField] private GameObject obj_threeTab = null;
    [SerializeField] private GameObject obj_twoTab = null;
    [SerializeField] private Text[] lbl_threeTabText = null;
    [SerializeField] private GameObject[] obj_threeTabArrow = null;
    [SerializeField] private Text[] lbl_twoTabText = null;
    [SerializeField] private GameObject[] obj_twoTabArrow = null;
    [SerializeField] private Transform userScrollView = null;
    [SerializeField] private GameObject obj_userSelectNoneUserNoti = null;
    [SerializeField] private LoopScrollRect loopScroll_ConfiremSelect = null;

    [SerializeField] private LoopScrollRect loopScroll_UserSelect = null;

    [SerializeField] private GameObject btn_SelectUser = null;
    [SerializeField] private GameObject btn_noSelectUser = null;
    [SerializeField] private Text lbl_selectUserText = null;
    [SerializeField] private Text lbl_selectUserTextCancel = null;
    [SerializeField] private Text lbl_notiSelectUserNone = null;
    [SerializeField] private GameObject obj_notiMsgEmpty = null;

    /// <summary>
    /// The two values follow tab indexes 0 and 1 of OnClickFriendTwoTab.
    /// </summary>
    public enum SelectTab { PAMANG = 0, GOOGLE };
    public SelectTab selectWriteUserTab;

    /// <summary>
    /// Current selection, read by the confirmed view, the send buttons and the send request;
    /// confirmedUserList is the copy taken when the selector opens, so Btn_delete can put it back.
    /// </summary>
    private List<MsgMemberInfo> sendMsgUserList = new List<MsgMemberInfo>();
    private List<MsgMemberInfo> confirmedUserList = new List<MsgMemberInfo>();
    /// <summary>
    /// -1 means no tab is loaded; OnClickUserSelect resets it so that tab 0 is requested again each
    /// time.
    /// </summary>
    private int currentTabIdx = -1;

    /// <summary>
    /// Emptied and rebuilt by each list reply; AddReplyUserData also appends to it.
    /// </summary>
    public List<MsgMemberInfo> memberInfoList = new List<MsgMemberInfo>();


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


    public List<MsgMemberInfo> GetMsgUserList() {
        return sendMsgUserList;
    }


    public void AddInsertSelectCheckUser(MsgMemberInfo _item) {
        sendMsgUserList.Add(_item); ;
    }


    /// <summary>
    /// List.Remove compares by reference, as MsgMemberInfo declares no Equals; only the first match
    /// is removed and a missing item changes nothing.
    /// </summary>
    public void DeleteSelectCheckUser(MsgMemberInfo _item) {
        var removeData = sendMsgUserList.Remove(_item);
    }


    /// <summary>
    /// Adds the member both to the selection and to memberInfoList.
    /// </summary>
    public void AddReplyUserData (MsgMemberInfo _member) {
        AddInsertSelectCheckUser(_member);
        memberInfoList.Add(_member);
    }


    /// <summary>
    /// Listeners are added in Start, so they are registered once even though OnEnable runs on every
    /// showing.
    /// </summary>
    void Start() {

        #region 텍스트 인풋필드 설정
        lpl_sendMsgText.onValueChanged.AddListener(delegate { UpdateMsgTextField(); });
        lpl_sendMsgText.onEndEdit.AddListener(delegate { OnEditEnd_Msg(); });
        #endregion
    }


    /// <summary>
    /// Each opening starts empty: no recipients, no confirmed cells, no text, counter "(0/500)",
    /// send disabled. confirmedUserList is not cleared here, but OnClickUserSelect replaces it
    /// before it is read.
    /// </summary>
    private void OnEnable() {
        sendMsgUserList.Clear();
        loopScroll_ConfiremSelect.ClearCells();

        //자유입력 초기화
        lpl_sendMsgText.text = string.Empty;
        lbl_sendMsgText.text = string.Empty;
        lbl_sendMsgTextCount.text = string.Format("({0}/500)", lbl_sendMsgText.text.Length);

        obj_userSelectNoneUserNoti.SetActive(true);
        btn_EnableSendMsg.SetActive(false);
        btn_DisableSendMsg.SetActive(true);
        obj_notiMsgEmpty.SetActive(true);
    }


    #region Button Function


    #region - 외부(Post메인) 닫기 버튼 -
    //외부 닫기 버튼
    public void OnCloseBtnClick() {
        SoundPlayer.instance.PlayEFS("sound_common_button");
        ClosePopup();

    }
    #endregion


    #region - 닫기 버튼 -
    //닫기
    private void ClosePopup() {
        gameObject.SetActive(false);
    }


    /// <summary>
    /// The back key first closes the selector if it is open; only a later press closes the whole
    /// popup.
    /// </summary>
    public void BackKeyClose() {
        SoundPlayer.instance.PlayEFS("sound_common_button");

        if (obj_writeSelectPopup.activeSelf)
            obj_writeSelectPopup.SetActive(false);
        else
            ClosePopup();
    }
    #endregion


    #region - 기능 버튼 -
    //사용자 선택 버튼
    public void OnClickUserSelect() {
        // Order matters: the snapshot is taken before OnClickFriendTwoTab(0) clears
        // sendMsgUserList, and resetting currentTabIdx skips that method's same-tab early return.
        currentTabIdx = -1;
        confirmedUserList = new List<MsgMemberInfo>(sendMsgUserList);
        obj_writeSelectPopup.SetActive(true);
        obj_threeTab.SetActive(false);
        obj_twoTab.SetActive(true);
        OnClickFriendTwoTab(0);
        btn_EnableSelectUser.SetActive(false);
        btn_DisableSelectUser.SetActive(true);
    }

    private void UpdateNicknameWindow() {
        // totalCount is set by the list replies before they call this.
        if (loopScroll_UserSelect.totalCount <= 0) {
            // The empty-list message differs per tab: LF_033 for Bribevel, LF_034 for the other list.
            if (selectWriteUserTab == SelectTab.PAMANG)
                lbl_notiSelectUserNone.text = TableDataMgr.Instance.GetLocalizedTextFromKey("LF_033");
            else
                lbl_notiSelectUserNone.text = TableDataMgr.Instance.GetLocalizedTextFromKey("LF_034");
            lbl_notiSelectUserNone.gameObject.SetActive(true);
        } else
            lbl_notiSelectUserNone.gameObject.SetActive(false);
    }


    //메시지 입력 -  셋팅/ 최대 글자수 500
    public void UpdateMsgTextField() {
        // The send button turns on only with at least one recipient and non-empty label text.
        if(sendMsgUserList.Count > 0) {
            if (lbl_sendMsgText.text.Length == 0) {
                btn_EnableSendMsg.SetActive(false);
                btn_DisableSendMsg.SetActive(true);
            } else {
                btn_EnableSendMsg.SetActive(true);
                btn_DisableSendMsg.SetActive(false);
            }
        } else {
            btn_EnableSendMsg.SetActive(false);
            btn_DisableSendMsg.SetActive(true);
        }

        // The counter shows the label's length, e.g. "hello" gives "(5/500)".
        lbl_sendMsgText.text = lpl_sendMsgText.text;
            
        lbl_sendMsgTextCount.text = string.Format("({0}/500)", lbl_sendMsgText.text.Length);

        if (lbl_sendMsgText.text.Length == 0) {
            obj_notiMsgEmpty.SetActive(true);
        } else {
            obj_notiMsgEmpty.SetActive(false);
        }
    }


    // 메시지 입력 종료
    public void OnEditEnd_Msg() {
        // Re-enables the button that OnClickInputFieldEnable disabled, hides the field and scrolls
        // the message view to the bottom, which a normalized position of 0 means.
        UpdateMsgTextField();
        btn_sendMsgText.interactable = true;
        lpl_sendMsgText.gameObject.SetActive(false);
        Scroll_sendMsg.verticalNormalizedPosition = 0f;
    }


    // 전송 버튼 체크
    public void UpdateCheckSendBtn() {
        // Checks recipients only, not whether any text was written.
        if (sendMsgUserList.Count > 0) {
            btn_EnableSendMsg.SetActive(true);
            btn_DisableSendMsg.SetActive(false);
        } else {
            btn_EnableSendMsg.SetActive(false);
            btn_DisableSendMsg.SetActive(true);
        }
    }


    //-메세지 보내기
    public void SendMsgClick() {
        SoundPlayer.instance.PlayEFS("sound_common_button");

        // "receiver" is an array of gsn values in selection order; the content comes from the
        // label, which mirrors the input field.
        List<string> _tempList = new List<string>();
        for (int i = 0; i < sendMsgUserList.Count; i++) {
            _tempList.Add(sendMsgUserList[i].gsn);
        }

        Dictionary<string, object> dicData = new Dictionary<string, object>();
        dicData.Add("receiver", _tempList.ToArray());
        dicData.Add("msgContent", lbl_sendMsgText.text);

        //메세지
        ServerConnectMgr.Instance.RequestApiKLP("new_mail_send", dicData, ResponseMessageResult, false);
    }

    private void ResponseMessageResult(Dictionary<string, object> _responseData) {
        Dictionary<string, object> data = _responseData["data"] as Dictionary<string, object>;
        // getResult 1 is success, -2 shows the LF_043 toast for 2 seconds, and any other value
        // opens the network error alert whose callback restarts the game.
        int response_getResult = int.Parse(data["getResult"].ToString());
        if (response_getResult == 1) {
            List<object> jsonListData = data["send"] as List<object>;
            for (int i = 0; i < jsonListData.Count; i++) {
                Dictionary<string, object> detailSend = jsonListData[i] as Dictionary<string, object>;
                //gsn을 이용한 닉네임 찾기
                MsgMemberInfo find = sendMsgUserList.Find(c => c.gsn == detailSend["gsn"].ToString());
                if(find != null) {
                    AppStructs.SendMailPostData _tempdata = new AppStructs.SendMailPostData();
                    _tempdata.postId = detailSend["postId"].ToString();
                    _tempdata.nickname = find.nickname;
                    _tempdata.profileUrl = find.profileUrl;
                    _tempdata.memberType = find.memberType;
                    _tempdata.receiver = find.gsn;
                    _tempdata.subject = string.Empty;
                    _tempdata.content = lpl_sendMsgText.text;
                    ServerConnectMgr.Instance.Data_MsgSendMailList.Add(_tempdata);
                    
                }
            }
            // The list is refreshed once, after all records are appended.
            Root_PostController.UpdateScrollMsgMailList();
            ClosePopup();

        } else if (response_getResult == -2) {
            UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LF_043"), 2f, true);
        } else {
            UiRootMgr.Instance.Dialog.ShowNetErrAlert((_result) => {
                UiRootMgr.Instance.RestartGame();
            });
        }
    }


    #endregion
    #endregion


    #region UserSelect 메소드


    //리턴(확인/닫기)
    public void OnUserSelectBoxClickButton(Button _btn) {
        // Button names other than these two are ignored.
        if (_btn.name.Equals("Btn_delete")) {
            obj_writeSelectPopup.SetActive(false);
            sendMsgUserList.Clear();
            sendMsgUserList.AddRange(confirmedUserList);

        } else if (_btn.name.Equals("Btn_select_on")) {
            // Confirm rebuilds the recipient list and re-evaluates the send button. Btn_delete
            // closes and puts back the selection confirmed before the selector opened.
            obj_writeSelectPopup.SetActive(false);
            // totalCount is set inside this call before UpdateFriendTabWindow reads it for the
            // empty notice.
            OnUpdateSelectUserScrollView();
            UpdateMsgTextField();
        }
    }


    //선택 사용자 버튼
    public void OnUpdateSelectUserScrollView() {
        //리스트 삭제
        loopScroll_ConfiremSelect.ClearCells();

        //리스트 초기화
        loopScroll_ConfiremSelect.verticalNormalizedPosition = 1f;

        //선택 표시
        loopScroll_ConfiremSelect.totalCount = sendMsgUserList.Count;
        loopScroll_ConfiremSelect.RefillCells();

        UpdateFriendTabWindow();
    }


    // 보내기 버튼의 텍스트 업데이트
    public void UpdateCheckUserSelectBtn() {
        // Both buttons are hidden first so exactly one ends up shown; LF_041 is filled with the
        // selection count (0 when empty) and 10.
        btn_SelectUser.SetActive(false);
        btn_noSelectUser.SetActive(false);
        if (sendMsgUserList.Count > 0) {
            btn_SelectUser.SetActive(true);
            lbl_selectUserText.text = string.Format(TableDataMgr.Instance.GetLocalizedTextFromKey("LF_041"), sendMsgUserList.Count, 10);

        }
        else {
            btn_noSelectUser.SetActive(true);
            lbl_selectUserTextCancel.text = string.Format(TableDataMgr.Instance.GetLocalizedTextFromKey("LF_041"), 0, 10);
        }
    }

    #endregion


    #region AddFriend 메소드


    //-f2 탭
    public void OnClickFriendTwoTab(int _idx) {
        // Tapping the tab already shown returns without a new request.
        if (currentTabIdx == _idx)
            return;

        currentTabIdx = _idx;
        obj_twoTab.SetActive(true);

        // Resets every label to the unselected color and hides every arrow; obj_twoTabArrow is
        // indexed alongside lbl_twoTabText, so it needs at least as many entries.
        for (int i = 0; i < lbl_twoTabText.Length; i++) {
            lbl_twoTabText[i].color = new Color32(119, 100, 92, 255);
            obj_twoTabArrow[i].SetActive(false);

        }


        // Old rows are cleared and the list scrolled to the top before the request; the reply
        // fills it later.
        loopScroll_UserSelect.ClearCells();
        loopScroll_UserSelect.verticalNormalizedPosition = 1f;


        switch (_idx) {
            case 0:
                selectWriteUserTab = SelectTab.PAMANG;
                ServerConnectMgr.Instance.RequestApiKLP("new_friend_pmanglist", null, CheckBribevelPlayersList, false);

                break;
            case 1:
                selectWriteUserTab = SelectTab.GOOGLE;
                ServerConnectMgr.Instance.RequestApiKLP("new_friend_players", null, CheckPlayersList, false);
                break;
        }
        // Switching tabs empties the selection; picks made before the selector opened survive only
        // in confirmedUserList.
        sendMsgUserList.Clear();

        lbl_twoTabText[_idx].color = Color.white;
        obj_twoTabArrow[_idx].SetActive(true);
    }


    //Pmang찾기
    public void CheckBribevelPlayersList(Dictionary<string, object> _responseData) {
        List<object> jsonListData = _responseData["data"] as List<object>;

        memberInfoList.Clear();

        // totalCount is set before memberInfoList is filled, but RefillCells runs only after the
        // loop, so refilled cells see the full list; an empty reply gives a count of 0 and the
        // empty-list text.
        loopScroll_UserSelect.totalCount = jsonListData.Count;
        for (int i = 0; i < jsonListData.Count; i++) {
            MsgMemberInfo info = new MsgMemberInfo();
            Dictionary<string, object> detailFriends = jsonListData[i] as Dictionary<string, object>;
            info.gsn = detailFriends["gsn"].ToString();
            // memberType is read with int.Parse and chips with Int64.Parse, so those fields must
            // hold numbers.
            info.memberType = int.Parse(detailFriends["memberType"].ToString());
            info.nickname = detailFriends["nickname"].ToString();
            info.profileUrl = detailFriends["profileUrl"].ToString();
            
            Int64 chips = Int64.Parse(detailFriends["chips"].ToString());
            string expireTime = detailFriends["expireTime"].ToString();


            memberInfoList.Add(info);
        }

        loopScroll_UserSelect.RefillCells();
        UpdateNicknameWindow();
    }


    //구글찾기
    public void CheckPlayersList(Dictionary<string, object> _responseData) {
        List<object> jsonListData = _responseData["data"] as List<object>;
        memberInfoList.Clear();

        // Same order as the Bribevel list: set the count, rebuild memberInfoList, then refill.
        loopScroll_UserSelect.totalCount = jsonListData.Count;
        for (int i = 0; i < jsonListData.Count; i++) {
            MsgMemberInfo info = new MsgMemberInfo();
            Dictionary<string, object> detailFriends = jsonListData[i] as Dictionary<string, object>;
            info.gsn = detailFriends["gsn"].ToString();
            string memberId = detailFriends["memberId"].ToString();
            info.memberType = int.Parse(detailFriends["memberType"].ToString());
            info.nickname = detailFriends["nickname"].ToString();
            info.profileUrl = detailFriends["profileUrl"].ToString();

            memberInfoList.Add(info);
        }

        loopScroll_UserSelect.RefillCells();
        UpdateNicknameWindow();
    }


    //-친구탭 윈도우
    private void UpdateFriendTabWindow() {
        // The notice shows whenever the confirmed view has no rows.
        if (loopScroll_ConfiremSelect.totalCount > 0)
            obj_userSelectNoneUserNoti.SetActive(false);
        else
            obj_userSelectNoneUserNoti.SetActive(true);
    }


    //전송 게시판에서 InputField 활성화
    public void OnClickInputFieldEnable() {
        // Input 필드 재설정
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            // On Android and iPhone the field is moved under UiRootMgr's transform as its first
            // child; the parent check makes this happen only once.
            if(!lpl_sendMsgText.transform.parent.Equals(UiRootMgr.Instance.transform)) {
                lpl_sendMsgText.transform.SetParent(UiRootMgr.Instance.transform);
                lpl_sendMsgText.transform.SetAsFirstSibling();
            }
        }

        lpl_sendMsgText.gameObject.SetActive(true);
        lpl_sendMsgText.ActivateInputField();
        // The send-text button stays disabled while editing until OnEditEnd_Msg turns it back on.
        btn_sendMsgText.interactable = false;
    }

    #endregion
}
