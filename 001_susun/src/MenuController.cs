/*
 * Runs the lobby menu screen. On Start it routes every child button to one click dispatcher that
 * branches on the button's name, fills the header from shared ServerConnectMgr data, and starts
 * repeating timers for the time-bonus countdown, banner rotation and hottime display. A coroutine
 * then opens a follow-up panel that depends on the scene the player came from.
 * SceneStartUpdateApiData requests lobby data. Its callback, UserLobbyCheck, writes the reply into
 * ServerConnectMgr and TableDataMgr, sets isCheckBonusTime and activates the menu object. Event
 * banners are filtered by server time, downloaded asynchronously and cycled every three seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class MenuController : RootPanUi
{

    #region Inspector Variables

    [SerializeField] private Image img_Profile		        = null;
	[SerializeField] private Text lbl_UserName 		        = null;
	[SerializeField] private Text lbl_UserLevel		        = null;
	[SerializeField] private Text lbl_Hearts		        = null;

    /// <summary>
    /// Shows the chip total as image digits, using the string AppUtilities.GetDisplayChip builds
    /// from UserGameInfo.chips.
    /// </summary>
    [SerializeField] private ImgNumFont_Mgr imgNum_chips    = null;
    /// <summary>
    /// Mail badge text. Counts above 99 are capped at "99", and img_postCountPlus is shown next to
    /// it.
    /// </summary>
    [SerializeField] private Text lbl_postCount             = null;

    [SerializeField] private Button btn_TimeBonus		    = null;
	[SerializeField] private Button btn_LuckyBonus		    = null;
    /// <summary>
    /// The animated lucky-bonus button. It is visible only while leftLuckyCount is above 0, and
    /// clickable only when hearts cover Data_LuckyBonusInfo.lowPlayCost.
    /// </summary>
    [SerializeField] private Button btn_LuckyBonusAni       = null;

    /// <summary>
    /// Time-bonus label. It reads "Now" when the bonus is ready, "mm:ss" while waiting, and "Check"
    /// before lobby data arrives or when no bonus count is left.
    /// </summary>
    [SerializeField] private Text lbl_BonusTime			    = null;
    [SerializeField] private Text lbl_leftBonusCount        = null;

	[SerializeField] private Image img_exp			        = null;

    [SerializeField] private Image img_postCount            = null;
    [SerializeField] private Image img_postCountPlus        = null;

    /// <summary>
    /// Greyed placeholders shown in place of the real bonus buttons whenever those buttons are
    /// hidden.
    /// </summary>
    [SerializeField] private GameObject Obj_Btn_DisableTimeBonus    = null;
    [SerializeField] private GameObject Obj_btn_DisableLuckyBonus   = null;

    [SerializeField] private GameObject Obj_bannerPrefab        = null;
    [SerializeField] private Transform Trans_BannerParent       = null;
    /// <summary>
    /// Banner images in display order. It starts with one prebuilt image, which BannerImgLoad
    /// destroys and replaces once at least one banner is inside its date window.
    /// </summary>
    [SerializeField] private List<Image> bannerImgList          = new List<Image>();
    /// <summary>
    /// Position in bannerImgList of the banner on screen. EventBannerCheck advances it only when
    /// the outgoing banner's tween completes.
    /// </summary>
    private int nowBannerIndex;

    [SerializeField] private Transform Pan_bannerDot            = null;
    [SerializeField] private GameObject Obj_bannerDot           = null;
    /// <summary>
    /// Indexes into ConfigData.bannerInfoList of the banners whose start and end window contained
    /// the server time when BannerImgLoad ran, kept in config order.
    /// </summary>
    private List<int> bannerDataIndexList                       = new List<int>();
    /// <summary>
    /// The same config indexes, in download-completion order, so entry k describes
    /// bannerImgList[k].
    /// </summary>
    private List<int> bannerImgDataIndexList                    = new List<int>();
    [SerializeField] private Color On_bannerDot                 = Color.white;
    [SerializeField] private Color Off_bannerDot                = Color.white;

    [SerializeField] private GameObject Pan_SpecialBroadCast    = null;
    [SerializeField] private Image img_scecialAvatar            = null;
    [SerializeField] private Image[] img_specialhand            = null;
    
    /// <summary>
    /// Starts at MinValue so the 30-second gap in ShowSpecialBroadCast cannot block the first
    /// broadcast.
    /// </summary>
    private System.DateTime lastBroadCastShowTime               = System.DateTime.MinValue;
    [SerializeField] private ImgNumFont_Mgr imgNum_getSpecialMoney   = null;

    // Get event money action
    [SerializeField] private GameObject obj_CoinSet             = null;
    [SerializeField] public Text lbl_rewardCoin                 = null;
    /// <summary>
    /// Reward gold waiting to be played. It accumulates while the menu is inactive and is reset to
    /// 0 when the coin effect is started.
    /// </summary>
    private long GetNowRewardGold                               = 0;

    [SerializeField] private GameObject sale_effectObj          = null;
    [SerializeField] private GameObject normal_storeImage       = null;

    [SerializeField] public HottimeOutgameController hottimeCtrl    = null;

    [SerializeField] public KingsOrderOutGameController kingsOrderOutGameCtrl    = null;

    public bool isToastMsgHottimeCheck                          = false;

    [SerializeField] private Sprite[] imgEmblemList             = null;
    [SerializeField] private Image imgAvatarEmblem              = null;

    /// <summary>
    /// Mirrors ServerConnectMgr.MisiRoomJoin. The btn_joinMisi branch of MenuBtnClicked flips it
    /// and saves it to PlayerPrefs.
    /// </summary>
    [SerializeField] private Toggle toggle_joinMisiRoom         = null;
    #endregion

    #region Private Variables
    /// <summary>
    /// Becomes true only after UserLobbyCheck has stored fresh time-bonus data. Until then
    /// TimeBonusInfo keeps the button in its disabled "Check" state.
    /// </summary>
    private bool isCheckBonusTime                               = false;
    /// <summary>
    /// Unity calls OnEnable before Start. This flag keeps the first activation from running
    /// InitViewStart twice, once from OnEnable and once from Start.
    /// </summary>
    private bool isStart                                        = false;
    #endregion


    #region MonoBehaviour
    private void Start()
    {
        isStart = true;
        LockReomteClose = true;

        btn_LuckyBonusAni.interactable = false;
        // --------------------------------------------
        Button[] settingBtnList = GetComponentsInChildren<Button>(true);
        for(int i = 0, i_max = settingBtnList.Length; i < i_max; i++)
        {
            // A fresh local on each iteration, so every listener passes its own button to
            // MenuBtnClicked.
            Button nowBtn = settingBtnList[i];
            nowBtn.onClick.AddListener(() => MenuBtnClicked(nowBtn));
        }

        toggle_joinMisiRoom.isOn = ServerConnectMgr.Instance.MisiRoomJoin;
        // The toggle's parent row is switched on only when the server allows it. Otherwise it
        // keeps whatever state the scene gave it.
        if(ServerConnectMgr.Instance.ShowJoinMisiRoomBtn)
            toggle_joinMisiRoom.transform.parent.gameObject.SetActive(true);

        // InitViewStart runs here on first activation. Later reactivations reach it through
        // OnEnable.
        InitViewStart();
        UiRootMgr.Instance.SetVisibleSceneLoading(false);

        // The unload runs in the background, and nothing in this class waits for the returned
        // operation.
        AsyncOperation async = Resources.UnloadUnusedAssets();

        // Banners are loaded only from Start, so they are filtered against the server time at the
        // first lobby entry only.
        BannerImgLoad();

        Coroutine co = StartCoroutine(ActiveRoutine());
    }

    /// <summary>
    /// Picks a follow-up panel from the previous scene. Coming from Title opens the attendance
    /// bonus. Coming from MultiGameRoom records the game end as "Bankruptcy" when chips are 0 or
    /// less, otherwise as "Exit". It then opens the shop if a kick-out flagged it, or else checks
    /// the KingsOrder state. Any other previous scene only loads the lobby objects.
    /// </summary>
    IEnumerator ActiveRoutine()
    {
        UiRootMgr.Instance.LoadLobbyObj();

        // Waits one frame after LoadLobbyObj before any panel is opened.
        yield return null;

		if(ServerConnectMgr.Instance.LastScene == AppDefines.SceneType.Title)
		{
			yield return new WaitForSeconds(0.1f);
			UiRootMgr.Instance.SetActiveRootPan("Root_AttendanceBonus", true);
        }
        else
        {
            if(ServerConnectMgr.Instance.LastScene == AppDefines.SceneType.MultiGameRoom)
            {
                if(ServerConnectMgr.Instance.UserGameInfo.chips <= 0)
                    ServerConnectMgr.Instance.SendTrackingFinishGame("Bankruptcy");
                else
                    ServerConnectMgr.Instance.SendTrackingFinishGame("Exit");

                if(ServerConnectMgr.Instance.isKickOutGotoShop)
                {
                    if(ServerConnectMgr.Instance.UserGameInfo.chips <= 0)
                        ServerConnectMgr.Instance.SendTrackingEvent("Click Shop", "Source", "All-in");
                    else
                        ServerConnectMgr.Instance.SendTrackingEvent("Click Shop", "Source", "Kick-out");

                    yield return new WaitForSeconds(0.1f);
                    UiRootMgr.Instance.SetActiveRootObject("Pan_BgOutGame", false);
                    // Clears the one-shot flag so the next lobby entry does not reopen the shop,
                    // and sets isKickoutRoomVisitShop instead.
                    ServerConnectMgr.Instance.isKickOutGotoShop = false;
                    ServerConnectMgr.Instance.isKickoutRoomVisitShop = true;
                    UiRootMgr.Instance.SetActiveRootPan("Root_Shop_New", true);
                }
                else
                {
                    // KingsOrder state -1 or 2 opens the King mission panel. Every other state
                    // only hides the out-game background.
                    if(ServerConnectMgr.Instance.UserKingsOrderInfo.state == -1 || ServerConnectMgr.Instance.UserKingsOrderInfo.state == 2)
                    {
                        UiRootMgr.Instance.SetActiveRootObject("Pan_BgOutGame", false);
                        UiRootMgr.Instance.SetActiveRootPan("Pan_King_Mission", true);
                    }
                    else
                    {
                        UiRootMgr.Instance.SetActiveRootObject("Pan_BgOutGame", false);
                    }
                }
            }
        }
	}

    private void OnEnable()
    {

        if(isStart)
        {
            InitViewStart();
        }
    }

    /// <summary>
    /// Refreshes all labels, subscribes UpdateUiInfomation to DataUpdateCallBack, picks the shop
    /// icon and starts three repeating invokes. Each call adds one subscription and one invoke of
    /// each method. OnDisable removes the subscription and cancels every invoke, so each
    /// enable/disable pair keeps exactly one of each.
    /// </summary>
    private void InitViewStart()
    {
        UpdateUiInfomation();
        ServerConnectMgr.Instance.UserGameInfo.DataUpdateCallBack += UpdateUiInfomation;

        System.DateTime sTime = ServerConnectMgr.Instance.NowServerTime;
        // The normal shop icon is the default. The sale icon replaces it only if some shop item
        // with sType 4, and div other than 7 or 8, has startDate < now < endDate. Example: start
        // 10:00, end 12:00, now 11:00; both differences are positive, so the sale icon shows.
        sale_effectObj.SetActive(false);
        normal_storeImage.SetActive(true);
        for(int i = 0, i_max = TableDataMgr.Instance.TableData_ShopItemInfo.Count; i< i_max; i++)
        {
            if(TableDataMgr.Instance.TableData_ShopItemInfo[i].div == 7 || TableDataMgr.Instance.TableData_ShopItemInfo[i].div == 8)
                continue;
            
            if(TableDataMgr.Instance.TableData_ShopItemInfo[i].sType == 4)
            {
                if((sTime - TableDataMgr.Instance.TableData_ShopItemInfo[i].startDate).TotalSeconds > 0)
                {
                    if((TableDataMgr.Instance.TableData_ShopItemInfo[i].endDate - sTime).TotalSeconds > 0)
                    {
                        sale_effectObj.SetActive(true);
                        normal_storeImage.SetActive(false);
                        break;
                    }
                }
            }
        }

        TimeBonusInfo();
        // Called once right away, then every second, so the countdown never shows stale text for
        // the first second.
        InvokeRepeating("TimeBonusInfo", 1f, 1f);

        EventBannerCheck();
        InvokeRepeating("EventBannerCheck", 3f, 3f);

        // Only KingsOrder states 1 and 3 enable the out-game KingsOrder controller here. Nothing
        // in this method disables it for other states.
        if(ServerConnectMgr.Instance.UserKingsOrderInfo.state == 1 || ServerConnectMgr.Instance.UserKingsOrderInfo.state == 3)
        {
            kingsOrderOutGameCtrl.EnableFunction();
        }

        CheckHottimeData();
        InvokeRepeating("CheckHottimeData", 3f, 3f);

        // 이벤트로 받은 보상 골드 연출
        if(GetNowRewardGold > 0)
        {
            GetNowRewardGold = 0;
            obj_CoinSet.SetActive(true);
        }
    }

    /// <summary>
    /// Adds the new reward to any amount still pending and formats the total. Example: 5000 pending
    /// plus 7000 gives 12000, which is above 9999, so GetDisplayChip formats it; 800 alone goes
    /// through GetCommaNumber. If the menu is active the coin effect plays now and the total
    /// resets. Otherwise InitViewStart plays it on the next enable.
    /// </summary>
    public void SetRewardActionGold(long _rewardGold)
    {
        if(GetNowRewardGold > 0)
        {
            GetNowRewardGold += _rewardGold;
        }
        else
        {
            GetNowRewardGold = _rewardGold;
        }

        if(GetNowRewardGold > 9999)
            lbl_rewardCoin.text = AppUtilities.GetDisplayChip(GetNowRewardGold);
        else
            lbl_rewardCoin.text = AppUtilities.GetCommaNumber(GetNowRewardGold);

        // Checks activeSelf, the object's own flag, not whether its parents are active.
        if(this.gameObject.activeSelf)
        {
            GetNowRewardGold = 0;
            obj_CoinSet.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the broadcast and cancels every invoke on this component: TimeBonusInfo,
    /// EventBannerCheck and CheckHottimeData. InitViewStart restarts them on the next enable. The
    /// unsubscribe runs only when GetInstanceNotNewMake returns an instance.
    /// </summary>
    private void OnDisable()
    {
        Pan_SpecialBroadCast.SetActive(false);
        CancelInvoke();

        if(ServerConnectMgr.GetInstanceNotNewMake != null)
            ServerConnectMgr.Instance.UserGameInfo.DataUpdateCallBack -= UpdateUiInfomation;            
    }

    /// <summary>
    /// Rebuilds the header from UserGameInfo. It runs on each InitViewStart and whenever
    /// DataUpdateCallBack fires.
    /// </summary>
    public override void UpdateUiInfomation()
    {
        // Re-enables the lucky-bonus button on every refresh, undoing the disable that
        // MenuBtnClicked applies after a press.
        btn_LuckyBonus.interactable = true;
        if(ServerConnectMgr.Instance.UserGameInfo.leftLuckyCount > 0)
        {
			btn_LuckyBonusAni.gameObject.SetActive(true);
            Obj_btn_DisableLuckyBonus.SetActive(false);
 
            // Example: 5 hearts against a lowPlayCost of 10 leaves the button visible but not
            // clickable.
            if(ServerConnectMgr.Instance.UserGameInfo.hearts >= TableDataMgr.Instance.Data_LuckyBonusInfo.lowPlayCost)
            {
                btn_LuckyBonusAni.interactable = true;
            }
            else
            {
                btn_LuckyBonusAni.interactable = false;
            }
		}
        else
		{
            btn_LuckyBonusAni.interactable = false;
			btn_LuckyBonusAni.gameObject.SetActive(false);
            Obj_btn_DisableLuckyBonus.SetActive(true);
		}


        // Names longer than 13 characters are cut to their first 11 plus "..". A 14-character name
        // becomes 13 characters.
        if(ServerConnectMgr.Instance.UserGameInfo.nickName.Length > 13)
            lbl_UserName.text = string.Format("{0}..", ServerConnectMgr.Instance.UserGameInfo.nickName.Substring(0, 11));
        else
            lbl_UserName.text = ServerConnectMgr.Instance.UserGameInfo.nickName;
        
        lbl_UserLevel.text = string.Format("{0}", ServerConnectMgr.Instance.UserGameInfo.level);
		imgNum_chips.SetStringImage(AppUtilities.GetDisplayChip(ServerConnectMgr.Instance.UserGameInfo.chips));
        lbl_Hearts.text = AppUtilities.GetCommaNumber(ServerConnectMgr.Instance.UserGameInfo.hearts);

        // The plus icon is hidden first and shown again only for totals above 99. Example: 150
        // shows "99" plus the icon, and 0 hides the whole badge.
        img_postCountPlus.gameObject.SetActive(false);
        int _totalPostCount = ServerConnectMgr.Instance.UserPostCount.DisplayTotalPostCount;
        if(_totalPostCount > 0)
        {
            if(_totalPostCount > 99)
            {
                img_postCountPlus.gameObject.SetActive(true);
                lbl_postCount.text = "99";
            }
            else
                lbl_postCount.text = _totalPostCount.ToString();

            img_postCount.gameObject.SetActive(true);
        }
        else
        {
            lbl_postCount.text = string.Empty;
            img_postCount.gameObject.SetActive(false);
        }

        // 아바타 업데이트하도록 수정
        img_Profile.sprite = ServerConnectMgr.Instance.UserGameInfo.profileSprite;

        // The emblem stays hidden unless rankerChannelList has entries. Each entry sets the sprite
        // by using the channel index directly in imgEmblemList. Channel 0 stops the loop;
        // otherwise the last entry wins. Example: [2,0,3] shows emblem 0, and [2,3] shows emblem
        // 3.
        imgAvatarEmblem.gameObject.SetActive(false);
        for(int i = 0; i < ServerConnectMgr.Instance.UserGameInfo.rankerChannelList.Count; i++)
        {
            int nowChannelidx = ServerConnectMgr.Instance.UserGameInfo.rankerChannelList[i];
            imgAvatarEmblem.gameObject.SetActive(true);
            
            if(nowChannelidx == 0)
            {
                imgAvatarEmblem.sprite = imgEmblemList[nowChannelidx];
                break;
            }    
            else
                imgAvatarEmblem.sprite = imgEmblemList[nowChannelidx];
        }
    }

    #endregion
    #region API CALL
    /// <summary>
    /// Sends the cached product and shop table versions, plus "true" only when the previous scene
    /// was MultiGameRoom. The reply is handled by UserLobbyCheck.
    /// </summary>
    public override void SceneStartUpdateApiData()
    {
        Dictionary<string, object> dicData = new Dictionary<string, object>();
        dicData.Add("productVer", TableDataMgr.Instance.Version_ProductInfo.ToString());
        dicData.Add("shopVer", TableDataMgr.Instance.Version_ShopItemInfo.ToString());
        dicData.Add("user", (ServerConnectMgr.Instance.LastScene == AppDefines.SceneType.MultiGameRoom ? "true" : "false"));
        ServerConnectMgr.Instance.RequestApiKLP("new_check_lobby", dicData, UserLobbyCheck);            
    }
	#endregion
    #region Private Methods API Callback
    /// <summary>
    /// Copies each section of the reply into shared state. Values are parsed through ToString and
    /// int, long or DateTime.Parse. A missing key or unparsable value throws before
    /// isCheckBonusTime is set and before the menu is activated. Only "user_info" is optional.
    /// </summary>
    private void UserLobbyCheck(Dictionary<string, object> _reponseData)
    {
        Dictionary<string, object> receivedData = _reponseData["data"] as Dictionary<string, object>;

        // 아이템 견본 정보 체크
        GameProductInfoCheck(receivedData["product"] as Dictionary<string, object>);

        // 아이템 샵 정보 체크
        GameShopItemInfoCheck(receivedData["shop"] as Dictionary<string, object>);
        
        // 메일함 체크
        Dictionary<string, object> tempMailData = receivedData["mail_count"] as Dictionary<string, object>;
        // Unconfirmed and read mail counts, which feed the DisplayTotalPostCount badge in
        // UpdateUiInfomation.
        ServerConnectMgr.Instance.UserPostCount.totalUnconfirmedCount   = int.Parse(tempMailData["untotal"].ToString());
        ServerConnectMgr.Instance.UserPostCount.giftUnconfirmedCount    = int.Parse(tempMailData["ungift"].ToString());
        ServerConnectMgr.Instance.UserPostCount.msgUnconfirmedCount     = int.Parse(tempMailData["unmsg"].ToString());
        ServerConnectMgr.Instance.UserPostCount.msgCount                = int.Parse(tempMailData["readMsg"].ToString());
        ServerConnectMgr.Instance.UserPostCount.SetAllMgsIds(tempMailData["allMsg"] as List<object>);
        ServerConnectMgr.Instance.UserPostCount.heartUnconfirmedCount   = int.Parse(tempMailData["unheart"].ToString());

        // 락키 카운팅 갱신
        ServerConnectMgr.Instance.UserGameInfo.leftLuckyCount = int.Parse(receivedData["leftLuckyCnt"].ToString());

        // 유저 정보 체크
        if(receivedData.ContainsKey("user_info"))
        {
            // When "user_info" is absent, the stored level, chips, hearts and other values stay
            // unchanged.
            Dictionary<string, object> userInfoData = receivedData["user_info"] as Dictionary<string, object>;
            
            ServerConnectMgr.Instance.UserGameInfo.level = int.Parse(userInfoData["level"].ToString());
            ServerConnectMgr.Instance.UserGameInfo.exp = int.Parse(userInfoData["exp"].ToString());
            ServerConnectMgr.Instance.UserGameInfo.chips = long.Parse(userInfoData["chips"].ToString());
            ServerConnectMgr.Instance.UserGameInfo.stars = int.Parse(userInfoData["stars"].ToString());
            ServerConnectMgr.Instance.UserGameInfo.hearts = int.Parse(userInfoData["hearts"].ToString());
            ServerConnectMgr.Instance.UserGameInfo.leftWatchCount = int.Parse(userInfoData["leftVideoCnt"].ToString());
            ServerConnectMgr.Instance.UserGameInfo.leftChWatchCount = int.Parse(userInfoData["leftChVideoCnt"].ToString());
            ServerConnectMgr.Instance.UserGameInfo.totalPlayCount = int.Parse(userInfoData["totalGame"].ToString());
        }

        // 하트 충전 제한 정보
         Dictionary<string, object> chargeLimitData = receivedData["refill_info"] as Dictionary<string, object>;
         ServerConnectMgr.Instance.UserGameInfo.leftChargeCount = int.Parse(chargeLimitData["leftCount"].ToString());
         // "none" means there is no last charge time, and it is stored as MinValue.
         if(chargeLimitData["lastTime"].ToString().Equals("none"))
             ServerConnectMgr.Instance.UserGameInfo.lastChargTime = System.DateTime.MinValue;
         else
             ServerConnectMgr.Instance.UserGameInfo.lastChargTime = System.DateTime.Parse(chargeLimitData["lastTime"].ToString());

        // 채널별 유저 카운팅(로비별)
        List<object> channelUserCountList = receivedData["game_channel"] as List<object>;
        // Overwrites stored counts by position and appends any extra ones. Stored entries beyond
        // the reply's length are kept. Example: 5 stored and 3 received overwrites the first 3 and
        // keeps the last 2.
        for(int i = 0, i_max = channelUserCountList.Count; i < i_max; i++)
        {
            if(i >= ServerConnectMgr.Instance.ChannelUserCountList.Count)
            {
                ServerConnectMgr.Instance.ChannelUserCountList.Add(int.Parse(channelUserCountList[i].ToString()));
            }
            else
            {
                ServerConnectMgr.Instance.ChannelUserCountList[i] = int.Parse(channelUserCountList[i].ToString());
            }
        }

        // 보너스타임 정보 갱신
         Dictionary<string, object> timeBonusCountData = receivedData["bonus_cooltime"] as Dictionary<string, object>;

         // A count of 0 makes TimeBonusInfo show the disabled state and cancel its own timer.
         ServerConnectMgr.Instance.UserTimeBonus.leftBonusCount = int.Parse(timeBonusCountData["leftCount"].ToString());

         // "none" becomes MinValue. lastTime minus now is then negative, so TimeBonusInfo shows
         // "Now".
         if(timeBonusCountData["lastTime"].ToString().Equals("none"))
             ServerConnectMgr.Instance.UserTimeBonus.lastTime = System.DateTime.MinValue;
         else
             ServerConnectMgr.Instance.UserTimeBonus.lastTime = System.DateTime.Parse(timeBonusCountData["lastTime"].ToString());

        // 채널별 순위 갱신
        ServerConnectMgr.Instance.Data_CurRankChannelMoney.Clear();
        List<object> rankDataList = receivedData["rank"] as List<object>;
        for(int i = 0; i < rankDataList.Count; i++)
        {
            Dictionary<string, object> rankChannelData = rankDataList[i] as Dictionary<string, object>;
            ServerConnectMgr.Instance.Data_CurRankChannelMoney.Add(int.Parse(rankChannelData["channel"].ToString()), long.Parse(rankChannelData["money"].ToString()));
        }

        // 킹즈오더 정보 갱신
        Dictionary<string, object> kingsOrderData = receivedData["kings_order"] as Dictionary<string, object>;
        ServerConnectMgr.Instance.UserKingsOrderInfo.currentStep        = int.Parse(kingsOrderData["CurrentStep"].ToString());        
        ServerConnectMgr.Instance.UserKingsOrderInfo.state              = int.Parse(kingsOrderData["State"].ToString());        
        if(kingsOrderData["EndDate"].ToString().Equals("none"))
        {
            ServerConnectMgr.Instance.UserKingsOrderInfo.endDate              = System.DateTime.MinValue;
        }
        else
        {
            ServerConnectMgr.Instance.UserKingsOrderInfo.endDate              = System.DateTime.Parse(kingsOrderData["EndDate"].ToString());
        }
        ServerConnectMgr.Instance.UserKingsOrderInfo.completeCnt        = int.Parse(kingsOrderData["CompleteCnt"].ToString());        
        ServerConnectMgr.Instance.UserKingsOrderInfo.progressCnt        = int.Parse(kingsOrderData["ProgressCnt"].ToString());
        // timeExtension is reset to false on every lobby refresh.
        ServerConnectMgr.Instance.UserKingsOrderInfo.timeExtension      = false;        

        // From this point TimeBonusInfo leaves its "Check" state on the next tick.
        isCheckBonusTime = true;

        // Activating the object runs OnEnable, and through it InitViewStart, only if the object
        // was inactive.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// When verChk is false, the product section is saved to the "product_info" file and loaded
    /// into TableDataMgr. When it is true, nothing is reloaded.
    /// </summary>
    private void GameProductInfoCheck(Dictionary<string, object> _getData)
    {
        if(!bool.Parse(_getData["verChk"].ToString()))
        {
            AppUtilities.SaveBinaryFile(_getData, "product_info", true);

            TableDataMgr.Instance.SetDataProductInfo(_getData);
        }
    }

    /// <summary>
    /// When verChk is false, the shop section is saved to "shopitem_info" and loaded into
    /// TableDataMgr. When it is true, the shop table is reloaded through LoadData_ShopItemInfo
    /// instead.
    /// </summary>
    private void GameShopItemInfoCheck(Dictionary<string, object> _getData)
    {
        if(!bool.Parse(_getData["verChk"].ToString()))
        {
            AppUtilities.SaveBinaryFile(_getData, "shopitem_info", true);
            
            TableDataMgr.Instance.SetDataShopItemInfo(_getData);
        }
        else
        {
            TableDataMgr.Instance.LoadData_ShopItemInfo();
        }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// A KingsOrder state of 1 or more takes precedence and hides hottime. Otherwise the display
    /// follows isHottime. It waits until decisionData is non-null, enables the controller with that
    /// data, and pushes an update whenever the controller's current hottime does not Equal it.
    /// </summary>
    private void CheckHottimeData()
    {
        if(ServerConnectMgr.Instance.UserKingsOrderInfo.state >= 1)
        {
            if(hottimeCtrl.gameObject.activeSelf)
                hottimeCtrl.DisableFunction();
            return;
        }

        if(ServerConnectMgr.Instance.isHottime == true)
        {
            if(UiRootMgr.Instance.decisionData == null)
            {
                return;
            }

            if(!hottimeCtrl.gameObject.activeSelf)
                hottimeCtrl.EnableFunction(UiRootMgr.Instance.decisionData);

            // 결정된 정보와 다르다면, 조건에 맞는 설명으로 갱신함.
            if(!hottimeCtrl.GetNowHottime().Equals(UiRootMgr.Instance.decisionData))
            {
                hottimeCtrl.UpdateHottimeInformation(UiRootMgr.Instance.decisionData);
            }
        }
        else
        {
            // 만약 hottime 이라면 비활성화 
            if(hottimeCtrl.gameObject.activeSelf)
                hottimeCtrl.DisableFunction();
        }
    }

    /// <summary>
    /// Runs every second.
    /// </summary>
    private void TimeBonusInfo()
    {
        // 보너스 타입 정보가 비정상적일때 
		if(!isCheckBonusTime || ServerConnectMgr.Instance.UserTimeBonus.leftBonusCount == 0)
        {
            lbl_BonusTime.text = string.Format("Check");
            lbl_leftBonusCount.text = string.Empty;
            
            btn_TimeBonus.interactable = false;
            btn_TimeBonus.gameObject.SetActive(false);
            Obj_Btn_DisableTimeBonus.SetActive(true);

            // 타임보너스 남은 횟수가 없다면 UpdateCheck 중지 
            if(ServerConnectMgr.Instance.UserTimeBonus.leftBonusCount == 0)
                CancelInvoke("TimeBonusInfo");
            return;
        }

        // 정상적으로 보너스 정보가 왔을때
		if(!btn_TimeBonus.gameObject.activeSelf)
			btn_TimeBonus.gameObject.SetActive(true);

		// lastTime is treated as the moment the bonus becomes available. Example: lastTime
		// 12:05:30 and now 12:03:10 gives "02:20". Only the Minutes and Seconds components are
		// formatted; hours are not part of the text.
		System.TimeSpan remainBonusTime = ServerConnectMgr.Instance.UserTimeBonus.lastTime - ServerConnectMgr.Instance.NowServerTime;
		if(remainBonusTime.TotalSeconds < 0)
		{
			lbl_BonusTime.text = string.Format("Now");
			btn_TimeBonus.interactable = true;
		}
		else
		{
			lbl_BonusTime.text = string.Format("{0:00}:{1:00}", remainBonusTime.Minutes, remainBonusTime.Seconds);
			btn_TimeBonus.interactable = false;
		}
        lbl_leftBonusCount.text = string.Format("{0}", ServerConnectMgr.Instance.UserTimeBonus.leftBonusCount);

        Obj_Btn_DisableTimeBonus.SetActive(false);
    }

    /// <summary>
    /// Lists the banners inside their date window, swaps the prebuilt image for downloads, and
    /// creates one dot per listed banner. The dot panel is hidden whenever fewer than two banners
    /// are listed.
    /// </summary>
    private void BannerImgLoad()
    {
        bannerDataIndexList.Clear();
        // 배너 갯수가 1개 이상일 경우만
        if(ServerConnectMgr.Instance.ConfigData.bannerInfoList.Count > 0)
        {
            // 배너 정보중에서 시간에 부합하는 값만 리스팅
            System.DateTime curTime = ServerConnectMgr.Instance.NowServerTime;
            for(int i = 0, i_max = ServerConnectMgr.Instance.ConfigData.bannerInfoList.Count; i < i_max; i++)
            {
                Dictionary<string, object> bannerInfo = ServerConnectMgr.Instance.ConfigData.bannerInfoList[i] as Dictionary<string, object>;
                // Both comparisons are strict. A banner counts only when start < now < end, so one
                // starting exactly now is skipped.
                if(System.DateTime.Compare(curTime, System.DateTime.Parse(bannerInfo["start_date"].ToString())) > 0)
                {
                    if(System.DateTime.Compare(System.DateTime.Parse(bannerInfo["end_date"].ToString()), curTime) > 0)
                    {
                        bannerDataIndexList.Add(i);
                    }
                }
            }

            // 리스팅값이 1개 이상일때만 배너 이미지 다운로드
            if(bannerDataIndexList.Count > 0)
            {
                // 홍보 이미지는 이미 무조건 생성되어 있으니 그거 Destroy 후 bannerImgList.Clear()
                Destroy(bannerImgList[0].gameObject);
                bannerImgList.Clear();
                bannerImgDataIndexList.Clear();
                // The parent stays hidden until the first download arrives.
                Trans_BannerParent.gameObject.SetActive(false);
                
                // 배너가 하나일때는 dot도 없애버림
                if(bannerDataIndexList.Count == 1)
                {
                    Pan_bannerDot.gameObject.SetActive(false);
                }

                for(int i = 0, imax = bannerDataIndexList.Count; i < imax; i++)
                {
                    // No dot is created for the first banner; one is added for each further
                    // banner.
                    if(i > 0)
                    {
                        GameObject newDot = Instantiate(Obj_bannerDot);
                        newDot.transform.SetParent(Pan_bannerDot, false);
                    }

                    Dictionary<string, object> bannerInfo = ServerConnectMgr.Instance.ConfigData.bannerInfoList[bannerDataIndexList[i]] as Dictionary<string, object>;
                    // Each download calls back separately. Banners are added to bannerImgList in
                    // arrival order, and their data indexes to bannerImgDataIndexList. The closure
                    // hides this menu from NetImageLoad's check for a destroyed target.
                    int dataIdx = bannerDataIndexList[i];
                    ServerConnectMgr.Instance.NetImageLoad(bannerInfo["url"].ToString(), null, (_tex) =>
                    {
                        if (this == null)
                            return;
                        bannerImgDataIndexList.Add(dataIdx);
                        BannerImgLoadCallback(_tex);
                    });
                }
            }
            else
            {
                Pan_bannerDot.gameObject.SetActive(false);
            }
        }
        else
        {
            Pan_bannerDot.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Wraps the texture in a sprite with its full rect and a centred pivot, parents a new banner
    /// object and appends it. Only the sole banner, or whichever download lands first, fades in
    /// from alpha 0 over 0.2 s and slides to x = 0. Later arrivals wait for EventBannerCheck.
    /// </summary>
    private void BannerImgLoadCallback(Texture2D _tex)
    {
        Vector2 _texScale = new Vector2(_tex.width, _tex.height);

        GameObject eventBannerObj = Instantiate(Obj_bannerPrefab);
        eventBannerObj.transform.SetParent(Trans_BannerParent, false);
        Image eventBannerImg = eventBannerObj.GetComponent<Image>();
        eventBannerImg.sprite = Sprite.Create(_tex, new Rect(0.0f, 0.0f, _tex.width, _tex.height), new Vector2(0.5f, 0.5f));
        bannerImgList.Add(eventBannerImg);

        // 이미지 다 내려받으면, 부모 ON
        Trans_BannerParent.gameObject.SetActive(true);
        // 배너가 하나일 경우, 바로 ON만 시켜줌
        if(bannerDataIndexList.Count == 1 || bannerImgList.Count == 1)
        {
            eventBannerImg.color = new Color32(255, 255 , 255 , 0);
            eventBannerImg.gameObject.SetActive(true);
            Tweener _fade = eventBannerImg.DOFade(1f, 0.2f);
            Tweener _xpos = eventBannerImg.rectTransform.DOAnchorPosX(0f, 0.3f).SetEase(Ease.OutQuad);
        }
    }


    /// <summary>
    /// With two or more banners, the next index wraps to 0 after the last; with 3 banners, index 2
    /// goes to 0. The next banner is moved to last sibling, so it draws on top. It fades in over
    /// 0.1 s and slides to x = 0, while the current one fades out and slides to x = -200 over 0.2
    /// s.
    /// </summary>
    private void EventBannerCheck()
    {
        // 이벤트 배너가 2개 이상일 때만 교체
        if(bannerImgList.Count > 1)
        { 
            // 방어코드
            if(!Trans_BannerParent.gameObject.activeSelf)
            {
                Trans_BannerParent.gameObject.SetActive(true);
            }

            Image nowBannerImgUi = bannerImgList[nowBannerIndex];
            int nextImgIdx = (nowBannerIndex == bannerImgList.Count - 1 ? 0 : nowBannerIndex + 1);

            // 넥스트 이미지는 뒤로 보낸다.
            bannerImgList[nextImgIdx].rectTransform.SetAsLastSibling();
            // Moved after the incoming banner so the dots still draw above it.
            Pan_bannerDot.transform.SetAsLastSibling();

            // 넥스트 이미지 진입(알파, 위치)
            bannerImgList[nextImgIdx].gameObject.SetActive(true);
            Tweener _next_alpha = bannerImgList[nextImgIdx].DOFade(1.0f, 0.1f);
            Tweener _next_moveInt = bannerImgList[nextImgIdx].rectTransform.DOAnchorPosX(0f, 0.3f).SetEase(Ease.OutQuad);

            // 현재 이미지 아웃 알파 + 위치
            Tweener _now_alpha = nowBannerImgUi.DOFade(0f, 0.2f);
            Tweener _now_moveOut = nowBannerImgUi.rectTransform.DOAnchorPosX(-200f, 0.2f).SetEase(Ease.InQuad).OnComplete(()=>
            {
                // 나가는 이미지는 다 보여주고 닫는다.
                nowBannerImgUi.gameObject.SetActive(false);
                // The index changes only when the 0.2 s tween completes. This is well before the
                // next 3-second check.
                nowBannerIndex = nextImgIdx;

                // 도트 갱신
                for(int i = 0, i_max = Pan_bannerDot.childCount; i < i_max; i++)
                {
                    Image nowDotImg = Pan_bannerDot.GetChild(i).GetComponent<Image>();
                    if(nowDotImg != null)
                    {
                        // Dot child i is lit when it matches the new index, so dot order follows
                        // bannerImgList order.
                        if(i == nowBannerIndex)
                            nowDotImg.color = On_bannerDot;
                        else
                            nowDotImg.color = Off_bannerDot;
                    }
                }
            });
        }
        // 하나일 경우에는 여부에 따른 변경사항이 없으므로 패스. 
        else
        {
            return;
        }
    }

    /// <summary>
    /// Skips the call while the panel is showing or within 30 s of the last broadcast. _spIdx - 11
    /// picks the hand image: 12 enables img_specialhand[1], and values outside 11 to 10 + Length
    /// enable none. A one-character _picUrl uses GetDefaultAvatar directly. Any other URL loads the
    /// picture through RequestUserPic first.
    /// </summary>
    public void ShowSpecialBroadCast(string _uId, string _picUrl, int _spIdx, long _getMoney)
    {
        // 현재 애니메이션이 실행중. 또는 30초 내에 실행된 적이 있을 경우
        if(Pan_SpecialBroadCast.activeSelf || (ServerConnectMgr.Instance.NowServerTime - lastBroadCastShowTime).TotalSeconds < 30)
            return;

        // The time is stamped before any picture loads, so a pending download still blocks other
        // broadcasts for 30 s.
        lastBroadCastShowTime = ServerConnectMgr.Instance.NowServerTime;
        // 종류에 따라서 표시되는 이미지
        for(int i = 0; i < img_specialhand.Length; i++)
        {
            if(i == (_spIdx - 11))
                img_specialhand[i].enabled = true;
            else
                img_specialhand[i].enabled = false;
        }

        imgNum_getSpecialMoney.SetStringImage(AppUtilities.GetDisplayChip(_getMoney));

        // 사진이 없는 경우는 애니메이션 바로 시행
        if(_picUrl.Length == 1)
        {
            AnimateSpecialBroadCast(ServerConnectMgr.Instance.UserGameInfo.uid, ServerConnectMgr.Instance.GetDefaultAvatar(_picUrl));
        }
        // 사진이 다른경우 사진 로드 후 일정 시간을 가지고 진행
        else
        {
            ServerConnectMgr.Instance.RequestUserPic(_uId, _picUrl, AnimateSpecialBroadCast);
        }
    }

    /// <summary>
    /// The avatar is applied only if the menu is still active when the sprite arrives. Otherwise
    /// the broadcast is dropped, but its 30-second gap still counts.
    /// </summary>
    private void AnimateSpecialBroadCast(string _uid, Sprite _avatarSprite)
    {
        if(this.gameObject.activeSelf)
        {
            img_scecialAvatar.sprite = _avatarSprite;
            Pan_SpecialBroadCast.SetActive(true);
            SoundPlayer.instance.PlayEFS("sound_common_cardefx_01");
        }
    }

    #endregion
    #region UI Control
    /// <summary>
    /// Every child button routes here and is matched by its GameObject name. Names with no branch
    /// only play the click sound.
    /// </summary>
    public void MenuBtnClicked(Button _btn)
    {
        SoundPlayer.instance.PlayEFS("sound_common_button");

        if(_btn.name.Equals("btn_News"))
        {
            // With no listed banners, the news button opens the shop instead.
            if(bannerDataIndexList.Count == 0)
                UiRootMgr.Instance.SetActiveRootPan("Root_Shop_New", true);
            else
            {
                // Prefers the download-order mapping so the banner on screen resolves to its own
                // config entry, and falls back to filter order when that download is not recorded
                // yet. Example: filtered [2,5] with 5 arriving first gives [5,2], so position 0
                // maps to config 5.
                int _nowBannerIndex = (nowBannerIndex < bannerImgDataIndexList.Count ? bannerImgDataIndexList[nowBannerIndex] : bannerDataIndexList[nowBannerIndex]);

                // 이벤트 배너 정보 체크
                Dictionary<string, object> bannerInfo = ServerConnectMgr.Instance.ConfigData.bannerInfoList[_nowBannerIndex] as Dictionary<string, object>;
                int tempGoto = 0;
                // A numeric link_type of 0 opens news. Any other number opens the event popup with
                // that seq, but only if start <= now <= end; unlike the banner filter, these
                // bounds are inclusive. A non-numeric link_type is passed to the full-screen web
                // view.
                if(int.TryParse(bannerInfo["link_type"].ToString(), out tempGoto))
                {
                    // 공지사항 연동 팝업
                    if(tempGoto == 0)
                    {
                        UiRootMgr.Instance.SetActiveRootPan("Root_News", true);
                    }
                    // 이벤트 팝업창 연동 팝업
                    else
                    {
                        for(int i = 0, i_max = ServerConnectMgr.Instance.EventPopupList.Count; i < i_max; i++)
                        {
                            if(ServerConnectMgr.Instance.EventPopupList[i].seq == tempGoto)
                            {
                                if(System.DateTime.Compare(ServerConnectMgr.Instance.EventPopupList[i].startDate, ServerConnectMgr.Instance.NowServerTime) <= 0)
                                {
                                    if(System.DateTime.Compare(ServerConnectMgr.Instance.EventPopupList[i].endDate, ServerConnectMgr.Instance.NowServerTime) >= 0)
                                    {
                                        UiRootMgr.Instance.SetActiveRootPan("Root_EventPopup", true, i);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                // 숫자가 아닌 링크 타입이라면 webview 
                else
                {
                    UiRootMgr.Instance.Dialog.ShowWebViewFullScreen(bannerInfo["link_type"].ToString());
                }
            }
        }
        else if(_btn.name.Equals("btn_profile"))
        {
            UiRootMgr.Instance.SetActiveRootPan("Root_Profile_New", true);
            ServerConnectMgr.Instance.SendTrackingEvent("Profile");
        }
        else if(_btn.name.Equals("btn_Chips"))
        {
            UiRootMgr.Instance.SetActiveRootPan("Root_Shop_New", true);
        }
        else if(_btn.name.Equals("btn_Heart"))
        {
            UiRootMgr.Instance.SetActiveRootPan("Root_Friends_New", true);
        }
        else if(_btn.name.Equals("btn_Friends"))
        {
            UiRootMgr.Instance.SetActiveRootPan("Root_Friends_New", true);
        }
        else if(_btn.name.Equals("btn_Setting"))
        {
            UiRootMgr.Instance.SetActiveRootPan("Root_Settings_New", true);
        }
        else if(_btn.name.Equals("btn_Shop"))
        {
            UiRootMgr.Instance.SetActiveRootPan("Root_Shop_New", true);
            ServerConnectMgr.Instance.SendTrackingEvent("Click Shop", "Source", "Lobby");
        }
        else if(_btn.name.Equals("btn_TimeBonus"))
        {
            UiRootMgr.Instance.SetActiveRootPan("Root_TimeBonus", true);
            // Disabled right after opening. TimeBonusInfo sets it again on its next tick.
            _btn.interactable = false;
        }
        else if(_btn.name.Equals("btn_DisTimeBonus"))
        {
            // The toast appears only after lobby data has arrived. Before that, the press does
            // nothing beyond the sound.
            if(isCheckBonusTime)
            {
                // 데이터 체크 중입니다. // 잠시 후 시도해주세요.
                UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LB_030"), 2f);
            }
        }
        else if(_btn.name.Equals("btn_LuckyBonus"))
        {
            UiRootMgr.Instance.SetActiveRootPan("Root_LuckyBonus", true);
			ServerConnectMgr.Instance.SendTrackingEvent("Lucky Bonus", "Source", "Lobby");
            ServerConnectMgr.Instance.SendTrackingHeartProperty();
            ServerConnectMgr.Instance.SendTrackingMoneyProperty();
			// The next UpdateUiInfomation sets this button back to interactable.
			_btn.interactable = false;
        }
        else if(_btn.name.Equals("btn_DisLuckyBonus"))
        {
            UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LG_005"), 2f);
        }
        else if(_btn.name.Equals("btn_DayBonus"))
        {
            UiRootMgr.Instance.SetActiveRootPan("Root_AttendanceBonus", true);
        }
        else if(_btn.name.Equals("btn_Post"))
        {
            UiRootMgr.Instance.SetActiveRootPan("Root_Post", true);
        }
        else if(_btn.name.Equals("btn_joinMisi"))
        {
            // Flips the saved value based on the toggle's current state, writes it back to the
            // toggle, and stores it as 1 or 0.
            ServerConnectMgr.Instance.MisiRoomJoin = !toggle_joinMisiRoom.isOn;
            toggle_joinMisiRoom.isOn = ServerConnectMgr.Instance.MisiRoomJoin;
            PlayerPrefs.SetInt("MisiRoomJoin", (ServerConnectMgr.Instance.MisiRoomJoin ? 1 : 0) );
        }
    }
    #endregion

    /// <summary>
    /// Hides the loading indicator and logs all ids joined by ", ". It logs an error for each id
    /// whose first character is not "1".
    /// </summary>
    private void ConnectedFriendCheckTest(List<string> _frList)
    {
        UiRootMgr.Instance.SetVisibleLoading(false);
        if(_frList.Count > 0)
        {
            string testMessage = "ConnectedLobbyUserCheck : ";
            for(int i = 0, i_max = _frList.Count; i < i_max; i++)
            {
                if(i > 0)
                {
                    testMessage = string.Format("{0}, {1}", testMessage, _frList[i]);
                }
                else
                {
                    testMessage = string.Format("{0}{1}", testMessage, _frList[i]);
                }

                if(!_frList[i].Substring(0, 1).Equals("1"))
                {
                    GOSLog.LogError(string.Format("ConnectedLobbyUserCheck - strange BBMID : {0}", _frList[i]));
                }
            }

            GOSLog.Log(testMessage);
        }
        else
        {
            GOSLog.Log("ConnectedLobbyUserCheck : 0");        
        }
    }

    /// <summary>
    /// The completion callback shows a fixed toast whatever the result is.
    /// </summary>
    private void TestShowRecommendRewardVideo()
    {
        ServerConnectMgr.Instance.ShowRewardAds_RecommendPop(TestCheck_RecommendVideoComplete);
    }

    private void TestCheck_RecommendVideoComplete(bool _result)
    {
        UiRootMgr.Instance.ToastTooltip.ShowToast("테스트 상품 추천광고 시청 완료", 2f, false);
    }
}
