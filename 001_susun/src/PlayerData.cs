/*
 * Holds one seated player's profile, state and game record as public fields that other code reads
 * directly. InitializeData fills the identity and seat fields, while UpdateLevelGold,
 * ChangeUserState and UpdateRecord each overwrite only their own group later.
 */
using GameDefines;

public class PlayerData
{
    public long GSN_ = 0;
    public string NickName_ = string.Empty;
    public string picUrl_ = string.Empty;
    public long Gold_ = 0;
    public GameDefines.UserState State_;
    public int Level_ = 0;
    /// <summary>
    /// -1 until InitializeData assigns the seat index.
    /// </summary>
    public int UserSlot_ = -1;
    public int ServerIndex_ = -1;
    public int Emblem_ = -1;
    public bool IsGamePlaying_ = false;

    public float WinRatio_ = 0.0f;
    public int WinCount_ = 0;
    public long GoldGain_ = 0;
    public int AllKillCnt_ = 0;
    public int BonusCnt_ = 0;
    public int SpecialCnt_ = 0;

    /// <summary>
    /// Receives the game play count passed to UpdateRecord.
    /// </summary>
    public int PlayCounterMarker_ = 0;

    /// <summary>
    /// Leaves State_, IsGamePlaying_ and the record fields untouched, so a player who is
    /// initialized again keeps those values.
    /// </summary>
    public void InitializeData(long _Gsn, string _nick, string _picUrl, long _Gold, int _Level, int _UserSlot, int _ServerIdx, int _Emblem)
    {
        GSN_ = _Gsn;
        NickName_ = _nick;
        picUrl_ = _picUrl;
        Gold_ = _Gold;
        Level_ = _Level;
        UserSlot_ = _UserSlot;
        ServerIndex_ = _ServerIdx;
        Emblem_ = _Emblem;
    }

    public void UpdateLevelGold(int _Level, long _Gold)
    {
        Level_ = _Level;
        Gold_ = _Gold;
    }

    public void ChangeUserState(GameDefines.UserState _State)
    {
        State_ = _State;
    }

    public void UpdateRecord(int _GamePlayCount, float _WinRatio, int _WinCount, long _GoldGain, int _AllKillCnt, int _BonusCnt, int _SpecialCnt)
    {
        PlayCounterMarker_ = _GamePlayCount;
        WinRatio_ = _WinRatio;
        WinCount_ = _WinCount;
        GoldGain_ = _GoldGain;
        AllKillCnt_ = _AllKillCnt;
        BonusCnt_ = _BonusCnt;
        SpecialCnt_ = _SpecialCnt;
    }
}
