namespace GameDefines {
    /// <summary>
    /// Hand names. The values are sent as bytes, index JOKBO_NAME_STR and are printed in the point
    /// string; the rate tables look names up by ToString, so no value has a second name but None.
    /// </summary>
    public enum HandsName
    {
        BadArrange = 0,
        None = 0,
        HighCard = 1,
        OnePair = 2,
        TwoPairs = 3,
        ThreeOfaKind = 4,
        Straight = 5,
        Flush = 6,
        FullHouse = 7,
        FourOfaKind = 8,
        StraightFlush = 9,
        RoyalFlush = 10,
        ThreeFlushes,
        ThreeStraights,
        SixPairs,
        FourThrice,
        Dragon,
        RoyalDragon,
        allbadArrangement,
    }

    /// <summary>
    /// Row keys of a 13-card hand as plain ints.
    /// </summary>
    public struct HandLines
    {
        public static readonly int Front = 0;
        public static readonly int Middle = 1;
        public static readonly int Back = 2;
    }
    public enum HandLine { Front, Middle, Back }
    public enum HAND_LINE { FRONT, MIDDLE, BACK }
    /// <summary>
    /// THREE is the last row's index, where the result presentation starts counting down.
    /// </summary>
    public enum HandType { Front, Middle, Back, THREE = Back }
    public enum HandUIType { Bad, GoodHandBonus }
    public enum HandState { HandState_Bad, HandState_Good, HandState_AllCardGood }

    /// <summary>
    /// Room states as the server sends them, in the order a round runs.
    /// </summary>
    public enum GameState { None, Ready, Deal, GamePlaying, LastFiveSec, Correct, DisplayingResult }
    /// <summary>
    /// Player states as the server sends them: 1 waits for the next round.
    /// </summary>
    public enum UserState { UserState_None, UserState_Waiting, UserState_Playing, UserState_Done }

    /// <summary>
    /// The local player always sits in slot 3.
    /// </summary>
    public struct CONSTANTS
    {
        public static readonly int MY_USER_SLOT = 3;
    }
    public enum GameDistance { MySelf = 3 }
    public enum PlayerPosType { ME = 3, MAX = 4 }
    public enum GameResult { kWin, kLose, kError }

    /// <summary>
    /// Card shapes; the higher index wins between equal orders. A card index is shape * 13 + order.
    /// </summary>
    public enum CardShape { Diamond, Club, Heart, Spade }
    public struct CardShapes
    {
        public static readonly int ElementsCount = 4;
    }

    /// <summary>
    /// kEmoticon0..7 index the emoticon images; the texticons follow.
    /// </summary>
    public enum EmoticonType
    {
        kEmoticon0, kEmoticon1, kEmoticon2, kEmoticon3, kEmoticon4, kEmoticon5, kEmoticon6, kEmoticon7,
        kTexticon0, kTexticon1, kTexticon2, kTexticon3,
    }
}
