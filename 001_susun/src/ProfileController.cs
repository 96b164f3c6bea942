/*
 * Shows a player profile panel in one of two modes: the local player's own profile, read from the
 * shared ServerConnectMgr state, or a popup for another user, read from a server response kept in
 * fields. In own mode, SetActiveRootPan(true) requests "new_user_profile". ProfileInfoSet writes
 * the stats and emblem counts into UserGameInfo and then activates the object, so Start or
 * OnEnable redraws through UpdateUiInfomation. In popup mode, PopupProfileInfoSet must store the
 * user and data before activation, and OnDisable drops them. Medal items are created once per
 * channel and reused, and the friend buttons call the server and update the shared friend list.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ProfileController : RootPanUi
{
    /// <summary>
    /// Chooses the data source for every refresh. When true, PopupProfileInfoSet must run before
    /// the object is enabled, because UpdateUiPopupProfile dereferences NowPopupProfile and
    /// Dic_PopupProfileData.
    /// </summary>
    public bool PopupMode = false;

    [SerializeField] Image img_profile;
    [SerializeField] Text lbl_nickName;
    [SerializeField] Text lbl_level;
    [SerializeField] Text lbl_heart;
    [SerializeField] Text lbl_friends;
    [SerializeField] Text lbl_getHearts;
    [SerializeField] Text lbl_getPresents;
    [SerializeField] Image img_expBar;
    /// <summary>
    /// Indexed directly by the channel numbers in rankerChannelList, so it needs an entry for every
    /// channel that can appear there.
    /// </summary>
    [SerializeField] Sprite[] img_Emblem;
    [SerializeField] GameObject no1_EffObj;
    [SerializeField] Image no1_emblem;

    [SerializeField] Text lbl_chipAmount;
    [SerializeField] Text lbl_winPoint;
    [SerializeField] Text lbl_bestChipGet;
    [SerializeField] Text lbl_specialCount;

    [SerializeField] GameObject arrowRightObj;
    [SerializeField] GameObject arrowLeftObj;

    [SerializeField] ProfileMedalItem medalItem;
    [SerializeField] RectTransform medalItemParent;
    
    /// <summary>
    /// Medal instances keyed by channel: 0 for the total medal, otherwise the table seq. Each one
    /// is created on first use and reused on later refreshes.
    /// </summary>
    Dictionary<int, ProfileMedalItem> channelInfoList = new Dictionary<int, ProfileMedalItem>();

    private AppStructs.UserProfileInfo NowPopupProfile = null;
    private Dictionary<string, object> Dic_PopupProfileData = null;
    /// <summary>
    /// Emblem counts for the popup user, keyed by channel. The table is cleared on each
    /// PopupProfileInfoSet and on OnDisable.
    /// </summary>
    private Dictionary<int, int> Dic_PopupProfileEmblem = new Dictionary<int, int>();

    [SerializeField] GameObject Obj_BtnAddBribevelFr;
    [SerializeField] GameObject Obj_BtnRemoveBribevelFr;
    [SerializeField] FriendsController FriendsCtr;

    //PopupMode인 경우
    //1. 최초 Active 될 때
    //2. NowPopupProfile 있을 때
    //3. Dic_PopupProfileData 있을 때
    bool isStart = false;

    /// <summary>
    /// Unity runs OnEnable before Start on the first activation. Because isStart is still false
    /// then, that first OnEnable is skipped and the first draw happens here. Every later activation
    /// redraws through OnEnable.
    /// </summary>
    void Start()
    {
        isStart = true;

        UpdateUiInfomation();
    }

    void OnEnable()
    {
        if (isStart)
        {
            UpdateUiInfomation();
        }
    }

    /// <summary>
    /// Popup state is dropped on hide, so a later popup cannot show the previous user's data or
    /// friend buttons.
    /// </summary>
    void OnDisable()
    {
        if (PopupMode)
        {
            Dic_PopupProfileEmblem.Clear();
            NowPopupProfile = null;
            Dic_PopupProfileData = null;
            Obj_BtnRemoveBribevelFr.SetActive(false);
            Obj_BtnAddBribevelFr.SetActive(false);
        }
    }

    /// <summary>
    /// Response callback for "new_user_profile". Each field is read through ToString plus Parse, so
    /// a missing key or a non-numeric value throws before the UI is shown.
    /// </summary>
    void ProfileInfoSet(Dictionary<string, object> _reponseData)
	{
        var resultData = _reponseData["data"] as Dictionary<string, object>;

        ServerConnectMgr.Instance.UserGameInfo.accruedChips = long.Parse(resultData["accChips"].ToString());
		ServerConnectMgr.Instance.UserGameInfo.totalPlayCount = int.Parse(resultData["totalGame"].ToString());
		ServerConnectMgr.Instance.UserGameInfo.winCount = int.Parse(resultData["winCount"].ToString());
		ServerConnectMgr.Instance.UserGameInfo.bestChipGet = int.Parse(resultData["bestChip"].ToString());
		ServerConnectMgr.Instance.UserGameInfo.specialCount = int.Parse(resultData["spCount"].ToString());


		//엠블럼 채널별 현재 보유 개수 (Func_User_Profile_Get에서 가져오는 데이터)
		ServerConnectMgr.Instance.UserGameInfo.emblem.Clear(); //기존 데이터를 항상 클리어하도록 수정.
		var emblems = resultData["emblem"] as List<object>;//데이터 CHANNEL :2, CNT : 8 이런식으로 들어옴
		for (int i = 0; i < emblems.Count; ++i)
		{
			var  emblem = emblems[i] as Dictionary<string, object>;
			// Dictionary.Add throws if the response lists the same channel twice.
			ServerConnectMgr.Instance.UserGameInfo.emblem.Add(int.Parse(emblem["channel"].ToString()), int.Parse(emblem["cnt"].ToString()));
		}

        // Activating after the data is stored lets the OnEnable/Start refresh read the new values.
        // Unity fires OnEnable only when the object goes from inactive to active.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// The raw "data" dictionary is kept whole. UpdateUiPopupProfile later reads level, accStars,
    /// exp, accChips, totalGame, winCount, bestChip and spCount from it.
    /// </summary>
    public void PopupProfileInfoSet(AppStructs.UserProfileInfo _userInfo, Dictionary<string, object> _reponseData)
    {
        NowPopupProfile = _userInfo;

        var resultData = _reponseData["data"] as Dictionary<string, object>;

        Dic_PopupProfileData = resultData;

		//엠블럼 채널별 현재 보유 개수 (Func_User_Profile_Get에서 가져오는 데이터)
		Dic_PopupProfileEmblem.Clear(); //기존 데이터를 항상 클리어하도록 수정.
		var emblems = resultData["emblem"] as List<object>;//데이터 CHANNEL :2, CNT : 8 이런식으로 들어옴
		for (int i = 0; i < emblems.Count; ++i)
		{
			var emblem = emblems[i] as Dictionary<string, object>;
			Dic_PopupProfileEmblem.Add(int.Parse(emblem["channel"].ToString()), int.Parse(emblem["cnt"].ToString()));
		}

		gameObject.SetActive(true);
    }

    /// <summary>
    /// In both modes, a nickname longer than 20 characters is cut to its first 18 characters
    /// followed by "..".
    /// </summary>
    public override void UpdateUiInfomation()
    {
        if (PopupMode)
        {
            UpdateUiPopupProfile();
        }
        else
        {
            //프로필 이미지
            img_profile.sprite = ServerConnectMgr.Instance.UserGameInfo.profileSprite;

            //유저 닉네임
            lbl_nickName.text = ServerConnectMgr.Instance.UserGameInfo.nickName.Length > 20 ? string.Format("{0}..", ServerConnectMgr.Instance.UserGameInfo.nickName.Substring(0, 18)) : ServerConnectMgr.Instance.UserGameInfo.nickName;
            //유저 레벨
            lbl_level.text = string.Format("{0}", ServerConnectMgr.Instance.UserGameInfo.level);
            //유저 하트
            lbl_heart.text = string.Format("{0}", ServerConnectMgr.Instance.UserGameInfo.hearts);
            //유저 친구
            lbl_friends.text = string.Format("{0}", ServerConnectMgr.Instance.List_MyBribevelFrirendsGSN.Count);
            //선물하트
            lbl_getHearts.text = ServerConnectMgr.Instance.UserPostCount.heartUnconfirmedCount.ToString();
            //선물
            lbl_getPresents.text = ServerConnectMgr.Instance.UserPostCount.giftUnconfirmedCount.ToString();

            //채널 엠블럼 기본 세팅
            no1_EffObj.SetActive(false);
            // The no.1 emblem starts hidden and is enabled only when rankerChannelList has an
            // entry.
            no1_emblem.enabled = false;
            
            // Each ranked channel overwrites the emblem sprite, so the last one wins unless
            // channel 0 is found, which stops the loop and turns on the effect. For example, [3,
            // 0, 5] shows channel 0 with the effect, and [3, 5] shows channel 5 without it.
            List<int> no1List = ServerConnectMgr.Instance.UserGameInfo.rankerChannelList;
            for (int i = 0; i < no1List.Count; i++)
            {
                no1_emblem.enabled = true;
                no1_emblem.sprite = img_Emblem[no1List[i]];

                //누적, 팀너먼트 1위
                if (no1List[i] == 0)
                {
                    no1_EffObj.SetActive(true);
                    break;
                }
            }

            //엠블럼 갯수별 레이아웃
            var cellSize = 62;
            // One 62-wide cell for each table channel plus one for the total medal. For example,
            // 13 channels give 14 cells, for a width of 868.
            medalItemParent.sizeDelta = new Vector2(cellSize * (TableDataMgr.Instance.TableData_ChannelInfo.Count + 1), 0); //실제 데이터의 컨텐츠 갯수가 14개, 컨텐츠가 딱 맞게 들어가 있어서 여기 사이즈를 정확하게 지정해줘야함.
            // Each refresh scrolls the strip back to the start, which UpdateArrowMake relies on.
            medalItemParent.anchoredPosition = Vector2.zero;
            // The total medal (channel 0) sits at x = 31, the centre of the first cell.
            SetMedalItemInfo((cellSize - cellSize / 2), 0);
            for (int i = 0; i < TableDataMgr.Instance.TableData_ChannelInfo.Count; i++)
            {
                var channelInfo = TableDataMgr.Instance.TableData_ChannelInfo[i];
                // Channels go right to left by ascending seq. With 13 channels, seq 13 lands at
                // 62*2-31 = 93 (the second cell) and seq 1 at 62*14-31 = 837 (the last cell). Seq
                // values from 1 to count fill the cells without overlap.
                var pos = (cellSize) * ((TableDataMgr.Instance.TableData_ChannelInfo.Count) - channelInfo.seq + 2) - (cellSize / 2);
                SetMedalItemInfo(pos, channelInfo.seq);
            }
            
            UpdateArrowMake();

            //경험치
            if (ServerConnectMgr.Instance.UserGameInfo.level == 99)
                img_expBar.rectTransform.localScale = new Vector3(1f, 1f, 1f);
            else
            {
                // Level 99 always shows a full bar. Below that, any rate above 1 is clamped so the
                // bar cannot grow past full width.
                float expRate = TableDataMgr.Instance.GetExpRate(ServerConnectMgr.Instance.UserGameInfo.level, ServerConnectMgr.Instance.UserGameInfo.exp);

                if (expRate > 1f)
                    expRate = 1f;
                img_expBar.rectTransform.localScale = new Vector3(expRate, 1f, 1f);
            }

            //칩
            lbl_chipAmount.text = AppUtilities.GetCommaNumber(ServerConnectMgr.Instance.UserGameInfo.accruedChips);

            //승률
            if (ServerConnectMgr.Instance.UserGameInfo.totalPlayCount > 0)
            {
                if (ServerConnectMgr.Instance.UserGameInfo.winCount > 0)
                {
                    // Win rate as a percentage with one decimal, for example 3 wins in 8 games
                    // gives "37.5%". Above 99999999 wins, a fixed capped count is shown in front
                    // of the percentage.
                    float winValue = ((float)ServerConnectMgr.Instance.UserGameInfo.winCount / (float)ServerConnectMgr.Instance.UserGameInfo.totalPlayCount) * 100;
                    if (ServerConnectMgr.Instance.UserGameInfo.winCount > 99999999)
                        lbl_winPoint.text = string.Format("99,999,999 ({0:0.0}%)", winValue);
                    else
                        lbl_winPoint.text = string.Format("{0:0.0}%", winValue);
                }
                else
                    lbl_winPoint.text = "0%";
            }
            else
                lbl_winPoint.text = "0%";

            //최다 칩 획득
            lbl_bestChipGet.text = AppUtilities.GetCommaNumber(ServerConnectMgr.Instance.UserGameInfo.bestChipGet);

            //특수패
            lbl_specialCount.text = AppUtilities.GetCommaNumber(ServerConnectMgr.Instance.UserGameInfo.specialCount);
        }
    }   

    /// <summary>
    /// The position is applied only when the medal is first created. An existing medal keeps its
    /// place and only gets new data.
    /// </summary>
    void SetMedalItemInfo(int _position, int _channel)
    {
        ProfileMedalItem medal = null;
        if (!channelInfoList.TryGetValue(_channel, out medal))
        {
            medal = Instantiate(medalItem);
            medal.transform.SetParent(medalItemParent, false);
            medal.itemRectTrans.anchoredPosition = new Vector2(_position, 0);
            channelInfoList.Add(_channel, medal);
        }

        // The current-month rank mark is only computed in own mode. In popup mode it stays false.
        bool isOnCurrentMonthRank = false;
        if (!PopupMode)
        {
            List<int> no1List = ServerConnectMgr.Instance.UserGameInfo.rankerChannelList;
            for (int i = 0; i < no1List.Count; i++)
            {
                if (_channel == no1List[i])
                {
                    isOnCurrentMonthRank = true;
                    break;
                }
            }
        }
        // TryGetValue leaves getCnt at 0 for a channel that has no entry, so ProfileMedalItem
        // shows that medal with its disable overlay.
        int getCnt = 0;
        if (PopupMode)
            Dic_PopupProfileEmblem.TryGetValue(_channel, out getCnt);
        else
            ServerConnectMgr.Instance.UserGameInfo.emblem.TryGetValue(_channel, out getCnt);

        medal.SetInfoField(_channel, getCnt, isOnCurrentMonthRank);
    }
    
    /// <summary>
    /// The left arrow is hidden while the strip's x is in [0, 2), which covers the reset position
    /// of zero. The right arrow is hidden once x reaches -56*(channelCount+1-9), for example -280
    /// with 13 channels.
    /// </summary>
    public void UpdateArrowMake()
    {
        arrowLeftObj.SetActive(true);
        arrowRightObj.SetActive(true);

        if (0 <= medalItemParent.anchoredPosition.x)
        {
            if (2 > medalItemParent.anchoredPosition.x)
                arrowLeftObj.SetActive(false);
        }
        if (-56 * ((TableDataMgr.Instance.TableData_ChannelInfo.Count + 1) - 9) >= medalItemParent.anchoredPosition.x)
            arrowRightObj.SetActive(false);
    }

    /// <summary>
    /// Shows the default avatar at once, then requests the real picture. GetAvatarResult swaps it
    /// in only if the same user is still shown. The Add or Remove friend button is picked from the
    /// shared friend list.
    /// </summary>
    void UpdateUiPopupProfile()
    {
        //프로필 이미지

        //default 프로필 이미지 프로필 데이터
        img_profile.sprite = ServerConnectMgr.Instance.UserAvatarDic["Default"];
        //유저 프로필 받아옴
        ServerConnectMgr.Instance.RequestUserPic(NowPopupProfile.userId, NowPopupProfile.picUrl, GetAvatarResult);

        //유저 친구로 등록되어 있는지 유무
        if (ServerConnectMgr.Instance.List_MyBribevelFrirendsGSN.Contains(NowPopupProfile.userId)) //등록되어 있는 상태
        {
            Obj_BtnAddBribevelFr.SetActive(false);
            Obj_BtnRemoveBribevelFr.SetActive(true);
        }
        else
        {
            Obj_BtnAddBribevelFr.SetActive(true);
            Obj_BtnRemoveBribevelFr.SetActive(false);
        }
        
        //유저 닉네임
        lbl_nickName.text = NowPopupProfile.nickName.Length > 20 ? string.Format("{0}..", NowPopupProfile.nickName.Substring(0, 18)) : NowPopupProfile.nickName;
        //유저 레벨
        var lv = int.Parse(Dic_PopupProfileData["level"].ToString());
        // lv is also used below to decide whether the experience bar is drawn full.
        lbl_level.text = lv.ToString();
        //유저 하트
        lbl_heart.text = Dic_PopupProfileData["accStars"].ToString();

        //채널 엠블럼 기본 세팅
        no1_EffObj.SetActive(false);
        // The popup never shows the no.1 emblem or its effect.
        no1_emblem.enabled = false;


        //엠블럼 갯수별 레이아웃
        var cellSize = 62;
        // Uses the same layout as own mode. The medals in channelInfoList are reused, and their
        // counts now come from Dic_PopupProfileEmblem.
        medalItemParent.sizeDelta = new Vector2(cellSize * (TableDataMgr.Instance.TableData_ChannelInfo.Count + 1), 0);
        medalItemParent.anchoredPosition = Vector2.zero;
        SetMedalItemInfo((cellSize - cellSize / 2), 0);
		for (int i = 0; i < TableDataMgr.Instance.TableData_ChannelInfo.Count; i++)
        {
            var channelInfo = TableDataMgr.Instance.TableData_ChannelInfo[i];
            var pos = (cellSize) * ((TableDataMgr.Instance.TableData_ChannelInfo.Count) - channelInfo.seq + 2) - (cellSize / 2);
            SetMedalItemInfo(pos, channelInfo.seq);
        }

        UpdateArrowMake();

        //경험치
        if (lv == 99)
            img_expBar.rectTransform.localScale = new Vector3(1f, 1f, 1f);
        else
        {
            // exp is parsed only below level 99, so a level-99 response does not need to contain
            // it.
            var exp = int.Parse(Dic_PopupProfileData["exp"].ToString());
            float expRate = TableDataMgr.Instance.GetExpRate(lv, exp);

            if (expRate > 1f)
                expRate = 1f;
            img_expBar.rectTransform.localScale = new Vector3(expRate, 1f, 1f);
        }

        //칩
        var accChips = long.Parse(Dic_PopupProfileData["accChips"].ToString());
        lbl_chipAmount.text = AppUtilities.GetCommaNumber(accChips);

        //승률
        var totalPlay = int.Parse(Dic_PopupProfileData["totalGame"].ToString());
        var winCount = int.Parse(Dic_PopupProfileData["winCount"].ToString());
        // Uses the same win-rate rules as own mode, with values parsed from the popup data.
        if (totalPlay > 0)
        {
            if(winCount > 0)
            {
                float winValue = ((float)winCount / (float)totalPlay) * 100;
                if (winCount > 99999999)
                    lbl_winPoint.text = string.Format("99,999,999 ({0:0.0}%)", winValue);
                else
                    lbl_winPoint.text = string.Format("{0:0.0}%", winValue);
            }
            else
                lbl_winPoint.text = "0%";
        }
        else
            lbl_winPoint.text = "0%";

        //최다 칩 획득
        lbl_bestChipGet.text = AppUtilities.GetCommaNumber(int.Parse(Dic_PopupProfileData["bestChip"].ToString()));

        //특수패
        lbl_specialCount.text = AppUtilities.GetCommaNumber(int.Parse(Dic_PopupProfileData["spCount"].ToString()));
    }

    /// <summary>
    /// Ignores a late picture for a different user, and any picture that arrives after OnDisable
    /// has cleared NowPopupProfile.
    /// </summary>
    public void GetAvatarResult(string _uid, Sprite _imgAvatar)
    {
        if (NowPopupProfile != null && NowPopupProfile.userId.Equals(_uid))
            img_profile.sprite = _imgAvatar;
    }

    public void PamngFriendAdd()
    {
        // With 30 or more friends already in the shared list, the add is refused on the client
        // with the LF_035 alert and no request is sent.
        if (30 <= ServerConnectMgr.Instance.List_MyBribevelFrirendsGSN.Count)
        {
            UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LF_035"), null, "OK");
            return;
        }

        Dictionary<string, object> dicApiParams = new Dictionary<string, object>();
        dicApiParams.Add("friend", NowPopupProfile.userId);
        // The server result is handled in Response_bribevelFriendAdd.
        ServerConnectMgr.Instance.RequestApiKLP("new_friend_pmanginvite", dicApiParams, Response_bribevelFriendAdd);
    }

    public void BribevelFriendRemove()
    {
        Dictionary<string, object> dicApiParams = new Dictionary<string, object>();
        dicApiParams.Add("friend", NowPopupProfile.userId);
        // The server result is handled in Response_bribevelFriendRemove.
        ServerConnectMgr.Instance.RequestApiKLP("new_friend_pmangdelete", dicApiParams, Response_bribevelFriendRemove);
    }

    public void BtnClicked(Button _btn)
    {
        SoundPlayer.instance.PlayEFS("sound_common_button");

            // Dispatches on the clicked button's GameObject name. A name that matches no branch
            // only plays the click sound.
            if (_btn.name.Equals("btn_Close"))
            {
                // A popup just hides itself, while the full profile closes through UiRootMgr.
                if (PopupMode)
                this.gameObject.SetActive(false);
                else
                    UiRootMgr.Instance.SetActiveRootPan("Root_Profile_New", false);
            }
            else if (_btn.name.Equals("btn_chipAmount"))
            {
                // Each navigation closes the profile root before opening the target root.
                UiRootMgr.Instance.SetActiveRootPan("Root_Profile_New", false);
                UiRootMgr.Instance.SetActiveRootPan("Root_Shop_New", true);

                ServerConnectMgr.Instance.SendTrackingEvent("Click Shop", "Source", "Profile");
            }
            else if (_btn.name.Equals("Pan_Teman")) {
                UiRootMgr.Instance.SetActiveRootPan("Root_Profile_New", false);
                UiRootMgr.Instance.SetActiveRootPan("Root_Friends_New", true);
            }
            else if (_btn.name.Equals("Pan_getHearts"))
            {
                UiRootMgr.Instance.SetActiveRootPan("Root_Profile_New", false);
                // The Post root is opened with 0 from the hearts button here and with 1 from the
                // presents button below.
                UiRootMgr.Instance.SetActiveRootPan("Root_Post", true, 0);
            }
            else if (_btn.name.Equals("Pan_getPresents"))
            {
                UiRootMgr.Instance.SetActiveRootPan("Root_Profile_New", false);
                UiRootMgr.Instance.SetActiveRootPan("Root_Post", true, 1);
            }
    }

    /// <summary>
    /// Activation is deferred until the profile data arrives. ProfileInfoSet activates the object
    /// itself, and only deactivation goes to the base class.
    /// </summary>
    public override void SetActiveRootPan(bool isActive)
    {
        if (isActive)
        {
            ServerConnectMgr.Instance.RequestApiKLP("new_user_profile", null, ProfileInfoSet);
        }
        else
        {
            base.SetActiveRootPan(isActive);
        }
    }

    void Response_bribevelFriendAdd(Dictionary<string, object> _responseData)
    {
        var response = _responseData["data"] as Dictionary<string, object>;

        // Both 1 and -1 count as success. Per the comment, that means already a friend or newly
        // added.
        int getResult = int.Parse(response["getResult"].ToString());
        switch (getResult)
        {
            //이미 친구이거나 새로 추가된 경우
            case 1: case -1:
                // The Contains check keeps the same user id from being added to the shared list
                // twice.
                if (!ServerConnectMgr.Instance.List_MyBribevelFrirendsGSN.Contains(NowPopupProfile.userId))
                    ServerConnectMgr.Instance.List_MyBribevelFrirendsGSN.Add(NowPopupProfile.userId);

                Obj_BtnRemoveBribevelFr.SetActive(true);
                Obj_BtnAddBribevelFr.SetActive(false);

                // FriendsCtr is optional. When it is set, the friends list redraws to match the
                // change.
                if (FriendsCtr != null)
                    FriendsCtr.RefreshFriendsAddRemove();
                break;
            case -2:    //친구가 가득찬 경우
                UiRootMgr.Instance.Dialog.ShowAlert(TableDataMgr.Instance.GetLocalizedTextFromKey("LF_035"), null, "OK");
                break;
            // Any result other than 1, -1 or -2 shows a network error, and dismissing it restarts
            // the game.
            default:
                UiRootMgr.Instance.Dialog.ShowNetErrAlert(_result =>
                {
                    UiRootMgr.Instance.RestartGame();
                });
                break;
        }
    }

    void Response_bribevelFriendRemove(Dictionary<string, object> _responseData)
    {
        var response = _responseData["data"] as Dictionary<string, object>;

        // Unlike adding, there is no case for a full list: only 1 and -1 succeed, and anything
        // else leads to the error and restart.
        int getResult = int.Parse(response["getResult"].ToString());
        switch (getResult)
        {
            //이미 제거되었거나 새로 제거된 경우
            case 1: case -1:
                // The shared friend list is updated locally, without waiting for a fresh server
                // list.
                if(ServerConnectMgr.Instance.List_MyBribevelFrirendsGSN.Contains(NowPopupProfile.userId))
                    ServerConnectMgr.Instance.List_MyBribevelFrirendsGSN.Remove(NowPopupProfile.userId);
                
                Obj_BtnRemoveBribevelFr.SetActive(false);
                Obj_BtnAddBribevelFr.SetActive(true);

                if (FriendsCtr != null)
                    FriendsCtr.RefreshFriendsAddRemove();
                break;
            default:
                UiRootMgr.Instance.Dialog.ShowNetErrAlert(_result =>
                {
                    UiRootMgr.Instance.RestartGame();
                });
                break;
        }
    }
}
