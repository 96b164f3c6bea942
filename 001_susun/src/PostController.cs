/*
 * Runs a three-tab mailbox panel for friend hearts, gifts and messages, with received and sent
 * sub-tabs for messages. All mail lists and counters live on ServerConnectMgr.Instance. Showing
 * the panel first requests new_mail_count. PostCountCheck compares those counts with the cached
 * lists, sets the per-tab needNewCheck flags and then enables the object, so OnEnable or Start
 * runs ViewCheck to drop expired mail and pick a tab. SetSelectTab either reuses cached mail, asks
 * for newer mail with orderType "up", or leaves EndScroll_* to page older mail with "down" into
 * the LoopScrollRect lists. The isCheckServerData flag lets only one of these list requests run at
 * a time, and the claim-all and send-all flows chain one request per mail through their response
 * callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Both SetActiveRootPan overrides hide the panel at once through the base class. Showing it waits
/// for the count response, because PostCountCheck is the step that activates the GameObject.
/// </summary>
public class PostController : RootPanUi
{

    /// <summary>
    /// Content panels. SetSelectTab hides all four and then enables at most one, so only one list
    /// is visible at a time.
    /// </summary>
    [SerializeField] GameObject Pan_friendMail;
    [SerializeField] GameObject Pan_giftMail;
    [SerializeField] GameObject Pan_msgReciveMail;
    [SerializeField] GameObject Pan_msgSendMail;

    /// <summary>
    /// Each scroll's totalCount is kept equal to the Count of its matching ServerConnectMgr list,
    /// and cells are rebuilt with RefillCells or removed one at a time to match.
    /// </summary>
    [SerializeField] LoopScrollRect scroll_friendMail;
    [SerializeField] LoopScrollRect scroll_giftMail;
    [SerializeField] LoopScrollRect scroll_msgMail;
    [SerializeField] LoopScrollRect scroll_msgSendMail;

    /// <summary>
    /// Tab backgrounds. On a UI refresh they are reset to the unselected Color32 with alpha 128,
    /// and the selected one is then tweened to alpha 255.
    /// </summary>
    [SerializeField] Image img_tabFriend;
    [SerializeField] Image img_tabGift;
    [SerializeField] Image img_tabMsg;

    [SerializeField] Text lbl_tabFriendLabel;
    [SerializeField] Text lbl_tabGiftLabel;
    [SerializeField] Text lbl_tabMsgLabel;

    /// <summary>
    /// Indexed by tab number. SetSelectTab ends with tabArrow[_tabIdx].SetActive(true), so entries
    /// 0, 1 and 2 must exist and belong to Friend, Gift and Msg.
    /// </summary>
    [SerializeField] GameObject[] tabArrow;

    /// <summary>
    /// Count badges per tab. The Plus object is shown only when the count is above 99, and the
    /// label is then pinned to "99".
    /// </summary>
    [SerializeField] GameObject Obj_tabFriendCount;
    [SerializeField] GameObject Obj_tabFriendCountPlus;
    [SerializeField] GameObject Obj_tabGiftCount;
    [SerializeField] GameObject Obj_tabGiftCountPlus;
    [SerializeField] GameObject Obj_tabMsgCount;
    [SerializeField] GameObject Obj_tabMsgCountPlus;

    [SerializeField] Text lbl_tabFriendCount;
    [SerializeField] Text lbl_tabGiftCount;
    [SerializeField] Text lbl_tabMsgCount;

    /// <summary>
    /// DOTween sequences for the tab highlight. A new sequence is made on each tab selection, and
    /// its last tween clears isTabChanging.
    /// </summary>
    Sequence Seq_tabFriend;
    Sequence Seq_tabGfit;
    Sequence Seq_tabMSg;

    /// <summary>
    /// The enum order Friend=0, Gift=1, Msg=2 is relied on. The order must match the int tab
    /// indices passed to SetSelectTab and the cast of customOpenPage.
    /// </summary>
    public enum PostTab { Friend, Gift, Msg };
    public PostTab NowPostTab;

    [SerializeField] GameObject Pan_EmptyMailText;
    [SerializeField] Text lbl_emptyMailText;

    [SerializeField] GameObject Pan_PopupMsgMail;
    [SerializeField] GameObject Obj_BtnPopupMsgDelete;
    [SerializeField] Text lbl_msgPopupTitle;
    [SerializeField] Text lbl_msgPopupContent;
    /// <summary>
    /// Message sub-tab labels and arrows. Index 0 is the received list and index 1 is the sent
    /// list, as set up in SetSelectTab and SetSelectMsgSubTab.
    /// </summary>
    [SerializeField] LocalizeText[] lbl_msgSubTab;
    [SerializeField] GameObject[] obj_msgSubTabArrow;
    [SerializeField] GameObject obj_msgMailSubTab;

    [SerializeField] PostMsgRecivePopup obj_msgRecivePopup;
    [SerializeField] PostMsgSendPopup obj_msgSendPopup;
    /// <summary>
    /// Read-only access to the two message popups for other scripts.
    /// </summary>
    public PostMsgRecivePopup postMsgReciverPopup { get { return obj_msgRecivePopup; } }
    public PostMsgSendPopup postMsgSendPopup { get { return obj_msgSendPopup; } }

    [SerializeField] GameObject obj_heartAllBtnGroup;
    [SerializeField] GameObject obj_heartGuestLogin;

    [SerializeField] ProfileController ProfilePopupCtr;

    /// <summary>
    /// Set by PostCountCheck when a server count disagrees with the cached list. SetSelectTab reads
    /// a flag to ask the server for newer mail of that type and then clears it.
    /// </summary>
    bool needNewCheck_FrMail;
    bool needNewCheck_giftMail;
    bool needNewCheck_msgMail;

    /// <summary>
    /// Set on every ViewCheck and cleared after the message tab has been built once, so the notice
    /// list is fetched again at most once per opening.
    /// </summary>
    bool needRefresh_allMsgMail;

    /// <summary>
    /// True from the start of a UI-refreshing SetSelectTab until the tab tween completes.
    /// TabBtnClicked ignores clicks while it is set.
    /// </summary>
    bool isTabChanging;
    /// <summary>
    /// Shared guard for list requests. It is set before a paging or insert request and cleared in
    /// the callback. EndScroll_* return early and tab clicks are ignored while it is set.
    /// </summary>
    bool isCheckServerData;

    /// <summary>
    /// Unity calls OnEnable before Start on the first activation. This flag keeps that first
    /// OnEnable from running ViewCheck a second time.
    /// </summary>
    bool isStart;
    /// <summary>
    /// Remembers which message sub-tab was chosen last, so that SetEmptyPanView picks the matching
    /// empty-list text.
    /// </summary>
    bool bSendMsg = false;
    /// <summary>
    /// False means the next ResponseSendMsgList replaces the sent list; true means it appends an
    /// older page.
    /// </summary>
    bool isSendMsgListAppend = false;
    /// <summary>
    /// A tab index requested by the caller through SetActiveRootPan(bool, object). The value -1
    /// means none, and OnDisable restores it.
    /// </summary>
    int customOpenPage = -1;

    /// <summary>
    /// First activation. Mark the panel started and build the view once.
    /// </summary>
    void Start()
    {
        isStart = true;

        ViewCheck();
    }

    /// <summary>
    /// Later activations, including the one at the end of PostCountCheck, rebuild the view with
    /// fresh pruning and tab choice.
    /// </summary>
    void OnEnable()
    {
		if(isStart)
		{
            ViewCheck();
        }
    }
    /// <summary>
    /// Resets all three received-mail scrolls to empty and to the top, then drops expired mail from
    /// the three cached lists, then selects the opening tab. Clearing the cells first means
    /// SetSelectTab sees totalCount differing from any non-empty list and refills it.
    /// </summary>
    void ViewCheck()
	{
        needRefresh_allMsgMail = true;

        scroll_friendMail.ClearCells();
        scroll_friendMail.verticalNormalizedPosition = 1f;

        scroll_giftMail.ClearCells();
        scroll_giftMail.verticalNormalizedPosition = 1f;

        scroll_msgMail.ClearCells();
        scroll_msgMail.verticalNormalizedPosition = 1f;

        // A single server timestamp is used for all three lists, so they are pruned against the
        // same instant.
        System.DateTime nowDate = ServerConnectMgr.Instance.NowServerTime;

        // 프렌드메일리스트 오래된 메일들 없애기
        if (ServerConnectMgr.Instance.Data_FriendMailList.Count > 0)
        {
            // Iterates backwards so that RemoveAt never shifts an index the loop has not visited
            // yet.
            for (int i = ServerConnectMgr.Instance.Data_FriendMailList.Count - 1; i >= 0; i--)
            {
                // DateTime.Compare(...) < 0 means expireDate is strictly earlier than now. Mail
                // expiring exactly at nowDate is kept.
                if (System.DateTime.Compare(ServerConnectMgr.Instance.Data_FriendMailList[i].expireDate, nowDate) < 0)
                {
                    ServerConnectMgr.Instance.Data_FriendMailList.RemoveAt(i);
                }
            }
        }

        // 기프트메일리스트 오래된 메일들 없애기
        if (ServerConnectMgr.Instance.Data_GiftMailList.Count > 0)
        {
            for (int i = ServerConnectMgr.Instance.Data_GiftMailList.Count - 1; i >= 0; i--)
            {
                if (System.DateTime.Compare(ServerConnectMgr.Instance.Data_GiftMailList[i].expireDate, nowDate) < 0)
                {
                    ServerConnectMgr.Instance.Data_GiftMailList.RemoveAt(i);
                }
            }
        }
        // The message list is pruned by expireDate in the same way, and this covers both notices
        // and personal messages it holds.
        if (ServerConnectMgr.Instance.Data_MsgMailList.Count > 0)
        {
            for (int i = ServerConnectMgr.Instance.Data_MsgMailList.Count - 1; i >= 0; i--)
            {
                if (System.DateTime.Compare(ServerConnectMgr.Instance.Data_MsgMailList[i].expireDate, nowDate) < 0)
                {
                    ServerConnectMgr.Instance.Data_MsgMailList.RemoveAt(i);
                }
            }
        }
        // The priority order is: explicit page, then unconfirmed hearts, then unconfirmed gifts,
        // then any messages, and Friend as the fallback. For example, with no page requested, 0
        // hearts and 3 gifts, the Gift tab opens.
        if (customOpenPage > -1)
        {
            // The value is used directly as both the enum and the tab index, so 0, 1 and 2 open
            // Friend, Gift and Msg.
            NowPostTab = (PostTab)customOpenPage;
            SetSelectTab(customOpenPage);
        }
        else if (ServerConnectMgr.Instance.UserPostCount.heartUnconfirmedCount > 0)
        {
            NowPostTab = PostTab.Friend;
            SetSelectTab(0);
        }
        else if (ServerConnectMgr.Instance.UserPostCount.giftUnconfirmedCount > 0)
        {
            NowPostTab = PostTab.Gift;
            SetSelectTab(1);
        }
        else if (ServerConnectMgr.Instance.UserPostCount.msgTotalCount > 0)
        {
            NowPostTab = PostTab.Msg;
            SetSelectTab(2);
        }
        else
        {
            NowPostTab = PostTab.Friend;
            SetSelectTab(0);
        }
    }


    /// <summary>
    /// Clears the requested page so that a later plain SetActiveRootPan(true) falls back to the
    /// count-based choice.
    /// </summary>
    void OnDisable()
    {
        customOpenPage = -1;
    }

    void CheckLuckyGameAble()
    {
    }

    /// <summary>
    /// When showing, this asks for fresh counts first, and PostCountCheck activates the object when
    /// they arrive. Hiding is immediate.
    /// </summary>
    public override void SetActiveRootPan(bool _isActive)
	{
        if (_isActive)
		{
            ServerConnectMgr.Instance.RequestApiKLP("new_mail_count", null, PostCountCheck, false);
        }
        else
        {
            base.SetActiveRootPan(_isActive);
        }
    }

    /// <summary>
    /// Same as the overload above, but it first stores the page to open. _param is unboxed with
    /// (int), so it must be a boxed int, or the cast throws InvalidCastException.
    /// </summary>
    public override void SetActiveRootPan(bool _isActive, object _param)
    {
        if (_isActive)
        {
            customOpenPage = (int)_param;
            ServerConnectMgr.Instance.RequestApiKLP("new_mail_count", null, PostCountCheck, false);
        }
        else
        {
            base.SetActiveRootPan(_isActive);
        }
    }

    /// <summary>
    /// Reconciles the new_mail_count response with the cached lists for hearts, gifts and messages.
    /// For each type it may clear a cached list, sets needNewCheck when the cache looks stale, and
    /// stores the new count. It then updates the badges and shows the panel.
    /// </summary>
    void PostCountCheck(Dictionary<string, object> _getData)
    {
        Dictionary<string, object> countInfo = _getData["data"] as Dictionary<string, object>;

        // The untotal value is stored as-is; the per-type checks below do not touch it.
        ServerConnectMgr.Instance.UserPostCount.totalUnconfirmedCount = int.Parse(countInfo["untotal"].ToString());

        int _unHeart = int.Parse(countInfo["unheart"].ToString());

        if (ServerConnectMgr.Instance.Data_FriendMailList.Count > 0)
        {
            // If the unread count grew by more than 20 since the last check, the cache is thrown
            // away instead of merged. For example, old 5 and new 30 clears the list, and
            // SetSelectTab then pages from scratch through EndScroll_FriendMail.
            if(_unHeart > ServerConnectMgr.Instance.UserPostCount.heartUnconfirmedCount + 20)
            {
                ServerConnectMgr.Instance.Data_FriendMailList.Clear();
            }
        }

        // A list is stale if the unread count rose, or, when something is cached, if the cached
        // size no longer equals the unread count.
        if (_unHeart > ServerConnectMgr.Instance.UserPostCount.heartUnconfirmedCount)
        {
            needNewCheck_FrMail = true;            
        }
        else if(ServerConnectMgr.Instance.Data_FriendMailList.Count > 0)
        {
            if(ServerConnectMgr.Instance.Data_FriendMailList.Count != _unHeart)
                needNewCheck_FrMail = true;
        }

        // Stored only after the comparisons above, because they must read the previous count.
        ServerConnectMgr.Instance.UserPostCount.heartUnconfirmedCount = int.Parse(countInfo["unheart"].ToString());

        int _unGift = int.Parse(countInfo["ungift"].ToString());
        // The gift list follows the same rule as hearts: clear on a jump of more than 20, then
        // flag if the count rose or the cache size differs.
        if (ServerConnectMgr.Instance.Data_GiftMailList.Count > 0)
        {
            if (_unGift > ServerConnectMgr.Instance.UserPostCount.giftUnconfirmedCount + 20)
            {
                ServerConnectMgr.Instance.Data_GiftMailList.Clear();
            }
        }

        if (_unGift > ServerConnectMgr.Instance.UserPostCount.giftUnconfirmedCount)
        {
            needNewCheck_giftMail = true;
        }
        else if (ServerConnectMgr.Instance.Data_GiftMailList.Count > 0)
        {
            if (ServerConnectMgr.Instance.Data_GiftMailList.Count != _unGift)
                needNewCheck_giftMail = true;
        }
        ServerConnectMgr.Instance.UserPostCount.giftUnconfirmedCount = int.Parse(countInfo["ungift"].ToString());


        // The message unread figure is unmsg plus the unconfirmed notices that UserPostCount
        // derives from the allMsg id list. It is compared against msgTotalUnconfirmCount as it
        // stood before the updates below.
        int _unMsg =int.Parse(countInfo ["unmsg"].ToString()) + ServerConnectMgr.Instance.UserPostCount.GetUnConfirmNewNoticeCount(countInfo["allMsg"] as List<object>);
        if (ServerConnectMgr.Instance.Data_MsgMailList.Count > 0)
        {
            if (_unMsg > ServerConnectMgr.Instance.UserPostCount.msgTotalUnconfirmCount + 20)
            {
                ServerConnectMgr.Instance.Data_MsgMailList.Clear();
            }
        }

        if (_unMsg > ServerConnectMgr.Instance.UserPostCount.msgTotalUnconfirmCount)
        {
            needNewCheck_msgMail = true;
        }
        else if (ServerConnectMgr.Instance.Data_MsgMailList.Count > 0)
        {
            // The cached message list is expected to hold unread plus read messages. For example,
            // 2 unread and 5 read with 6 cached sets the flag.
            if (ServerConnectMgr.Instance.Data_MsgMailList.Count != _unMsg + ServerConnectMgr.Instance.UserPostCount.msgCount)
                needNewCheck_msgMail = true;
        }
        // The unread and read message counts and the notice ids are stored after the comparisons.
        // Later code uses List_allMsgId.Count as the number of notices at the head of
        // Data_MsgMailList.
        ServerConnectMgr.Instance.UserPostCount.msgUnconfirmedCount = int.Parse(countInfo["unmsg"].ToString());
        ServerConnectMgr.Instance.UserPostCount.msgCount = int.Parse(countInfo["readMsg"].ToString());
        ServerConnectMgr.Instance.UserPostCount.SetAllMgsIds(countInfo["allMsg"] as List<object>);

        SetTabMailCount();

        // Activating the object runs OnEnable, and with it ViewCheck, so the tab is chosen with
        // the counts just stored.
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);
    }

    /// <summary>
    /// Refreshes the three tab badges from UserPostCount. A count of 0 hides the badge, 1 to 99
    /// shows the number, and above 99 shows "99" with the Plus object. For example, 150 hearts
    /// shows "99" plus the Plus marker.
    /// </summary>
    public void SetTabMailCount()
    {
        // 하트
		if (ServerConnectMgr.Instance.UserPostCount.heartUnconfirmedCount == 0)
        {
            Obj_tabFriendCount.SetActive(false);
        }
        else
        {
            Obj_tabFriendCount.SetActive(true);

            if (ServerConnectMgr.Instance.UserPostCount.heartUnconfirmedCount > 99)
            {
                lbl_tabFriendCount.text = "99";
                Obj_tabFriendCountPlus.SetActive(true);
            }
            else
            {
                lbl_tabFriendCount.text = ServerConnectMgr.Instance.UserPostCount.heartUnconfirmedCount.ToString();
                Obj_tabFriendCountPlus.SetActive(false);
            }
        }

        // 기프트
        if (ServerConnectMgr.Instance.UserPostCount.giftUnconfirmedCount == 0)
        {
            Obj_tabGiftCount.SetActive(false);
        }
        else
        {
            Obj_tabGiftCount.SetActive(true);

            if (ServerConnectMgr.Instance.UserPostCount.giftUnconfirmedCount > 99)
            {
                lbl_tabGiftCount.text = "99";
                Obj_tabGiftCountPlus.SetActive(true);
            }
            else
            {
                lbl_tabGiftCount.text = ServerConnectMgr.Instance.UserPostCount.giftUnconfirmedCount.ToString();
                Obj_tabGiftCountPlus.SetActive(false);
            }
        }

        // 메시지
        if (ServerConnectMgr.Instance.UserPostCount.msgTotalUnconfirmCount == 0)
        {
            Obj_tabMsgCount.SetActive(false);
        }
        else
        {
            Obj_tabMsgCount.SetActive(true);

            if (ServerConnectMgr.Instance.UserPostCount.msgTotalUnconfirmCount > 99)
            {
                lbl_tabMsgCount.text = "99";
                Obj_tabMsgCountPlus.SetActive(true);
            }
            else
            {
                lbl_tabMsgCount.text = ServerConnectMgr.Instance.UserPostCount.msgTotalUnconfirmCount.ToString();
                Obj_tabMsgCountPlus.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows one tab and makes sure its list is current. With _isUIRefresh the whole panel is first
    /// reset to an unselected state. Only the Msg case honours _isUIRefresh = false, which
    /// SetSelectMsgSubTab uses to rebuild the received list without replaying the tab animation.
    /// </summary>
    void SetSelectTab(int _tabIdx, bool _isUIRefresh = true)
    {
        if (_isUIRefresh)
        {
            // Cleared by EndTabChange when the tween below finishes. Until then TabBtnClicked
            // drops further clicks.
            isTabChanging = true;

            // The Color32 values here are the unselected look: a half-transparent background
            // (alpha 128) and a muted label colour.
            img_tabFriend.color = new Color32(27, 12, 1, 128);
            lbl_tabFriendLabel.color = new Color32(119, 100, 92, 255);

            img_tabGift.color = new Color32(27, 12, 1, 128);
            lbl_tabGiftLabel.color = new Color32(119, 100, 92, 255);

            img_tabMsg.color = new Color32(27, 12, 1, 128);
            lbl_tabMsgLabel.color = new Color32(119, 100, 92, 255);

            // Every content panel, the empty text, the sub-tab bar, both message popups and both
            // heart button groups are hidden here. Each case below turns back on only what its tab
            // needs.
            Pan_friendMail.SetActive(false);
            Pan_giftMail.SetActive(false);
            Pan_msgReciveMail.SetActive(false);
            Pan_msgSendMail.SetActive(false);            

            Pan_EmptyMailText.SetActive(false);
            obj_msgMailSubTab.SetActive(false);
            
            obj_msgRecivePopup.gameObject.SetActive(false);
            obj_msgSendPopup.gameObject.SetActive(false);
            obj_heartAllBtnGroup.SetActive(false);
            obj_heartGuestLogin.SetActive(false);

            for (int i = 0; i < tabArrow.Length; i++)
            {
                tabArrow[i].SetActive(false);
            }
        }        

        switch (_tabIdx)
        {
            case 0:

                // The background colour and fade run together for 0.2 s. The label turns white
                // afterwards, and that tween's OnComplete ends the tab change.
                Seq_tabFriend = DOTween.Sequence();
                Seq_tabFriend.Append(img_tabFriend.DOColor(new Color32(27, 12, 1, 255), 0.2f));
                Seq_tabFriend.Join(img_tabFriend.DOFade(1, 0.2f));
                Seq_tabFriend.Append(lbl_tabFriendLabel.DOColor(UnityEngine.Color.white, 0.01f).OnComplete(() => {
                    EndTabChange();
                }));

                // Guests get the login prompt instead of the heart action buttons.
                if (ServerConnectMgr.Instance.UserGameInfo.memberGuest)
                {
                    obj_heartGuestLogin.SetActive(true);
                }
                else
                {
                    obj_heartAllBtnGroup.SetActive(true);
                }

                // The badge count, not the cached list, decides whether the tab is empty. With 0
                // unconfirmed hearts the empty text is shown even if stale mail is cached.
                if (ServerConnectMgr.Instance.UserPostCount.heartUnconfirmedCount == 0)
                {
                    SetEmptyPanView(PostTab.Friend);
                }
                else
                {
                    Pan_friendMail.SetActive(true);

                    // There is nothing cached but the server reports mail, so EndScroll_FriendMail
                    // loads the first page.
                    if (ServerConnectMgr.Instance.Data_FriendMailList.Count == 0)
                    {
                        scroll_friendMail.ClearCells();
                        EndScroll_FriendMail();
                    }
                    else
                    {
                        // The cache is stale. The cached mail is shown now, then a request for
                        // mail newer than the first cached entry is sent, and
                        // FriendMail_InsertCheck prepends the result.
                        if (needNewCheck_FrMail)
                        {
                            if(scroll_friendMail.totalCount != ServerConnectMgr.Instance.Data_FriendMailList.Count)
                            {
                                scroll_friendMail.totalCount = ServerConnectMgr.Instance.Data_FriendMailList.Count;
                                scroll_friendMail.RefillCells();
                            }

                            // 서버에서 추가되는 메일이 있는지 체크
                            isCheckServerData = true;

                            Dictionary<string, object> sendData = new Dictionary<string, object>();
                            // The first entry's expireDate, formatted with DateTime.ToString(),
                            // marks the newest cached friend mail. "up" asks for entries beyond
                            // it.
                            sendData.Add("lastTime", ServerConnectMgr.Instance.Data_FriendMailList[0].expireDate.ToString());
                            sendData.Add("orderType", "up");

                            ServerConnectMgr.Instance.RequestApiKLP("new_mail_friendlist", sendData, FriendMail_InsertCheck, false);
                        }
                        else
                        {
                            if (scroll_friendMail.totalCount != ServerConnectMgr.Instance.Data_FriendMailList.Count)
                            {
                                scroll_friendMail.totalCount = ServerConnectMgr.Instance.Data_FriendMailList.Count;
                                scroll_friendMail.RefillCells();
                            }
                        }

                        // Cleared as soon as the list is shown or the newer-mail request is sent,
                        // without waiting for the response.
                        needNewCheck_FrMail = false;
                    }
                }

                break;

            case 1:

                // The Gift tab uses the same highlight tween as the Friend tab, and its completion
                // also ends the tab change.
                Seq_tabGfit = DOTween.Sequence();
                Seq_tabGfit.Append(img_tabGift.DOColor(new Color32(27, 12, 1, 255), 0.2f));
                Seq_tabGfit.Join(img_tabGift.DOFade(1, 0.2f));
                Seq_tabGfit.Append(lbl_tabGiftLabel.DOColor(UnityEngine.Color.white, 0.01f).OnComplete(() => {
                    EndTabChange();
                }));

                // An empty gift count shows the empty text. Otherwise the gift tab uses the same
                // three cases as hearts: page from scratch, show and ask for newer, or just show
                // the cache.
                if (ServerConnectMgr.Instance.UserPostCount.giftUnconfirmedCount == 0)
                {
                    SetEmptyPanView(PostTab.Gift);
                }
                else
                {
                    Pan_giftMail.SetActive(true);

                    if (ServerConnectMgr.Instance.Data_GiftMailList.Count == 0)
                    {
                        scroll_giftMail.ClearCells();
                        EndScroll_GiftMail();
                    }
                    else
                    {
                        if (needNewCheck_giftMail)
                        {
                            if (scroll_giftMail.totalCount != ServerConnectMgr.Instance.Data_GiftMailList.Count)
                            {
                                scroll_giftMail.totalCount = ServerConnectMgr.Instance.Data_GiftMailList.Count;
                                scroll_giftMail.RefillCells();
                            }

                            isCheckServerData = true;

                            Dictionary<string, object> sendData = new Dictionary<string, object>();
                            sendData.Add("msgType", "gift");
                            sendData.Add("orderType", "up");
                            // Gift mail is anchored by the postId of the first cached entry rather
                            // than a date. GiftMail_InsertCheck prepends whatever comes back.
                            sendData.Add("postId", ServerConnectMgr.Instance.Data_GiftMailList[0].postId);

                            ServerConnectMgr.Instance.RequestApiKLP("new_mail_list", sendData, GiftMail_InsertCheck, false);
                        }
                        else
                        {
                            if (scroll_giftMail.totalCount != ServerConnectMgr.Instance.Data_GiftMailList.Count)
                            {
                                scroll_giftMail.totalCount = ServerConnectMgr.Instance.Data_GiftMailList.Count;
                                scroll_giftMail.RefillCells();
                            }
                        }

                        needNewCheck_giftMail = false;
                    }
                }

                break;

            case 2:
                // The tab tween and sub-tab bar are set only on a full refresh. The received
                // sub-tab highlight below is applied on both paths, so switching back from the
                // sent list restores it.
                if (_isUIRefresh)
                {
                    Seq_tabMSg = DOTween.Sequence();
                    Seq_tabMSg.Append(img_tabMsg.DOColor(new Color32(27, 12, 1, 255), 0.2f));
                    Seq_tabMSg.Join(img_tabMsg.DOFade(1, 0.2f));
                    Seq_tabMSg.Append(lbl_tabMsgLabel.DOColor(UnityEngine.Color.white, 0.01f).OnComplete(() => {
                        EndTabChange();
                    }));

                    obj_msgMailSubTab.SetActive(true);
                    lbl_msgSubTab[1].color = new Color32(119, 100, 92, 255);
                    obj_msgSubTabArrow[1].SetActive(false);
                }
                // Hides the empty text that the sent sub-tab may have left on, before deciding
                // again below.
                Pan_EmptyMailText.SetActive(false);
                lbl_msgSubTab[0].color = new Color32(254, 232, 160, 255);
                obj_msgSubTabArrow[0].SetActive(true);
                // Uses the total message count, so a tab with only read messages still shows its
                // list.
                if (ServerConnectMgr.Instance.UserPostCount.msgTotalCount == 0)
                {
                    SetEmptyPanView(PostTab.Msg);
                }
                else
                {
                    Pan_msgReciveMail.SetActive(true);

                    // An empty cache, or one whose size equals the notice count (notices only, no
                    // personal messages), is dropped and paged from scratch through
                    // EndScroll_MsgMail.
                    if (ServerConnectMgr.Instance.Data_MsgMailList.Count == 0 || ServerConnectMgr.Instance.Data_MsgMailList.Count == ServerConnectMgr.Instance.UserPostCount.List_allMsgId.Count)
                    {
                        ServerConnectMgr.Instance.Data_MsgMailList.Clear();
                        scroll_msgMail.ClearCells();
                        EndScroll_MsgMail();
                    }
                    else
                    {
                        if (needNewCheck_msgMail)
                        {
                            if (scroll_msgMail.totalCount != ServerConnectMgr.Instance.Data_MsgMailList.Count)
                            {
                                scroll_msgMail.totalCount = ServerConnectMgr.Instance.Data_MsgMailList.Count;
                                scroll_msgMail.RefillCells();
                            }

                            isCheckServerData = true;

                            // AllMsgMail_InsertCheck merges fresh notices and then chains a
                            // request for newer personal messages.
                            ServerConnectMgr.Instance.RequestApiKLP("new_mail_noticelist", null, AllMsgMail_InsertCheck, false);                            
                        }
                        else
                        {
                            // The first message-tab visit after each ViewCheck re-reads the notice
                            // list, and AllMsgMail_RefreshCheck merges it without setting
                            // isCheckServerData.
                            if(ServerConnectMgr.Instance.UserPostCount.List_allMsgId.Count > 0 && needRefresh_allMsgMail)
                            {
                                ServerConnectMgr.Instance.RequestApiKLP("new_mail_noticelist", null, AllMsgMail_RefreshCheck, false);
                            }
                            else
                            {
                                if (scroll_msgMail.totalCount != ServerConnectMgr.Instance.Data_MsgMailList.Count)
                                {
                                    scroll_msgMail.totalCount = ServerConnectMgr.Instance.Data_MsgMailList.Count;
                                    scroll_msgMail.RefillCells();
                                }
                            }
                            
                        }

                        // Both flags are cleared once the list is shown or its request sent. That
                        // is why the notice refresh above happens at most once per opening.
                        needNewCheck_msgMail = false;
                        needRefresh_allMsgMail = false;
                    }
                }

                break;

        }

        // The arrow for the chosen tab is turned on last, after the reset loop hid all of them.
        tabArrow[_tabIdx].SetActive(true);
    }

    /// <summary>
    /// Switches the Msg tab between the sent list (true) and the received list (false). The sent
    /// list is always reloaded from its first page, while the received list is rebuilt through
    /// SetSelectTab(2, false).
    /// </summary>
    public void SetSelectMsgSubTab(bool _SendMsg)
    {
        bSendMsg = _SendMsg;
        for (int i = 0; i < lbl_msgSubTab.Length; i++)
        {
            lbl_msgSubTab[i].color = new Color32(119, 100, 92, 255);
            obj_msgSubTabArrow[i].SetActive(false);
        }

        Pan_msgSendMail.SetActive(false);
        Pan_msgReciveMail.SetActive(false);

        Dictionary<string, object> sendData = new Dictionary<string, object>();
        if (_SendMsg)
        {
            // The empty text stays visible until ResponseSendMsgList either shows the sent panel
            // or sets the proper empty message.
            Pan_EmptyMailText.SetActive(true);
            lbl_msgSubTab[1].color = new Color32(254, 232, 160, 255);
            obj_msgSubTabArrow[1].SetActive(true);
            isSendMsgListAppend = false;
            // Empty orderType and postId request the first page. isSendMsgListAppend = false makes
            // the response replace the list.
            sendData.Add("orderType", string.Empty);
            sendData.Add("postId", string.Empty);
            ServerConnectMgr.Instance.RequestApiKLP("new_mail_sendlist", sendData, ResponseSendMsgList, false);
        }
        else
        {
            SetSelectTab(2, false);
        }
    }

    /// <summary>
    /// Turns a new_mail_sendlist page into SendMailPostData entries and rebuilds the sent scroll.
    /// It shows the sent panel if there is anything and the empty text otherwise, then releases
    /// isCheckServerData.
    /// </summary>
    void ResponseSendMsgList(Dictionary<string, object> _response)
    {
        // A first-page response rebuilds the sent list and its cells, while an older page is appended.
        if (!isSendMsgListAppend)
        {
            ServerConnectMgr.Instance.Data_MsgSendMailList.Clear();
            scroll_msgSendMail.ClearCells();
        }

        // Unlike the received-mail responses, data here is the mail array itself rather than a
        // dictionary holding "Mail".
        var tempList = _response["data"] as List<object>;

        for (int i = 0; i < tempList.Count; i++)
        {
            AppStructs.SendMailPostData _newQuestData = new AppStructs.SendMailPostData();
            _newQuestData.SetSendMailPostData(tempList[i] as Dictionary<string, object>);

            ServerConnectMgr.Instance.Data_MsgSendMailList.Add(_newQuestData);
        }

        // Every page triggers a full RefillCells, both for a replaced list and for an appended
        // one.
        scroll_msgSendMail.totalCount = ServerConnectMgr.Instance.Data_MsgSendMailList.Count;
        scroll_msgSendMail.RefillCells();
        
        if (scroll_msgSendMail.totalCount > 0)
        {
            Pan_msgSendMail.SetActive(true);
            Pan_EmptyMailText.SetActive(false);
        }
        else
        {
            SetEmptyPanView(PostTab.Msg);
        }

        isCheckServerData = false;
    }

    /// <summary>
    /// Called when the sent scroll reaches its end. It asks for more only while msgUnconfirmedCount
    /// exceeds the number of cached sent mails and no other list request is running.
    /// </summary>
    public void EndScroll_SendMsgMail()
    {
        if (isCheckServerData)
            return;

        if (ServerConnectMgr.Instance.UserPostCount.msgUnconfirmedCount > ServerConnectMgr.Instance.Data_MsgSendMailList.Count)
        {
            isCheckServerData = true;

            Dictionary<string, object> sendData = new Dictionary<string, object>();
            // An empty cache requests the first page and replaces. Otherwise older mail after the
            // last cached postId is requested with "down" and appended.
            if (ServerConnectMgr.Instance.Data_MsgSendMailList.Count == 0)
            {
                isSendMsgListAppend = false;
                sendData.Add("orderType", string.Empty);
                sendData.Add("postId", string.Empty);
                ServerConnectMgr.Instance.RequestApiKLP("new_mail_sendlist", sendData, ResponseSendMsgList, false);
            }
            else
            {
                isSendMsgListAppend = true;
                sendData.Add("postId", ServerConnectMgr.Instance.Data_MsgSendMailList[ServerConnectMgr.Instance.Data_MsgSendMailList.Count - 1].postId);
                sendData.Add("orderType", "down");
                ServerConnectMgr.Instance.RequestApiKLP("new_mail_sendlist", sendData, ResponseSendMsgList, false);
            }
        }
    }

    /// <summary>
    /// Replaces the received message list with the "Mail" array of a response and rebuilds its
    /// scroll, showing the empty text if nothing came back. It then releases isCheckServerData.
    /// </summary>
    void ResponseMsgList(Dictionary<string, object> _response)
    {
        ServerConnectMgr.Instance.Data_MsgMailList.Clear();
        scroll_msgMail.ClearCells();

        var tempList = _response["data"] as Dictionary<string, object>;
        List<object> innerTempList = (List<object>)tempList["Mail"];

        for (int i = 0; i < innerTempList.Count; i++)
        {
            ServerConnectMgr.Instance.Data_MsgMailList.Add(new AppStructs.MailPostData(innerTempList[i] as Dictionary<string, object>));
        }

        scroll_msgMail.totalCount = ServerConnectMgr.Instance.Data_MsgMailList.Count;
        scroll_msgMail.RefillCells();

        if (scroll_msgMail.totalCount > 0)
        {
            Pan_msgReciveMail.SetActive(true);
            Pan_EmptyMailText.SetActive(false);
        }
        else
        {
            SetEmptyPanView(PostTab.Msg);
        }

        isCheckServerData = false;
    }
	
	/// <summary>
	/// Rebuilds the sent scroll from Data_MsgSendMailList as it stands, with no request, and
	/// toggles the empty text by whether any sent mail remains.
	/// </summary>
	public void UpdateScrollMsgMailList(){
		scroll_msgSendMail.ClearCells();
		scroll_msgSendMail.totalCount = ServerConnectMgr.Instance.Data_MsgSendMailList.Count;
        scroll_msgSendMail.RefillCells();	
		if (scroll_msgSendMail.totalCount > 0)
        {
            Pan_EmptyMailText.SetActive(false);
        }
        else
        {
            Pan_EmptyMailText.SetActive(true);
        }
	}

    /// <summary>
    /// The OnComplete target of every tab tween, which re-enables tab clicks.
    /// </summary>
    void EndTabChange()
    {
        isTabChanging = false;
    }

    /// <summary>
    /// Routes tab and sub-tab buttons by their GameObject name. Clicks are dropped during a tab
    /// tween or an outstanding list request, and clicking the tab already shown does nothing.
    /// </summary>
    public void TabBtnClicked(Button _btn)
    {
        if (isTabChanging || isCheckServerData)
            return;

        SoundPlayer.instance.PlayEFS("sound_common_button");

		if(_btn.name.Equals("btn_tabFriend") && NowPostTab != PostTab.Friend)
        {
            NowPostTab = PostTab.Friend;
            SetSelectTab(0);
        }
        else if (_btn.name.Equals("btn_tabGift") && NowPostTab != PostTab.Gift)
        {
            NowPostTab = PostTab.Gift;
            SetSelectTab(1);
        }
        else if (_btn.name.Equals("btn_tabMsg") && NowPostTab != PostTab.Msg)
        {
            NowPostTab = PostTab.Msg;
            SetSelectTab(2);
        }
        else if (_btn.name.Equals("btn_pesan_Mailbox") && NowPostTab == PostTab.Msg)
        {
            SetSelectMsgSubTab(true);
        }
        else if (_btn.name.Equals("btn_send_mailbox") && NowPostTab == PostTab.Msg)
        {
            SetSelectMsgSubTab(false);
        }
    }

    /// <summary>
    /// Shows the empty-list text for a tab. Only the friend and gift panels are hidden here;
    /// callers on the message side hide their own panels first.
    /// </summary>
    void SetEmptyPanView(PostTab _CheckTab)
    {
        Pan_friendMail.SetActive(false);
        Pan_giftMail.SetActive(false);
        lbl_emptyMailText.gameObject.SetActive(true);
        Pan_EmptyMailText.SetActive(true);

        switch (_CheckTab)
        {
            case PostTab.Friend:
                lbl_emptyMailText.text = TableDataMgr.Instance.GetLocalizedTextFromKey("LH_014");
                break;

            case PostTab.Gift:
                lbl_emptyMailText.text = TableDataMgr.Instance.GetLocalizedTextFromKey("LH_027");
                break;

            case PostTab.Msg:
                // On the Msg tab the text depends on which sub-tab was chosen last through
                // SetSelectMsgSubTab.
                if(bSendMsg)
                    lbl_emptyMailText.text = TableDataMgr.Instance.GetLocalizedTextFromKey("LF_037");
                else
                    lbl_emptyMailText.text = TableDataMgr.Instance.GetLocalizedTextFromKey("LH_033");
                break;
        }
    }

    /// <summary>
    /// Handles the panel's other buttons by GameObject name. The write button opens the send popup
    /// only on the Msg tab.
    /// </summary>
    public void BtnClicked(Button _btn)
    {
        SoundPlayer.instance.PlayEFS("sound_common_button");

        if (_btn.name.Equals("btn_close"))
        {
            // The panel asks UiRootMgr to close it under its own GameObject name, which goes back
            // through SetActiveRootPan(false).
            UiRootMgr.Instance.SetActiveRootPan(this.gameObject.name, false);
        }
        else if (_btn.name.Equals("btn_write") && NowPostTab == PostTab.Msg)
        {
            obj_msgSendPopup.gameObject.SetActive(true);
        }
        else if(_btn.name.Equals("btn_loginAuth"))
        {
            UiRootMgr.Instance.Dialog.ShowGotoLogin();
        }
    }



    #region HEART_MAIL
    #region ===== HEART MAIL ALL GET
    /// <summary>
    /// True while a claim-all run is chaining one heart request after another.
    /// </summary>
    bool isGetAllFriendItem = false;
    /// <summary>
    /// Claims all heart mail one request at a time. The user's click and each successful response
    /// both call this method. nowGetFriendItemIndex == -1 marks a fresh click, which plays the
    /// sound and resets the run counter. Each call claims the first mail whose interection is 0.
    /// </summary>
    public void GetAllFriendMailItem()
    {
        if (nowGetFriendItemIndex == -1)
        {
            SoundPlayer.instance.PlayEFS("sound_common_button");
            nowGetAllFrCount = 0;
        }

        if (ServerConnectMgr.Instance.Data_FriendMailList.Count > 0)
        {
            for (int i = 0, cnt = ServerConnectMgr.Instance.Data_FriendMailList.Count; i < cnt; i++)
            {
                // Only mail with interection 0 is claimable here. Mail left at another value after
                // a claim is skipped on later passes.
                if(ServerConnectMgr.Instance.Data_FriendMailList[i].interection == 0)
                {
                    isGetAllFriendItem = true;
                    GetFriendMailItem(i);
                    return;
                }
            }

            // Nothing claimable is left. A running chain ends with its completion toast, while a
            // fresh click with nothing to claim gets a different toast. An empty list does
            // nothing.
            if(nowGetFriendItemIndex > -1)
            {
                isGetAllFriendItem = false;
                nowGetAllFrCount = 0;
                nowGetFriendItemIndex = -1;
                UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LH_009"), 2f);
            }
            else
            {
				UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LH_014"), 2f);
            }
        }
    }

    /// <summary>
    /// Index of the heart mail whose claim is in flight, or -1 when idle. GetFriendItemCheck reads
    /// it to find the entry the response belongs to.
    /// </summary>
    int nowGetFriendItemIndex = -1;
    /// <summary>
    /// Number of mails removed so far in the current claim-all run. On an expiry error it chooses
    /// between the partial-success toast and the nothing-claimed toast.
    /// </summary>
    int nowGetAllFrCount = 0;
    /// <summary>
    /// Sends one heart claim for the sender of the mail at _idx and records the index for
    /// GetFriendItemCheck.
    /// </summary>
    public void GetFriendMailItem(int _idx)
    {
        nowGetFriendItemIndex = _idx;

        Dictionary<string, object> sendData = new Dictionary<string, object>();
        sendData.Add("sender", ServerConnectMgr.Instance.Data_FriendMailList[_idx].senderId);

        ServerConnectMgr.Instance.RequestApiKLP("new_money_friendrecv", sendData, GetFriendItemCheck, false);
    }

    /// <summary>
    /// Applies the result of one heart claim. A result of 1 updates the heart total and either
    /// removes the mail (new interaction 2) or keeps it with its new interaction. -5 offers the
    /// lucky bonus, and -2/-3 removes the mail as expired. Any other code logs and restarts the
    /// game. Every non-success result ends a claim-all run.
    /// </summary>
    void GetFriendItemCheck(Dictionary<string, object> _responseData)
    {
        var tempData = _responseData["data"] as Dictionary<string, object>;

        string _senderID = tempData["sender"].ToString();
        int _result = int.Parse(tempData["getResult"].ToString());

        if (_result == 1)
        {
            // The server sends the new absolute heart total rather than a delta.
            ServerConnectMgr.Instance.UserGameInfo.hearts = int.Parse(tempData["accHearts"].ToString());

            int _newInterection = int.Parse(tempData["interaction"].ToString());
            // The response is applied only if the mail at the stored index still has the
            // responding sender. Otherwise the list and counters are left alone, but tracking is
            // still sent.
            if (ServerConnectMgr.Instance.Data_FriendMailList[nowGetFriendItemIndex].senderId.Equals(_senderID))
            {
                // Interaction 2 means the mail is finished, so it is removed and the badge counts
                // drop.
                if (_newInterection == 2)
                {
                    RemoveOneItem_Friend(nowGetFriendItemIndex);

                    if (isGetAllFriendItem)
                    {
                        if (ServerConnectMgr.Instance.Data_FriendMailList.Count == 0)
                        {
                            isGetAllFriendItem = false;
                            nowGetAllFrCount = 0;
                            nowGetFriendItemIndex = -1;

                            UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LH_009"), 2f);
                        }
                        else
                        {
                            // Counts the success, then GetAllFriendMailItem picks the next mail
                            // with interection 0. nowGetFriendItemIndex is still above -1, so no
                            // new sound plays.
                            nowGetAllFrCount++;
                            GetAllFriendMailItem();
                        }
                    }
                    else
                    {
                        nowGetFriendItemIndex = -1;
                    }
                }
                else
                {
                    // Any other interaction value keeps the mail and redraws its cell. A mail
                    // moved to 1 becomes a target of SendAllFriendItem.
                    ServerConnectMgr.Instance.Data_FriendMailList[nowGetFriendItemIndex].interection = _newInterection;
                    scroll_friendMail.RefreshCells();

                    if (isGetAllFriendItem)
                    {
                        GetAllFriendMailItem();
                    }
                    else
                    {
                        nowGetFriendItemIndex = -1;
                    }
                }

                // Tracking is sent for each successful claim whose sender matched, inside a
                // claim-all run too.
                ServerConnectMgr.Instance.SendTrackingEvent("Receive Heart", "RecieveHaert", "Recieve");
                ServerConnectMgr.Instance.SendTrackingHeartProperty();
            }
        }
        else
        {
            if(_result == -5)
            {
                // The confirm leads to the lucky bonus panel when tries remain, and shows a toast
                // otherwise. The post panel is closed before the bonus panel opens.
                UiRootMgr.Instance.Dialog.ShowConfirm(TableDataMgr.Instance.GetLocalizedTextFromKey("LH_012"), TableDataMgr.Instance.GetLocalizedTextFromKey("LH_011"), _isOk =>
                {
                    if (_isOk)
                    {
                        if (ServerConnectMgr.Instance.UserGameInfo.leftLuckyCount > 0)
                        {
                            UiRootMgr.Instance.SetActiveRootPan("Root_Post", false);
                            UiRootMgr.Instance.SetActiveRootPan("Root_LuckyBonus", true);
                            ServerConnectMgr.Instance.SendTrackingEvent("Lucky Bonus", "Source", "MailBox");
                            ServerConnectMgr.Instance.SendTrackingHeartProperty();
                            ServerConnectMgr.Instance.SendTrackingMoneyProperty();
                        }
                        else
                        {
                            UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LG_005"), 2f);
                        }
                    }
                }, TableDataMgr.Instance.GetLocalizedTextFromKey("LH_013"), "Cancel");
            }
            else if (_result == -2 || _result == -3)
            {
                // Codes -2 and -3 remove the mail through the expired path, which rebuilds cells
                // instead of removing a single one.
                RemoveOneItem_Friend(nowGetFriendItemIndex, true);

                if (isGetAllFriendItem)
                {
                    // In a run, the toast depends on whether anything was claimed before the
                    // expired mail was reached.
                    if (nowGetAllFrCount > 0)
                        UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LH_009"), 2f);
                    else
                        UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LH_007"), 2f);
                }
                else
                {
                    UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LH_023"), 2f);
                }
            }
            else
            {
                // Unknown codes are treated as fatal: the error is logged and the confirm restarts
                // the game.
                GOSLog.LogError(string.Format("GetFriendItemCheck Err - Code : {0}, SenderId : {1}", _result, _senderID));
                UiRootMgr.Instance.Dialog.ShowAppErrAlert(_isOk =>
                {
                    UiRootMgr.Instance.RestartGame();
                });
            }

            // All failures reset the run state, so a claim-all stops at its first failed mail.
            isGetAllFriendItem = false;
            nowGetAllFrCount = 0;
            nowGetFriendItemIndex = -1;
        }

    }

    /// <summary>
    /// Removes one heart mail and lowers the heart and total counters, then updates the badges. If
    /// the list becomes empty, the next page is loaded while the server still reports unread
    /// hearts, and the empty text is shown otherwise. If mail remains, the expired path resets
    /// cells and totalCount, while the normal path drops one cell.
    /// </summary>
    void RemoveOneItem_Friend(int _removeIndex, bool isExpireItem = false)
    {
        ServerConnectMgr.Instance.Data_FriendMailList.RemoveAt(_removeIndex);

        ServerConnectMgr.Instance.UserPostCount.heartUnconfirmedCount--;
        ServerConnectMgr.Instance.UserPostCount.totalUnconfirmedCount--;
        SetTabMailCount();

        if (ServerConnectMgr.Instance.Data_FriendMailList.Count == 0)
        {
            scroll_friendMail.ClearCells();

            if (ServerConnectMgr.Instance.UserPostCount.heartUnconfirmedCount > 0)
            {
                EndScroll_FriendMail();
            }
            else
            {
                SetEmptyPanView(PostTab.Friend);
            }
        }
        else
        {
            if (isExpireItem)
            {
                scroll_friendMail.ClearCells();
                scroll_friendMail.totalCount = ServerConnectMgr.Instance.Data_FriendMailList.Count;
            }
            else
            {
                scroll_friendMail.RemoveOneCell();
            }
        }
    }
    #endregion


    #region SEND FRIEND
    /// <summary>
    /// True while a send-all run is chaining heart sends back to the senders of mail.
    /// </summary>
    bool isSendAllFriendItem = false;
    /// <summary>
    /// Sends hearts back to every mail whose interection is 1, one at a time. SendFriendItemCheck
    /// calls this method again after each success. A nowSendFriendItemIndex of -1 marks a fresh
    /// click and plays the sound.
    /// </summary>
    public void SendAllFriendItem()
    {
        if (nowSendFriendItemIndex == -1)
        {
            SoundPlayer.instance.PlayEFS("sound_common_button");
        }

        if (ServerConnectMgr.Instance.Data_FriendMailList.Count > 0)
        {
            for (int i = 0, cnt = ServerConnectMgr.Instance.Data_FriendMailList.Count; i < cnt; i++)
            {
                if (ServerConnectMgr.Instance.Data_FriendMailList[i].interection == 1)
                {
                    isSendAllFriendItem = true;
                    SendFriendMailItem(i);
                    return;
                }
            }

            // Nothing left to send. A running chain ends with its toast, while a fresh click with
            // no eligible mail shows an alert. An empty list does nothing.
            if(nowSendFriendItemIndex > -1)
            {
                isSendAllFriendItem = false;
                nowSendFriendItemIndex = -1;
                UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LH_010"), 2f);
            }
            else
            {
                UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LH_034"), null, "OK");
            }
        }
    }

    /// <summary>
    /// Index of the mail whose heart send is in flight, or -1 when idle.
    /// </summary>
    int nowSendFriendItemIndex = -1;
    public void SendFriendMailItem(int _idx)
    {
        nowSendFriendItemIndex = _idx;
        // SendHeartFriend reports back through SendFriendItemCheck with a success flag and the
        // friend id.
        ServerConnectMgr.Instance.SendHeartFriend(ServerConnectMgr.Instance.Data_FriendMailList[_idx].senderId, SendFriendItemCheck);
    }

    /// <summary>
    /// Handles a heart-send result. On success it removes the matching mail, lowers the counters
    /// and either continues the send-all chain or resets the index. Only the success path is
    /// handled here.
    /// </summary>
    void SendFriendItemCheck(bool _success, string _friendID)
    {
        if (_success)
        {
            // The mail at the stored index must still belong to the friend reported back.
            // Otherwise nothing changes and no tracking is sent.
            if (ServerConnectMgr.Instance.Data_FriendMailList[nowSendFriendItemIndex].senderId.Equals(_friendID))
            {
                ServerConnectMgr.Instance.Data_FriendMailList.RemoveAt(nowSendFriendItemIndex);

                ServerConnectMgr.Instance.UserPostCount.heartUnconfirmedCount--;
                ServerConnectMgr.Instance.UserPostCount.totalUnconfirmedCount--;
                SetTabMailCount();

                // With the list now empty, a running chain ends with its toast. The list then
                // either pages in more mail or shows the empty text, depending on the unread heart
                // count.
                if (ServerConnectMgr.Instance.Data_FriendMailList.Count == 0)
                {
                    if (isSendAllFriendItem)
                    {
                        isSendAllFriendItem = false;
                        nowSendFriendItemIndex = -1;
                        UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LH_010"), 2f);
                    }

                    scroll_friendMail.ClearCells();

                    if (ServerConnectMgr.Instance.UserPostCount.heartUnconfirmedCount > 0)
                    {
                        EndScroll_FriendMail();
                    }
                    else
                    {
                        SetEmptyPanView(PostTab.Friend);
                    }
                }
                else
                {
                    // The next send starts before this mail's cell is removed. Both use the list
                    // as already shortened, so the indices agree.
                    if (isSendAllFriendItem)
                    {
                        SendAllFriendItem();
                    }
                    else
                    {
                        nowSendFriendItemIndex = -1;
                    }

                    scroll_friendMail.RemoveOneCell();
                }

				ServerConnectMgr.Instance.SendTrackingEvent("Receive Heart", "RecieveHaert", "Send");
				ServerConnectMgr.Instance.SendTrackingHeartProperty();
            }
        }
    }
    #endregion


    #region NET SCROLL
    /// <summary>
    /// Prepends mail newer than the cached head. Iterating backwards with Insert(0) keeps the
    /// server's order. For example, a response [A, B] over a cache [C] gives [A, B, C]. Releases
    /// the request guard even when the response is empty.
    /// </summary>
    void FriendMail_InsertCheck(Dictionary<string, object> _getData)
    {
        var tempData = _getData["data"] as Dictionary<string, object>;
        List<object> tempList = (List<object>)tempData["Mail"];

        if (tempList.Count > 0)
        {
            for (int i = tempList.Count - 1; i >= 0; i--)
            {
                ServerConnectMgr.Instance.Data_FriendMailList.Insert(0, new AppStructs.MailFriendData(tempList[i] as Dictionary<string, object>));
            }

            scroll_friendMail.totalCount = ServerConnectMgr.Instance.Data_FriendMailList.Count;
            scroll_friendMail.RefillCells();
        }

        isCheckServerData = false;
    }

    /// <summary>
    /// Called when the friend scroll reaches its end and by the empty-list paths. It fetches only
    /// while the server's unread heart count exceeds the cached count and no list request is
    /// running.
    /// </summary>
    public void EndScroll_FriendMail()
    {
        if (isCheckServerData)
            return;

        if (ServerConnectMgr.Instance.UserPostCount.heartUnconfirmedCount > ServerConnectMgr.Instance.Data_FriendMailList.Count)
        {
            isCheckServerData = true;

            // The first page is requested without parameters. Later pages send the expireDate of
            // the last cached mail with "down" to get older entries.
            if (ServerConnectMgr.Instance.Data_FriendMailList.Count == 0)
            {
                ServerConnectMgr.Instance.RequestApiKLP("new_mail_friendlist", null, FriendMail_AddCheck, false);
            }
            else
            {
                Dictionary<string, object> sendData = new Dictionary<string, object>();
                sendData.Add("lastTime", ServerConnectMgr.Instance.Data_FriendMailList[ServerConnectMgr.Instance.Data_FriendMailList.Count - 1].expireDate.ToString());
                sendData.Add("orderType", "down");
                ServerConnectMgr.Instance.RequestApiKLP("new_mail_friendlist", sendData, FriendMail_AddCheck, false);
            }
        }
    }

    /// <summary>
    /// Appends a page of older heart mail. When the cache was empty the page is the first one, and
    /// its unmail value resets the unread heart count and badges. totalCount is raised without
    /// RefillCells, so the scroll extends its existing cells.
    /// </summary>
    void FriendMail_AddCheck(Dictionary<string, object> _getData)
    {
        var tempData = _getData["data"] as Dictionary<string, object>;

        if (ServerConnectMgr.Instance.Data_FriendMailList.Count == 0)
        {
            ServerConnectMgr.Instance.UserPostCount.heartUnconfirmedCount = int.Parse(tempData["unmail"].ToString());
            SetTabMailCount();
        }

        List<object> tempList = (List<object>)tempData["Mail"];

        if (tempList.Count > 0)
        {
            for (int i = 0, cnt = tempList.Count; i < cnt; i++)
            {
                ServerConnectMgr.Instance.Data_FriendMailList.Add(new AppStructs.MailFriendData(tempList[i] as Dictionary<string, object>));
            }

            scroll_friendMail.totalCount = ServerConnectMgr.Instance.Data_FriendMailList.Count;
        }

        isCheckServerData = false;
    }
    #endregion
    #endregion


    #region GIFT_MAIL
    #region ===== GIFT MAIL ALL GET
    /// <summary>
    /// True while a claim-all run is chaining gift claims.
    /// </summary>
    bool isGetAllGiftItem = false;
    /// <summary>
    /// Claims all gift mail. A fresh click (index -1) shows loading, stops and clears the scroll,
    /// rebuilds the Gift tab and starts the run after 0.1 s. When a successful response calls this
    /// again, index 0 is claimed directly, because each success removes the head of the list.
    /// </summary>
    public void GetAllGiftItem()
    {
        if (nowGetGiftItemIndex == -1)
        {
            SoundPlayer.instance.PlayEFS("sound_common_button");

            if (ServerConnectMgr.Instance.Data_GiftMailList.Count > 0)
            {
                UiRootMgr.Instance.SetVisibleLoading(true);
                scroll_giftMail.StopMovement();
                scroll_giftMail.ClearCells();
                scroll_giftMail.verticalNormalizedPosition = 1f;

                SetSelectTab(1);

                // Invoke finds GetAllGiftItemStart by its name as a string, so renaming that
                // method would silently stop the run from starting.
                Invoke("GetAllGiftItemStart", 0.1f);
            }
        }
        else if(ServerConnectMgr.Instance.Data_GiftMailList.Count > 0)
            {
                isGetAllGiftItem = true;
                GetGiftMailItem(0);
            }
    }

    /// <summary>
    /// Hides the loading indicator, then claims the first gift with the run flag set.
    /// </summary>
    void GetAllGiftItemStart()
    {
        UiRootMgr.Instance.SetVisibleLoading(false);

        isGetAllGiftItem = true;
        GetGiftMailItem(0);
    }

    int nowGetGiftItemIndex = -1;
    /// <summary>
    /// Claims the gift at _idx. The expiry is checked locally first. An expired gift is removed
    /// without a request, shows a toast that depends on whether a run is active, and ends any run.
    /// </summary>
    public void GetGiftMailItem(int _idx)
    {
        if(System.DateTime.Compare(ServerConnectMgr.Instance.Data_GiftMailList[_idx].expireDate, ServerConnectMgr.Instance.NowServerTime) < 0)
        {
            // 만료 처리 합니다.
            RemoveOneItem_Gift(_idx, true);

            if (isGetAllGiftItem)
                UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LH_024"), 2f);
            else
                UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LH_023"), 2f);
            
            isGetAllGiftItem = false;
            nowGetGiftItemIndex = -1;

            return;
        }

        // Recorded only after the expiry check, so a local expiry leaves the index at -1.
        nowGetGiftItemIndex = _idx;

        Dictionary<string, object> sendData = new Dictionary<string, object>();
        // Gifts are claimed by postId, sent under the giftId key, and the response echoes it back
        // for matching.
        sendData.Add("giftId", ServerConnectMgr.Instance.Data_GiftMailList[_idx].postId);

        ServerConnectMgr.Instance.RequestApiKLP("new_money_gift", sendData, GetGiftItemCheck, false);
    }

    /// <summary>
    /// Applies one gift claim result. A result of 1 stores the new chip or heart total by giftType
    /// and removes the matching gift. -5 shows a lucky-bonus offer or a plain alert depending on
    /// the product, and -2/-3 removes the gift as expired. Other codes log and restart the game.
    /// Every failure ends a claim-all run.
    /// </summary>
    void GetGiftItemCheck(Dictionary<string, object> _reponseData)
    {
        var tempData = _reponseData["data"] as Dictionary<string, object>;

        string _postID = tempData["giftId"].ToString();
        string _giftType = tempData["giftType"].ToString();
        int _result = int.Parse(tempData["getResult"].ToString());


        if (_result == 1)
        {
            // Chips are parsed as long and hearts as int. Other gift types change neither total,
            // but the gift is still removed below.
            if (_giftType.Equals("chip"))
            {
                ServerConnectMgr.Instance.UserGameInfo.chips = long.Parse(tempData["totalCount"].ToString());
            }
            else if (_giftType.Equals("heart"))
            {
                ServerConnectMgr.Instance.UserGameInfo.hearts = int.Parse(tempData["totalCount"].ToString());
            }

            // The stored index must still hold the gift the server answered for. Otherwise no
            // removal happens, and the index and run flag stay as they were.
            if (ServerConnectMgr.Instance.Data_GiftMailList[nowGetGiftItemIndex].postId.Equals(_postID))
            {
                RemoveOneItem_Gift(nowGetGiftItemIndex);

                if (isGetAllGiftItem)
                {
                    if (ServerConnectMgr.Instance.Data_GiftMailList.Count == 0)
                    {
                        isGetAllGiftItem = false;
                        nowGetGiftItemIndex = -1;
                        UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LH_024"), 2f);
                    }
                    else
                    {
                        // More gifts remain, so the chain continues. GetAllGiftItem sees the index
                        // above -1 and claims index 0 again.
                        GetAllGiftItem();
                    }
                }
                else
                {
                    nowGetGiftItemIndex = -1;
                }
            }

        }
        else
        {
            if (_result == -5)
            {
                // A -5 result leads to the lucky-bonus confirm when the gift's product id starts
                // with "H", or, for ids not starting with "C", "S" or "H", when its ProductInfo
                // entry has sType 3. All other cases, and a gift not found by postId, get a plain
                // alert.
                bool _alertPopup = false;
                var _itemData = ServerConnectMgr.Instance.Data_GiftMailList.Find(x => x.postId == _postID);
                if(_itemData != null)
                {
                    if (_itemData.productId.Substring(0, 1).Equals("C") || _itemData.productId.Substring(0, 1).Equals("S") || _itemData.productId.Substring(0, 1).Equals("H"))
                    {
                        if (_itemData.productId.Substring(0, 1).Equals("H"))
                        {
                            _alertPopup = true;
                        }
                    }
                    else
                    {
                        var _prodInfo = TableDataMgr.Instance.TableData_ProductInfo[_itemData.productId];
                        if (_prodInfo.sType == 3)
                        {
                            _alertPopup = true;
                        }
                    }
                }

                if (_alertPopup)
                {
                    // The confirm leads to the lucky bonus panel when tries remain, and shows a
                    // toast otherwise. The post panel is closed before the bonus panel opens.
                    UiRootMgr.Instance.Dialog.ShowConfirm(TableDataMgr.Instance.GetLocalizedTextFromKey("LH_012"), TableDataMgr.Instance.GetLocalizedTextFromKey("LH_011"), _isOk =>
                    {
                        if (_isOk)
                        {
                            if (ServerConnectMgr.Instance.UserGameInfo.leftLuckyCount > 0)
                            {
                                UiRootMgr.Instance.SetActiveRootPan("Root_Post", false);
                                UiRootMgr.Instance.SetActiveRootPan("Root_LuckyBonus", true);
                                ServerConnectMgr.Instance.SendTrackingEvent("Lucky Bonus", "Source", "MailBox");
                                ServerConnectMgr.Instance.SendTrackingHeartProperty();
                                ServerConnectMgr.Instance.SendTrackingMoneyProperty();
                            }
                            else
                            {
                                UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LG_005"), 2f);
                            }
                        }
                    }, TableDataMgr.Instance.GetLocalizedTextFromKey("LH_013"), "Cancel");
                }
                else
                {
                    UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LH_026"), null, "OK");
                }
            }
            else if (_result == -2 || _result == -3)
            {
                // Unlike hearts, a gift that expired on the server always shows the same toast,
                // whether or not a run is active.
                RemoveOneItem_Gift(nowGetGiftItemIndex, true);
                UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LH_023"), 2f);
            }
            else
            {
                GOSLog.LogError(string.Format("GetPostCheck Err - Code : {0}, GiftId : {1}", _result ,_postID));
                UiRootMgr.Instance.Dialog.ShowAppErrAlert(_isOk =>
                {
                    UiRootMgr.Instance.RestartGame();
                });
            }

            isGetAllGiftItem = false;
            nowGetGiftItemIndex = -1;
        }
    }

    /// <summary>
    /// Removes one gift and lowers the gift and total counters. The rest follows
    /// RemoveOneItem_Friend: page more or show the empty text when the list empties, and reset
    /// cells on expiry or remove one cell otherwise.
    /// </summary>
    void RemoveOneItem_Gift(int _removeIndex, bool isExpireItem = false)
    {
        ServerConnectMgr.Instance.Data_GiftMailList.RemoveAt(_removeIndex);

        ServerConnectMgr.Instance.UserPostCount.totalUnconfirmedCount--;
        ServerConnectMgr.Instance.UserPostCount.giftUnconfirmedCount--;
        SetTabMailCount();

        if (ServerConnectMgr.Instance.Data_GiftMailList.Count == 0)
        {
            scroll_giftMail.ClearCells();

            if (ServerConnectMgr.Instance.UserPostCount.giftUnconfirmedCount > 0)
            {
                EndScroll_GiftMail();
            }
            else
            {
                SetEmptyPanView(PostTab.Gift);
            }
        }
        else
        {
            if (isExpireItem)
            {
                scroll_giftMail.ClearCells();
                scroll_giftMail.totalCount = ServerConnectMgr.Instance.Data_GiftMailList.Count;
            }
            else
            {
                scroll_giftMail.RemoveOneCell();
            }
        }
    }
    #endregion

    #region ===== NET SCROLL
    /// <summary>
    /// Prepends gifts newer than the cached head in server order, rebuilds the cells and releases
    /// the request guard.
    /// </summary>
    void GiftMail_InsertCheck(Dictionary<string, object> _getData)
    {
        var tempData = _getData["data"] as Dictionary<string, object>;
        List<object> tempList = (List<object>)tempData["Mail"];

        if (tempList.Count > 0)
        {
            for (int i = tempList.Count - 1; i >= 0 ; i--)
            {
                ServerConnectMgr.Instance.Data_GiftMailList.Insert(0, new AppStructs.MailPostData(tempList[i] as Dictionary<string, object>));
            }

            scroll_giftMail.totalCount = ServerConnectMgr.Instance.Data_GiftMailList.Count;
            scroll_giftMail.RefillCells();
        }
        
        isCheckServerData = false;
    }

    /// <summary>
    /// Called when the gift scroll reaches its end. It pages older gifts only while the unread gift
    /// count exceeds the cache. The first page has only msgType, and later pages add the last
    /// cached postId with "down".
    /// </summary>
    public void EndScroll_GiftMail()
    {
        if (isCheckServerData)
            return;

        if (ServerConnectMgr.Instance.UserPostCount.giftUnconfirmedCount > ServerConnectMgr.Instance.Data_GiftMailList.Count)
        {
            isCheckServerData = true;

            Dictionary<string, object> sendData = new Dictionary<string, object>();
            sendData.Add("msgType", "gift");            

            if (ServerConnectMgr.Instance.Data_GiftMailList.Count == 0)
            {
                ServerConnectMgr.Instance.RequestApiKLP("new_mail_list", sendData, GiftMail_AddCheck, false);
            }
            else
            {                
                sendData.Add("postId", ServerConnectMgr.Instance.Data_GiftMailList[ServerConnectMgr.Instance.Data_GiftMailList.Count - 1].postId);
                sendData.Add("orderType", "down");
                ServerConnectMgr.Instance.RequestApiKLP("new_mail_list", sendData, GiftMail_AddCheck, false);
            }
        }
    }	

    /// <summary>
    /// Appends a page of older gifts. A first page also resets the unread gift count from unmail.
    /// totalCount grows without RefillCells.
    /// </summary>
    void GiftMail_AddCheck(Dictionary<string, object> _getData)
    {
        var tempData = _getData["data"] as Dictionary<string, object>;

        if(ServerConnectMgr.Instance.Data_GiftMailList.Count == 0)
        {        
            ServerConnectMgr.Instance.UserPostCount.giftUnconfirmedCount = int.Parse(tempData["unmail"].ToString());
            SetTabMailCount();
        }

        List<object> tempList = (List<object>)tempData["Mail"];

        if (tempList.Count > 0)
        {
            for (int i = 0, cnt = tempList.Count; i < cnt; i++)
            {
                ServerConnectMgr.Instance.Data_GiftMailList.Add(new AppStructs.MailPostData(tempList[i] as Dictionary<string, object>));
            }

            scroll_giftMail.totalCount = ServerConnectMgr.Instance.Data_GiftMailList.Count;
        }
        
        isCheckServerData = false;
    }
    #endregion
    #endregion


    #region MSG_MAIL
    /// <summary>
    /// Back-key handling, which closes the innermost open layer first: the received-message popup,
    /// then the send popup through its own BackKeyClose, then the profile popup, and finally the
    /// post panel itself.
    /// </summary>
    public override void CustomUpdateApiData()
    {
        LockReomteClose = false;
        if (obj_msgRecivePopup.gameObject.activeSelf)
        {
            obj_msgRecivePopup.gameObject.SetActive(false);
            // Closing the received popup also forgets which message was open, so DeleteMsgMailItem
            // does nothing until another message is opened.
            curOpenMsgIndex = -1;
        }
        else if (obj_msgSendPopup.gameObject.activeSelf)
        {
            obj_msgSendPopup.BackKeyClose();
        }
        else if (ProfilePopupCtr.gameObject.activeSelf)
        {
            ProfilePopupCtr.gameObject.SetActive(false);
        }
        else
        {
            UiRootMgr.Instance.SetActiveRootPan("Root_Post", false);
        }
    }

    /// <summary>
    /// Deletes the message currently open in the received popup. It does nothing when none is open,
    /// and blocks other list requests until DeleteMsgCheck returns.
    /// </summary>
    public void DeleteMsgMailItem()
    {
        if(curOpenMsgIndex > -1)
        {
            isCheckServerData = true;

            SoundPlayer.instance.PlayEFS("sound_common_button");
            Dictionary<string, object> sendData = new Dictionary<string, object>();
            sendData.Add("msgId", ServerConnectMgr.Instance.Data_MsgMailList[curOpenMsgIndex].postId);

            ServerConnectMgr.Instance.RequestApiKLP("new_mail_del", sendData, DeleteMsgCheck, false);
        }
    }

    void DeleteMsgCheck(Dictionary<string, object> _reponseData)
    {
        var tempData = _reponseData["data"] as Dictionary<string, object>;

        // The response id is looked up in the message list before removal. The popup closes and
        // the index resets either way.
        string _msgId = tempData["msgId"].ToString();
        int _delIndex = ServerConnectMgr.Instance.Data_MsgMailList.FindIndex(x => _msgId.Equals(x.postId));
        if (_delIndex > -1)
        {
            RemoveOneItem_MSG(_delIndex);
        }

        isCheckServerData = false;
        obj_msgRecivePopup.gameObject.SetActive(false);
        curOpenMsgIndex = -1;
    }

    /// <summary>
    /// Index into Data_MsgMailList of the message shown in the received popup, or -1 when none is
    /// shown.
    /// </summary>
    int curOpenMsgIndex = -1;
    /// <summary>
    /// Records the index and fills the received popup for that message before showing it.
    /// </summary>
    public void OpenMsgMailData(int _idx)
    {
        curOpenMsgIndex = _idx;
        obj_msgRecivePopup.SetMsgReciverValue(curOpenMsgIndex, false);
        obj_msgRecivePopup.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides Pan_PopupMsgMail and forgets the open message index.
    /// </summary>
    public void CloseMsgPopup()
    {
        SoundPlayer.instance.PlayEFS("sound_common_button");
        Pan_PopupMsgMail.SetActive(false);
        curOpenMsgIndex = -1;
    }    

    /// <summary>
    /// Removes one received message and keeps the counters in step. A read message (hasGot) lowers
    /// only the read count, while an unread one lowers the unread and total counts and refreshes
    /// the badges. If the list becomes empty, it pages again while read plus unread is above zero,
    /// and otherwise shows the empty text.
    /// </summary>
    public void RemoveOneItem_MSG(int _idx)
    {
        // hasGot is read before RemoveAt, while the index still points at the message being
        // removed.
        if (ServerConnectMgr.Instance.Data_MsgMailList[_idx].hasGot)
        {
            ServerConnectMgr.Instance.UserPostCount.msgCount--;
        }
        else
        {
            ServerConnectMgr.Instance.UserPostCount.totalUnconfirmedCount--;
            ServerConnectMgr.Instance.UserPostCount.msgUnconfirmedCount--;
            SetTabMailCount();
        }        
        
        ServerConnectMgr.Instance.Data_MsgMailList.RemoveAt(_idx);

        if (ServerConnectMgr.Instance.Data_MsgMailList.Count == 0)
        {
            scroll_msgMail.ClearCells();

            if (ServerConnectMgr.Instance.UserPostCount.msgUnconfirmedCount + ServerConnectMgr.Instance.UserPostCount.msgCount > 0)
            {
                EndScroll_MsgMail();
            }
            else
            {
                SetEmptyPanView(PostTab.Msg);
            }
        }
        else
        {
            scroll_msgMail.RemoveOneCell();
        }
    }

    /// <summary>
    /// Removes one sent message from the cache and scroll with no counter changes. The empty text
    /// is shown when none remain.
    /// </summary>
    public void RemoveOneItem_SendMSG(int _idx)
    {
        ServerConnectMgr.Instance.Data_MsgSendMailList.RemoveAt(_idx);
        
        if (ServerConnectMgr.Instance.Data_MsgSendMailList.Count == 0)
        {
            scroll_msgSendMail.ClearCells();
            SetEmptyPanView(PostTab.Msg);
        }
        else
        {
            scroll_msgSendMail.RemoveOneCell();
        }
    }
    /// <summary>
    /// Requests the visitor's profile data and passes it, with the given user info, to the profile
    /// popup.
    /// </summary>
    public void ClickedPopupProfile(AppStructs.UserProfileInfo _userInfo)
    {
        Dictionary<string, object> _sendData = new Dictionary<string, object>();
        _sendData.Add("visitor", _userInfo.userId);
        ServerConnectMgr.Instance.RequestApiKLP("new_user_visitor", _sendData, (Dictionary<string, object> _responsData) =>
        {
            ProfilePopupCtr.PopupProfileInfoSet(_userInfo, _responsData);
        }, false);
    }

    /// <summary>
    /// Opens the send popup with the sender of the open message as its recipient. A sender id equal
    /// to "0" cannot be replied to, and the method stops there.
    /// </summary>
    public void OnClickReplyBtn()
    {
        SoundPlayer.instance.PlayEFS("sound_common_button");

        if (obj_msgRecivePopup.UserID.CompareTo("0") == 0)
        {
            return;
        }
        // The recipient entry is built from the id and nickname the received popup currently
        // holds. It is added to the send popup after that popup is activated.
        MsgMemberInfo newMember = new MsgMemberInfo();
        newMember.gsn = obj_msgRecivePopup.UserID;
        newMember.nickname = obj_msgRecivePopup.UserNickName;

        obj_msgRecivePopup.gameObject.SetActive(false);        
        obj_msgSendPopup.gameObject.SetActive(true);
        obj_msgSendPopup.AddReplyUserData(newMember);
        obj_msgSendPopup.OnUpdateSelectUserScrollView();
    }
    #region NET SCROLL
    /// <summary>
    /// Merges a fresh notice list into the message cache. Notices are visited from last to first,
    /// marked read when their id is in Data_PostReadNoticeList, and either replace the cached entry
    /// with the same postId or are inserted at the front, which leaves new ones at the head in
    /// server order. It does not touch isCheckServerData, because the caller did not set it.
    /// </summary>
    void AllMsgMail_RefreshCheck(Dictionary<string, object> _getData)
    {
        var tempData = _getData["data"] as Dictionary<string, object>;
        List<object> tempList = (List<object>)tempData["NoticeMail"];

        // Ids are collected in the reverse order of the response and handed, with the read count,
        // to SetAllMgsIds. This replaces the notice id list that later index math relies on.
        List<string> newNoticeIds = new List<string>();
        int newReadCnt = 0;

        if (tempList.Count > 0)
        {
            for (int i = tempList.Count - 1; i >= 0; i--)
            {
                AppStructs.MailPostData nowPostData = new AppStructs.MailPostData(tempList[i] as Dictionary<string, object>);
                newNoticeIds.Add(nowPostData.postId);

                if (TableDataMgr.Instance.Data_PostReadNoticeList.Contains(nowPostData.postId))
                {
                    nowPostData.hasGot = true;
                    newReadCnt++;
                }

                var existPostData = ServerConnectMgr.Instance.Data_MsgMailList.Find(x => x.postId == nowPostData.postId);

                if(existPostData != null)
                {
                    int _index = ServerConnectMgr.Instance.Data_MsgMailList.FindIndex(x => x == existPostData);
                    ServerConnectMgr.Instance.Data_MsgMailList[_index] = nowPostData;
                }
                else
                {
                    ServerConnectMgr.Instance.Data_MsgMailList.Insert(0, nowPostData);
                }
            }

            scroll_msgMail.totalCount = ServerConnectMgr.Instance.Data_MsgMailList.Count;
            scroll_msgMail.RefillCells();
        }

        ServerConnectMgr.Instance.UserPostCount.SetAllMgsIds(newNoticeIds, newReadCnt);
    }

    /// <summary>
    /// Merges notices exactly as AllMsgMail_RefreshCheck does, then chains a request for personal
    /// messages newer than the first one cached. isCheckServerData stays set until
    /// MsgMail_InsertCheck.
    /// </summary>
    void AllMsgMail_InsertCheck(Dictionary<string, object> _getData)
    {
        var tempData = _getData["data"] as Dictionary<string, object>;
        List<object> tempList = (List<object>)tempData["NoticeMail"];

        List<string> newNoticeIds = new List<string>();
        int newReadCnt = 0;

        if (tempList.Count > 0)
        {
            for (int i = tempList.Count - 1; i >= 0; i--)
            {
                AppStructs.MailPostData nowPostData = new AppStructs.MailPostData(tempList[i] as Dictionary<string, object>);
                newNoticeIds.Add(nowPostData.postId);

                if (TableDataMgr.Instance.Data_PostReadNoticeList.Contains(nowPostData.postId))
                {
                    nowPostData.hasGot = true;
                    newReadCnt++;
                }

                var existPostData = ServerConnectMgr.Instance.Data_MsgMailList.Find(x => x.postId == nowPostData.postId);

                if (existPostData != null)
                {
                    int _index = ServerConnectMgr.Instance.Data_MsgMailList.FindIndex(x => x == existPostData);
                    ServerConnectMgr.Instance.Data_MsgMailList[_index] = nowPostData;
                }
                else
                {
                    ServerConnectMgr.Instance.Data_MsgMailList.Insert(0, nowPostData);
                }
            }

            scroll_msgMail.totalCount = ServerConnectMgr.Instance.Data_MsgMailList.Count;
            scroll_msgMail.RefillCells();
        }

        ServerConnectMgr.Instance.UserPostCount.SetAllMgsIds(newNoticeIds, newReadCnt);

        Dictionary<string, object> sendData = new Dictionary<string, object>();
        sendData.Add("msgType", "msg");
        sendData.Add("orderType", "up");
        // Notices sit at the head of the list, so the first personal message is at index
        // List_allMsgId.Count. For example, with 3 notices at indices 0 to 2, the anchor is the
        // entry at index 3.
        sendData.Add("postId", ServerConnectMgr.Instance.Data_MsgMailList[ServerConnectMgr.Instance.UserPostCount.List_allMsgId.Count].postId);

        ServerConnectMgr.Instance.RequestApiKLP("new_mail_list", sendData, MsgMail_InsertCheck, false);
    }

    /// <summary>
    /// Inserts newer personal messages right after the notice block, at index List_allMsgId.Count.
    /// Iterating backwards keeps their server order. For example, [P, Q] inserted over notices N1,
    /// N2 and an old R gives N1, N2, P, Q, R. Releases the request guard.
    /// </summary>
    void MsgMail_InsertCheck(Dictionary<string, object> _getData)
    {
        var tempData = _getData["data"] as Dictionary<string, object>;
        List<object> tempList = (List<object>)tempData["Mail"];

        if (tempList.Count > 0)
        {
            for (int i = tempList.Count - 1; i >= 0; i--)
            {
                ServerConnectMgr.Instance.Data_MsgMailList.Insert(ServerConnectMgr.Instance.UserPostCount.List_allMsgId.Count, new AppStructs.MailPostData(tempList[i] as Dictionary<string, object>));
            }

            scroll_msgMail.totalCount = ServerConnectMgr.Instance.Data_MsgMailList.Count;
            scroll_msgMail.RefillCells();
        }

        isCheckServerData = false;
    }

    /// <summary>
    /// Called when the received scroll reaches its end. It fetches only while msgTotalCount exceeds
    /// the cached count and no list request is running.
    /// </summary>
    public void EndScroll_MsgMail()
    {
        if (isCheckServerData)
            return;

        if (ServerConnectMgr.Instance.UserPostCount.msgTotalCount > ServerConnectMgr.Instance.Data_MsgMailList.Count)
        {
            isCheckServerData = true;

            Dictionary<string, object> sendData = new Dictionary<string, object>();
            sendData.Add("msgType", "msg");

            if (ServerConnectMgr.Instance.Data_MsgMailList.Count == 0)
            {
                // An empty cache with known notice ids loads the notices first, and
                // AllMsgMail_AddCheck then chains the first personal page. Without notices the
                // first personal page is requested directly.
                if (ServerConnectMgr.Instance.UserPostCount.List_allMsgId.Count > 0)
                {
                    ServerConnectMgr.Instance.RequestApiKLP("new_mail_noticelist", null, AllMsgMail_AddCheck, false);
                }
                else
                {
                    ServerConnectMgr.Instance.RequestApiKLP("new_mail_list", sendData, MsgMail_AddCheck, false);
                }
            }
            else
            {
                // Later pages ask for personal messages older than the last cached postId.
                sendData.Add("postId", ServerConnectMgr.Instance.Data_MsgMailList[ServerConnectMgr.Instance.Data_MsgMailList.Count - 1].postId);
                sendData.Add("orderType", "down");
                ServerConnectMgr.Instance.RequestApiKLP("new_mail_list", sendData, MsgMail_AddCheck, false);
            }
        }
    }

    /// <summary>
    /// Loads the notices into an empty cache. Here they are appended with Add while iterating from
    /// last to first, so they end up in the reverse of the response order, unlike the Insert(0)
    /// merges. The read count and ids go to SetAllMgsIds, then the first personal page is
    /// requested.
    /// </summary>
    void AllMsgMail_AddCheck(Dictionary<string, object> _getData)
    {
        var tempData = _getData["data"] as Dictionary<string, object>;
        List<object> tempList = (List<object>)tempData["NoticeMail"];

        List<string> newNoticeIds = new List<string>();
        int newReadCnt = 0;

        if (tempList.Count > 0)
        {
            for (int i = tempList.Count - 1; i >= 0; i--)
            {
                AppStructs.MailPostData nowPostData = new AppStructs.MailPostData(tempList[i] as Dictionary<string, object>);
                newNoticeIds.Add(nowPostData.postId);

                if (TableDataMgr.Instance.Data_PostReadNoticeList.Contains(nowPostData.postId))
                {
                    nowPostData.hasGot = true;
                    newReadCnt++;
                }

                ServerConnectMgr.Instance.Data_MsgMailList.Add(nowPostData);             
            }

            scroll_msgMail.totalCount = ServerConnectMgr.Instance.Data_MsgMailList.Count;
            scroll_msgMail.RefillCells();
        }

        ServerConnectMgr.Instance.UserPostCount.SetAllMgsIds(newNoticeIds, newReadCnt);

        Dictionary<string, object> sendData = new Dictionary<string, object>();
        sendData.Add("msgType", "msg");

        // No postId or orderType is sent, so this is a first page. Because notices were just
        // added, MsgMail_AddCheck does not reset the unread count when the list was non-empty.
        ServerConnectMgr.Instance.RequestApiKLP("new_mail_list", sendData, MsgMail_AddCheck, false);
    }

    /// <summary>
    /// Appends a page of older personal messages. When the cache was empty the page is the first,
    /// and its unmail value resets the unread message count and badges. totalCount grows without
    /// RefillCells, and the request guard is released.
    /// </summary>
    void MsgMail_AddCheck(Dictionary<string, object> _getData)
    {
        var tempData = _getData["data"] as Dictionary<string, object>;

        if (ServerConnectMgr.Instance.Data_MsgMailList.Count == 0)
        {
            ServerConnectMgr.Instance.UserPostCount.msgUnconfirmedCount = int.Parse(tempData["unmail"].ToString());
            SetTabMailCount();
        }

        List<object> tempList = (List<object>)tempData["Mail"];

        if (tempList.Count > 0)
        {
            for (int i = 0, cnt = tempList.Count; i < cnt; i++)
            {                
                ServerConnectMgr.Instance.Data_MsgMailList.Add(new AppStructs.MailPostData(tempList[i] as Dictionary<string, object>));                
            }

            scroll_msgMail.totalCount = ServerConnectMgr.Instance.Data_MsgMailList.Count;
        }

        isCheckServerData = false;
    }
    #endregion
    #endregion
}
