/*
 * Runs the in-game room screen of a card game client. Server packets reach the OnMELDARA_ handlers
 * through the receiver interface that Awake registers. The handlers update the shared player and
 * hand data in PlayerGameDataMgr, and NowUiState picks which of the board, combine and compare UI
 * controllers is visible. Server timestamps become three deadlines measured against a clock synced
 * by SetMeldaraTime. A coroutine compares NowMeldaraTime with those deadlines every 0.1 s and
 * moves Client_GameState forward when server notifications are late. While
 * isSkipingPacketByAttach_ is set, the receive filter lets through only room-state, kick-out and
 * room-record packets. The room-state detail and sync handlers clear that flag and rebuild the
 * room from their snapshot.
 */
using susun.protocol;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameDefines;
using KLP.MELDARA;
using static KLP.MELDARA.MELDARAMessageFactory;
using static GameDefines.Util;

/// <summary>
/// Instance holds the live manager. Awake overwrites it and OnDestroy clears it, so
/// InGameMgr.Instance is null once this scene object has been destroyed.
/// </summary>
public class InGameMgr : MonoBehaviour, KLP.MELDARA.MELDARARecvInterface
{
    #region Public: InGame state members
    // 현재 UI를 표시하기 위해 사용하는 변수(현재 유저 심사인지, 비교용인지는 UI표시때문에 구분)
    [SerializeField]
    private InGameUiState _NowUiState;
    /// <summary>
    /// Decides which UI controllers the NowUiState setter activates. Result has no controller of
    /// its own and shows the same board-only layout as Board.
    /// </summary>
    public enum InGameUiState
    {
        Board = 0,
        Combine = 1,
        Compare = 2,
        Result = 3,
    }
    //===============================================================================================
    // 서버 연결 여부를 판단 하기 위해 클라이언트의 루프용 갱신 상태값(GameDefines.GameState)과 동기화되는 상태값
    public GameDefines.GameState Client_GamStateLast;

    [SerializeField]
    private GameDefines.GameState _Client_GameState;
    /// <summary>
    /// Assigning the current value is ignored, so Client_GamStateLast keeps the state from before
    /// the latest real change. In this class, Check_ClienctState is the code that moves this value
    /// forward from the local deadlines.
    /// </summary>
    public GameDefines.GameState Client_GameState
    {
        get { return _Client_GameState; }
        set
        {
            if (value != _Client_GameState)
            {
                Client_GamStateLast = _Client_GameState;
                _Client_GameState = value;
            }
        }
    }
    /// <summary>
    /// Only a real change toggles the controllers and writes a log entry, so handlers can set Board
    /// again at no cost. Compare keeps the board active underneath the compare view, Board and
    /// Result hide both other controllers, and Combine shows only itself.
    /// </summary>
    public InGameUiState NowUiState
    {
        get { return _NowUiState; }
        set
        {
            if (_NowUiState != value)
            {
                switch (value)
                {
                    case InGameUiState.Board:
                    case InGameUiState.Result:
                        {
                            UiCTR_Board.gameObject.SetActive(true);
                            UiCTR_Combine.gameObject.SetActive(false);
                            UiCTR_Compare.gameObject.SetActive(false);
                        }
                        break;
                    case InGameUiState.Combine:
                        {
                            UiCTR_Combine.gameObject.SetActive(true);
                            UiCTR_Board.gameObject.SetActive(false);
                            UiCTR_Compare.gameObject.SetActive(false);
                        }
                        break;
                    case InGameUiState.Compare:
                        {
                            UiCTR_Compare.gameObject.SetActive(true);
                            UiCTR_Board.gameObject.SetActive(true);
                            UiCTR_Combine.gameObject.SetActive(false);
                        }
                        break;
                }

                GOSLog.Log(string.Format("=============> InGameUiState Change - last : {0}, new : {1}", _NowUiState.ToString(), value.ToString()));
                _NowUiState = value;
            }
        }
    }
    /// <summary>
    /// True while the local player takes no part in the current hand. SetReady clears it for each
    /// new game and OnWaitEndHandsResult sets it for the result phase. The result, five-second and
    /// end-of-play handlers skip their player-only steps while it is true.
    /// </summary>
    public bool IsPlayWaitingRoom = true;

    /// <summary>
    /// OnRoomState sets IsPlayObserver when the room is entered mid-hand without a playing state.
    /// IsObserverDirection turns true when such a spectator receives a hand result, which lets
    /// OnResult go on to the result view. SetReady clears both.
    /// </summary>
    public bool IsPlayObserver = false;
    public bool IsObserverDirection = false;

    /// <summary>
    /// Click guard, set when an exit reservation is sent. It is cleared when the server confirms a
    /// reserve or a cancel for this player, and by OnClickExitCancleBtn after it sends a cancel.
    /// </summary>
    public bool waitingExitRoom = false;
    #endregion

    #region Public: Components
    /// <summary>
    /// OnChatEmoticon indexes this array with the integer value of an image EmoticonType, so the
    /// sprite order has to match those enum values.
    /// </summary>
    public UnityEngine.Sprite[] emoticonImage;

    [HideInInspector]
    public List<long> NowRankInUserList = new List<long>();

    //=============================================================================
    public BoardUiController UiCTR_Board;

    public PlayerPanelController UiCTR_Combine;

    public CompareUiController UiCTR_Compare;

    public UnityEngine.GameObject LoadSceneObj = null;
    #endregion
    

    #region Public: Shared members
    /// <summary>
    /// OnClickShiftRoomBtn sets it before sending the exit reservation, and OnExitCancelUser clears
    /// it when the local player's exit is cancelled.
    /// </summary>
    public bool isShiftRoom = false;

    [SerializeField]
    private EmoticonController emoticonController;

    [SerializeField]
    public GameObject Obj_emoticonPanel;

    [SerializeField]
    private Button exitButton;
    [SerializeField]
    private Button exitCancleButton;

    [SerializeField]
    private Button btn_shiftRoom;

    [SerializeField]
    private InGameSpecialGuide SpecialGuideMgr;

    [SerializeField]
    private GameObject obj_btnSpeicalGuide;
    [SerializeField]
    private GameObject obj_btnRuleGuide;

    [SerializeField]
    private InGameSpecialGuide RuleGuideMgr;
    #endregion

    #region Private Object Cache
    /// <summary>
    /// These are assigned in Start, so any handler that uses them needs Start to have run first.
    /// </summary>
    private ServerConnectMgr serverConnectMgrInst = null;
    private PlayerGameDataMgr GameDataInst_ = null;
    private SoundPlayer soundPlayerInst = null;
    #endregion

    #region Private: Members
    /// <summary>
    /// One WaitForSeconds instance, reused on every tick of InGame_Update instead of creating a new
    /// one every 0.1 s.
    /// </summary>
    private WaitForSeconds client_Update_Tic = new WaitForSeconds(0.1f);

    private DateTime _meldaraCheckTime = DateTime.MinValue;
    private DateTime _checkLocalTime = DateTime.MinValue;
    /// <summary>
    /// Every server timestamp, in seconds, is added to this same base, both for the time sync and
    /// for each deadline. The base therefore cancels out when deadlines are compared with
    /// NowMeldaraTime: server time 1000 and end time 1045 leave 45 s.
    /// </summary>
    private DateTime UnixDefaultTime = new DateTime(1970, 1, 1, 7, 0, 0, 0);

    /// <summary>
    /// Deadlines for the end of card arrangement, the end of the result phase and the start of the
    /// next game. Each packet sets the deadline it carries, and the later ones are chained from it
    /// by adding GameTimeCount durations. Check_ClienctState, CheckSoundPlay5Sec and the reconnect
    /// logic compare these with NowMeldaraTime. MinValue means not yet set.
    /// </summary>
    public DateTime Cur_EndPlayTime = DateTime.MinValue;
    public DateTime Cur_EndGameTime = DateTime.MinValue;
    public DateTime Next_GameStartTime = DateTime.MinValue;

    /// <summary>
    /// isStartReady records that SetReady has sent the start-ready notice for the coming game;
    /// room-state, sync and deal handling clear it. left5SecSent limits Check_ClienctState to one
    /// OnLastFiveSec call per game, and SetReady clears it.
    /// </summary>
    private bool isStartReady = false;
    private bool left5SecSent = false;

    /// <summary>
    /// Starts true, so CheckPacketSkipProcess drops most room packets until a room-state detail or
    /// sync handler clears it. OnApplicationPause sets it again, so a resumed client ignores stray
    /// packets until fresh room state arrives.
    /// </summary>
    [NonSerialized]
    public bool isSkipingPacketByAttach_ = true;

    /// <summary>
    /// isMisiRoom comes from the detail packets' mission byte and is true for any value above zero.
    /// isSpecialHand is set by the special-hand result and isMissResult by a missed submission;
    /// SetReady clears both.
    /// </summary>
    public bool isMisiRoom = true;
    public bool isSpecialHand = false;
    public bool isMissResult = false;

    /// <summary>
    /// Each of these two tracking events is sent at most once during this manager's life.
    /// </summary>
    private bool isSendTrackingEnterRoom = false;
    private bool isSendTrackingStartGame = false;
    /// <summary>
    /// Last point value received from OnMELDARA_NtfGOC2Point; it holds -9999 until one arrives.
    /// </summary>
    public short eventGamePoint = -9999;
    #endregion


    public static InGameMgr Instance = null;

    #region Unity messages
    /// <summary>
    /// Registers this object as the packet receiver and gives the factory the send delegate.
    /// CheckPacketSkipProcess is installed as the filter whose _IsContinue output decides whether
    /// each packet is handled.
    /// </summary>
    void Awake()
    {
        Instance = this;
        MELDARAMessageFactory.Initialize(this, ServerConnectMgr.Instance.SendKLP, CheckPacketSkipProcess);
        // Any logged exception shows the loading cover and turns off in-game packet reception.
        // OnDisable unhooks this handler and turns reception back on.
        Application.logMessageReceived += Application_logMessageReceived;
    }

    /// <summary>
    /// Order matters here. The caches and card-swap delegates are set before the room-state request
    /// is sent, and the update coroutine starts only after that, so the fields the reply handlers
    /// use are ready.
    /// </summary>
    void Start()
    {
        // The loading cover stays up until a room-state, sync or card handler hides it.
        SetVisibleLoadScene(true);
        UiRootMgr.Instance.SetVisibleSceneLoading(false);

        // Clears any kick-out reason left over from earlier and re-enables kick-out processing for
        // this room.
        ServerConnectMgr.Instance.LastKickOutInfo_ = AppDefines.SusunErrorReason.kReasonOK;
        ServerConnectMgr.Instance.isKickOutProcessDisable = false;

        serverConnectMgrInst = ServerConnectMgr.Instance;
        soundPlayerInst = SoundPlayer.instance;
        GameDataInst_ = PlayerGameDataMgr.Instance;

        exitButton.gameObject.SetActive(true);
        exitCancleButton.gameObject.SetActive(false);
        // PlayerGameDataMgr calls these back after swapping cards, so both the combine view and
        // the table redraw the moved positions.
        GameDataInst_.onCardSwap = this.DelegateCardSwap;
        GameDataInst_.onCardTotalSwap = this.DelegateTotalCardSwap;

        CardIndexConvertor.Instance.LoadCardImage();
        UiCTR_Combine.gameObject.SetActive(false);
        UiCTR_Compare.gameObject.SetActive(false);

        // Requests the full room state. The detail handler that answers clears
        // isSkipingPacketByAttach_ and applies the snapshot.
        Send_ReqRoomStateDetail();
        StartCoroutine(InGame_Update());
    }

    /// <summary>
    /// 현재 시간 가져오기 .Now에 걸리는 문제로 인해 추가. 현재 MELDARA 시간.
    /// </summary>
    //서버 number start time + 지금까지 지난 시간.
    public DateTime NowMeldaraTime
    {
        // Server time at the last SetMeldaraTime plus local time elapsed since then. Example: synced
        // to 12:00:00 at local 09:30:00, so local 09:30:04.5 gives 12:00:04.5. Before any sync
        // both bases are MinValue and the result is local now.
        get
        {
            TimeSpan sp = DateTime.Now - _checkLocalTime;
            return _meldaraCheckTime.AddMilliseconds(sp.TotalMilliseconds);
        }
    }

    /// <summary>
    /// Handlers that carry the server's current time must call this before deadlines are derived
    /// from NowMeldaraTime.
    /// </summary>
    private void SetMeldaraTime(DateTime _svTime)
    {
        _meldaraCheckTime = _svTime;
        _checkLocalTime = DateTime.Now;
        GOSLog.Log(string.Format("NowSetMeldaraTime : {0}, SetLocalTime : {1}", _meldaraCheckTime.ToString(), _checkLocalTime.ToString()));
    }

    /// <summary>
    /// Resets the board and the playing-slot list for the next game and sends the start-ready
    /// notice, then sets isStartReady. The per-game flags are cleared so the previous game's
    /// spectator, missed-result, special-hand and five-second marks do not carry over.
    /// </summary>
    public void SetReady()
    {
        NowUiState = InGameUiState.Board;

        GameDataInst_.ResetPlayingUserSlotList();
        UiCTR_Board.userProfileController.TotalUserStateMessageActive(false);
        UiCTR_Board.Ready();
        Send_NtfClientStartReady();
        isStartReady = true;

        left5SecSent = false;

        IsPlayWaitingRoom = false;
        isSpecialHand = false;
        isMissResult = false;
        IsPlayObserver = false;
        IsObserverDirection = false;
    }

    /// <summary>
    /// Applies a full room snapshot in three steps. First it derives the deadlines from the state's
    /// end time, then it adds or refreshes the local player and each other player. Finally it
    /// stores the possibly adjusted server state in PlayerGameDataMgr.
    /// </summary>
    private void SetRoomState(List<susun.protocol.PlayerForNew> _OtherPlayerList,
        int _CurKeyStateEndLocalServerTime, ShortGold _MyGold, short _MyLevel,
        byte _MyServerIndex, byte _MyUserState, byte _ServerGameState)
    {
        GameDefines.GameState svstate = (GameDefines.GameState)_ServerGameState;
        GOSLog.Log(string.Format("==============>SetRoomState = {0}", svstate.ToString()));
        // On the first snapshot only, this sends the enter-room tracking event. It also notifies
        // the server to run the kings order when that state is at least 1.
        if (!isSendTrackingEnterRoom)
        {
            serverConnectMgrInst.SendTrackingEvent("Enter a room", "Status", svstate.ToString());
            isSendTrackingEnterRoom = true;

            if (ServerConnectMgr.Instance.UserKingsOrderInfo.state >= 1)
                Send_NtfKingsOrderRun();
        }

        if (svstate == GameState.Deal || svstate == GameState.GamePlaying || svstate == GameState.LastFiveSec)
        {
            // A Deal snapshot is treated as GamePlaying unless the client itself is in Deal. The
            // adjusted value is what gets stored as the server state at the end.
            if (svstate == GameState.Deal)
            {
                if (Client_GameState != GameState.Deal)
                    svstate = GameState.GamePlaying;
            }

            // In the play states the end time is the play deadline, and the later deadlines follow
            // from it. Example: with DisplayingResult 8 and GameCorrection 2, an end of base+1000
            // s gives Cur_EndGameTime at base+1010 s, and Next_GameStartTime adds Ready seconds to
            // that.
            Cur_EndPlayTime = UnixDefaultTime.AddSeconds(_CurKeyStateEndLocalServerTime);
            GOSLog.Log(string.Format("================SetRoomState NowMeldaraTime : {0},  Cur_EndPlayTime : {1},  Sec : {2}=====================", NowMeldaraTime.ToString(), Cur_EndPlayTime.ToString(), (Cur_EndPlayTime - NowMeldaraTime).TotalSeconds));

            Cur_EndGameTime = Cur_EndPlayTime.AddSeconds(GameTimeCount.DisplayingResult + GameTimeCount.GameCorrection);
            Next_GameStartTime = Cur_EndGameTime.AddSeconds(GameTimeCount.Ready);
        }
        else if (svstate == GameState.DisplayingResult)
        {
            // Here the end time closes the result phase, so Cur_EndPlayTime keeps its previous
            // value.
            Cur_EndGameTime = UnixDefaultTime.AddSeconds(_CurKeyStateEndLocalServerTime);
            GOSLog.Log(string.Format("================SetRoomState NowMeldaraTime : {0},  Cur_EndGameTime : {1},  Sec : {2}=====================", NowMeldaraTime.ToString(), Cur_EndGameTime.ToString(), (Cur_EndGameTime - NowMeldaraTime).TotalSeconds));
            Next_GameStartTime = Cur_EndGameTime.AddSeconds(GameTimeCount.Ready);
        }
        else if (svstate == GameState.Ready)
        {
            // In Ready only the next start time changes; the other two deadlines keep their
            // values.
            Next_GameStartTime = UnixDefaultTime.AddSeconds(_CurKeyStateEndLocalServerTime);
            GOSLog.Log(string.Format("================SetRoomState NowMeldaraTime : {0},  Next_GameStartTime : {1},  Sec : {2}=====================", NowMeldaraTime.ToString(), Next_GameStartTime.ToString(), (Next_GameStartTime - NowMeldaraTime).TotalSeconds));
        }

        GOSLog.Log(string.Format("=================>SetRoomState MyState : {0}", ((UserState)_MyUserState).ToString()));

        // If the own uid is not numeric, the method stops after setting the deadlines. No player
        // is added and the server state is not stored.
        long myGSN = 0;
        if (long.TryParse(serverConnectMgrInst.UserGameInfo.uid, out myGSN) == false)
        {
            GOSLog.LogError("UserID(BBMID, GSN) Parse Error! UserIDStr:" + serverConnectMgrInst.UserGameInfo.uid);
            return;
        }

        long myGold = GameDefines.Util.RestoreGoldPacket(_MyGold);

        // Emblem rule: 0 when the ranker channel list is empty, 99 when its first entry is 0, and
        // otherwise the last entry. For example, [4, 9, 2] gives 2.
        int myEmblem = 0;
        if (serverConnectMgrInst.UserGameInfo.rankerChannelList.Count > 0)
        {
            if (serverConnectMgrInst.UserGameInfo.rankerChannelList[0] == 0)
            {
                myEmblem = 99;
            }
            else
            {
                myEmblem = serverConnectMgrInst.UserGameInfo.rankerChannelList[serverConnectMgrInst.UserGameInfo.rankerChannelList.Count - 1];
            }
        }
            

        // The local player is added with IsMyPlayer set, which puts its profile in MY_USER_SLOT
        // whatever its server index.
        TryAddPlayer(_MyServerIndex, myGSN, serverConnectMgrInst.UserGameInfo.nickName, serverConnectMgrInst.UserGameInfo.picUrl, _MyLevel, myGold, myEmblem, (UserState)_MyUserState, true, IsLevelGoldUpdateState(svstate, _MyUserState));

        // Other players are added with the emblem and state from the packet. The server state is
        // stored after this loop, which is why the sync handlers read the previous state before
        // calling this method.
        for (int i = 0; i < _OtherPlayerList.Count; i++)
        {
            GOSLog.Log(string.Format("other User GSN : {0}", _OtherPlayerList[i].Player_gsn));
            long pGold = GameDefines.Util.RestoreGoldPacket(_OtherPlayerList[i].Gold);
            TryAddPlayer(_OtherPlayerList[i].Player_index, _OtherPlayerList[i].Player_gsn, _OtherPlayerList[i].Nick, _OtherPlayerList[i].Img_url, _OtherPlayerList[i].Level, pGold, _OtherPlayerList[i].Emblem_channel_id, (UserState)_OtherPlayerList[i].Player_state, false, IsLevelGoldUpdateState(svstate, _OtherPlayerList[i].Player_state));
        }

        //note: We have received the data for current game state, we can set game state to your current state.
        GameDataInst_.SetServerGameState(svstate);
    }

    /// <summary>
    /// Adds or refreshes the player in PlayerGameDataMgr, then looks up the resulting PlayerData by
    /// server index. That data is pushed to the board profile, the playing-slot check and the
    /// combine panel. bLevelGoldUpdate is passed through so that IsLevelGoldUpdateState can hold
    /// back level and gold.
    /// </summary>
    private void TryAddPlayer(int _ServerIndex, long _Gsn, string _nick, string _picUrl, int _Level, long _Gold, int _emblem, UserState _UserState, bool IsMyPlayer, bool bLevelGoldUpdate = true)
    {
        GameDataInst_.TryAddUserInfo(_ServerIndex, _Gsn, _nick, _picUrl, _Level, _Gold, IsMyPlayer, bLevelGoldUpdate, _emblem);
        PlayerData p_data = GameDataInst_.GetPlayerDataByServerIndex(_ServerIndex);

        if (IsMyPlayer)
            UiCTR_Board.userProfileController.SetUserProfileInfo(GameDefines.CONSTANTS.MY_USER_SLOT, p_data);
        else
            UiCTR_Board.userProfileController.SetUserProfileInfo(p_data.UserSlot_, p_data);

        // The playing-slot bookkeeping and the PlayerData state are updated before the combine
        // panel, which displays the same state.
        GameDataInst_.CheckUserPlaying(p_data.UserSlot_, _UserState);
        p_data.ChangeUserState(_UserState);
        UiCTR_Combine.playerPanelProflie.ChangeUserState(p_data.UserSlot_, _UserState);        
    }

    /// <summary>
    /// Returns false only when three things hold: the server is in DisplayingResult, this client
    /// took part (IsPlayWaitingRoom false), and the player's raw state is 2 or 3. For example,
    /// state 3 during DisplayingResult for a participant gives false, while any state during Ready
    /// gives true.
    /// </summary>
    private bool IsLevelGoldUpdateState(GameDefines.GameState _GameState, byte _UserState)
    {
        if (_GameState == GameDefines.GameState.DisplayingResult && IsPlayWaitingRoom == false)
        {
            if (_UserState == 2 || _UserState == 3)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Does nothing when the slot has no player data. The combine panel is told about the join only
    /// while Combine is the active view.
    /// </summary>
    public void OnJoinUser(int _UserSlot, GameState _state)
    {
        PlayerData userData = GameDataInst_.GetPlayerDataBySlot(_UserSlot);
        if (userData == null)
            return;

        UiCTR_Board.JoinUser(_UserSlot, _state);

        if (NowUiState == InGameUiState.Combine)
        {
            UiCTR_Combine.playerPanelProflie.JoinUser(_UserSlot);
        }
    }
    
    /// <summary>
    /// The board is always updated; the combine panel only while Combine is shown.
    /// </summary>
    private void OnChangedUserState(int _UserSlot, UserState _state)
    {
        UiCTR_Board.ChangedUserState(_UserSlot, _state);
        
        if (NowUiState == InGameUiState.Combine)
        {
            UiCTR_Combine.playerPanelProflie.ChangeUserState(_UserSlot,_state);
        }
    }

    /// <summary>
    /// Only a reservation by the local player changes the UI. The cancel button replaces the exit
    /// button and the click guard is released.
    /// </summary>
    public void OnExitReservUser(byte _ServerIdx)
    {
        if (GameDataInst_.GetUserSlot(_ServerIdx) == GameDefines.CONSTANTS.MY_USER_SLOT)
        {
            ExitReservUserSet(true);
            waitingExitRoom = false;
        }
    }

    /// <summary>
    /// Also clears isShiftRoom, so a cancelled shift-room exit stops counting as a shift.
    /// </summary>
    public void OnExitCancelUser(byte _ServerIdx)
    {
        if(GameDataInst_.GetUserSlot(_ServerIdx) == GameDefines.CONSTANTS.MY_USER_SLOT)
        {
            ExitReservUserSet(false);
            waitingExitRoom = false;
            isShiftRoom = false;
        }
    }

    /// <summary>
    /// Called after the player data has already been removed. During Deal, DealEnd is called on the
    /// leaving slot's table cards.
    /// </summary>
    public void OnExitUser(int _userSlot)
    {
        if (NowUiState == InGameUiState.Combine)
        {
            UiCTR_Combine.playerPanelProflie.ExitUser(_userSlot);
        }

        //게임중 나갔을때 처리
        if (GameDataInst_.GetServerGameState() == GameState.Deal)
        {
            UiCTR_Board.tableCards[_userSlot].DealEnd();
        }
    }

    /// <summary>
    /// Puts the server state and every user state back to None and shows the waiting messages on
    /// the board.
    /// </summary>
    public void OnMELDARA_NtfRoomUserWait()
    {
        PlayerGameDataMgr.Instance.SetServerGameState(GameDefines.GameState.None);
        PlayerGameDataMgr.Instance.SetChangeAllUserState(GameDefines.UserState.UserState_None);

        UiCTR_Board.userProfileController.TotalUserStateMessageActive(true);
        UiCTR_Board.RoomStateNone();
    }

    /// <summary>
    /// Handles a full room-state detail after SetRoomState has stored the players. It resets the
    /// board for the room number and branches on the server state. isAttatch is consumed at the
    /// end, and the loading cover is hidden unless a reattaching participant is still being
    /// restored.
    /// </summary>
    public void OnRoomState(GameState _state, int _roomNumber)
    {
        GOSLog.Log("=========OnRoomState========");
        UiCTR_Board.RoomStateDefaultSetting(_roomNumber);

        NowUiState = InGameUiState.Board;

        bool isVisibleReset = true;
        isStartReady = false;

        switch (_state)
        {
            case GameState.Ready:
                {
                    SetReady();
                }
                break;

            case GameState.None:
                UiCTR_Board.RoomStateNone();
                break;

            case GameState.Deal:
            case GameState.GamePlaying:
            case GameState.LastFiveSec:
                {
                    UiCTR_Board.userProfileController.TotalUserStateMessageActive(true);
                    // Reads the local player's data without a null check; SetRoomState added that
                    // player just before this call.
                    UserState myState = GameDataInst_.GetPlayerDataBySlot(GameDefines.CONSTANTS.MY_USER_SLOT).State_;

                    // A reattaching participant keeps the cover up (isVisibleReset false) for a
                    // later handler such as OnCardInfo to hide. Anyone else becomes a spectator of
                    // this hand.
                    if (serverConnectMgrInst.isAttatch && (myState != GameDefines.UserState.UserState_None && myState != GameDefines.UserState.UserState_Waiting))
                    {
                        isVisibleReset = false;
                        IsPlayWaitingRoom = false;

                        // Entering within the last LastFiveSec seconds starts the warning at once
                        // and rechecks it every second. CancelInvoke first keeps a second
                        // repeating invoke from stacking up. Example with LastFiveSec 5: 3 s left
                        // passes this check, 7 s left does not.
                        if (DateTime.Compare(NowMeldaraTime, Cur_EndPlayTime.AddSeconds(-GameTimeCount.LastFiveSec)) > 0)
                        {
                            CancelInvoke("CheckSoundPlay5Sec");
                            //5초전 사운드 바로 체크
                            CheckSoundPlay5Sec();
                            //5초전 사운드는 1초마다 체크
                            InvokeRepeating("CheckSoundPlay5Sec", 1f, 1f);
                        }
                    }
                    else
                    {
                        IsPlayWaitingRoom = true;
                        IsPlayObserver = true;
                        IsObserverDirection = false;
                    }
                }
                break;

            case GameState.Correct:
                {
                    OnWaitHandsResult();
                }
                break;

            case GameState.DisplayingResult:
                {
                    UiCTR_Board.userProfileController.TotalUserStateMessageActive(false);
                    OnWaitEndHandsResult();
                }
                break;
        }

        // isAttatch applies only to this one snapshot and is consumed here.
        serverConnectMgrInst.isAttatch = false;

        if (isVisibleReset)
        {
            SetVisibleLoadScene(false);
        }
    }

    /// <summary>
    /// Sync handlers call this only when the stored state differs from the packet's state. It
    /// follows OnRoomState, with four differences: None also resets user states, a reattaching
    /// player requests cards if none arrived, Correct joins the result-wait path, and the cover is
    /// always hidden.
    /// </summary>
    public void OnRoomStateSync(GameState _state, GameState _OldState)
    {
        isStartReady = false;

        switch (_state)
        {
            case GameState.Ready:
                {
                    SetReady();
                }
                break;

            case GameState.None:
                // Unlike OnRoomState, None here also resets every user state.
                GameDataInst_.SetChangeAllUserState(GameDefines.UserState.UserState_None);
                UiCTR_Board.RoomStateNone();
                break;

            case GameState.Deal:
            case GameState.GamePlaying:
            case GameState.LastFiveSec:
                {
                    UiCTR_Board.userProfileController.TotalUserStateMessageActive(true);
                    UserState myState = GameDataInst_.GetPlayerDataBySlot(GameDefines.CONSTANTS.MY_USER_SLOT).State_;

                    if (serverConnectMgrInst.isAttatch && (myState != GameDefines.UserState.UserState_None && myState != GameDefines.UserState.UserState_Waiting))
                    {
                        IsPlayWaitingRoom = false;

                        if (DateTime.Compare(NowMeldaraTime, Cur_EndPlayTime.AddSeconds(-GameTimeCount.LastFiveSec)) > 0)
                        {
                            CancelInvoke("CheckSoundPlay5Sec");
                            CheckSoundPlay5Sec();
                            InvokeRepeating("CheckSoundPlay5Sec", 1f, 1f);
                        }
                        

                        // Cards are requested only while _IsReceivedCards is still false; OnDeal
                        // sets that flag.
                        if(!GameDataInst_._IsReceivedCards)
                            Send_ReqCards();
                    }
                    else
                    {
                        IsPlayWaitingRoom = true;
                    }
                }
                break;

            // Correct shares the result-wait path here, whereas OnRoomState shows the hand-result
            // wait for it.
            case GameState.Correct:
            case GameState.DisplayingResult:
                {
                    UiCTR_Board.userProfileController.TotalUserStateMessageActive(false);
                    OnWaitEndHandsResult();
                }
                break;
        }

        serverConnectMgrInst.isAttatch = false;

        // The cover is hidden unconditionally, unlike in OnRoomState.
        SetVisibleLoadScene(false);
    }

    /// <summary>
    /// Marks the cards as received so a later sync does not request them again, returns to the
    /// board and starts the board's deal.
    /// </summary>
    public void OnDeal()
    {
        NowUiState = InGameUiState.Board;

        GameDataInst_._IsReceivedCards = true;

        UiCTR_Board.DealStart();
    }

    public void OnLastFiveSec()
    {
        // left5SecSent is set before the spectator check, so Check_ClienctState stops calling this
        // method even for clients that only watch.
        left5SecSent = true;
        GOSLog.Log("==============OnLastFiveSec=============");

        if (IsPlayWaitingRoom)
            return;

        // From the combine view, the current arrangement is sent to the server as a correction.
        if (NowUiState == InGameUiState.Combine)
            TrySendCardListReqCorrection();

        // The resort button is hidden for the final seconds. The warning sound starts now and
        // CheckSoundPlay5Sec rechecks it every second.
        UiCTR_Board.resortBtn.SetActive(false);
        CheckSoundPlay5Sec();
        InvokeRepeating("CheckSoundPlay5Sec", 1f, 1f);
    }

    /// <summary>
    /// Runs repeatedly through InvokeRepeating. The warning loops only while now lies strictly
    /// between Cur_EndPlayTime minus LastFiveSec and Cur_EndPlayTime, and either the server or the
    /// client state is GamePlaying or LastFiveSec. In every other case the sound is stopped and the
    /// repeat cancelled, so the invoke ends itself once the deadline passes.
    /// </summary>
    private void CheckSoundPlay5Sec()
    {
        if (DateTime.Compare(NowMeldaraTime, Cur_EndPlayTime.AddSeconds(-GameTimeCount.LastFiveSec)) > 0 && DateTime.Compare(Cur_EndPlayTime, NowMeldaraTime) > 0)
        {
            if (GameDataInst_.GetServerGameState() == GameState.GamePlaying || GameDataInst_.GetServerGameState() == GameState.LastFiveSec
                || Client_GameState == GameState.GamePlaying || Client_GameState == GameState.LastFiveSec)
            {
                if (soundPlayerInst.IsPlayingEFS("sound_common_fasttime") == false)
                    soundPlayerInst.PlayEFS("sound_common_fasttime", true);
            }
            else
            {
                if (soundPlayerInst.IsPlayingEFS("sound_common_fasttime"))
                    soundPlayerInst.StopEFS("sound_common_fasttime");

                CancelInvoke("CheckSoundPlay5Sec");
            }
            return;
        }

        if (soundPlayerInst.IsPlayingEFS("sound_common_fasttime"))
            soundPlayerInst.StopEFS("sound_common_fasttime");

        CancelInvoke("CheckSoundPlay5Sec");
    }

    public void OnWaitHandsResult()
    {
        NowUiState = InGameUiState.Board;

        UiCTR_Board.ShowHandResultWait();
    }
    /// <summary>
    /// Switches to Compare, which keeps the board visible underneath. The compare animation runs
    /// for participants and for spectators. A spectator also gets IsObserverDirection, which lets
    /// OnResult continue later.
    /// </summary>
    public void OnHandResult()
    {
        NowUiState = InGameUiState.Compare;
        UiCTR_Board.HandResult();

        if (!IsPlayWaitingRoom || IsPlayObserver)
        {
            if (IsPlayObserver)
                IsObserverDirection = true;

            UiCTR_Compare.HandResult();
        }
    }
    /// <summary>
    /// Follows the same flow as OnHandResult, but the compare view receives the special winner
    /// slot, hand name and ranking list.
    /// </summary>
    public void OnSpecialResult(int _WinnerUserSlot_, HandsName _SpecialName, List<InGameResultData> _rankInfoList)
    {
        NowUiState = InGameUiState.Compare;

        UiCTR_Board.HandResult();

        if (!IsPlayWaitingRoom || IsPlayObserver)
        {
            if (IsPlayObserver)
                IsObserverDirection = true;

            UiCTR_Compare.SpecialResult(_WinnerUserSlot_, _SpecialName, _rankInfoList);
        }
    }
    /// <summary>
    /// First assumes the player is out of the hand, then undoes that if the local state is still
    /// Playing; that player gets the missed-result view. For a Done player who is reattaching, the
    /// own table cards are turned face down.
    /// </summary>
    public void OnWaitEndHandsResult()
    {
        NowUiState = InGameUiState.Board;
        IsPlayWaitingRoom = true;

        UserState myState = GameDataInst_.GetPlayerDataBySlot(GameDefines.CONSTANTS.MY_USER_SLOT).State_;

        if (myState == UserState.UserState_Playing) //심사 미완료
        {
            IsPlayWaitingRoom = false;
            isMissResult = true;

            UiCTR_Board.ShowMissEndHandResult();
        }
        else if(myState == UserState.UserState_Done)
        {
            if(serverConnectMgrInst.isAttatch)
                UiCTR_Board.tableCards[GameDefines.CONSTANTS.MY_USER_SLOT].SetCardImageBack();
        }
    }
    /// <summary>
    /// Restores the result-wait layout after a pause, without the state checks that
    /// OnWaitEndHandsResult makes.
    /// </summary>
    public void OnWaitEndHandsResultPause()
    {
        NowUiState = InGameUiState.Board;
        IsPlayWaitingRoom = true;
    }

    public void OnResult()
    {
        GOSLog.Log("================ResultGame Action=================");

        // Returns only for a spectator in the waiting room who has not seen the result direction.
        // Trace: waiting, observer and direction false gives (!true || false) == false, which is
        // true, so it returns. A waiting non-observer gives (true) == false, which is false, so it
        // proceeds.
        if (IsPlayWaitingRoom && (!IsPlayObserver || IsObserverDirection) == false)
            return;

        NowUiState = InGameUiState.Result;
        UiCTR_Board.ResultGame();
    }

    /// <summary>
    /// Called when local time passes Cur_EndPlayTime. For a participant still in the combine view,
    /// the hand is auto-sorted and sent as the final correction, and the view returns to the board.
    /// The wait-for-results view follows in every case.
    /// </summary>
    public void OnEndGamePlayTime()
    {
        soundPlayerInst.PlayEFS("sound_common_timeover", false);
        if (IsPlayWaitingRoom == false)
        {
            PlayerData userData = GameDataInst_.GetPlayerDataBySlot(GameDefines.CONSTANTS.MY_USER_SLOT);
            if (userData != null)
            {
                if (NowUiState == InGameUiState.Combine)
                {
                    UiCTR_Combine.AutoSortUserCards(true);
                    // The final arrangement is read back from TotalHand after the auto-sort, so
                    // the correction carries the sorted order.
                    List<byte> InHand_MyServerIdx = CardIndexConvertor.Instance.DicToArrayList(PlayerGameDataMgr.Instance.TotalHand);
                    bool bret = Send_NtfCorrection(InHand_MyServerIdx);

                    SetChangeCombineMode(false);
                }
            }
        }

        UiCTR_Board.EndGamePlayTime();
        OnWaitHandsResult();
    }

    /// <summary>
    /// Used when Check_ClienctState finds play already over. It leaves combine for a participant
    /// and calls the board's EndGamePlayTime, but sends no correction.
    /// </summary>
    private void AlreadyEndGamePlay()
    {
        if (IsPlayWaitingRoom == false)
            SetChangeCombineMode(false);

        UiCTR_Board.EndGamePlayTime();
    }

    /// <summary>
    /// Opens the combine view only for a player whose state is Playing, calls the board's
    /// AttachGamePlay, and hides the loading cover.
    /// </summary>
    public void OnCardInfo()
    {
        if (GameDataInst_.GetPlayerDataBySlot(GameDefines.CONSTANTS.MY_USER_SLOT).State_ == UserState.UserState_Playing)
            SetChangeCombineMode(true);

        UiCTR_Board.AttachGamePlay();
        SetVisibleLoadScene(false);
    }

    public void OnChatEmoticon(int _UserSlot, EmoticonType _EmoticonType, bool isSelfPlay = true)
    {
        // isSelfPlay false marks an emoticon relayed by the server; one for the local slot is
        // dropped there.
        if (isSelfPlay == false && _UserSlot == GameDefines.CONSTANTS.MY_USER_SLOT)
            return;

        string texticonText = string.Empty;
        bool isEmoticonType = true;

        // Image emoticons keep isEmoticonType true. Texticons load localized text from their table
        // key. Unknown values are logged and ignored.
        switch (_EmoticonType)
        {
            case EmoticonType.kEmoticon0: isEmoticonType = true; break;
            case EmoticonType.kEmoticon1: isEmoticonType = true; break;
            case EmoticonType.kEmoticon2: isEmoticonType = true; break;
            case EmoticonType.kEmoticon3: isEmoticonType = true; break;
            case EmoticonType.kEmoticon4: isEmoticonType = true; break;
            case EmoticonType.kEmoticon5: isEmoticonType = true; break;
            case EmoticonType.kEmoticon6: isEmoticonType = true; break;
            case EmoticonType.kEmoticon7: isEmoticonType = true; break;

            case EmoticonType.kTexticon0:
                isEmoticonType = false;
                texticonText = TableDataMgr.Instance.GetLocalizedTextFromKey(GameDefines.constTexticonData.kTexticon0ID);
                break;
            case EmoticonType.kTexticon1:
                isEmoticonType = false;
                texticonText = TableDataMgr.Instance.GetLocalizedTextFromKey(GameDefines.constTexticonData.kTexticon1ID);
                break;
            case EmoticonType.kTexticon2:
                isEmoticonType = false;
                texticonText = TableDataMgr.Instance.GetLocalizedTextFromKey(GameDefines.constTexticonData.kTexticon2ID);
                break;
            case EmoticonType.kTexticon3:
                isEmoticonType = false;
                texticonText = TableDataMgr.Instance.GetLocalizedTextFromKey(GameDefines.constTexticonData.kTexticon3ID);
                break;

            default:
                GOSLog.LogError("Unknown Emoticon Type:" + _EmoticonType.ToString());
                return;
        }

        if (isEmoticonType)
        {
            // The enum's integer value serves as the index into emoticonImage and as the board's
            // emoticon index. The target view depends on whether Combine is shown.
            int emoticonIndex = (int)_EmoticonType;
            if (NowUiState == InGameUiState.Combine)
            {
                UiCTR_Combine.playerPanelProflie.SetEmoticon(_UserSlot, emoticonImage[emoticonIndex]);
            }
            else
            {
                UiCTR_Board.ChatEmoticon(_UserSlot, emoticonIndex);
            }
        }
        else
        {
            if (NowUiState == InGameUiState.Combine)
            {
                UiCTR_Combine.playerPanelProflie.SetTexticon(_UserSlot, texticonText);
            }
            else
            {
                UiCTR_Board.ChatTexticon(_UserSlot, texticonText);
            }
        }
    }

    /// <summary>
    /// Before showing the combine view, all three hand positions are redrawn and the board popups
    /// closed, so the view opens on the current cards.
    /// </summary>
    public void SetChangeCombineMode(bool _isCombineMode)
    {
        if (_isCombineMode)
        {
            soundPlayerInst.PlayEFS("sound_common_cardscene", false);

            UiCTR_Combine.SetCardImage(0);
            UiCTR_Combine.SetCardImage(1);
            UiCTR_Combine.SetCardImage(2);
            UiCTR_Board.OnClosePopup(true);

            NowUiState = InGameUiState.Combine;
        }
        else
        {
            NowUiState = InGameUiState.Board;
        }
    }

    /// <summary>
    /// Installed in Start as onCardSwap. It redraws only the two affected hand positions, both in
    /// the combine view and on the own table cards.
    /// </summary>
    public void DelegateCardSwap(int _selectedCardLocatedHand, int _destinationCardLocatedHand)
    {
        UiCTR_Combine.SetCardImage(_selectedCardLocatedHand);
        UiCTR_Combine.SetCardImage(_destinationCardLocatedHand);
        UiCTR_Board.tableCards[GameDefines.CONSTANTS.MY_USER_SLOT].SetCartImage(_selectedCardLocatedHand);
        UiCTR_Board.tableCards[GameDefines.CONSTANTS.MY_USER_SLOT].SetCartImage(_destinationCardLocatedHand);
    }

    /// <summary>
    /// Installed in Start as onCardTotalSwap; it redraws all three hand positions in both views.
    /// </summary>
    public void DelegateTotalCardSwap()
    {
        UiCTR_Combine.SetCardImage(0);
        UiCTR_Combine.SetCardImage(1);
        UiCTR_Combine.SetCardImage(2);
        UiCTR_Board.tableCards[GameDefines.CONSTANTS.MY_USER_SLOT].SetCartImage(0);
        UiCTR_Board.tableCards[GameDefines.CONSTANTS.MY_USER_SLOT].SetCartImage(1);
        UiCTR_Board.tableCards[GameDefines.CONSTANTS.MY_USER_SLOT].SetCartImage(2);
    }

    #endregion

    #region MELDARA Callbacks
    /// <summary>
    /// This is the filter given to the factory in Awake. _IsContinue becomes false only when
    /// skipping is on, the packet belongs to the room category, and its type is not one of the
    /// listed room-state, kick-out or record types. Packets of other categories pass even while
    /// skipping.
    /// </summary>
    public void CheckPacketSkipProcess(susun.protocol.MessageCategory _MELDARACategory, short _FromRoomMsgTy, out bool _IsContinue)
    {
        _IsContinue = true;

        if (isSkipingPacketByAttach_ == true)
        {
            MessageCategory eResType = _MELDARACategory;
            susun.protocol.from_room.FromRoomType eFromRoomType;
            switch (eResType)
            {
                case MessageCategory.kFromRoom:
                    eFromRoomType = (susun.protocol.from_room.FromRoomType)_FromRoomMsgTy;
                    if (
                        eFromRoomType != susun.protocol.from_room.FromRoomType.kNtfRoomStateDetailForNew &&
                        eFromRoomType != susun.protocol.from_room.FromRoomType.kNtfRoomStateDetailWithCardsForNew &&
                        eFromRoomType != susun.protocol.from_room.FromRoomType.kNtfRoomStateSyncForNew &&
                        eFromRoomType != susun.protocol.from_room.FromRoomType.kNtfRoomStateSyncWithCardsForNew &&
                        eFromRoomType != susun.protocol.from_room.FromRoomType.kNtfKickOutInfomation &&

                        //for user records
                        eFromRoomType != susun.protocol.from_room.FromRoomType.kAnsUserRoomRecordFailed &&
                        eFromRoomType != susun.protocol.from_room.FromRoomType.kAnsUserRoomRecord
                        )
                    {
                        GOSLog.Log("Skip Packet " + _FromRoomMsgTy.ToString());
                        //서버 연결중 : 패킷 스킵
                        _IsContinue = false;
                        return;
                    }
                    break;
            }
        }

        GOSLog.Log(string.Format("{0} : {1}", "RunCallBack", _FromRoomMsgTy.ToString()));
    }

    //#005 - kNtfStartReady - Int:CurrServerTime - CurServerTime 은.. 현재 시간이 됨
    public void OnMELDARA_NtfStartReady(int _Curr_server_time)
    {
        // The server state becomes Ready first. The clock sync then makes NowMeldaraTime equal the
        // sent server time, so Next_GameStartTime falls Ready seconds after it.
        PlayerGameDataMgr.Instance.SetServerGameState(GameDefines.GameState.Ready);
        
        SetMeldaraTime(UnixDefaultTime.AddSeconds(_Curr_server_time));

        Next_GameStartTime = NowMeldaraTime.AddSeconds(GameDefines.GameTimeCount.Ready);  
        SetReady();
    }

    //#014
    public void OnMELDARA_NtfPlaying()
    {
        // Only records GamePlaying as the server state; the client's own state moves on through
        // Check_ClienctState.
        GameDataInst_.SetServerGameState(GameDefines.GameState.GamePlaying);
    }

    //#017
    public void OnMELDARA_NtfCards(List<byte> _Cards, byte _Mission_hand, byte _Mission_jokbo, byte _Mission_multifly)
    {
        // Mission values are stored before the cards. The start-game tracking event fires once,
        // then OnCardInfo opens combine for a Playing player.
        PlayerGameDataMgr.Instance._MissionJockBoIndex_ = _Mission_jokbo;
        PlayerGameDataMgr.Instance._MissionHandType_ = _Mission_hand;
        PlayerGameDataMgr.Instance._MissionMagnification_ = _Mission_multifly;

        PlayerGameDataMgr.Instance.SetTotalCardInfo(_Cards);

        if (isSendTrackingStartGame == false)
        {
            serverConnectMgrInst.SendTrackingEvent("Start Game");
            isSendTrackingStartGame = true;
        }

        OnCardInfo();
    }

    //#021
    public void OnMELDARA_NtfChatEmoticon(byte _Player_index, byte _Emoticon_type)
    {
        // Converts the server index to a local slot and passes isSelfPlay false, so an emoticon
        // relayed for the local slot is dropped.
        int userSlot = GameDataInst_.GetUserSlot(_Player_index);
        OnChatEmoticon(userSlot, (GameDefines.EmoticonType)_Emoticon_type, false);
    }

    //#023
    public void OnMELDARA_NtfDeal(List<byte> _Player_state_list, List<byte> _Cards,
        int _Cur_key_state_end_time, byte _Mission_hand, byte _Mission_jokbo, byte _Mission_multifly)
    {
        // Handles the start of a hand. It stores the mission values, derives all three deadlines
        // from the play end time, and applies each seat's state. Then it stores the cards and
        // starts the deal view.
        isStartReady = false;

        GameDataInst_._MissionHandType_ = _Mission_hand;
        GameDataInst_._MissionJockBoIndex_ = _Mission_jokbo;
        GameDataInst_._MissionMagnification_ = _Mission_multifly;
        GOSLog.Log(string.Format("missionHandType : {0} JockBoIndex : {1} Magnification : {2}", GameDataInst_._MissionHandType_, GameDataInst_._MissionJockBoIndex_, GameDataInst_._MissionMagnification_));


        // No clock sync happens here, so the deadlines rely on the last SetMeldaraTime.
        Cur_EndPlayTime = UnixDefaultTime.AddSeconds(_Cur_key_state_end_time);
        GOSLog.Log(string.Format("================Recv_OnDeal NowMeldaraTime : {0},  Cur_EndPlayTime : {1},  Sec : {2}=====================", NowMeldaraTime.ToString(), 
            Cur_EndPlayTime.ToString(), (Cur_EndPlayTime - NowMeldaraTime).TotalSeconds));
        Cur_EndGameTime = Cur_EndPlayTime.AddSeconds(GameDefines.GameTimeCount.DisplayingResult + GameDefines.GameTimeCount.GameCorrection);
        Next_GameStartTime = Cur_EndGameTime.AddSeconds(GameDefines.GameTimeCount.Ready);

        byte serverIdx = 0;
        PlayerData localPlayerData = null;
        
        // Reads exactly four entries, so the list needs at least four; i is used as a server
        // index. A value of 0 removes that player, 1 marks the player as waiting, and any other
        // value marks the player as playing. Positions without local player data are skipped.
        for (int i = 0; i < 4; ++i)
        {
            serverIdx = _Player_state_list[i];
            localPlayerData = GameDataInst_.GetPlayerDataByServerIndex(i);

            if (localPlayerData == null)
                continue;

            if (serverIdx == 0)
            {
                GameDataInst_.TryRemovePlayingSlot(localPlayerData.UserSlot_);
                GameDataInst_.RemovePlayerData(localPlayerData.UserSlot_);
            }
            else if (serverIdx == 1)
            {
                localPlayerData.ChangeUserState(UserState.UserState_Waiting);
            }
            else
            {
                GameDataInst_.CheckUserPlaying(localPlayerData.UserSlot_, UserState.UserState_Playing);
            }
        }

        // The server state becomes Deal before the cards are stored and OnDeal starts the deal
        // view.
        GameDataInst_.SetServerGameState(GameDefines.GameState.Deal);

        PlayerGameDataMgr.Instance.SetTotalCardInfo(_Cards);

        if (isSendTrackingStartGame == false)
        {
            serverConnectMgrInst.SendTrackingEvent("Start Game");
            isSendTrackingStartGame = true;
        }

        OnDeal();
    }

    //#025
    public void OnMELDARA_NtfExitCancelUser(byte _Player_index)
    {
        OnExitCancelUser(_Player_index);
    }

    //#027
    public void OnMELDARA_NtfExitReservUser(byte _Player_index)
    {
        OnExitReservUser(_Player_index);
    }

    //#034
    public void OnMELDARA_NtfExitUser(byte _Player_index)
    {
        // -1 means the server index has no slot, and the packet is then ignored.
        int slotIndex = GameDataInst_.GetUserSlot(_Player_index);
        if (slotIndex == -1)
            return;

        GameDataInst_.RemovePlayerData(slotIndex);
        // With one player or none left, the room falls back to the None display and every user
        // state resets.
        if (GameDataInst_.GetPlayerCount() <= 1)
        {
            GameDataInst_.SetChangeAllUserState(GameDefines.UserState.UserState_None);
            UiCTR_Board.RoomStateNone();
        }

        GameDefines.GameState curGameState = GameDataInst_.GetServerGameState();
        // The playing slot is freed only while the hand is being dealt or played. OnExitUser runs
        // last, after the player data is gone.
        if (curGameState == GameDefines.GameState.Deal || curGameState == GameDefines.GameState.GamePlaying)
        {
            GameDataInst_.TryRemovePlayingSlot(slotIndex);
        }

        OnExitUser(slotIndex);
    }

    //#048
    public void OnMELDARA_NtfHandResult(List<PlayerGameResultInfo> _Other_results,
        int _Cur_key_state_end_time, ShortGold _Remain_gold, short _Level,
        ShortGold _Front_result, ShortGold _Middle_result, ShortGold _Back_result, byte _All_kill_player_index, byte _Bankruptcy_hand)
    {
        // The result deadline and the next start time come from the packet. The play deadline is
        // clamped further down.
        Cur_EndGameTime = UnixDefaultTime.AddSeconds(_Cur_key_state_end_time);
        GOSLog.Log(string.Format("================Recv_OnHandResult NowMeldaraTime : {0},  Cur_EndGameTime : {1},  Sec : {2} =====================", 
            NowMeldaraTime.ToString(), Cur_EndGameTime.ToString(), (Cur_EndGameTime - NowMeldaraTime).TotalSeconds));
        Next_GameStartTime = Cur_EndGameTime.AddSeconds(GameDefines.GameTimeCount.Ready);

        //이미 게임이 끝났거나, 결과 처리 받았으면 게임 상태를 DisplayResult로 변경
        CardIndexConvertor cardConvert = CardIndexConvertor.Instance;
        PlayerData otherPlayerData;
        GOSLog.Log(string.Format(" ================ OtherUsersResult Count : {0}", _Other_results.Count));
        // Each other player's revealed cards are judged locally with HandsJudge to name the three
        // sections. The money for each section is taken from the packet.
        for (int i = 0; i < _Other_results.Count; ++i)
        {
            //핸드 카드 정보와, 각 심사별 계산
            List<byte> _PackCardList;
            _PackCardList = _Other_results[i].Hand_cards;

            otherPlayerData = GameDataInst_.GetPlayerDataByServerIndex(_Other_results[i].Player_index);

            Dictionary<int, List<CardInfo>> _HandCardDic = cardConvert.GetCardDic(_PackCardList);
            HandsJudgeResult slotJudgeResult = HandsJudge.DoJudge(_HandCardDic);

            HandsName[] slotHandResult = new HandsName[3];

            // When the judge reports a bad arrangement, the three names keep the enum's default
            // value; isBadArrange below is read from index 0.
            if (slotJudgeResult.isBadArrange() == false)
            {
                slotHandResult[0] = slotJudgeResult.GetHandResult(0);
                slotHandResult[1] = slotJudgeResult.GetHandResult(1);
                slotHandResult[2] = slotJudgeResult.GetHandResult(2);
            }

            long[] hsplitMoney = new long[3];

            hsplitMoney[0] = RestoreGoldPacket(_Other_results[i].Front_result);
            hsplitMoney[1] = RestoreGoldPacket(_Other_results[i].Middle_result);
            hsplitMoney[2] = RestoreGoldPacket(_Other_results[i].Back_result);

            InGameResultData newData = new InGameResultData(_HandCardDic, slotHandResult, hsplitMoney);
            newData.isBadArrange = slotHandResult[0].Equals(HandsName.BadArrange);
            newData.BankruptHand_ = _Other_results[i].Bankruptcy_hand;

            // The looked-up player data is used without a check, so every Player_index in the
            // results has to belong to a known player. IsAllKill_ marks the player whose server
            // index equals the packet's all-kill index.
            newData.IsAllKill_ = _All_kill_player_index == otherPlayerData.ServerIndex_;

            newData.ServerIndex_ = otherPlayerData.ServerIndex_;
            newData.UserSlot_ = otherPlayerData.UserSlot_;
            newData.ResultMoney_ = RestoreGoldPacket(_Other_results[i].Remain_gold);
            newData.TotalAddGold_ = RestoreGoldPacket(_Other_results[i].Add_gold);
            newData.Level_ = _Other_results[i].Level;
            PlayerGameDataMgr.Instance.SetHandResultData(otherPlayerData.UserSlot_, newData);

            GOSLog.Log(string.Format("playerType : {0} / frontAdd : {1} / middleAdd : {2} / backAdd : {3} / Level : {4} / Gold : {5}",
            otherPlayerData.UserSlot_, hsplitMoney[0], hsplitMoney[1], hsplitMoney[2], newData.Level_, newData.ResultMoney_));
        }

        // The local result is built only for a playing local player, from the hand held in
        // TotalHand rather than from packet cards.
        if (GameDataInst_.IsPlaying(GameDefines.CONSTANTS.MY_USER_SLOT))
        {
            //내꺼 결과
            HandsJudgeResult myJudgeResult = HandsJudge.DoJudge(PlayerGameDataMgr.Instance.TotalHand);
            HandsName[] myHandResult = new HandsName[3];

            if (myJudgeResult.isBadArrange() == false)
            {
                myHandResult[0] = myJudgeResult.GetHandResult(0);
                myHandResult[1] = myJudgeResult.GetHandResult(1);
                myHandResult[2] = myJudgeResult.GetHandResult(2);
            }

            long[] myhsplitMoney = new long[3];

            myhsplitMoney[0] = RestoreGoldPacket(_Front_result);
            myhsplitMoney[1] = RestoreGoldPacket(_Middle_result);
            myhsplitMoney[2] = RestoreGoldPacket(_Back_result);

            InGameResultData myHandInfo = new InGameResultData(PlayerGameDataMgr.Instance.TotalHand, myHandResult, myhsplitMoney);
            myHandInfo.isBadArrange = myHandResult[0].Equals(HandsName.BadArrange);
            myHandInfo.BankruptHand_ = _Bankruptcy_hand;
            // The local total is the sum of the three sections, and only a positive total is
            // reduced by the channel fee. Example: sections 300, -100 and 200 give 400; with a fee
            // of 0.05 that becomes 400 - 20 = 380. A loss is kept unchanged.
            myHandInfo.TotalAddGold_ = myhsplitMoney[0] + myhsplitMoney[1] + myhsplitMoney[2];
            if(myHandInfo.TotalAddGold_ > 0)
            {
                myHandInfo.TotalAddGold_ -= (long)((double)myHandInfo.TotalAddGold_ * serverConnectMgrInst.curChannelInfo.fee);
            }

            otherPlayerData = GameDataInst_.GetPlayerDataBySlot(GameDefines.CONSTANTS.MY_USER_SLOT);
            myHandInfo.IsAllKill_ = _All_kill_player_index == otherPlayerData.ServerIndex_;

            myHandInfo.ServerIndex_ = otherPlayerData.ServerIndex_;
            myHandInfo.UserSlot_ = otherPlayerData.UserSlot_;
            myHandInfo.ResultMoney_ = RestoreGoldPacket(_Remain_gold);
            myHandInfo.Level_ = _Level;

            PlayerGameDataMgr.Instance.SetHandResultData(CONSTANTS.MY_USER_SLOT, myHandInfo);

            GOSLog.Log(string.Format("playerType : Player / front point : {0} / middle point : {1} / back Point : {2} / Level : {3} / Gold : {4}",
            myhsplitMoney[0], myhsplitMoney[1], myhsplitMoney[2], myHandInfo.Level_, myHandInfo.ResultMoney_));
        }

        // The state becomes DisplayingResult before OnHandResult, so later checks see the result
        // phase.
        PlayerGameDataMgr.Instance.SetServerGameState(GameDefines.GameState.DisplayingResult);

        // If the play deadline is still in the future, it is pulled back to now, so
        // Check_ClienctState treats arrangement time as over.
        if (DateTime.Compare(Cur_EndPlayTime, NowMeldaraTime) > 0)
        {   //NtfHandResult을 이미 수신하였기에 Cur_EndPlayTime이 과거의 시간이 되면 안된다.
            Cur_EndPlayTime = NowMeldaraTime;
        }

        OnHandResult();
        // Any open profile record popups are closed once the compare view starts.
        UiCTR_Board.UserProfileRocord_.CloseAll();
    }

    /// <summary>
    /// This handler and the other Obsolete handlers below only log an error and do nothing else.
    /// </summary>
    [Obsolete]
    public void OnMELDARA_NtfJoinUser(PlayerInfo _Player)
    {
        GOSLog.LogError("Old App Protocol Call - OnMELDARA_NtfJoinUser");
    }

    // NtfJoinUser 서버구조 변경으로 fix
    public void OnMELDARA_NtfJoinUserForNew(PlayerForNew _Player)
    {
        // IsMyPlayer is true when the own uid string equals the joining GSN written as text.
        TryAddPlayer(_Player.Player_index, _Player.Player_gsn, _Player.Nick, _Player.Img_url, _Player.Level, RestoreGoldPacket(_Player.Gold), _Player.Emblem_channel_id, (UserState)_Player.Player_state,
            serverConnectMgrInst.UserGameInfo.uid.Equals(_Player.Player_gsn.ToString()));
        int slotIndex = GameDataInst_.GetUserSlot(_Player.Player_index);
               
        OnJoinUser(slotIndex, GameDataInst_.GetServerGameState());
        SoundPlayer.instance.PlayEFS("sound_common_gameinvite", false, true);
    }

    public void OnMELDARA_NtfKickOutInfomation(byte _Reason)
    {
        // Only records the reason on ServerConnectMgr; nothing in this class acts on it.
        ServerConnectMgr.Instance.LastKickOutInfo_ = (AppDefines.SusunErrorReason)_Reason;
        GOSLog.Log("Received KickOut Infomation Reason:" + ServerConnectMgr.Instance.LastKickOutInfo_.ToString());
    }
    public void OnMELDARA_NtfLastFiveSec()
    {
    }

    /// <summary>
    /// The level stays as it was and only the gold is replaced with the refilled amount. The toast
    /// and tracking calls run only for the local player.
    /// </summary>
    public void OnMELDARA_NtfRefillSuccess(ShortGold _Short_gold, byte _Player_index)
    {
        PlayerData localUserData = GameDataInst_.GetPlayerDataByServerIndex(_Player_index);
        localUserData.UpdateLevelGold(localUserData.Level_, RestoreGoldPacket(_Short_gold));
        UiCTR_Board.userProfileController.UpdateLevelGold(localUserData.UserSlot_, localUserData.Level_, localUserData.Gold_);

        if (localUserData.UserSlot_ == GameDefines.CONSTANTS.MY_USER_SLOT)
        {
            UiRootMgr.Instance.ToastTooltip.ShowToast(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_015"), 2f);
            ServerConnectMgr.Instance.SendTrackingEvent("Refill"); 
            Amplitude.Instance.addUserProperty("Refill", 1);
            ServerConnectMgr.Instance.SendTrackingSetUserProperty("Money", RestoreGoldPacket(_Short_gold));
        }
    }

    // ======================================================================
    [Obsolete]
    public void OnMELDARA_NtfRoomStateDetail(List<PlayerInfo> _Players, int _Cur_key_state_end_time,
        int _Cur_server_time, int _Room_number, ShortGold _Short_gold, short _Level,
        byte _Player_index, byte _Player_state, byte _Game_state, byte _Max_user, byte _Is_hot_time, byte _Hot_time_reward_count, byte _Hot_time_play_count, byte _Is_mission)
    {
        GOSLog.LogError("Old App Protocol Call - OnMELDARA_NtfRoomStateDetail");
    }

    // 서버구조 변경으로 fix
    public void OnMELDARA_NtfRoomStateDetailForNew(List<PlayerForNew> _Players, int _Cur_key_state_end_time,
        int _Cur_server_time, int _Room_number, ShortGold _Short_gold, short _Level,
        byte _Player_index, byte _Player_state, byte _Game_state, byte _Max_user, byte _Is_hot_time, byte _Hot_time_reward_count, byte _Hot_time_play_count, byte _Is_mission)
    {
        // Reopens normal packet handling, records the room number, mission flag and capacity, and
        // syncs the clock. It then clears the playing slots and profiles before applying the
        // snapshot.
        isSkipingPacketByAttach_ = false;
        serverConnectMgrInst.roomNumber = _Room_number;

        isMisiRoom = _Is_mission > 0;
        GOSLog.Log(string.Format("OnRoomState:{0} OtherUserCount:{1} PlayerIndex:{2} IsHotTime:{3} HotTimeRewardPlay:{4} HotTimePlay:{5}", _Game_state, _Players.Count, _Player_index, _Is_hot_time, _Hot_time_reward_count, _Hot_time_play_count));

        GameDataInst_.MaxUserCount = (int)_Max_user;

        // Set before SetRoomState, which derives and logs deadlines against NowMeldaraTime.
        SetMeldaraTime(UnixDefaultTime.AddSeconds(_Cur_server_time));

        // The playing slots and profiles are cleared before SetRoomState re-adds every player from
        // the snapshot.
        GameDataInst_.ResetPlayingUserSlotList();

        UiCTR_Board.SetUserProfileDefault();

        UiCTR_Board.SetHottime_Ingame(_Is_hot_time, _Hot_time_reward_count, _Hot_time_play_count, false);

        SetRoomState(_Players, _Cur_key_state_end_time,
            _Short_gold, _Level, _Player_index, _Player_state, _Game_state);

        // OnRoomState runs after SetRoomState, so its state branch reads the player states that
        // were just stored.
        OnRoomState((GameDefines.GameState)_Game_state, _Room_number);
    }

    [Obsolete]
    public void OnMELDARA_NtfRoomStateDetailWithCards(List<PlayerInfo> _Players, List<byte> _Cards, int _Cur_key_state_end_time,
        int _Cur_server_time, int _Room_number, ShortGold _Short_gold, short _Level,
        byte _Player_index, byte _Player_state, byte _Game_state, byte _Max_user, byte _Is_hot_time, byte _Hot_time_reward_count, byte _Hot_time_play_count, byte _Mission_hand, byte _Mission_jokbo, byte _Mission_multifly, byte _Is_mission)
    {
        GOSLog.LogError("Old App Protocol Call - OnMELDARA_NtfRoomStateDetailWithCards");
    }

    // 서버구조 변경으로 fix
    public void OnMELDARA_NtfRoomStateDetailWithCardsForNew(List<PlayerForNew> _Players, List<byte> _Cards, int _Cur_key_state_end_time,
        int _Cur_server_time, int _Room_number, ShortGold _Short_gold, short _Level,
        byte _Player_index, byte _Player_state, byte _Game_state, byte _Max_user, byte _Is_hot_time, byte _Hot_time_reward_count, byte _Hot_time_play_count, byte _Mission_hand, byte _Mission_jokbo, byte _Mission_multifly, byte _Is_mission)
    {
        // Follows the same sequence as the detail handler, but the hand arrives with it.
        isSkipingPacketByAttach_ = false;
        serverConnectMgrInst.roomNumber = _Room_number;

        isMisiRoom = _Is_mission > 0;

        GOSLog.Log(string.Format("OnRoomState:{0} OtherUserCount:{1} PlayerIndex:{2} IsHotTime:{3} HotTimeRewardPlay:{4} HotTimePlay:{5}", _Game_state, _Players.Count, _Player_index, _Is_hot_time, _Hot_time_reward_count, _Hot_time_play_count));

        GameDataInst_.MaxUserCount = (int)_Max_user;

        SetMeldaraTime(UnixDefaultTime.AddSeconds(_Cur_server_time));

        GameDataInst_.ResetPlayingUserSlotList();

        UiCTR_Board.SetUserProfileDefault();

        UiCTR_Board.SetHottime_Ingame(_Is_hot_time, _Hot_time_reward_count, _Hot_time_play_count, false);

        SetRoomState(_Players, _Cur_key_state_end_time,
            _Short_gold, _Level, _Player_index, _Player_state, _Game_state);

        OnRoomState((GameDefines.GameState)_Game_state, _Room_number);

        // The mission values and cards are stored after OnRoomState. OnCardInfo then opens combine
        // for a Playing player and hides the cover that OnRoomState kept up for a reattaching
        // participant.
        PlayerGameDataMgr.Instance._MissionJockBoIndex_ = _Mission_jokbo;
        PlayerGameDataMgr.Instance._MissionHandType_ = _Mission_hand;
        PlayerGameDataMgr.Instance._MissionMagnification_ = _Mission_multifly;

        PlayerGameDataMgr.Instance.SetTotalCardInfo(_Cards);

        if (isSendTrackingStartGame == false)
        {
            serverConnectMgrInst.SendTrackingEvent("Start Game");
            isSendTrackingStartGame = true;
        }

        OnCardInfo();
    }

    [Obsolete]
    public void OnMELDARA_NtfRoomStateSyncWithCards(List<PlayerInfo> _Players, List<byte> _Cards, int _Cur_key_state_end_time,
        ShortGold _Short_gold, short _Level,
        byte _Player_index, byte _Player_state, byte _Game_state, byte _Is_hot_time, byte _Hot_time_reward_count, byte _Hot_time_play_count, byte _Mission_hand, byte _Mission_jokbo, byte _Mission_multifly)
    {
        GOSLog.LogError("Old App Protocol Call - OnMELDARA_NtfRoomStateSyncWithCards");
    }

    // 서버구조 변경으로 fix
    public void OnMELDARA_NtfRoomStateSyncWithCardsForNew(List<PlayerForNew> _Players, List<byte> _Cards, int _Cur_key_state_end_time,
        ShortGold _Short_gold, short _Level,
        byte _Player_index, byte _Player_state, byte _Game_state, byte _Is_hot_time, byte _Hot_time_reward_count, byte _Hot_time_play_count, byte _Mission_hand, byte _Mission_jokbo, byte _Mission_multifly)
    {
        // Sync packets carry no server time, so the clock is not resynced and the deadlines use
        // the last sync.
        isSkipingPacketByAttach_ = false;

        // The stored state is read before SetRoomState overwrites it. OnRoomStateSync runs only
        // when the state changed; otherwise isAttatch is consumed and the cover hidden here.
        GameState _oldstate = GameDataInst_.GetServerGameState();
        GameState _state = (GameState)_Game_state;
        SetRoomState(_Players, _Cur_key_state_end_time,
            _Short_gold, _Level, _Player_index, _Player_state, _Game_state);

        // The table refresh and hot-time update are applied only while the board or result view is
        // shown.
        if (NowUiState == InGameUiState.Board || NowUiState == InGameUiState.Result)
        {
            UiCTR_Board.TableCardsStateCheck();

            UiCTR_Board.SetHottime_Ingame(_Is_hot_time, _Hot_time_reward_count, _Hot_time_play_count, true);
        }

        if (_oldstate != _state)
            OnRoomStateSync(_state, _oldstate);
        else
        {
            serverConnectMgrInst.isAttatch = false;
            SetVisibleLoadScene(false);
        }
        //정보 입력 루틴은 OnCardInfo action에서 처리됨.

        PlayerGameDataMgr.Instance._MissionJockBoIndex_ = _Mission_jokbo;
        // The cards are stored after the state handling, and OnCardInfo then reopens combine for a
        // Playing player.
        PlayerGameDataMgr.Instance._MissionHandType_ = _Mission_hand;
        PlayerGameDataMgr.Instance._MissionMagnification_ = _Mission_multifly;

        PlayerGameDataMgr.Instance.SetTotalCardInfo(_Cards);

        OnCardInfo();
    }

    [Obsolete]
    public void OnMELDARA_NtfRoomStateSync(List<PlayerInfo> _Players, int _Cur_key_state_end_time,
        ShortGold _Short_gold, short _Level, byte _Player_index, byte _Player_state, byte _Game_state, byte _Is_hot_time, byte _Hot_time_reward_count, byte _Hot_time_play_count)
    {
        GOSLog.LogError("Old App Protocol Call - OnMELDARA_NtfRoomStateSync");
    }

    // 서버구조 변경으로 fix
    public void OnMELDARA_NtfRoomStateSyncForNew(List<PlayerForNew> _Players, int _Cur_key_state_end_time,
        ShortGold _Short_gold, short _Level, byte _Player_index, byte _Player_state, byte _Game_state, byte _Is_hot_time, byte _Hot_time_reward_count, byte _Hot_time_play_count)
    {
        // Works like the with-cards sync, but it neither stores cards nor calls OnCardInfo.
        isSkipingPacketByAttach_ = false;

        GameState _oldstate = GameDataInst_.GetServerGameState();
        GameState _state = (GameState)_Game_state;
        SetRoomState(_Players, _Cur_key_state_end_time,
            _Short_gold, _Level, _Player_index, _Player_state, _Game_state);

        if (NowUiState == InGameUiState.Board || NowUiState == InGameUiState.Result)
        {
            UiCTR_Board.TableCardsStateCheck();
            UiCTR_Board.SetHottime_Ingame(_Is_hot_time, _Hot_time_reward_count, _Hot_time_play_count, true);
        }

        if (_oldstate != _state)
            OnRoomStateSync(_state, _oldstate);
        else
        {
            serverConnectMgrInst.isAttatch = false;
            SetVisibleLoadScene(false);
        }
    }

    // ======================================================================
    public void OnMELDARA_NtfRankerUpdate(long _Gsn, byte _Rank)
    {
        // For rank 1, the holder's TotalAddGold_ from the stored hand result is recorded under the
        // current channel seq, replacing any earlier value. Nothing is recorded when the player or
        // result is missing.
        if (_Rank == 1)
        {
            //위에 NtfHandResult,NtfSpecialHandResult에서 보낸 결과로 최대돈 높은것 처리 가능.
            PlayerData userLocalInst = GameDataInst_.GetPlayerDataByGSN(_Gsn.ToString());
            if(userLocalInst != null)
            {
                InGameResultData _userResult = PlayerGameDataMgr.Instance.GetHandResultData(userLocalInst.UserSlot_);
                if (_userResult != null)
                {
                    if (serverConnectMgrInst.Data_CurRankChannelMoney.ContainsKey(serverConnectMgrInst.curChannelInfo.seq))
                    {
                        serverConnectMgrInst.Data_CurRankChannelMoney[serverConnectMgrInst.curChannelInfo.seq] = _userResult.TotalAddGold_;
                    }
                    else
                    {
                        serverConnectMgrInst.Data_CurRankChannelMoney.Add(serverConnectMgrInst.curChannelInfo.seq, _userResult.TotalAddGold_);
                    }
                }
            }
        }
        // Every rank appends the GSN, whatever branch ran above.
        NowRankInUserList.Add(_Gsn);
    }

    //#nnn
    public void OnMELDARA_NtfSpecialHandResult(Dictionary<byte, ShortGold> _Player_remain_golds, 
        Dictionary<byte, short> _Player_levels, List<byte> _Cards, int _Cur_key_state_end_time, ShortGold _Winner_add_gold,
        byte _Jokbo_type, byte _Winner_index)
    {
        // isSpecialHand is set at once. The per-player results are built locally rather than read
        // from the packet.
        isSpecialHand = true;

        Cur_EndGameTime = UnixDefaultTime.AddSeconds(_Cur_key_state_end_time);
        GOSLog.Log(string.Format("================Recv_OnSpecialHandResult NowMeldaraTime : {0},  Cur_EndGameTime : {1},  Sec : {2} =====================", 
            NowMeldaraTime.ToString(), Cur_EndGameTime.ToString(), (Cur_EndGameTime - NowMeldaraTime).TotalSeconds));
        Next_GameStartTime = Cur_EndGameTime.AddSeconds(GameDefines.GameTimeCount.Ready);

        //Result Score Calc
        int winnerIndex = GameDataInst_.GetUserSlot(_Winner_index);
        HandsName resultSpecialName = (HandsName)_Jokbo_type;

        // The magnification comes from the special-hand rate table, keyed by the hand name's text.
        int SpecialHandMagnification_ = -1;
        bool _secTi = TableDataMgr.Instance.TableData_SpecialHandRate.TryGetValue(resultSpecialName.ToString(), out SpecialHandMagnification_);
        if (SpecialHandMagnification_ == -1)
            GOSLog.LogError("special Result TableKey not found ");
        int userCount = GameDataInst_.GetPlayingCount();
        GOSLog.Log(string.Format(":====================== resultPoint:{0} userCount:{1} Jokbo:{2} WinnerIdx:{3}", SpecialHandMagnification_, userCount, resultSpecialName.ToString(),_Winner_index));

        Dictionary<int, List<CardInfo>> _HandCardDic = CardIndexConvertor.Instance.GetCardDic(_Cards);
        List<InGameResultData> _rankInfoList = new List<InGameResultData>();

        // Example: a rate of 3 and curBetMoney of 100 give lossMoney_ 300. A loser holding 250
        // loses 250, a loser holding 900 loses 300, and the winner gets the packet's add gold.
        long lossMoney_ = (long)SpecialHandMagnification_ * serverConnectMgrInst.curBetMoney;
        PlayerData p_data = null;
        // The loop runs over four local slots. Remaining gold and levels are looked up by server
        // index, so both dictionaries need an entry for every playing player.
        for (int i = 0; i < 4; ++i)
        {
            p_data = GameDataInst_.GetPlayerDataBySlot(i);
            if (p_data == null)
                continue;

            if (p_data.IsGamePlaying_)
            {
                GameDefines.InGameResultData _myResultData = new GameDefines.InGameResultData();

                long _addGold = 0;
                
                if (!i.Equals(winnerIndex))
                {
                    if (p_data.Gold_ < lossMoney_)
                        _addGold = -p_data.Gold_;
                    else
                        _addGold = -lossMoney_;
                }
                else
                {
                    _addGold = RestoreGoldPacket(_Winner_add_gold);   
                }
                    

                // Every player's result shows the same revealed cards and the special name in all
                // three sections.
                _myResultData.resultCardData = _HandCardDic;
                _myResultData.resultHandName[0] = resultSpecialName;
                _myResultData.resultHandName[1] = resultSpecialName;
                _myResultData.resultHandName[2] = resultSpecialName;
                _myResultData.TotalAddGold_ = _addGold;
                _myResultData.isBadArrange = resultSpecialName.Equals(HandsName.BadArrange);
                _myResultData.ServerIndex_ = p_data.ServerIndex_;
                _myResultData.UserSlot_ = i;
                _myResultData.ResultMoney_ = RestoreGoldPacket(_Player_remain_golds[(byte)p_data.ServerIndex_]);
                _myResultData.Level_ = _Player_levels[(byte)p_data.ServerIndex_];
                _myResultData.BankruptHand_ = 255;

                PlayerGameDataMgr.Instance.SetHandResultData(i, _myResultData);
                _rankInfoList.Add(_myResultData);
            }
        }

        // The result phase is recorded and the play deadline clamped to now, as in the normal hand
        // result.
        PlayerGameDataMgr.Instance.SetServerGameState(GameDefines.GameState.DisplayingResult);

        if (DateTime.Compare(Cur_EndPlayTime, NowMeldaraTime) > 0)
        {   //NtfHandResult을 이미 수신하였기에 Cur_EndPlayTime이 과거의 시간이 되면 안된다.
            Cur_EndPlayTime = NowMeldaraTime;
        }

        OnSpecialResult(winnerIndex, resultSpecialName, _rankInfoList);
        UiCTR_Board.UserProfileRocord_.CloseAll();

    }

    public void OnMELDARA_NtfUserDone(byte _Player_index)
    {
        // Unknown server indexes are ignored. Otherwise the player is marked Done, and the board,
        // plus the combine panel when shown, reflect it.
        PlayerData servUserData = GameDataInst_.GetPlayerDataByServerIndex(_Player_index);
        if (servUserData == null)
            return;
        servUserData.ChangeUserState(UserState.UserState_Done);

        // When the local player is done while the combine view is open, the end sound plays and
        // the view returns to the board.
        if (servUserData.UserSlot_ == GameDefines.CONSTANTS.MY_USER_SLOT)
        {
            if (NowUiState == InGameUiState.Combine)
            {
                soundPlayerInst.PlayEFS("sound_common_endscene", false);
                SetChangeCombineMode(false);
            }
        }

        OnChangedUserState(servUserData.UserSlot_, UserState.UserState_Done);
    }

    public void OnMELDARA_NtfUserResort(byte _Player_index)
    {
        // A resort puts the player back to Playing; unknown indexes are ignored.
        PlayerData servUserData = GameDataInst_.GetPlayerDataByServerIndex(_Player_index);
        if (servUserData == null)
            return;
        servUserData.ChangeUserState(UserState.UserState_Playing);
        OnChangedUserState(servUserData.UserSlot_, UserState.UserState_Playing);
    }

    public void OnMELDARA_AnsTanTool(byte _Reason)
    {
        // Shows the reason code by its SusunErrorReason name.
        UiRootMgr.Instance.ToastTooltip.ShowToast(string.Format($"Tan Tool : {(AppDefines.SusunErrorReason)_Reason}"), 2f);
    }

    public void OnMELDARA_AnsUserRoomRecord(double _Win_ratio, ShortGold _Short_gain_gold, short _Win_count,
        short _All_kill_count, short _Bonus_count, short _Special_count, byte _Player_index)
    {
        // A record for a server index with no local player is logged and ignored. Otherwise the
        // record is stored with the current play counter, and the board popup shows the stored
        // values.
        PlayerData localUserInfo = GameDataInst_.GetPlayerDataByServerIndex(_Player_index);
        if (localUserInfo == null)
        {
            GOSLog.LogError("Target Player Is Not Exist! ServerIdx" + _Player_index.ToString());
            return;
        }
        
        localUserInfo.UpdateRecord(GameDataInst_.GetGamePlayCounter(), (float)_Win_ratio, _Win_count, GameDefines.Util.RestoreGoldPacket(_Short_gain_gold),
            _All_kill_count, _Bonus_count, _Special_count);
        UiCTR_Board.UserProfileRocord_.OnUserProfileRecordReceive(localUserInfo.UserSlot_,
            localUserInfo.WinRatio_, localUserInfo.WinCount_, localUserInfo.GoldGain_,
            localUserInfo.AllKillCnt_, localUserInfo.BonusCnt_, localUserInfo.SpecialCnt_);
    }
    
    public void OnMELDARA_NtfKingsOrderInfo(byte _Condition_cnt, byte _State)
    {
        // Passes the condition count and state straight to the board's kings-order control.
        UiCTR_Board.kingsOrderCtrl.SetMissionCount(_Condition_cnt, _State);
    }

    #region 핫타임 이벤트 관련
    public void OnMELDARA_NtfHotTimePlayCount(byte _Play_count)
    {
        GOSLog.Log(string.Format($"핫타임 플레이 횟수 갱신 받음. 현재 횟수:{(int)_Play_count}"));
        UiCTR_Board.SetCurrentHottimePlayCount(_Play_count);
    }
    public void OnMELDARA_NtfHotTimeStart(byte _Reward_play_count)
    {
        GOSLog.Log(string.Format($"핫타임 이벤트 시작알림 - 보상 플레이 판수:{(int)_Reward_play_count}"));
        // Hot-time start turns the board's display on with the reward play count and zero plays so
        // far. The stop handler below passes all zeros.
        UiCTR_Board.SetHottime_Ingame(1, _Reward_play_count, 0, false);
    }
    #endregion

    #region 짭신2 관련
    public void OnMELDARA_NtfGOC2Point(short _Point_add)
    {
        GOSLog.Log(string.Format($"짭신2 정보 획득한 실력 랭킹 포인트:{(int)_Point_add}"));
        eventGamePoint = _Point_add;
    }
    #endregion

    public void OnMELDARA_NtfHotTimeStop()
    {
        GOSLog.Log(string.Format("핫타임 이벤트 종료 알림"));
        UiCTR_Board.SetHottime_Ingame(0, 0, 0, false);
    }


    public void OnMELDARA_AnsCardsFailed(byte _Reason)
    {
    }

    public void OnMELDARA_AnsChatEmoticonFialed(byte _Reason)
    {
    }

    public void OnMELDARA_AnsDoneFailed(byte _Reason)
    {
    }

    public void OnMELDARA_AnsExitCancelFailed(byte _Reason)
    {
    }

    public void OnMELDARA_AnsExitReservFailed(byte _Reason)
    {
    }

    public void OnMELDARA_AnsResortFailed(byte _Reason)
    {
    }

    public void OnMELDARA_AnsUserRoomRecordFailed(byte _Reason)
    {
    }
    #endregion

    #region InGame_Update Functions

    /// <summary>
    /// Ticks every 0.1 s while the GameObject is active. OnDisable stops it through
    /// StopAllCoroutines.
    /// </summary>
    private IEnumerator InGame_Update()
    {
        while (this.gameObject.activeSelf)
        {
            yield return client_Update_Tic;

            Check_ClienctState();
        }

        yield return null;
    }

    /// <summary>
    /// Local fallback that moves Client_GameState forward when server notifications are late.
    /// Nothing happens while the server state is None. The checks run from the latest deadline
    /// down, so a long gap jumps straight to the furthest state.
    /// </summary>
    private void Check_ClienctState()
    {
        GameState serverState = GameDataInst_.GetServerGameState();
        if (serverState == GameState.None)
            return;

        switch (Client_GameState)
        {
            case GameState.GamePlaying:
            case GameState.LastFiveSec:
                {
                    // Example for a play deadline at 12:00:00: once LastFiveSec seconds remain,
                    // OnLastFiveSec fires once. After 12:00:00 the state becomes Correct, and
                    // after GameCorrection plus NetWaitTime more seconds it becomes
                    // DisplayingResult. Past Cur_EndGameTime plus NetWaitTime, it goes straight to
                    // Ready.
                    if (DateTime.Compare(NowMeldaraTime, Cur_EndGameTime.AddSeconds(GameTimeCount.NetWaitTime)) > 0)
                    {   //이미 게임이 끝났거나, 결과 처리 받았으면(게임 상태에서 넘어옴.) 게임 상태 Ready.
                        Client_GameState = GameState.Ready;
                        AlreadyEndGamePlay();
                    }
                    else if (DateTime.Compare(NowMeldaraTime, Cur_EndPlayTime.AddSeconds(GameTimeCount.GameCorrection + GameTimeCount.NetWaitTime)) > 0)
                    {
                        Client_GameState = GameState.DisplayingResult;
                        AlreadyEndGamePlay();
                        OnWaitEndHandsResult();
                    }
                    else if (DateTime.Compare(NowMeldaraTime, Cur_EndPlayTime) > 0)
                    {
                        Client_GameState = GameState.Correct;
                        OnEndGamePlayTime();
                    }
                    else if(left5SecSent == false)
                    {
                        if (DateTime.Compare(NowMeldaraTime, Cur_EndPlayTime.AddSeconds(-GameTimeCount.LastFiveSec)) > 0)
                        {
                            OnLastFiveSec();
                        }
                    }
                }
                break;

            case GameState.Correct:
                {
                    // Correct waits twice NetWaitTime past the correction window before showing
                    // the result wait. It goes to Ready once the result phase plus NetWaitTime has
                    // passed.
                    if (DateTime.Compare(NowMeldaraTime, Cur_EndGameTime.AddSeconds(GameTimeCount.NetWaitTime)) > 0)
                    {   //다른 유저는 다 끝나서 변화가 없는데, 나만 계속 Correct일 경우
                        Client_GameState = GameState.Ready;
                    }
                    else if (DateTime.Compare(NowMeldaraTime, Cur_EndPlayTime.AddSeconds(GameTimeCount.GameCorrection + GameTimeCount.NetWaitTime * 2.0f)) > 0)
                    {
                        Client_GameState = GameState.DisplayingResult;
                        OnWaitEndHandsResult();
                    }
                }
                break;

            case GameState.DisplayingResult:
                {
                    // Both branches use the same rule: the client returns to Ready once twice
                    // NetWaitTime has passed beyond Cur_EndGameTime, whatever the server state.
                    if (serverState == GameState.DisplayingResult)
                    {
                        if (DateTime.Compare(NowMeldaraTime, Cur_EndGameTime.AddSeconds(GameTimeCount.NetWaitTime * 2.0f)) > 0)
                        {
                            Client_GameState = GameState.Ready;
                        }
                    }
                    if(serverState != GameState.DisplayingResult)
                    {
                        if (DateTime.Compare(NowMeldaraTime, Cur_EndGameTime.AddSeconds(GameTimeCount.NetWaitTime * 2.0f)) > 0)
                        {   //이미 Ready상태일 경우
                            Client_GameState = GameState.Ready;
                        }
                    }
                }
                break;
        }
    }

    #endregion

    /// <summary>
    /// Does nothing when no loading object is assigned.
    /// </summary>
    public void SetVisibleLoadScene(bool _isView)
    {
        if (LoadSceneObj != null)
            LoadSceneObj.SetActive(_isView);
    }

    // ===============================================================================
    public void ExitReservUserSet(bool isReserve, int userSlot = 3)
    {
        // Shows exactly one of the exit and cancel buttons and re-enables both, undoing the
        // interactable = false set by the click handlers.
        exitButton.gameObject.SetActive(!isReserve);
        exitCancleButton.gameObject.SetActive(isReserve);

        exitButton.interactable = true;
        exitCancleButton.interactable = true;
    }
    public GameObject ShiftBtnObj()
    {
        return btn_shiftRoom.gameObject;
    }
    /// <summary>
    /// Shows both loading covers and flags the shift before sending the exit reservation.
    /// OnExitCancelUser clears the flag if the exit is cancelled.
    /// </summary>
    public void OnClickShiftRoomBtn()
    {
        SetVisibleLoadScene(true);
        UiRootMgr.Instance.SetVisibleSceneLoading(true);
        isShiftRoom = true;
        OnClickExitBtn();
    }
    public void OnClickExitBtn()
    {
        // The waitingExitRoom guard makes repeated taps send a single request. The exit button
        // stays disabled until ExitReservUserSet re-enables it.
        if (waitingExitRoom)
            return;

        bool bret = Send_ReqExitReserve();
        waitingExitRoom = true;
        exitButton.interactable = false;
        SoundPlayer.instance.PlayEFS("sound_common_button", false);
    }

    public void OnClickExitCancleBtn()
    {
        // Ignored while an exit reservation is still unanswered. The cancel button stays disabled
        // until the server's reply calls ExitReservUserSet.
        if (waitingExitRoom)
            return;

        bool bret = Send_ReqExitCancel();
        waitingExitRoom = false;
        exitCancleButton.interactable = false;
        SoundPlayer.instance.PlayEFS("sound_common_button", false);
    }

    public void OnClickSpecialGuide()
    {
        // A tap while the guide is open does nothing; otherwise the board popups close before the
        // guide opens.
        if (SpecialGuideMgr.gameObject.activeSelf)
            return;
        SoundPlayer.instance.PlayEFS("sound_common_button", false);
        UiCTR_Board.OnClosePopup(false);
        SpecialGuideMgr.gameObject.SetActive(true);
    }

    public void OnClickRuleGuide()
    {
        if (RuleGuideMgr.gameObject.activeSelf)
            return;
        SoundPlayer.instance.PlayEFS("sound_common_button", false);
        UiCTR_Board.OnClosePopup(false);
        RuleGuideMgr.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns whether at least one guide was open and has now been closed.
    /// </summary>
    public bool CloseAllGuidePopup()
    {
        bool retval = false;

        if (SpecialGuideMgr.gameObject.activeSelf)
        {
            SpecialGuideMgr.gameObject.SetActive(false);
            retval = true;
        }

        if (RuleGuideMgr.gameObject.activeSelf)
        {
            RuleGuideMgr.gameObject.SetActive(false);
            retval = true;
        }

        return retval;
    }

    /// <summary>
    /// Both buttons follow the special-guide button's active state. The return value is true only
    /// when they changed.
    /// </summary>
    public bool ShowAllGuideBtns()
    {
        if (obj_btnSpeicalGuide.activeSelf == false)
        {
            obj_btnSpeicalGuide.SetActive(true);
            obj_btnRuleGuide.SetActive(true);

            return true;
        }

        return false;
    }

    public bool HideAllGuideBtns()
    {
        if (obj_btnSpeicalGuide.activeSelf == true)
        {
            obj_btnSpeicalGuide.SetActive(false);
            obj_btnRuleGuide.SetActive(false);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Sends the current hand only during GamePlaying or LastFiveSec, and only for a participant
    /// who has not submitted yet. OnLastFiveSec calls it from the combine view, and
    /// OnApplicationPause calls it on pause.
    /// </summary>
    public void TrySendCardListReqCorrection()
    {
        GameState serverState = GameDataInst_.GetServerGameState();

        if (serverState == GameState.GamePlaying || serverState == GameState.LastFiveSec)
        {
            PlayerData userData = GameDataInst_.GetPlayerDataBySlot(GameDefines.CONSTANTS.MY_USER_SLOT);
            if (userData.IsGamePlaying_ && userData.State_ != UserState.UserState_Done)
            {
                //시간이내에 심사 완료할 경우 핸드로 자동으로 넘어갈 경우 필요없는 처리이지만, UI 딜레이(그람의 에니메이션 효과 처리)가 자연스럽게 그렇게 처리되므로 그대로 둠.
                GOSLog.Log("SendCardListReqCorrection");
                List<byte> InHand_MyServerIdx = CardIndexConvertor.Instance.DicToArrayList(PlayerGameDataMgr.Instance.TotalHand);
                bool bret = Send_NtfCorrection(InHand_MyServerIdx);
            }
        }
    }

    private void Application_logMessageReceived(string condition, string stackTrace, LogType type)
    {
        // Any exception logged anywhere covers the screen and stops in-game packet reception.
        if (type == LogType.Exception)
        {
            SetVisibleLoadScene(true);
            ServerConnectMgr.Instance.SetInGamePacketReceiveEnable(false);
        }
    }

    /// <summary>
    /// Stops the coroutine and the board's invokes and unhooks the log handler. Packet reception is
    /// restored only when ServerConnectMgr.GetInstanceNotNewMake is non-null. Finally the per-game
    /// data manager is released.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
        UiCTR_Board.CancelInvoke();
        Application.logMessageReceived -= Application_logMessageReceived;
        if(ServerConnectMgr.GetInstanceNotNewMake != null)
            ServerConnectMgr.Instance.SetInGamePacketReceiveEnable(true);
        PlayerGameDataMgr.ReleaseInstance();
    }

    private void OnDestroy()
    {
        Instance = null;
    }

#region Resume & Pause
    /// <summary>
    /// Both are recorded on pause and reset to MinValue and None at the end of OnReConnected.
    /// MinValue means no pause is pending.
    /// </summary>
    private DateTime pauseTime = DateTime.MinValue;
    private GameDefines.GameState pauseGameState;

    void OnApplicationPause(bool _pause)
    {
        // While not connected nothing is recorded, so a later resume goes through OnReConnected
        // without a pause time.
        if (ServerConnectMgr.Instance.isConnectServer == false)
            return;

        if (_pause)
        {
            GOSLog.Log("================Pause InGame==============");

            pauseTime = DateTime.Now;
            pauseGameState = Client_GameState;

            if (UiCTR_Combine)
                UiCTR_Combine.PanelControllerPause();

            // Packets are filtered again until a detail or sync arrives after resume.
            isSkipingPacketByAttach_ = true;

            if (Client_GameState == GameState.DisplayingResult || Client_GameState == GameState.Deal)
            {   //잘못된 패킷이 들어오는것을 방지하며, 카드 정렬 요청이 들어왔을때는 처리하지 않도록 함.
                SetVisibleLoadScene(true);
            }

            // A participant's current arrangement is sent before the app goes to the background.
            TrySendCardListReqCorrection();
        }
        else
        {
            GOSLog.Log("================Resume InGame==============");
            // After more than 1800 s away the game restarts instead of resyncing; a resume without
            // a recorded pause (paused while disconnected) resyncs.
            if (pauseTime != DateTime.MinValue && (DateTime.Now - pauseTime).TotalSeconds > 1800d)
            {
                UiRootMgr.Instance.RestartGame();
            }
            else if (PlayerGameDataMgr.Instance.IsPlaying(CONSTANTS.MY_USER_SLOT))
            {
                // A player still in the hand is marked as reattaching, so the following room-state
                // handling restores the hand.
                ServerConnectMgr.Instance.isAttatch = true;
            }

            OnReConnected();
        }
    }

    // - KLP Client ---------------------------------------
    public void OnDisConnect()
    {
        // Asks ServerConnectMgr to run ReconnectKLP after one second.
        serverConnectMgrInst.Invoke("ReconnectKLP", 1f);
    }

    public void OnConnectError()
    {
        // Three outcomes. The client leaves for the lobby when it thinks it is Ready but the
        // server state differs, or when the server is Ready but no start-ready was sent. If ready
        // was sent and the start time has passed, the user chooses between reconnecting and
        // restarting. Otherwise it retries after NetWaitTime.
        GameState serverState = GameDataInst_.GetServerGameState();

        if ((Client_GameState == GameState.Ready && serverState != Client_GameState)
            || (serverState == GameState.Ready && isStartReady == false))
        {
            serverConnectMgrInst.GoOutToLobby();
        }
        else if (serverState == GameState.Ready && isStartReady == true && DateTime.Compare(NowMeldaraTime, Next_GameStartTime) > 0)
        {
            SetVisibleLoadScene(true);
            UiRootMgr.Instance.Dialog.ShowConfirm(TableDataMgr.Instance.GetLocalizedTextFromKey("LA_005"), TableDataMgr.Instance.GetLocalizedTextFromKey("LA_004"),
                (_result) => {
                    if (_result)
                    {
                        serverConnectMgrInst.Invoke("ReconnectKLP", 0.1f);
                    }
                    else
                    {
                        //로비로 돌아감
                        UiRootMgr.Instance.RestartGame();
                    }
                },
                TableDataMgr.Instance.GetLocalizedTextFromKey("LA_012"), "Cancel");
        }
        else
        {
            serverConnectMgrInst.Invoke("ReconnectKLP", GameTimeCount.NetWaitTime);
        }
    }

    public void OnReConnected()
    {
        // If the game should have started since ready was sent, a full detail is requested as a
        // reattach.
        if (GameDataInst_.GetServerGameState() == GameState.Ready && isStartReady == true
            && DateTime.Compare(NowMeldaraTime, Next_GameStartTime) > 0)
        {
            SetVisibleLoadScene(true);
            ServerConnectMgr.Instance.isAttatch = true;
            Send_ReqRoomStateDetail();
        }
        else
        {
            // Only after a recorded pause: a pause that outlasted play plus correction shows the
            // missed-result view, and a pause during the result display restores the waiting
            // layout.
            if (pauseTime.Equals(DateTime.MinValue) == false)
            {
                if (GameDataInst_.GetServerGameState() == GameState.GamePlaying//게임중간에 멈추었을 경우
                    && DateTime.Compare(NowMeldaraTime, Cur_EndPlayTime.AddSeconds(GameTimeCount.GameCorrection)) > 0)
                {
                    OnWaitEndHandsResult();
                }
                else if (Client_GameState == GameState.DisplayingResult && pauseGameState == GameState.DisplayingResult)
                {   //결과창 심사 대기 상태 표시 복귀. 
                    IsObserverDirection = false;
                    OnWaitEndHandsResultPause();
                }
            }

            // The sync request carries the client state saved at pause, cast to a byte.
            bool bret = Send_ReqRoomStateSync((byte)pauseGameState);
        }

        pauseTime = DateTime.MinValue;
        pauseGameState = GameState.None;
    }

    #endregion

    #region OnClick Functions

    public void OnClickTan()
    {
        UiCTR_Board.OnClickTan();
    }

    public void OnClickEmoticon()
    {
        // Toggles the emoticon panel; opening it first closes the board's other popups.
        if(emoticonController.gameObject.activeSelf == true)
        {
            emoticonController.gameObject.SetActive(false);
        }
        else
        {
            if (UiCTR_Board.gameObject.activeSelf)
                UiCTR_Board.OnClosePopup_ExceptionEmoticon();

            emoticonController.gameObject.SetActive(true);
        }
        SoundPlayer.instance.PlayEFS("sound_common_button", false);
    }

    /// <summary>
    /// Returns true only if the panel was open and has been closed.
    /// </summary>
    public bool CloseEmoticonController()
    {
        if (emoticonController.gameObject.activeSelf)
        {
            emoticonController.gameObject.SetActive(false);
            return true;
        }
        return false;
    }
    #endregion
}
