/*
 * Drives the board display for a four-slot card table, based on the client game state in InGameMgr
 * and the per-slot PlayerData in PlayerGameDataMgr. Start caches the manager singletons and picks
 * the channel that fits the user's chips. Each later OnEnable calls ViewCheck, which starts a
 * 0.1-second BoardTimerCheck poll that keeps timers, gauges and buttons in step with the state;
 * OnDisable cancels it. Outside code calls the round methods in game order (Ready, DealStart,
 * GameStart, EndGamePlayTime, HandResult, ResultGame), and several of them schedule follow-up
 * steps by name with Invoke. ResultGame leaves flags that the next Ready phase reads:
 * isOpenChannel is read by the poll, and isHottimeUpdate by Ready.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDefines;
using DG.Tweening;
using UnityEngine.UI;
using AppStructs;

public class BoardUiController : MonoBehaviour {
	public UserProfileController userProfileController;
	/// <summary>
	/// Opened, closed or filled in OnUserProfileClicked, keyed by slot.
	/// </summary>
	public UserProfileRecord UserProfileRocord_;

	/// <summary>
	/// Indexed by slot number; several loops assume exactly four entries, slots 0 to 3.
	/// </summary>
	public TableCardObject[] tableCards;
	/// <summary>
	/// One shuffle animation per slot; most callers skip MY_USER_SLOT, so the user's own slot is
	/// never started here.
	/// </summary>
	[SerializeField] private ShuffleAnimation[]	shuffleAni;
	[SerializeField] private GameObject tableLogoObj;

	// Restort
	public GameObject resortBtn;

	// Mission
	[SerializeField] private Animator missionObjAnimator;
	[SerializeField] private Text misiHandText;
	[SerializeField] private Text misiJokboText;
	[SerializeField] private Image misiRatioimg;
	/// <summary>
	/// Indexed by _MissionMagnification_ - 2, so magnification 2 uses element 0 and 3 uses element
	/// 1; values below 2 fall outside the array.
	/// </summary>
	[SerializeField] private Sprite[] misiRatioSpriteList;

	// Room Entered
	[SerializeField] private Text roomBatMoneyText;

	[SerializeField] private Text roomNumberText;

	[SerializeField] private Text lbl_missiRoom;
	[SerializeField] private GameObject Obj_TopRankInfo;
	[SerializeField] private Text lbl_topRankCh;
	[SerializeField] private Text lbl_topRankGold;

	// Invite Card Friends
	[SerializeField] private GameObject inviteUIObj;

	// Player Chat Emoticon
	[SerializeField] private DOTweenAnimation[] emoticonObj = null;
	[SerializeField] private Image[] emoticonImageObj = null;
	[SerializeField] private DOTweenAnimation[] texticonObj = null;
	[SerializeField] private Text[] texticonText = null;

	// Deck Shuffle Animation
	[SerializeField] private DOTweenAnimation deckAnimation = null;

	// Game Result Animation
	[SerializeField]
	private List<TotalResultAnimation> TotalResultList_ = null;

	// Editor Chat Object
	[SerializeField]
	private GameObject editorChatObject = null;

	// Countdown 
	[SerializeField] private GameObject Pan_BoardTimer = null;
	[SerializeField] private GameObject Timer_Play = null;
	[SerializeField] private GameObject Timer_Wait;

	[SerializeField] private Animator Pan_startEff = null;
	/// <summary>
	/// Indexed by the Ready countdown, which is clamped to 0..4, so at least five sprites are
	/// needed.
	/// </summary>
	[SerializeField] private Sprite[] startTimerSprite = null;
	[SerializeField] private Image img_playTimeCount = null;

	/// <summary>
	/// Only one entry is active at a time; the poll uses index 0 while an observer watches play and
	/// index 2 while waiting for results.
	/// </summary>
	[SerializeField] private GameObject[] stateEffectObj = null;
	[SerializeField] private Image stateEffBg = null;

	[SerializeField] private Image img_PlayTimerGauge = null;
	[SerializeField] private Image img_WaitGauge = null;
	[SerializeField] private ImgNumFont_Mgr imgFont_PlayTimeCount = null;
	[SerializeField] private Text lbl_PlayTimeState = null;
	[SerializeField] private Text lbl_WaitNotice = null;

	[SerializeField] private Image img_PlayWarning = null;
	[SerializeField] private DOTweenAnimation PlayWarningAnimation = null;

	[SerializeField] private RectTransform rect_PlayTimeCount = null;
	[SerializeField] private AnimationCurve playTimeAniCurve = null;
	[SerializeField] private GameObject Pan_CompareHandsNotice = null;
	[SerializeField] private GameObject Pan_CompareMissNotice = null;

	private ServerConnectMgr serverConnectMgrInst = null;
	private PlayerGameDataMgr GameDataInst_ = null;

	/// <summary>
	/// Read as 1 for active; any other nonzero value counts as active in SetHottime_Ingame but not
	/// in ResultGame.
	/// </summary>
	public int isHottimePlaying = 0;
	/// <summary>
	/// Set by ResultGame after it updates the hottime count, so the following Ready skips a second
	/// update and clears the flag.
	/// </summary>
	private bool isHottimeUpdate = false;
	[SerializeField] private HottimeIngameController hottimeIngameCtrl = null;

	[SerializeField]
	public KingsOrderInGame kingsOrderCtrl = null;

	[SerializeField] private GameObject pan_openChannel = null;
	[SerializeField] private Image openChannelChar = null;
	[SerializeField] private Sprite[] openChannelCharList = null;
	/// <summary>
	/// Set by ResultGame when a higher channel opens, and consumed once by the poll in the Ready
	/// state.
	/// </summary>
	private bool isOpenChannel = false;

	/// <summary>
	/// Highest channel index the user's gold has reached; ResultGame only scans channels above it.
	/// </summary>
	private int currentMaximumEnterRoom;
	private int currentRoomChannel;

	/// <summary>
	/// Unity calls OnEnable before Start on first activation; this flag keeps ViewCheck from
	/// running before the managers are cached.
	/// </summary>
	private bool isStart = false;

	void Start () {
		serverConnectMgrInst = ServerConnectMgr.Instance;
		GameDataInst_ = PlayerGameDataMgr.Instance;
		roomBatMoneyText.text = AppUtilities.GetDisplayChip( serverConnectMgrInst.curBetMoney, true );

        Pan_BoardTimer.SetActive( false );
		Pan_CompareMissNotice.SetActive( false );
		pan_openChannel.SetActive( false );

        // Keeps the last channel whose [minMoney, maxMoney] holds the chips, so with overlapping
        // ranges the higher index wins: chips 5000, channel 0 [0,10000] and channel 1 [5000,50000]
        // gives 1. If none matches, both fields stay 0.
        List<ChannelInfo> channelInfos = TableDataMgr.Instance.TableData_ChannelInfo;
        for( int i = 0; i < channelInfos.Count; ++i)
        {
            if( channelInfos[i].minMoney <= ServerConnectMgr.Instance.UserGameInfo.chips )
            {
                if( ServerConnectMgr.Instance.UserGameInfo.chips <= channelInfos[i].maxMoney )
                {
					currentRoomChannel = i;
					currentMaximumEnterRoom = i;
                }
            }
        }

		// The order panel is shown only when its state is at least 1 and its end date is still
		// ahead of server time.
		if( ServerConnectMgr.Instance.UserKingsOrderInfo.state >= 1 ) {
			if( ServerConnectMgr.Instance.UserKingsOrderInfo.endDate > ServerConnectMgr.Instance.NowServerTime ) {
				kingsOrderCtrl.gameObject.SetActive( true );
			}
		}

		isStart = true;
	}

	void OnEnable()
	{
		if( isStart ) {
			ViewCheck();
		}
	}

    void OnDisable()
    {
        // Pairs with the InvokeRepeating in ViewCheck so the poll does not keep running while
        // disabled.
        CancelInvoke( "BoardTimerCheck" );
        for( int i=0; i<4; i++ )
		{
			tableCards[i].DisableAction();
		}
    }

	public void ViewCheck()
	{
		userProfileController.UpdateAllUserState();
		TableCardsStateCheck();
		
        // Cancelling first keeps repeated ViewCheck calls from stacking extra polls; the direct
        // call refreshes at once instead of waiting 0.1 s.
        CancelInvoke( "BoardTimerCheck" );
        BoardTimerCheck();
        InvokeRepeating( "BoardTimerCheck", 0.1f, 0.1f );

    }

	/// <summary>
	/// Syncs each slot's card visibility, state message and shuffle animation with the current
	/// client state; empty slots simply hide their card.
	/// </summary>
	public void TableCardsStateCheck()
	{
		GameState gameState = InGameMgr.Instance.Client_GameState;
		
		for( int i=0; i<4; i++ )
		{
			PlayerData playerData = GameDataInst_.GetPlayerDataBySlot(i);

			if( playerData == null )
			{
				tableCards[i].gameObject.SetActive( false );
				continue;
			}

			if( playerData.State_ == UserState.UserState_Playing )
			{
				// During Deal nothing is changed for playing users, so the message and shuffle
				// stay as they were.
				if( gameState != GameState.Deal )
				{
					if( gameState == GameState.GamePlaying 
						|| gameState == GameState.LastFiveSec )
					{
						userProfileController.UserStateMessageActive( i, true );
						// The animationPlay checks avoid restarting a running animation or
						// stopping one that is already stopped.
						if(i != GameDefines.CONSTANTS.MY_USER_SLOT && !shuffleAni[i].animationPlay)
						{
							shuffleAni[i].PlayAni();
						}
					}
					else
					{
						userProfileController.UserStateMessageActive( i, false );
						if(i != GameDefines.CONSTANTS.MY_USER_SLOT && shuffleAni[i].animationPlay)
						{
							shuffleAni[i].StopAni();
						}
					}
				}
			}
			else if( playerData.State_ == UserState.UserState_Done )
			{
				if(i != GameDefines.CONSTANTS.MY_USER_SLOT && shuffleAni[i].animationPlay)
				{
					shuffleAni[i].StopAni();
				}
				if( gameState == GameState.GamePlaying || gameState == GameState.LastFiveSec )
				{
					userProfileController.UserStateMessageActive( i, true );
				}
				else
				{
					userProfileController.UserStateMessageActive( i, false );
				}
			}
			else
			{
				// Users who are neither playing nor done only have their message cleared in Ready;
				// in other states they are left as they are.
				if( gameState == GameState.Ready )
				{
					userProfileController.UserStateMessageActive( i, false );
				}
			}
		}
	}

	/// <summary>
	/// Runs every 0.1 s and rebuilds the timer panel, guide buttons and resort button from the
	/// client state, the server state and the remaining time.
	/// </summary>
	private void BoardTimerCheck()
	{
        GameState gameState = InGameMgr.Instance.Client_GameState;
        GameState serverGameState = GameDataInst_.GetServerGameState();
        // The user counts as an observer whenever their own slot is not playing, including while
        // seated and waiting.
        bool isObserver = !GameDataInst_.IsPlaying(GameDefines.CONSTANTS.MY_USER_SLOT);

		// The resort button is only allowed for a playing user during GamePlaying.
		if( isObserver || gameState != GameState.GamePlaying ) {
			if( resortBtn.activeSelf ) {
				resortBtn.SetActive( false );
			}
		}

        // Observers get guide buttons, the top-rank panel and the shift button whenever the server
        // is past Ready.
        if( isObserver && serverGameState != GameState.Ready )
        {
			if( pan_openChannel.activeSelf == false ) {
				bool showGuide = InGameMgr.Instance.ShowAllGuideBtns();
			}

            if( Obj_TopRankInfo.activeSelf == false ) {
                ShowTopRankingMoney();
            }

            // The shift button appears only in room number 0 when gold is in [minMoney, maxMoney):
            // with 1000 and 10000, gold 10000 hides it.
            if( serverConnectMgrInst.roomNumber == 0 ) {
                PlayerData pd = GameDataInst_.GetPlayerDataBySlot(GameDefines.CONSTANTS.MY_USER_SLOT);
                if( pd.Gold_ >= serverConnectMgrInst.curChannelInfo.minMoney && pd.Gold_ < serverConnectMgrInst.curChannelInfo.maxMoney ) {
                     InGameMgr.Instance.ShiftBtnObj().SetActive( true );
                }
                else {
                    InGameMgr.Instance.ShiftBtnObj().SetActive( false );
                }
            }
            else {
                InGameMgr.Instance.ShiftBtnObj().SetActive( false );
            }
        }
        else
        {
			if( gameState == GameState.GamePlaying ) {
				bool showGuide = InGameMgr.Instance.ShowAllGuideBtns();
			}
			else {
				bool hideGuide = InGameMgr.Instance.HideAllGuideBtns();
				bool closeGuide = InGameMgr.Instance.CloseAllGuidePopup();
			}
			InGameMgr.Instance.ShiftBtnObj().SetActive( false );
        }

        userProfileController.UpdateAllUserState();
        if( gameState == GameState.GamePlaying
           || gameState == GameState.LastFiveSec )
        {
            userProfileController.TotalUserStateMessageActive(true);

			// Seconds left until the play end, floored at 0 and turned into a 0..1 gauge ratio; if
			// StartPlaying were 60 and 15 s remained, the ratio would be 0.25.
			float leftCheckTime = (float)(InGameMgr.Instance.Cur_EndPlayTime - InGameMgr.Instance.NowMeldaraTime).TotalSeconds;
			float leftSecRatio = 0f;
			if( leftCheckTime < 0f ) {
				leftCheckTime = 0f;
			}
			else {
				leftSecRatio = leftCheckTime / GameDefines.GameTimeCount.StartPlaying;
				if( leftSecRatio > 1f ) {
					leftSecRatio = 1f;
				}
			}

			// Observers see the wait panel with the gauge draining instead of the play timer.
			if( isObserver ) {
				SetBoartTimeActive( false );
				SetStateEffectActive( 0 );
				img_WaitGauge.fillAmount = leftSecRatio;
				lbl_WaitNotice.text = TableDataMgr.Instance.GetLocalizedTextFromKey("LK_009");
			}
			else {
				SetBoartTimeActive( true );

				// Warning phase: the warning image starts once, and the resort button is pulled.
				if( leftCheckTime < GameTimeCount.LastFiveSec && (int)leftCheckTime >= 0 ) {
					if( img_PlayWarning.gameObject.activeInHierarchy == false ) {
						img_PlayWarning.gameObject.SetActive( true );
						PlayWarningAnimation.DORestart();
					}

					string leftCheck = string.Format( "{0}", (int)leftCheckTime + 1 );
					if( imgFont_PlayTimeCount.GetImageString().Equals( leftCheck ) == false ) {
						imgFont_PlayTimeCount.transform.localScale = new Vector3( 0.5f, 0.5f );
						rect_PlayTimeCount.DOScale( 1f, 0.4f ).SetEase( playTimeAniCurve );
					}

					if( resortBtn.activeSelf ) {
						resortBtn.SetActive( false );
					}
				}
				else {
					// The button comes back only while more than 5 whole seconds remain; 5.9 s
					// truncates to 5 and keeps it hidden.
					if( resortBtn.activeSelf == false && (int)leftCheckTime > 5 ) {
						resortBtn.SetActive( true );
					}
				}
				imgFont_PlayTimeCount.SetStringImage( string.Format("{0}", (int)leftCheckTime + 1) );
				img_PlayTimerGauge.fillAmount = leftSecRatio;
				lbl_PlayTimeState.text = TableDataMgr.Instance.GetLocalizedTextFromKey("LK_005");
			}
		} else {
			// A non-playing user during Correct sees the wait panel with a full gauge.
			if( gameState == GameState.Correct && GameDataInst_.IsPlaying(GameDefines.CONSTANTS.MY_USER_SLOT) == false ) {
				SetStateEffectActive( 2 );
				SetBoartTimeActive( false );
				img_WaitGauge.fillAmount = 1f;
				lbl_WaitNotice.text = TableDataMgr.Instance.GetLocalizedTextFromKey("LK_006");
			} else if( gameState == GameState.DisplayingResult ) {
				userProfileController.TotalUserStateMessageActive(false);

				// The wait countdown is shown for observers, in the play waiting room, or when the
				// client state is still DisplayingResult after the server has moved on.
				if( isObserver 
					|| InGameMgr.Instance.IsPlayWaitingRoom == true 
					|| (isObserver == false && gameState != serverGameState) ) {
					if( InGameMgr.Instance.IsObserverDirection ) {
						Pan_BoardTimer.SetActive( false );
					}
					else {
						SetBoartTimeActive( false );
					}

					// The gauge is divided by the special-hand duration when isSpecialHand is set,
					// otherwise by the normal result duration.
					float disRetTime = InGameMgr.Instance.isSpecialHand ? GameDefines.GameTimeCount.DisplayingResultSpecial : GameDefines.GameTimeCount.DisplayingResult;
					float leftCheckTime = (float)(InGameMgr.Instance.Cur_EndGameTime - InGameMgr.Instance.NowMeldaraTime).TotalSeconds;
					float leftSecRatio = 0f;
					if( leftCheckTime < 0f ) {
						leftCheckTime = 0f;
					}
					else {
						leftSecRatio = leftCheckTime / disRetTime;
						if( leftSecRatio > 1f ) {
							leftSecRatio = 1f;
						}
					}

					SetStateEffectActive( 2 );
					img_WaitGauge.fillAmount = leftSecRatio;
					lbl_WaitNotice.text = TableDataMgr.Instance.GetLocalizedTextFromKey("LK_006");
				}
				else {
					Pan_BoardTimer.SetActive( false );
				}
			} else if( gameState == GameState.Ready ) {
				userProfileController.TotalUserStateMessageActive(false);

				// The start countdown is shown only when the server is also in Ready; otherwise
				// the panel is left as it was.
				if( serverGameState == GameState.Ready ) {
					SetBoartTimeActive( true, true );

					float leftCheckTime = (float)(InGameMgr.Instance.Next_GameStartTime - InGameMgr.Instance.NowMeldaraTime).TotalSeconds;
					float leftSecRatio = 0f;
					if( leftCheckTime < 0f ) {
						leftCheckTime = 0f;
					}
					else {
						leftSecRatio = leftCheckTime / GameDefines.GameTimeCount.Ready;
						if( leftSecRatio > 1f ) {
							leftSecRatio = 1f;
						}
					}

					img_PlayTimerGauge.fillAmount = leftSecRatio;
					// Whole seconds are clamped to 4 and shown plus one, so 7.3 s shows 5 and 0.6
					// s shows 1; the same value picks the sprite.
					int leftTime = (int)leftCheckTime;
					if( leftTime > 4 ) {
						leftTime = 4;
					}
					string prevCount = string.Format("{0}", leftTime + 1 );
					// A digit change rewinds the start effect and plays the countdown sound once
					// per second.
					if( imgFont_PlayTimeCount.GetImageString() != prevCount ) {
						Pan_startEff.SetTime( 0d );
						SoundPlayer.instance.PlayEFS( "sound_common_countdown", false, false );
					}
					img_playTimeCount.sprite = startTimerSprite[leftTime];
					imgFont_PlayTimeCount.SetStringImage( string.Format("{0}", int.Parse(prevCount)) );
					lbl_PlayTimeState.text = TableDataMgr.Instance.GetLocalizedTextFromKey("LK_008");
				}

				img_PlayWarning.gameObject.SetActive(false);

				// The open-channel panel shows once per ResultGame flag, and
				// InvokeDisableCharacterTime hides it 4 s later.
				if( isOpenChannel ) {
					pan_openChannel.SetActive( true );
					isOpenChannel = false;
					Invoke( "InvokeDisableCharacterTime", 4f );

					bool hidepned = InGameMgr.Instance.HideAllGuideBtns();
				}
			}
			else {
				Pan_BoardTimer.SetActive( false );
			}
		}
	}

	private void InvokeDisableCharacterTime()
	{
		pan_openChannel.SetActive( false );
	}

	/// <summary>
	/// Turns on only the entry at idx; an out-of-range idx turns every entry off. The background
	/// colour is reset each call.
	/// </summary>
	private void SetStateEffectActive( int idx )
	{
		for( int i = 0; i < stateEffectObj.Length; ++i ) {
			if( idx == i ) {
				stateEffectObj[i].SetActive( true );
			}
			else {
				stateEffectObj[i].SetActive( false );
			}
		}
		stateEffBg.color = new Color( 0.1607f, 0.0549f, 0.0117f );
		
	}

	/// <summary>
	/// In ready mode the start effect replaces the play timer. The wait timer shows whenever the
	/// play flag is false, and the panel itself is always turned on.
	/// </summary>
	private void SetBoartTimeActive( bool _isPlayTimerEnable, bool _readyState = false )
	{
		if( _readyState ) {
			Pan_startEff.gameObject.SetActive( _isPlayTimerEnable );
			Timer_Play.SetActive( false );
		}
		else {
			Pan_startEff.gameObject.SetActive(false);
			Timer_Play.SetActive(_isPlayTimerEnable);
		}
		Timer_Wait.SetActive( !_isPlayTimerEnable );
        Pan_BoardTimer.SetActive( true );
	}

    /// <summary>
    /// Does nothing when the current channel seq has no rank entry, so the poll keeps retrying on
    /// each tick while the panel is hidden.
    /// </summary>
    public void ShowTopRankingMoney()
    {
        if (serverConnectMgrInst.Data_CurRankChannelMoney.ContainsKey(serverConnectMgrInst.curChannelInfo.seq)) {
            lbl_topRankCh.text = string.Format("CH.{0} {1}",serverConnectMgrInst.curChannelInfo.seq, TableDataMgr.Instance.GetLocalizedTextFromKey("LC_047"));
            lbl_topRankGold.text = AppUtilities.GetDisplayChip(serverConnectMgrInst.Data_CurRankChannelMoney[serverConnectMgrInst.curChannelInfo.seq], true);
            Obj_TopRankInfo.SetActive(true);
        }
    }

    /// <summary>
    /// If the panel is already tweening it snaps off at x = -150; otherwise it slides there over
    /// 0.4 s and is deactivated when done. Ready calls this by name through Invoke.
    /// </summary>
    public void HideTopRankingMoney()
    {
		RectTransform targetPos = (RectTransform)Obj_TopRankInfo.transform;
		if(DOTween.IsTweening(targetPos))
		{
			Obj_TopRankInfo.SetActive(false);
			targetPos.anchoredPosition = new Vector2(-150, targetPos.anchoredPosition.y);
		}
		else
		{
			targetPos.DOAnchorPos(new Vector2(-150, targetPos.anchoredPosition.y), 0.4f, false).SetEase(Ease.OutQuart).OnComplete(() =>
			{
				Obj_TopRankInfo.SetActive(false);
			});
		}
    }
	//////////////////////////////////////////////////////////////////////////////////////////////////
	// Update User State
	////////////////////////////////////////////////////////////////////////////////////////////////////
	// When Join Game
	public void JoinUser( int _UserSlot, GameState _state )
	{
		// Joining during Ready clears the slot's state message; the slot's card is always hidden
		// until the next deal.
		if( _state.Equals( GameState.Ready )) {
			userProfileController.UserStateMessageActive(_UserSlot, false );
		}
		
		tableCards[ _UserSlot ].gameObject.SetActive( false );

		// Check Invite UI
		if( inviteUIObj.activeSelf ) {
			// The invite panel closes once the table is full.
			if( GameDataInst_.MaxUserCount <= GameDataInst_.GetPlayerCount()) {
				inviteUIObj.SetActive( false );
			}
		}
	}

	// When End Hand Result
	public void ChangedUserState( int _UserSlot, UserState _state)
	{
		// Slots with no player are ignored, and states other than Done and Playing change nothing.
		PlayerData playerData = GameDataInst_.GetPlayerDataBySlot( _UserSlot );
		if( playerData == null ) {			
			return;
		}
		switch( _state )
		{
			case UserState.UserState_Done:
			{
				if( playerData.IsGamePlaying_ && _UserSlot != GameDefines.CONSTANTS.MY_USER_SLOT ) {
					shuffleAni[_UserSlot].StopAni();
				}
			}
			break;
			case UserState.UserState_Playing:
			{
				if( _UserSlot != GameDefines.CONSTANTS.MY_USER_SLOT ) {
					shuffleAni[ _UserSlot ].PlayAni();
				}
			}
			break;
		}
	}

	//////////////////////////////////////////////////////////////////////////////////////////////////
	// Game Flow Functions
	////////////////////////////////////////////////////////////////////////////////////////////////////
	// When Ready 
	public void Ready()
	{
        // Hides the rank panel one second before the next start: with 6 s left it is hidden after
        // 5 s. If that time has already passed, it is hidden and moved to (-150, -10) at once.
        if ( Obj_TopRankInfo.activeSelf ) {
            float leftCheckTime = (float)(InGameMgr.Instance.Next_GameStartTime - InGameMgr.Instance.NowMeldaraTime).TotalSeconds - 1f;
			Debug.Log( "==========>BoadUiController Ready : leftCheckTime = " + leftCheckTime );
			if( leftCheckTime > 0f ) {
				Invoke ( "HideTopRankingMoney", leftCheckTime );
			}
			else {
				// Check Missed Automation Call 
				Obj_TopRankInfo.SetActive( false );
				( (RectTransform)Obj_TopRankInfo.transform ).anchoredPosition = new Vector2(-150f, -10f);
			}
		}
		Pan_CompareHandsNotice.SetActive( false );

		tableLogoObj.SetActive( false );

		// Re-enabled because MissionAnimationOffInvoke disables the animator after each deal.
		missionObjAnimator.enabled = true;
		missionObjAnimator.gameObject.SetActive( false );
		deckAnimation.DORewind();

		// Reset User Timer State
		for( int i = 0; 4 > i; i++ ) {
			tableCards[i].gameObject.SetActive( false );
			tableCards[i].SetCardImageBack();
		}

		// Disable ReSortBtn
		resortBtn.SetActive( false );
		// Disable Timer
		userProfileController.TotalUserStateMessageActive(false);

		// When ResultGame has already updated the hottime count, this Ready skips it once and
		// clears the flag.
		if( isHottimeUpdate == false ) {
			hottimeIngameCtrl.UpdateCurrentPlayCount();
		}
		else {
			isHottimeUpdate = false;
		}
	}

	public void DealStart()
	{
		if( Obj_TopRankInfo.activeSelf ) {
            Obj_TopRankInfo.SetActive(false);
            ( (RectTransform)Obj_TopRankInfo.transform ).anchoredPosition = new Vector2(-150f, -10f);
        }

		// Prepares cards for playing slots from slot 3 down to 0; empty slots are skipped.
		for( int i = 3; i >= 0; i-- ) {
			PlayerData pd = GameDataInst_.GetPlayerDataBySlot( i );
			if( pd == null ) {
				continue;
			}
			if( pd.IsGamePlaying_ ) {
				tableCards[i].DealReady();
			}
		}
		
		// Mission texts are filled only for hand types 0 to 2, but the mission panel is activated
		// even when they are not filled.
		if( GameDataInst_._MissionHandType_ > -1 && GameDataInst_._MissionHandType_ < 3) {
			if (GameDataInst_._MissionHandType_ == 0) {
				misiHandText.text = "Front";
			}
			else if (GameDataInst_._MissionHandType_ == 1){
				misiHandText.text = "Middle";
			}
			else {
				misiHandText.text = "Back";
			}
			
			misiJokboText.text = GameDefines.JOKBO_NAME_STR.Mission_[GameDataInst_._MissionJockBoIndex_];
			misiRatioimg.sprite = misiRatioSpriteList[PlayerGameDataMgr.Instance._MissionMagnification_ - 2];
		}

		missionObjAnimator.gameObject.SetActive(true);
		// One second later the animator stops and the deck animation starts.
		Invoke("MissionAnimationOffInvoke", 1f);
		GOSLog.Log("InGameController DealEvent");
	}

	private void MissionAnimationOffInvoke()
	{
		missionObjAnimator.enabled = false;
		PlayDealAnimation();
	}

	public void PlayDealAnimation ()
	{
		userProfileController.TotalUserStateMessageActive(false);
		// The deck animation runs only if the server is still in Deal by then.
		if( GameDataInst_.GetServerGameState() == GameState.Deal)
		{
			deckAnimation.DORestart();
		}
	}

	/// <summary>
	/// Starts each playing slot's card deal animation in the order GetPlayingUserSlotList returns.
	/// </summary>
	public void CardDealAnimation ()
	{
		List<int> playingSlotList = GameDataInst_.GetPlayingUserSlotList();
		int index = 0;
		while (playingSlotList.Count > index)
		{
			tableCards[playingSlotList[index]].DealAnimationPlay();
			index++;
		}
	}

	public void GameStart()
	{
		// Marks the server state as GamePlaying and resets the deck animation to its start.
		GameDataInst_.SetServerGameState( GameDefines.GameState.GamePlaying );
		deckAnimation.DORewind();

		Dictionary<int, List<GameDefines.CardInfo>> resultInfo = HandsJudge.SortEntireHandList(PlayerGameDataMgr.Instance.TotalHand);
	}

	/// <summary>
	/// Restores the mission panel for a game already in progress. There is no range check here: any
	/// hand type other than 0 or 1 shows Back.
	/// </summary>
	public void AttachGamePlay()
	{
        if (Obj_TopRankInfo.activeSelf) {
            Obj_TopRankInfo.SetActive(false);
            ( (RectTransform)Obj_TopRankInfo.transform ).anchoredPosition = new Vector2(-150f, -10f);
        }

		if (GameDataInst_._MissionHandType_ == 0)
		{
			misiHandText.text = "Front";
		}
		else if (GameDataInst_._MissionHandType_ == 1)
		{
			misiHandText.text = "Middle";
		}
		else
		{
			misiHandText.text = "Back";
		}
		
		misiJokboText.text = GameDefines.JOKBO_NAME_STR.Mission_[GameDataInst_._MissionJockBoIndex_];
		misiRatioimg.sprite = misiRatioSpriteList[PlayerGameDataMgr.Instance._MissionMagnification_ - 2];

		missionObjAnimator.enabled = true;
		missionObjAnimator.gameObject.SetActive(true);
	}

	public void EndGamePlayTime()
	{
		StopShuffle();

        // The resort button is left alone in the play waiting room.
        if (InGameMgr.Instance.IsPlayWaitingRoom == false)
		{
			resortBtn.SetActive(false);
		}
	}

	/// <summary>
	/// Non-playing users get the full wait gauge; playing users get the compare-hands notice.
	/// </summary>
	public void ShowHandResultWait()
	{
		if( GameDataInst_.IsPlaying(GameDefines.CONSTANTS.MY_USER_SLOT) == false ) {
			SetBoartTimeActive( false );
			img_WaitGauge.fillAmount = 1f;
			lbl_WaitNotice.text = TableDataMgr.Instance.GetLocalizedTextFromKey("LK_006");
		}
		else {
			Pan_CompareHandsNotice.SetActive( true );
		}
	}

	// Actual Hand Result
	public void HandResult()
	{
		if( Pan_CompareHandsNotice.activeSelf ) {
			Pan_CompareHandsNotice.SetActive( false );
		}
		resortBtn.SetActive(false);
		StopShuffle();

		// When Disable Timer
		userProfileController.TotalUserStateMessageActive(false);

        // Change Result Direction
        if ( !InGameMgr.Instance.IsPlayWaitingRoom ) {
            // Calls SetCartImage on the user's own table cards for indexes 0 to 2.
            for ( int i = 0; i < 3; ++i ) {
                tableCards[GameDefines.CONSTANTS.MY_USER_SLOT].SetCartImage( i );
            }
        }
    }

	public void ShowMissEndHandResult()
	{
		if( Pan_CompareHandsNotice.activeSelf ) {
			Pan_CompareHandsNotice.SetActive( false );
		}

		Pan_CompareMissNotice.SetActive( true );
		// The miss notice hides itself after 5 s.
		Invoke( "HideMissEndHanResult", 5f );
	}

	private void HideMissEndHanResult()
	{
		Pan_CompareMissNotice.SetActive( false );
	}

	/// <summary>
	/// Applies each slot's hand result to PlayerData and the profiles, starts the result
	/// animations, marks ranked users, then checks for newly opened channels and updates hottime
	/// and order counts.
	/// </summary>
	public void ResultGame()
	{
		GOSLog.Log("================ResultGame Action=================");
		PlayerData playerData = null;
		GameDefines.InGameResultData resultData = null;
		
		for (int i = 0; 4 > i; i++)
		{
			playerData = PlayerGameDataMgr.Instance.GetPlayerDataBySlot( i );
			if (playerData == null)
			{
				continue;
			}
			resultData = PlayerGameDataMgr.Instance.GetHandResultData( i );
			if( resultData == null ) {
				continue;
			}

			// Only the user's own slot can level up, and a stored level of 0 is excluded. The
			// profile first gets the old level with the new gold, and PlayerLevelUpAction shows
			// the new level 1.2 s later.
			if( playerData.Level_ != 0 && playerData.Level_ < resultData.Level_ && playerData.UserSlot_ == GameDefines.CONSTANTS.MY_USER_SLOT )
			{
				userProfileController.UpdateLevelGold( playerData.UserSlot_, playerData.Level_, resultData.ResultMoney_ );
				playerData.UpdateLevelGold( resultData.Level_, resultData.ResultMoney_ );
				Invoke( "PlayerLevelUpAction", 1.2f );
			}
			else
			{
				playerData.UpdateLevelGold( resultData.Level_, resultData.ResultMoney_ );
				userProfileController.UpdateLevelGold( playerData.UserSlot_, resultData.Level_, resultData.ResultMoney_ );
			}
			
			TotalResultList_[i].SetResultShow( i, resultData.TotalAddGold_, resultData.IsAllKill_ );
			// A rank marker is turned on when the player's GSN_ is in NowRankInUserList; the list
			// is cleared after all slots are checked.
			if( InGameMgr.Instance.NowRankInUserList.Count > 0 ) {
				int rankIdx = 0;
				int rankListCount = InGameMgr.Instance.NowRankInUserList.Count;
				for( ; rankIdx < rankListCount; ++rankIdx ) {
					if( playerData.GSN_ == InGameMgr.Instance.NowRankInUserList[rankIdx] ) {
						userProfileController.Obj_RankInList[i].SetActive( true );
						break;
					}
				}
			}
		}

		InGameMgr.Instance.NowRankInUserList.Clear();

		List<AppStructs.ChannelInfo> channelDatas = TableDataMgr.Instance.TableData_ChannelInfo;
        PlayerData pd = GameDataInst_.GetPlayerDataBySlot( 3 );
		// Every higher channel whose minMoney is reached raises the maximum, and the last one
		// picks the sprite. Example: maximum 1, gold 60000, channel 2 minimum 50000, channel 3
		// minimum 500000 gives maximum 2 and sprite 2.
		for( int i = currentMaximumEnterRoom + 1; i < channelDatas.Count; ++i ) {
			Debug.Log( "Compare Gold : " + pd.Gold_.ToString() );
			if( channelDatas[i].minMoney <= pd.Gold_ ) {
				currentMaximumEnterRoom = i;
				openChannelChar.sprite = openChannelCharList[i];
				isOpenChannel = true;
			}
		}

        // HotTime : Result
        if ( isHottimePlaying == 1 ) {
			hottimeIngameCtrl.UpdateCurrentPlayCount();
            isHottimeUpdate = true;
        }

		if( kingsOrderCtrl.gameObject.activeSelf ) {
			kingsOrderCtrl.UpdateMissionCount();
		}

        // Result animations close after 2 s.
        Invoke("DisableResultAnimation", 2f);
	}

    void PlayerLevelUpAction()
	{
		// Reads slot 3 directly and refreshes its profile from the already-updated PlayerData.
		PlayerData playerData = GameDataInst_.GetPlayerDataBySlot( 3 );
		if( playerData != null )
		{
			userProfileController.UpdateLevelGold(playerData.UserSlot_, playerData.Level_, playerData.Gold_);
			userProfileController.PlayLevelupEffect(3, playerData.Level_);
			SoundPlayer.instance.PlayEFS("sound_common_levelup", false, true);
		}
	}

	public void DisableResultAnimation()
	{
		for (int i = 0; i < TotalResultList_.Count; i++ )
		{
			TotalResultList_[i].CloseUI();
		}
	}

	public void ChatEmoticon (int _userSlot, int emoticonIdx)
	{
		// emoticonIdx indexes InGameMgr's emoticon sprites, and the tween is restarted so repeated
		// sends replay it.
		emoticonObj[_userSlot].gameObject.SetActive(true);
		emoticonImageObj[_userSlot].sprite = InGameMgr.Instance.emoticonImage[emoticonIdx];
		emoticonObj[_userSlot].DORestart();
	}

	public void ChatTexticon (int _userSlot, string _text)
	{
		texticonText[_userSlot].text = _text;
		texticonObj[_userSlot].gameObject.SetActive(true);
		texticonObj[_userSlot].DORestart();
	}

	/// <summary>
	/// Hides the given object and zeroes its scale.
	/// </summary>
	public void EmoticonEnd(GameObject _obj)
	{
		_obj.SetActive(false);
		_obj.transform.localScale = Vector3.zero;
	}

	private void StopShuffle()
	{
		PlayerData playerData = null;
		// Checks every slot index below tableCards.Length - 1, which is slots 0 to 2 with four
		// table cards; players in None or Waiting are skipped.
		for( int i = 0; (tableCards.Length - 1) > i; i++)
		{
			playerData = GameDataInst_.GetPlayerDataBySlot( i );
			if( playerData != null )
			{
				if( playerData.State_ != UserState.UserState_None && playerData.State_ != UserState.UserState_Waiting ) {
					shuffleAni[i].StopAni();
				}
			}
		}
	}

	public void SetUserProfileDefault()
	{
		// Slot i is closed when i >= MaxUserCount - 1: with MaxUserCount 3, slot 2 is closed and
		// slots 0 and 1 are open.
		for( int i = 0; 3 > i; i++ )
		{
			if( i >= GameDataInst_.MaxUserCount - 1)
			{
				userProfileController.SetClosedSlot( i, true );
			}
			else
			{
				userProfileController.SetClosedSlot( i, false );
			}
		}
	}

	public void RoomStateDefaultSetting( int _roomNumber )
	{
		tableLogoObj.SetActive( false );

		// Call Result Animation Off
		DisableResultAnimation();

		// Room number 0 hides the room-number badge by deactivating the text's parent.
		if( _roomNumber.Equals( 0 ) == false )
		{
			roomNumberText.text = _roomNumber.ToString();
			roomNumberText.transform.parent.gameObject.SetActive( true );
		}
		else
		{
			roomNumberText.transform.parent.gameObject.SetActive( false );
		}

		missionObjAnimator.gameObject.SetActive(false);
		resortBtn.SetActive(false);

		// Ends by restarting the poll so the board reflects the new room at once.
		ViewCheck();
	}

	public void RoomStateNone()
	{
		tableLogoObj.SetActive(true);
		missionObjAnimator.gameObject.SetActive(false);
	}

	public void SetHottime_Ingame( int _isPlaying, int _maxRewardCnt = 0, int _currentPlayCnt = 0, bool _sync = false )
	{
		// While the order state is at least 1, hottime is switched off and no hottime values are
		// stored.
		if( ServerConnectMgr.Instance.UserKingsOrderInfo.state >= 1 ) {
			if( hottimeIngameCtrl.gameObject.activeSelf ) {
				hottimeIngameCtrl.DisableFunction();
			}

			return;
		}

		isHottimePlaying = _isPlaying;
		if( isHottimePlaying == 0 ) {
			hottimeIngameCtrl.isHottimeEnd = true;
		}
		else {
			// A sync updates the existing hottime with both counts; otherwise it is set up with
			// the maximum and then given the current count.
			if( _sync ) {
				hottimeIngameCtrl.UpdateHottime( _currentPlayCnt, _maxRewardCnt );
			}
			else {
				hottimeIngameCtrl.InitializeHottime( _maxRewardCnt );
				hottimeIngameCtrl.SetCurrentHottimePlayCount( _currentPlayCnt );
			}
		}
	}

	public void SetCurrentHottimePlayCount( int _currentCnt )
	{
		hottimeIngameCtrl.SetCurrentHottimePlayCount( _currentCnt );
	}

	//////////////////////////////////////////////////////////////////////////////////////////////////
	// Button Funtion 
	////////////////////////////////////////////////////////////////////////////////////////////////////
	public void OnClickResortBtn()
	{
		// Combine mode is switched on whatever the send returns.
		bool isSuccess = KLP.MELDARA.MELDARAMessageFactory.Send_ReqResort();
		InGameMgr.Instance.SetChangeCombineMode( true );

		SoundPlayer.instance.PlayEFS("sound_common_button", false, true);
	}

	public void OnClickInviteDeck()
	{
		// Inviting does nothing once the table is full.
		if( GameDataInst_.MaxUserCount <= GameDataInst_.GetPlayerCount() ) {
			return;
		}

		bool isClose = InGameMgr.Instance.CloseEmoticonController();
		bool isClosePopup = InGameMgr.Instance.CloseAllGuidePopup();

		inviteUIObj.SetActive( true );
		SoundPlayer.instance.PlayEFS("sound_common_button", false, true);
	}

	public void OnClosePopup_ExceptionEmoticon()
	{
		if( inviteUIObj.activeSelf ) {
			inviteUIObj.SetActive( false );
		}

		bool isClosePopup = InGameMgr.Instance.CloseAllGuidePopup();
	}

	/// <summary>
	/// The button sound plays only if something was actually closed and _playSound is set.
	/// </summary>
	public void OnClosePopup( bool _playSound = true )
	{
		bool isClosSys = false;

		bool isClose = InGameMgr.Instance.CloseEmoticonController();
		if( isClose ) {
			isClosSys = true;
		}

		if( inviteUIObj.activeSelf ) {
			inviteUIObj.SetActive( false );
			isClosSys = true;
		}

		bool isClosePopup = InGameMgr.Instance.CloseAllGuidePopup();
		if( isClosePopup ) {
			isClosSys = true;
		}

		if( isClosSys && _playSound ) {
			SoundPlayer.instance.PlayEFS("sound_common_button", false, true);
		}
	}

	public void OnClickTan()
	{
		// On Android and iPhone in live mode, only users with isSuperPassUser get past this check;
		// other platforms and modes always continue.
		if( Application.platform == RuntimePlatform.Android
			|| Application.platform == RuntimePlatform.IPhonePlayer ) {
			if( ServerConnectMgr.Instance.ConfigData.mode.Equals( "live" ) ) {
				if( ServerConnectMgr.Instance.isSuperPassUser == false ) {
					return;
				}
			}
		}

		if( Application.platform == RuntimePlatform.Android
			|| Application.platform == RuntimePlatform.IPhonePlayer ) {
			// On mobile the chat object is moved under UiRootMgr's transform once and placed as
			// the first sibling.
			if( editorChatObject.transform.parent.Equals( UiRootMgr.Instance.transform) == false ) {
				editorChatObject.transform.SetParent( UiRootMgr.Instance.transform );
				editorChatObject.transform.SetAsFirstSibling();
			}
		}

		// Toggles the field; when it opens it gets focus and a 300-character limit.
		editorChatObject.SetActive( !editorChatObject.activeSelf );
		if( editorChatObject.activeSelf ) {
			editorChatObject.GetComponent<InputField>().ActivateInputField();
			editorChatObject.GetComponent<InputField>().characterLimit = 300;
		}
	}

	public void EndChatEdior( InputField _chatValue )
	{
		// Same platform and live-mode check as OnClickTan.
		if( Application.platform == RuntimePlatform.Android
			|| Application.platform == RuntimePlatform.IPhonePlayer ) {
			if( ServerConnectMgr.Instance.ConfigData.mode.Equals( "live" ) ) {
				if( ServerConnectMgr.Instance.isSuperPassUser == false ) {
					return;
				}
			}
		}

		// Empty text is not sent, but the field is always cleared.
		if( !string.IsNullOrEmpty( _chatValue.text ) ) {
			bool isTanReq = KLP.MELDARA.MELDARAMessageFactory.Send_ReqTanTool( _chatValue.text );
		}
		_chatValue.text = string.Empty;

		// On mobile the editor closes after sending; elsewhere it keeps focus for the next line.
		if( Application.platform == RuntimePlatform.Android
		   || Application.platform == RuntimePlatform.IPhonePlayer ) {
			editorChatObject.SetActive( false );
		}
		else {
			editorChatObject.GetComponent<InputField>().ActivateInputField();
		}
	}

	public void OnUserProfileClicked(int _UserSlot)
	{
		// While the compare UI is open and slot 3 is playing, profile clicks are ignored.
		if( InGameMgr.Instance.UiCTR_Compare.gameObject.activeSelf ) {
			PlayerData p = GameDataInst_.GetPlayerDataBySlot( 3 );
			if( p.IsGamePlaying_ ) {
				return;
			}
		}

		PlayerData pd = GameDataInst_.GetPlayerDataBySlot( _UserSlot );
        if( pd == null ) {
            return;
        }

        // Clicking a slot whose record is already open closes it.
        if( UserProfileRocord_.IsOpenRecord(_UserSlot) )
		{
			UserProfileRocord_.ShowUserProfileRecord( _UserSlot, false );
			return;
		}

		// When the play-count marker is old, the record is requested from the server and the slot
		// shows a wait state; otherwise the stats stored in PlayerData are shown at once.
		if( GameDataInst_.IsOldGamePlayCount( pd.PlayCounterMarker_ ) ) {
			bool isUserRoomRecordReq = KLP.MELDARA.MELDARAMessageFactory.Send_ReqUserRoomRecord( (byte)pd.ServerIndex_);
			UserProfileRocord_.OnUserRecordWait( _UserSlot );
		}
		else {
			UserProfileRocord_.ShowUserProfileRecord( _UserSlot, true );
			UserProfileRocord_.OnUserProfileRecordReceive( pd.UserSlot_, pd.WinRatio_, pd.WinCount_, pd.GoldGain_,
			                                              pd.AllKillCnt_, pd.BonusCnt_, pd.SpecialCnt_ );
		}

	}
}
