/*
 * Keeps the client-side table state for up to four seats in one lazily created shared instance:
 * player data by seat, the seats playing this round, per-seat hand results and the local player's
 * three card lines. Players enter through TryAddUserInfo, which picks a seat via GetNewUserSlot.
 * CheckUserPlaying marks them as playing, and ResetPlayingUserSlotList clears the round's data and
 * advances a play counter. Card lines are allocated on first access to TotalHand, filled by the
 * SetTotalCardInfo overloads and edited in place by the swap methods, which then raise onCardSwap
 * or onCardTotalSwap.
 */
using System.Collections.Generic;
using System;

/// <summary>
/// 플레이어들이 관리하는 Data를 싱글톤처럼 활용하는 클래스
/// </summary> 
public class PlayerGameDataMgr
{    
    /// <summary>
    /// Backing field for Instance; it is null until the first read and becomes null again after
    /// ReleaseInstance.
    /// </summary>
    private static PlayerGameDataMgr Instance_ = null;

    private GameDefines.GameState currGameState_;

    /// <summary>
    /// Keyed by seat index. Lookups by server index or GSN scan only keys 0 to 3.
    /// </summary>
    private Dictionary<int, PlayerData> PlayerDataList_ = new Dictionary<int, PlayerData>();
    /// <summary>
    /// Holds one result per seat for the current round. SetHandResultData refuses a second entry
    /// for a seat, and ResetPlayingUserSlotList empties the dictionary.
    /// </summary>
    private Dictionary<int, GameDefines.InGameResultData> HandResultDataDic_ = new Dictionary<int, GameDefines.InGameResultData>();
    //PlayingUserSlotList = 현재 게임에 참여하고 있는 유저 슬롯 list
    private List<int> PlayingUserSlotList_ = new List<int>();

    private int MaxUserCount_ = 0;
    /// <summary>
    /// Incremented once per ResetPlayingUserSlotList call. IsOldGamePlayCount compares incoming
    /// counts against it.
    /// </summary>
    private int GamePlayCounter_;

	public int _MissionHandType_;
	public int _MissionJockBoIndex_;
	public int _MissionMagnification_;
	public bool _IsReceivedCards;

    public GameDefines.GameState GetServerGameState()
    {
        return currGameState_;
    }

    public void SetServerGameState(GameDefines.GameState _State)
    {
        // The chained assignment writes the same state to InGameMgr's client state and to this
        // field, so both hold the same value after each call.
        currGameState_ = InGameMgr.Instance.Client_GameState = _State;
    }

    /// <summary>
    /// Raised with the two line indices whose cards changed, for example (1, 2) after
    /// SwapPlayerHandData.
    /// </summary>
    public delegate void OnCardSwap(int _selectedCardLocatedHand, int _destinationCardLocatedHand);
    public OnCardSwap onCardSwap;
    /// <summary>
    /// Raised after SetTotalCardInfo replaces or copies the whole set of lines.
    /// </summary>
    public delegate void OnCardTotalSwap();
    public OnCardTotalSwap onCardTotalSwap;
    

    #region 싱글톤
    public static PlayerGameDataMgr Instance
    {
        get
        {
            // The object is created only while the field is null, so repeated reads return the
            // same instance until ReleaseInstance clears it.
            if(Instance_ == null)
            {
                Instance_ = new PlayerGameDataMgr();
            }
            return Instance_;
        }
    }

	public static void ReleaseInstance()
	{
		if ( Instance_ == null )
			return;

		// The lists are cleared before the reference is dropped, so a caller still holding the
		// list from GetPlayingUserSlotList sees it empty.
		Instance_.PlayerDataList_.Clear();
		Instance_.PlayingUserSlotList_.Clear();
		Instance_ = null;
	}
    #endregion

    #region PlayingUser
    public int GetPlayingCount()
    {
		return PlayingUserSlotList_.Count;
    }

	/// <summary>
	/// Returns the live list, not a copy, so a caller's edits change the playing set directly.
	/// </summary>
	public List<int> GetPlayingUserSlotList()
	{
		return PlayingUserSlotList_;
	}

    public int GetPlayerCount()
    {
        return PlayerDataList_.Count;
    }

    /// <summary>
    /// Ends the round's bookkeeping. It clears the playing seats, each player's IsGamePlaying_
    /// flag, the hand results and the received-cards flag. It drops the card lines so the next
    /// TotalHand read allocates fresh ones, and it advances the play counter.
    /// </summary>
    public void ResetPlayingUserSlotList()
    {
        PlayingUserSlotList_.Clear();

        PlayerData _player = null;
        // Seats run from 0 to 3, and empty seats are skipped.
        for (int i = 0; i < 4; ++i)
        {
            _player = GetPlayerDataBySlot(i);
            if (_player == null)
                continue;

            _player.IsGamePlaying_ = false;
        }

        HandResultDataDic_.Clear();

		_IsReceivedCards = false;

        // Setting the field to null, rather than clearing the lines, makes the next TotalHand
        // access rebuild all three lines through AllocateTotalHands.
        TotalHands_ = null;
        ++GamePlayCounter_;

    }

    public int MaxUserCount
    {
        get
        {
            return MaxUserCount_;
        }
        set
        {
            MaxUserCount_ = value;
        }
    }

    /// <summary>
    /// Stores the state on the player. For Playing or Done it also records the seat as playing.
    /// Other states leave the playing list unchanged, and an unknown seat is ignored.
    /// </summary>
    public void CheckUserPlaying(int _UserSlot , GameDefines.UserState _State)
    {
        PlayerData _player = GetPlayerDataBySlot(_UserSlot);
        if (_player == null)
            return;

        _player.State_ = _State;

        if (_State == GameDefines.UserState.UserState_Playing || _State == GameDefines.UserState.UserState_Done)
        {
            // Returns at an existing entry so a seat is never listed twice; IsGamePlaying_ then
            // keeps its current value.
            for (int i = 0; i < PlayingUserSlotList_.Count; ++i)
            {
                if (PlayingUserSlotList_[i] == _UserSlot)
                    return;
            }

            PlayingUserSlotList_.Add(_UserSlot);
            _player.IsGamePlaying_ = true;

        }

    }

	/// <summary>
	/// Removes only the first matching entry. The player's IsGamePlaying_ flag is not changed here.
	/// </summary>
	public void TryRemovePlayingSlot( int _UserSlot )
	{
		for (int i = 0; i < PlayingUserSlotList_.Count; i++)
		{
			if (PlayingUserSlotList_ [i] == _UserSlot)
			{
				PlayingUserSlotList_.RemoveAt (i);
				return;
			}
		}
	}

	public bool IsPlaying ( int _UserSlot )
	{
		return PlayingUserSlotList_.Contains (_UserSlot);
	}

    #endregion

    #region Player Info
    /// <summary>
    /// Returns the first seated player whose ServerIndex_ matches, or null if none does.
    /// </summary>
    public PlayerData GetPlayerDataByServerIndex( int _ServerIdx )
    {
        PlayerData _player = null;

        for (int i = 0; i < 4; i++)
        {
            if (PlayerDataList_.TryGetValue(i, out _player) == false)
                continue;

            if (_player.ServerIndex_ == _ServerIdx)
                return _player;
        }

        return null;
    }

    public PlayerData GetPlayerDataBySlot( int _UserSlot )
    {
        PlayerData _player = null;
        if(PlayerDataList_.TryGetValue(_UserSlot, out _player) == false)
        {
            return null;
        }

        return _player;
    }
    
    /// <summary>
    /// The GSN arrives as text. Text that does not parse as a long, such as "12a", returns null
    /// without a search; "12" is compared against each seated player's GSN_.
    /// </summary>
    public PlayerData GetPlayerDataByGSN( string _UserGSN )
    {
        PlayerData _player = null;
        long _rqGsn = 0;
        if (long.TryParse(_UserGSN, out _rqGsn) == false)
            return null;

        for (int i = 0; i < 4; i++)
        {
            if (PlayerDataList_.TryGetValue(i, out _player) == false)
                continue;

            if (_player.GSN_ == _rqGsn)
                return _player;
        }

        return null;
    }

    /// <summary>
    /// Only the first result for a seat within a round is kept. A duplicate is logged and
    /// discarded.
    /// </summary>
    public void SetHandResultData(int _UserSlot, GameDefines.InGameResultData _resultData)
    {
        if (HandResultDataDic_.ContainsKey(_UserSlot) == true)
        {
            GOSLog.LogError("Already Exist Target HandResultData:" + _UserSlot);
            return;
        }

        HandResultDataDic_.Add(_UserSlot, _resultData);
    }

    public GameDefines.InGameResultData GetHandResultData(int _UserSlot)
    {
        if (HandResultDataDic_.ContainsKey(_UserSlot) == false)
        {
            return null;
        }

        return HandResultDataDic_[_UserSlot];
    }
    #endregion

    #region Player Info Manage
    /// <summary>
    /// Finds or assigns the seat, then creates a player if the seat is empty. For an existing
    /// player with bUpdateLevelGold false, the stored level and gold are kept and the passed values
    /// are ignored. Nickname, picture, server index and emblem are always overwritten.
    /// </summary>
    public void TryAddUserInfo(int _ServerIdx,  long _Gsn, string _nick, string _picUrl, int _Level, long _Gold , bool IsMyPlayer , bool bUpdateLevelGold , int _emblem )
    {
        int _UserSlot = GetNewUserSlot( _ServerIdx , IsMyPlayer );

        // GetNewUserSlot returns -1 when no seat is free or when its player-count check fails.
        if (_UserSlot == -1)
        {
            GOSLog.LogError("AddUser Failed! Error Slot Number. ServerIdx:" + _ServerIdx);
            return;
        }

        long _setGold = _Gold;
        int _setLv = _Level;
    
        PlayerData _player = GetPlayerDataBySlot(_UserSlot);   

        if( _player == null )
        {
            _player = new PlayerData();
            PlayerDataList_.Add(_UserSlot, _player);
        }
        else
        {
            // Example: an existing player at level 5 with 1000 gold, re-added with level 6, gold
            // 2000 and bUpdateLevelGold false, keeps level 5 and 1000 gold.
            if ( bUpdateLevelGold == false)
            {
                _setGold = _player.Gold_;
                _setLv = _player.Level_;
            }

        }

        _player.InitializeData(_Gsn, _nick, _picUrl, _setGold, _setLv, _UserSlot, _ServerIdx , _emblem);          
    }
    
    public void RemovePlayerData( int _UserSlot )
    {
        bool _removeResult = PlayerDataList_.Remove(_UserSlot);
    }

    /// <summary>
    /// Applies a state to each seated player and mirrors it on the profile panel. A reset to None
    /// becomes Waiting, but only for the local player's seat.
    /// </summary>
    public void SetChangeAllUserState(GameDefines.UserState _State)
    {
        PlayerData _player = null;

        for (int i = 0; i < 4; i++)
        {
            _player = GetPlayerDataBySlot(i);
            if (_player == null)
                continue;

            if (_State == GameDefines.UserState.UserState_None && i == GameDefines.CONSTANTS.MY_USER_SLOT)
            {
                _player.ChangeUserState(GameDefines.UserState.UserState_Waiting);
                InGameMgr.Instance.UiCTR_Combine.playerPanelProflie.ChangeUserState(_player.UserSlot_, GameDefines.UserState.UserState_Waiting);
            }
            else
            {
                _player.ChangeUserState(_State);
                InGameMgr.Instance.UiCTR_Combine.playerPanelProflie.ChangeUserState(_player.UserSlot_, _State);
            }
        }
    }

	/// <summary>
	/// Reverse lookup from server index to seat; returns -1 when no seated player matches.
	/// </summary>
	public int GetUserSlot( int _ServerIndex )
	{
		for (int i = 0; i < 4; i++)
		{
			PlayerData _player = null;
			if(PlayerDataList_.TryGetValue(i, out _player) == false)
				continue;
	
			if (_ServerIndex == _player.ServerIndex_)
				return _player.UserSlot_;
		}

		return -1;
	}

	/// <summary>
	/// Seat choice works in three steps. The local player always gets seat 3. A player already
	/// seated under the same server index keeps that seat. Otherwise the lowest free seat from 0 to
	/// 2 is used: with seats 0 and 2 taken, a newcomer gets 1, and with 0 to 2 all taken the result
	/// is -1.
	/// </summary>
	private int GetNewUserSlot( int _ServerIndex , bool IsMyPlayer = false )
	{
		if (PlayerDataList_.Count > 4)
		{
			GOSLog.LogError("Player Max Error!");
			return -1;
		}

		if (IsMyPlayer)
			return 3;

		int _UserSlot = GetUserSlot(_ServerIndex);

		if (_UserSlot != -1)
			return _UserSlot;

		for (int i = 0; i < 3; ++i)
		{
			if (!PlayerDataList_.ContainsKey(i))
				return i;
		}

		return -1;
	}
    #endregion

    /// <summary>
    /// True only when the given count is lower than the current counter, that is, when the data is
    /// tagged with an earlier round. An equal count is treated as current.
    /// </summary>
    public bool IsOldGamePlayCount(int _PlayCount)
    {
        if (GamePlayCounter_ > _PlayCount)
            return true;

        return false;
    }

    public int GetGamePlayCounter()
    {
        return GamePlayCounter_;
    }

    #region 카드정보

    /// <summary>
    /// Maps line index 0 to 2 to that line's cards. Each line's length comes from
    /// AppUtilities.GetHandLineCardCount.
    /// </summary>
    private Dictionary<int, List<GameDefines.CardInfo>> TotalHands_;
    /// <summary>
    /// Reading this property allocates empty lines when the field is null, so callers need no null
    /// check.
    /// </summary>
    public Dictionary<int, List<GameDefines.CardInfo>> TotalHand
    {
        get
        {
            if (TotalHands_ == null)
                AllocateTotalHands();
            return TotalHands_; 
        }
    }

    void AllocateTotalHands()
    {
        TotalHands_ = new Dictionary<int, List<GameDefines.CardInfo>>();
        int _handMaxCount = 0;
        for (int i = 0; i < 3; i++)
        {
            _handMaxCount = AppUtilities.GetHandLineCardCount(i);
            List<GameDefines.CardInfo> addlist = new List<GameDefines.CardInfo>();

            TotalHands_.Add(i, addlist);
            for (int j = 0, _max = _handMaxCount; j < _max; j++)
            {
                // Cards start as default CardInfo values until SetHand or SetTotalCardInfo fills
                // them.
                addlist.Add(new GameDefines.CardInfo());
            }
        }
    }

    /// <summary>
    /// Shared out-parameter target for GetHand and SetHand. GetHand returns the stored list itself,
    /// so a caller's edits change the hand.
    /// </summary>
    private List<GameDefines.CardInfo> originalHand_;
    public List<GameDefines.CardInfo> GetHand(int _handType)
    {
        if (!TotalHand.TryGetValue(_handType, out originalHand_))
        {
            GOSLog.LogError(String.Format("{0} was not found.", _handType));
            return null;
        }

        return originalHand_;
    }
    /// <summary>
    /// Builds a new list of new CardInfo objects with the same shape and order, so the caller can
    /// change it without touching the stored hand. It logs and returns null when the line is
    /// missing or its length differs from the expected line count.
    /// </summary>
    public List<GameDefines.CardInfo> GetCopyHand(int _handType)
    {
        if (TotalHand.ContainsKey(_handType) == true)
        {
            if (TotalHand[_handType].Count == AppUtilities.GetHandLineCardCount(_handType))
            {
                List<GameDefines.CardInfo> _resultList = new List<GameDefines.CardInfo>();
                for (int i = 0; i < TotalHand[_handType].Count; ++i)
                {
                    _resultList.Add(new GameDefines.CardInfo(TotalHand[_handType][i].cardShape, TotalHand[_handType][i].cardOrder));
                }
                return _resultList;
            }
        }
           
        GOSLog.LogError(String.Format("{0} was not found.", _handType));
        return null;
    }

    /// <summary>
    /// Copies shape and order into the existing CardInfo objects instead of replacing the list, so
    /// anything holding references to the stored lists or cards sees the new values.
    /// </summary>
    public void SetHand(int _handType, List<GameDefines.CardInfo> _targetHand)
    {
        if (!TotalHand.TryGetValue(_handType, out originalHand_))
        {
            GOSLog.LogError(String.Format("{0} was not found.", _handType));
            return;
        }
        // Passing the stored list itself would copy it onto itself, so the method returns early.
        if (_targetHand == originalHand_)
        {
            return;
        }

        // The lengths must match exactly; otherwise nothing is copied.
        if (_targetHand.Count != originalHand_.Count)
        {
            GOSLog.LogError(String.Format("Different type hand data detected :: {0} is Origin Count , {1} is ParamValue Count.", originalHand_.Count, _targetHand.Count));
            return;
        }

        for (int i = 0, _max = originalHand_.Count; i < _max; ++i)
        {
            GameDefines.CardInfo _origin = originalHand_[i];
            GameDefines.CardInfo _target = _targetHand[i];

            _origin.cardShape = _target.cardShape;
            _origin.cardOrder = _target.cardOrder;
        }
    }

    /// <summary>
    /// Reusable temporary for the swap methods. It holds one card's values while the two positions
    /// exchange theirs.
    /// </summary>
    GameDefines.CardInfo swapTempInfo = new GameDefines.CardInfo();
    public void SwapPlayerHandData()
    {
        List<GameDefines.CardInfo> _middleHand = TotalHand[1];
        List<GameDefines.CardInfo> _backHand = TotalHand[2];

        GameDefines.CardInfo _originInfo;
        GameDefines.CardInfo _targetInfo;
        for (int i = 0 , _max = _middleHand.Count; i < _max; ++i)
        {
            _originInfo = _middleHand[i];
            _targetInfo = _backHand[i];

            swapTempInfo.cardShape = _originInfo.cardShape;
            swapTempInfo.cardOrder = _originInfo.cardOrder;

            _originInfo.cardShape = _targetInfo.cardShape;
            _originInfo.cardOrder = _targetInfo.cardOrder;

            _targetInfo.cardShape = swapTempInfo.cardShape;
            _targetInfo.cardOrder = swapTempInfo.cardOrder;
        }

        if (onCardSwap != null)
        {
            onCardSwap(1, 2);
        }
    }

    /// <summary>
    /// 칸을 바꾸는 함수
    /// </summary>
    /// <param name="_selectedCardLocatedHandType">드래그하는 카드의 칸</param>
    /// <param name="_selectedCardIndex">드래그하는 카드가 몇번째카드</param>
    /// <param name="_destinationCardLocatedHandType">교환할 카드의 칸</param>
    /// <param name="_destinationCardIndex">교환할 카드가 몇번째 카드</param>
    public void SwapPlayerCard(int _selectedCardLocatedHandType, int _selectedCardIndex, int _destinationCardLocatedHandType, int _destinationCardIndex)
    {
        List<GameDefines.CardInfo> _selectedCardHand = TotalHand[_selectedCardLocatedHandType];
        List<GameDefines.CardInfo> _destinationCardHand = TotalHand[_destinationCardLocatedHandType];
        // Both indices must lie in 0..Count-1 of their lines. For example, with 5 cards an index
        // of 5 or -1 is logged and nothing is swapped.
        if ((_selectedCardHand.Count - 1) < _selectedCardIndex || 0 > _selectedCardIndex)
        {
            GOSLog.LogError(String.Format("_selectedCardIndex :: Out of range : {0}", _selectedCardIndex));
            return;
        }
        if ((_destinationCardHand.Count - 1) < _destinationCardIndex || 0 > _destinationCardIndex)
        {
            GOSLog.LogError(String.Format("_destinationCardIndex :: Out of range : {0}", _destinationCardIndex));
            return;
        }

        GameDefines.CardInfo _originInfo = _selectedCardHand[_selectedCardIndex];
        GameDefines.CardInfo _targetInfo = _destinationCardHand[_destinationCardIndex];

        // Values are exchanged through swapTempInfo instead of swapping list entries, so the
        // CardInfo objects stay in place and only their shape and order move.
        swapTempInfo.cardShape = _originInfo.cardShape;
        swapTempInfo.cardOrder = _originInfo.cardOrder;

        _originInfo.cardShape = _targetInfo.cardShape;
        _originInfo.cardOrder = _targetInfo.cardOrder;

        _targetInfo.cardShape = swapTempInfo.cardShape;
        _targetInfo.cardOrder = swapTempInfo.cardOrder;
        // Both line indices are reported, and they are equal when a card moves within one line.
        if (onCardSwap != null)
        {
            onCardSwap(_selectedCardLocatedHandType, _destinationCardLocatedHandType);
        }
    }

    /// <summary>
    /// Replaces the whole line map with the one built from the byte list, so references to the old
    /// lists no longer follow the hand.
    /// </summary>
    public void SetTotalCardInfo(List<byte> _cardList)
    {
        TotalHands_ = CardIndexConvertor.Instance.GetCardDic(_cardList);

        if (onCardTotalSwap != null)
            onCardTotalSwap();
    }

    /// <summary>
    /// Copies values into the existing lists. The source must have keys 0 to 2 with at least the
    /// expected count per line, and the stored map must already exist.
    /// </summary>
    public void SetTotalCardInfo(Dictionary<int, List<GameDefines.CardInfo>> _totalHand)
    {
        int _handlineCount;
        for (int i = 0; i < 3; ++i)
        {
            List<GameDefines.CardInfo> _copyTargetHand = _totalHand[i];
            List<GameDefines.CardInfo> _originHank = TotalHands_[i];

            _handlineCount = AppUtilities.GetHandLineCardCount(i);

            for ( int j = 0, _max = _handlineCount; j < _max; ++j)
            {
                _originHank[j].cardShape = _copyTargetHand[j].cardShape;
                _originHank[j].cardOrder = _copyTargetHand[j].cardOrder;
            }
        }

        // After copying, a front line holding more than three cards is logged with the counts of
        // all three lines.
        if (3 < TotalHands_[0].Count)
        {
            GOSLog.LogError("Error Front Card Count! : " + TotalHands_[0].Count + " Middle : " + TotalHands_[1].Count + " Back : " + TotalHands_[2].Count);
        }

        //카드칸들이 바뀌었다고 이벤트로 알려주기
        if (onCardTotalSwap != null)
            onCardTotalSwap();
    }
    #endregion
}
