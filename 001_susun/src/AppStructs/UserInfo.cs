/*
 * Holds the logged-in user's account data and stats, plus a smaller profile record for other
 * users. The shown values go through property setters that all call Updated, so a listener on
 * DataUpdateCallBack is told after every single assignment. Setting several values in a row raises
 * the callback once per value, and it fires even when the new value equals the old one.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace AppStructs
{
    /// <summary>
    /// The logged-in user. Setting a shown value (level, exp, chips, stars, hearts, lucky count,
    /// nickname, avatar) raises DataUpdateCallBack, which the lobby screens redraw from.
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// A single Action: assigning with = replaces any earlier listener, while += adds another.
        /// It runs synchronously on whatever thread calls the setter.
        /// </summary>
        public Action DataUpdateCallBack;

        public string uid       = string.Empty;     // GSN
        public string mid       = string.Empty;     // membership id
        public string ssKey     = string.Empty;     // session key / id token
        public int    memberType = 0;               // KLP.MembershipType, 0 before any login

        public bool memberGuest     { get { return memberType == (int)KLP.MembershipType.kMemberShipTypeBribevel; } }
        public bool memberBBMGuest  { get { return memberType == (int)KLP.MembershipType.kMemberShipTypeFB; } }
        public bool memberBBM       { get { return memberType == (int)KLP.MembershipType.kMemberShipTypeBribevelClient; } }
        public bool memberGoogle    { get { return memberType == (int)KLP.MembershipType.kMemberShipTypeGoogle; } }

        string _nickName = string.Empty;
        Sprite _profileSprite;
        /// <summary>
        /// Writing these backing fields directly skips DataUpdateCallBack. Code inside the class
        /// that wants the screens redrawn has to go through the properties.
        /// </summary>
        int _level, _exp, _stars, _hearts, _leftLuckyCount;
        long _chips;
        /// <summary>
        /// Each setter stores the value first and notifies afterwards, so a listener reading the
        /// property already sees the new value.
        /// </summary>
        public string nickName      { get { return _nickName; }       set { _nickName = value; Updated(); } }
        public Sprite profileSprite { get { return _profileSprite; }  set { _profileSprite = value; Updated(); } }
        public int    level         { get { return _level; }          set { _level = value; Updated(); } }
        public int    exp           { get { return _exp; }            set { _exp = value; Updated(); } }
        public long   chips         { get { return _chips; }          set { _chips = value; Updated(); } }
        public int    stars         { get { return _stars; }          set { _stars = value; Updated(); } }
        public int    hearts        { get { return _hearts; }         set { _hearts = value; Updated(); } }
        public int    leftLuckyCount { get { return _leftLuckyCount; } set { _leftLuckyCount = value; Updated(); } }

        /// <summary>
        /// The fields from here on are plain fields with no setter logic. Changing them never
        /// raises DataUpdateCallBack, so a screen showing them needs another trigger to refresh.
        /// </summary>
        public string picUrl        = string.Empty;
        public int    leftWatchCount;
        public int    leftChWatchCount;
        public int    leftChargeCount;
        public DateTime lastChargTime = DateTime.MinValue;
        public int    totalPlayCount;
        public int    winCount;
        public long   accruedChips;
        public int    bestChipGet;
        public int    specialCount;
        public int    groupId;
        public bool   isNRU;
        public DateTime regDate     = DateTime.MinValue;
        public int    inviteCount;
        public List<bool> inviteGetGiftList = new List<bool>();
        public List<int>  rankerChannelList = new List<int>();
        public Dictionary<int, int> emblem  = new Dictionary<int, int>();     // channel -> count

        void Updated()
        {
            // Checks only for null. A listener that throws therefore propagates out of the setter
            // after the new value is already stored.
            if (DataUpdateCallBack != null) DataUpdateCallBack();
        }
    }

    /// <summary>
    /// Another user as the friend, invite and mail lists show them.
    /// </summary>
    public class UserProfileInfo
    {
        public string   userId;
        public string   mid;
        public string   nickName;
        public int      memberType;
        public string   picUrl;
        public long     chips;
        public DateTime sendAbleTime = DateTime.MinValue;   // next time a heart may be sent

        /// <summary>
        /// sendAbleTime is not set here and stays at DateTime.MinValue, which is earlier than any
        /// real time, until something assigns it after construction.
        /// </summary>
        public UserProfileInfo(string _userId, string _mid, string _nickName, int _memberType, string _picUrl, long _chips, int _reserved)
        {
            userId      = _userId;
            mid         = _mid;
            nickName    = _nickName;
            memberType  = _memberType;
            picUrl      = _picUrl;
            chips       = _chips;
        }
    }
}
