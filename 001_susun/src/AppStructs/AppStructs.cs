/*
 * Plain data holders for game client features: attendance bonus, lucky wheel settings, mailbox and
 * friend mail, shop items and products, channels, delayed callbacks, notices, event popups, hot
 * time, rankings and king order progress. Some constructors read a Dictionary<string, object> by
 * fixed string keys, turn each value into text with ToString and then parse it as int, long or
 * DateTime, so a missing key throws KeyNotFoundException and badly formed text throws
 * FormatException. The other types take their values as positional arguments or are filled field
 * by field by their callers. No type here holds shared state or calls another, except MailPostData
 * using AppUtilities.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace AppStructs
{
    /// <summary>
    /// Has no constructor, so every field keeps its declared default until the caller assigns it.
    /// </summary>
    public class AttendanceBonusData
    {
        /// <summary>
        /// One row of a reward table: a day type label with its normal and bonus amounts.
        /// </summary>
        public class RewardTable
        {
            public string dayType = string.Empty;
            public long rewardAmount = 0;
            public long bonusRewardAmount = 0;

            /// <summary>
            /// Copies the three arguments as given, with no range or null checks.
            /// </summary>
            public RewardTable(string _dayType, long _rewardAmount, long _bonusRewardAmount)
            {
                dayType             = _dayType;
                rewardAmount        = _rewardAmount;
                bonusRewardAmount   = _bonusRewardAmount;
            }
        }

        public int attendCount  = 0;
        public bool attendComplete = false;
        public bool isAttendNowAccess = false;
        public int accReward    = 0;
        public bool bonusChk    = false;

        public string lastAttendDate = string.Empty;
        public string rewardType     = string.Empty;

        /// <summary>
        /// Both collections are created at declaration, so a new instance starts with an empty
        /// dictionary and list rather than null.
        /// </summary>
        public Dictionary<string, int>  bonusAccReward = new Dictionary<string, int>();
        public List<RewardTable>    rewardTableList = new List<RewardTable>();
    }
    /// <summary>
    /// Holds three wheel tiers side by side; the keys Wheel1, Wheel2 and Wheel3 map to the low, mid
    /// and high fields.
    /// </summary>
    public struct LuckyBonusInfo
    {
        public int MaxPlayCount;
        public int lowPlayCost;
        public int midPlayCost;
        public int highPlatCost;

        public string lowRewardType;
        public string midRewardType;
        public string highRewardType;

        public long lowRewardMaxValue;
        public long midRewardMaxValue;
        public long highRewardMaxValue;

        #region constructor
        /// <summary>
        /// Expects "Config" to be a map with maxCount, Wheel1, Wheel2 and Wheel3, and "MaxReward"
        /// to be a map whose Wheel1 to Wheel3 entries are maps with maxRewardType and maxReward. If
        /// a value is not a Dictionary&lt;string, object&gt;, the `as` cast gives null and the next
        /// index throws NullReferenceException. A struct constructor must assign every field, and
        /// all ten are assigned below.
        /// </summary>
        public LuckyBonusInfo(Dictionary<string, object> _setData)
        {
            Dictionary<string, object> playCostData = _setData["Config"] as Dictionary<string, object>;

            // Going through ToString lets the value arrive boxed as any numeric type or as a
            // string; for example, a boxed long 5 becomes "5" and then 5. Text outside the int
            // range throws OverflowException.
            MaxPlayCount    = int.Parse(playCostData["maxCount"].ToString());
            lowPlayCost     = int.Parse(playCostData["Wheel1"].ToString());
            midPlayCost     = int.Parse(playCostData["Wheel2"].ToString());
            highPlatCost    = int.Parse(playCostData["Wheel3"].ToString());

            Dictionary<string, object> maxRewardData = _setData["MaxReward"] as Dictionary<string, object>;

            Dictionary<string, object> lowMaxReward = maxRewardData["Wheel1"] as Dictionary<string, object>;

            lowRewardType       = lowMaxReward["maxRewardType"].ToString();
            // The reward maximum is parsed as long, so it can exceed the int range that the play
            // costs are limited to.
            lowRewardMaxValue   = long.Parse(lowMaxReward["maxReward"].ToString());

            Dictionary<string, object> midMaxReward = maxRewardData["Wheel2"] as Dictionary<string, object>;

            midRewardType       = midMaxReward["maxRewardType"].ToString();
            midRewardMaxValue   = long.Parse(midMaxReward["maxReward"].ToString());

            Dictionary<string, object> highMaxReward = maxRewardData["Wheel3"] as Dictionary<string, object>;

            highRewardType      = highMaxReward["maxRewardType"].ToString();
            highRewardMaxValue  = long.Parse(highMaxReward["maxReward"].ToString());
        }
        #endregion
    }

    [Serializable]    // Inspector에 표시용
    public class MailBoxFriendData
    {
        public int  listID      =   0;
        public int  stateValue  =   0;
        public string   senderID        = string.Empty;
        /// <summary>
        /// Stays DateTime.MinValue until a caller assigns it, because this class has no
        /// constructor.
        /// </summary>
        public System.DateTime expirationDate = DateTime.MinValue;          // 만료일자
    }

    public class MailFriendData
    {
        public int    memberType    = 0;
        public string senderId      = string.Empty;
        public string nickname      = string.Empty;
        public string profileUrl    = string.Empty;
        public System.DateTime expireDate = DateTime.MinValue;
        /// <summary>
        /// The only constructor always overwrites this -1 with the parsed "interaction" value.
        /// </summary>
        public int interection  = -1;   // 상호작용 여부

        /// <summary>
        /// All six keys are required. DateTime.Parse uses the current culture, so the "expireTime"
        /// text has to be in a format that culture accepts.
        /// </summary>
        public MailFriendData(Dictionary<string, object> _getData)
        {
            senderId        =   _getData["sender"].ToString();
            memberType      =   int.Parse(_getData["memberType"].ToString());
            nickname        =   _getData["nickname"].ToString();
            profileUrl      =   _getData["profileUrl"].ToString();
            expireDate      =   System.DateTime.Parse(_getData["expireTime"].ToString());
            interection     =   int.Parse(_getData["interaction"].ToString());
        }
    }
    public class MailPostData
    {
        public int    memberType    = 0;
        public string postId        = string.Empty;
        public string subject       = string.Empty;
        public System.DateTime getDate = System.DateTime.MinValue;
        public System.DateTime expireDate = System.DateTime.MinValue;
        public string content       = string.Empty;
        public string productId     = string.Empty;
        public string sender        = string.Empty;
        public string nickname      = string.Empty;
        public string profileUrl    = string.Empty;
        public bool hasGot = false;
        #region constructor
        /// <summary>
        /// The keys postId, msgText, getTime, expireTime and msgContent are required; msgText fills
        /// subject and msgContent fills content. The keys productId, sender and hasGot are
        /// optional, and their fields keep their defaults when absent.
        /// </summary>
        public MailPostData(Dictionary<string, object> _mailData)
        {
            postId      =   _mailData["postId"].ToString();
            subject     =   _mailData["msgText"].ToString();
            getDate     =   System.DateTime.Parse(_mailData["getTime"].ToString());
            expireDate  =   System.DateTime.Parse(_mailData["expireTime"].ToString());
            content     =   _mailData["msgContent"].ToString();

            if(_mailData.ContainsKey("productId"))
                productId   =   _mailData["productId"].ToString();

            // Only sender is checked. When it is present, nickname, profileUrl and memberType must
            // also be present or indexing throws.
            if(_mailData.ContainsKey("sender"))     // 친구 선물함 toa말풍선 정보
            {
                sender      =   _mailData["sender"].ToString();
                nickname    =   _mailData["nickname"].ToString();
                profileUrl  =   _mailData["profileUrl"].ToString();
                memberType  =   int.Parse(_mailData["memberType"].ToString());
            }

            if(_mailData.ContainsKey("hasGot"))         // 선물함 수신 정보 구분자 (미수신자 없음)
            {
                // When the key is absent, hasGot stays false.
                hasGot = AppUtilities.ConvertStringToBool(_mailData["hasGot"].ToString());
            }
        }
        #endregion
    }
    /// <summary>
    /// Filled by a method rather than a constructor, so an instance made with new holds empty
    /// strings and memberType 0 until SetSendMailPostData runs.
    /// </summary>
    public class SendMailPostData
    {
        public int    memberType    = 0;
        public string postId        = string.Empty;
        public string subject       = string.Empty;
        public string content       = string.Empty;
        public string receiver      = string.Empty;
        public string nickname      = string.Empty;
        public string profileUrl    = string.Empty;

        /// <summary>
        /// All seven keys are required. It uses "receiver" where the received-mail type uses
        /// "sender".
        /// </summary>
        public void SetSendMailPostData(Dictionary<string, object> _mailData)
        {
            postId      =   _mailData["postId"].ToString();
            subject     =   _mailData["msgText"].ToString();
            content     =   _mailData["msgContent"].ToString();
            receiver    =   _mailData["receiver"].ToString();
            nickname    =   _mailData["nickname"].ToString();
            profileUrl  =   _mailData["profileUrl"].ToString();
            memberType  =   int.Parse(_mailData["memberType"].ToString());
        }
    }
    #region Gift MailBox Data class
    /// <summary>
    /// Unlike MailFriendData, this is not parsed from a dictionary; its fields are set one by one.
    /// </summary>
    [Serializable]                          // Inspector에 표시용
    public class MailBoxGiftData
    {
        public int      listID          =   0;
        /// <summary>
        /// Starts at int.MinValue rather than 0, so 0 stays available as a real ID.
        /// </summary>
        public int      messageID       =   int.MinValue;
        public string   subject         =   string.Empty;
        public DateTime receivedDate    =   DateTime.MinValue;
        public DateTime expirationDate  =   DateTime.MinValue;
        public string   dateInfo        =   string.Empty;
        public string   contents        =   string.Empty;
        public string   giftID          =   string.Empty;
    }
    #endregion

    #region Note MailBox Data class
    /// <summary>
    /// Same layout as MailBoxGiftData, minus giftID and plus a confirmed flag.
    /// </summary>
    [Serializable]                          // Inspector에 표시용
    public class MailBoxNoteData
    {
        public int      listID          =   0;
        public bool     confirmed       =   false;
        public int      messageID       =   int.MinValue;
        public string   subject         =   string.Empty;
        public DateTime receivedDate    =   DateTime.MinValue;
        public DateTime expirationDate  =   DateTime.MinValue;
        public string   dateInfo        =   string.Empty;
        public string   contents        =   string.Empty;
    }
    #endregion
    /// <summary>
    /// Being a struct, it is copied on assignment, so changing a copy does not affect the stored
    /// value.
    /// </summary>
    public struct ChannelInfo
    {
        public int      seq;
        public string   name;
        public long     tableMoney;
        public long     minMoney;
        public long     maxMoney;
        public float    fee;
        public bool     canRefill;

        /// <summary>
        /// The arguments are stored in order, with no check that minMoney is at most maxMoney or
        /// that fee is in any range.
        /// </summary>
        public ChannelInfo(int _seq, string _name, long _tableMoney, long _minMoney, long _maxMoney, float _fee, bool _canRefill)
        {
            seq         =   _seq;
            name        =   _name;
            tableMoney  =   _tableMoney;
            minMoney    =   _minMoney;
            maxMoney    =   _maxMoney;
            fee         =   _fee;
            canRefill   =   _canRefill;
        }
    }

    /// <summary>
    /// A positional value type; every field is set by the constructor, with no defaults of its own.
    /// </summary>
    public struct ProductInfo
    {
        public int      div;
        public int      sType;
        public long     giftCount;

        public string   imgUrl;
        public string   postMsg;

        public int      keepDays;

        public ProductInfo(int _div, int _sType, long _giftCount, string _imgUrl, string _postMsg, int _keepDays)
        {
            div         =   _div;
            sType       =   _sType;
            giftCount   =   _giftCount;
            imgUrl      =   _imgUrl;
            postMsg     =   _postMsg;
            keepDays    =   _keepDays;
        }
    }
    /// <summary>
    /// Takes twelve positional arguments, several of the same type, so callers must keep the order
    /// exactly. buyCash is held as text while the gift counts are long.
    /// </summary>
    public struct ShopItemInfo
    {
        public int      div;
        public string   channel;
        public int      icon;
        public int      sType;
        public int      sPercent;
        public long     realGiftCount;
        public long     oriGiftCnt;
        public string   buyCash;
        public DateTime startDate;
        public DateTime endDate;
        public string   product;
        public int      ord;

        public ShopItemInfo(int _div, string _channel, int _icon, int _sType, int _sPercent, long _realGiftCount, long _oriGiftCnt, string _buyCash, DateTime _startDate, DateTime _endDate, string _product, int _ord)
        {
            div             =   _div;
            channel         =   _channel;
            icon            =   _icon;
            sType           =   _sType;
            sPercent        =   _sPercent;
            realGiftCount   =   _realGiftCount;
            oriGiftCnt      =   _oriGiftCnt;
            buyCash         =   _buyCash;
            startDate       =   _startDate;
            endDate         =   _endDate;
            product         =   _product;
            ord             =   _ord;
        }
    }

    /// <summary>
    /// Keeps a goal count with two product strings, stored as given.
    /// </summary>
    public struct InviteGiftInfo
    {
        public int    goalCount;
        public string product;
        public string addProduct;

        public InviteGiftInfo(int _goalCount, string _product, string _addProduct)
        {
            goalCount   =   _goalCount;
            product     =   _product;
            addProduct  =   _addProduct;
        }
    }

    /// <summary>
    /// Describes a callback to run after a delay, with an optional repeat interval.
    /// </summary>
    public class InvokeData
    {
        public System.Action callBack;
        public float         DelayTime;
        public float         LeftTime;
        public float         RepeatTime;

        public InvokeData(System.Action _callBack, float _delayTime)
        {
            callBack    =   _callBack;
            // The chained assignment gives both fields the same value, so a delay of 2.5 starts
            // with DelayTime and LeftTime both at 2.5. With this constructor RepeatTime stays 0.
            DelayTime   =   LeftTime    =   _delayTime;
        }

        /// <summary>
        /// The same as the two-argument constructor, plus setting RepeatTime.
        /// </summary>
        public InvokeData(System.Action _callBack, float _delayTime, float _repeatTime)
        {
            callBack    =   _callBack;
            DelayTime   =   LeftTime    =   _delayTime;
            RepeatTime  =   _repeatTime;
        }
    }
    public class NoticeInfo    // 인게임 이벤트 공지
    {
        public string   seq             = "none";
        public System.DateTime startDate    =   DateTime.MinValue;
        public System.DateTime endDate      =   DateTime.MinValue;
        public bool     isRepeat            = false;
        public float    repeatSec           = 0;
        /// <summary>
        /// The constructor does not set this, so it starts at 0 whatever repeatSec is.
        /// </summary>
        public float    leftRepeatSec       = 0;
        public int      display_loc         = 0;                    // 노출위치 (0: 이미지, 1: 텍스트)
        public string   description         = string.Empty;         // 텍스트 내용
        public bool     reserveDelete       = false;                // 삭제대기 여부
        public bool     inspect             = false;                // 검수정보

        #region constructor
        /// <summary>
        /// inspect is optional and defaults to false. reserveDelete is set to false again even
        /// though its initializer already does that.
        /// </summary>
        public NoticeInfo(string _seq, DateTime _startDate, DateTime _endDate, bool _isRepeat, float _repeatSec, int _display_loc, string _description, bool _inspect=false)
        {
            seq             =   _seq;
            startDate       =   _startDate;
            endDate         =   _endDate;
            isRepeat        =   _isRepeat;
            repeatSec       =   _repeatSec;
            display_loc     =   _display_loc;
            description     =   _description;
            inspect         =   _inspect;
            reserveDelete   =   false;
        }
        #endregion
    }

    #region 대기실 광고/Event 팝업
    /// <summary>
    /// Unlike the other classes here, this one is marked Serializable with no comment of its own.
    /// </summary>
    [Serializable]
    public class EventPopupInfo
    {
        public int      seq             = 0;
        public int      linkType        = 0;    // 0: None, 1: Promotion
        public string   imgUrl          = string.Empty;
        public string   linkUrl         = string.Empty;
        public DateTime startDate       = DateTime.MinValue;
        public DateTime endDate         = DateTime.MinValue;

        #region constructor
        /// <summary>
        /// The parameter order differs from the field order: imgUrl comes before linkType, so
        /// callers pass (seq, imgUrl, linkType, linkUrl, start, end).
        /// </summary>
        public EventPopupInfo(int _seq, string _imgUrl, int _linkType, string _linkUrl, System.DateTime _startDate, System.DateTime _endDate)
        {
            seq             = _seq;
            imgUrl          = _imgUrl;
            linkType        = _linkType;
            linkUrl         = _linkUrl;
            startDate       = _startDate;
            endDate         = _endDate;
        }
        #endregion
    }

    /// <summary>
    /// Holds an image as raw bytes together with its texture format and size, so it can be rebuilt
    /// as a Texture2D of that layout.
    /// </summary>
    [Serializable]
    public class EventSaveInfo
    {
        public int          seq         = -1;
        public string       imgUrl      = string.Empty;
        /// <summary>
        /// The defaults describe a 1x1 ARGB32 texture until real values are assigned.
        /// </summary>
        public TextureFormat texFormat  = TextureFormat.ARGB32;
        public int          texWidth    = 1;
        public int          texHeight   = 1;
        /// <summary>
        /// Null until assigned, because the empty constructor leaves it untouched.
        /// </summary>
        public byte[]       saveImg;    // byte 배열로 표시가됨...

        #region conststructor
        public EventSaveInfo()
        {
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Stores a group ID, a start and end time, and a rewardPlay count, all copied from the
    /// constructor.
    /// </summary>
    public class HotTimeData
    {
        public int      groupID;
        public DateTime startDate;
        /// <summary>
        /// This field is named EndDate, while the matching start field is startDate.
        /// </summary>
        public DateTime EndDate;
        public int      rewardPlay;

        #region constructor
        public HotTimeData(int _groupID, System.DateTime _startDate, DateTime _endDate, int _rewardPlay)
        {
            groupID         = _groupID;
            startDate       = _startDate;
            EndDate         = _endDate;
            rewardPlay      = _rewardPlay;
        }
        #endregion
    }

    /// <summary>
    /// One ranking row; the money value is a long.
    /// </summary>
    public class RankingInfo
    {
        public string   gsn;
        public string   nick;
        public int      memberType;
        public string   picUrl;
        public int      channel;
        public long     money;

        /// <summary>
        /// picUrl comes before memberType in the parameters, the reverse of the field order.
        /// </summary>
        public RankingInfo(string _gsn, string _nick, string _picUrl, int _memberType, int _channel, long _money)
        {
            gsn         =   _gsn;
            nick        =   _nick;
            picUrl      =   _picUrl;
            memberType  =   _memberType;
            channel     =   _channel;
            money       =   _money;
        }
    }

    #region 승부사 문화상품권
    /// <summary>
    /// Tracks step, state and counters for one king order entry, along with an end time.
    /// </summary>
    public class KingOrderInfo
    {
        public int          currentStep;
        public int          state;  // 0: normal, 1: select
        public int          completeCnt;
        public int          progressCnt;
        public bool         timeExtension;
        /// <summary>
        /// default(DateTime) is the same value as DateTime.MinValue.
        /// </summary>
        public DateTime     endDate         = default(DateTime);

        /// <summary>
        /// Sets each counter and flag to the value it would already have by default; endDate is
        /// left at its initializer.
        /// </summary>
        public KingOrderInfo()
        {
            currentStep     = 0;
            state           = 0;
            completeCnt     = 0;
            progressCnt     = 0;
            timeExtension   = false;
        }
    }
    #endregion
}
