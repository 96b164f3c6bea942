// Part of the stand-in game server (not a rebuild of it): its state. A record per user, made at the
// user's first login from the GSN, and the server's tables, loaded at start from the stand-in's own
// data file (standin-data.json). Pages read and change this state under the server's lock
// (SyncRoot); what a request changes stays changed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public partial class User
    {
        public long Gsn;
        public int MemberType;
        public string Nickname;
        /// <summary>One digit "0".."9" is a default avatar's index; anything else is an image URL.</summary>
        public string ProfileUrl;
        public int Level;
        public int Exp;
        public long Chips;
        public int Stars;
        public int Hearts;
        public int LeftVideoCnt;
        public int LeftChVideoCnt;
        public int LeftLuckyCnt;
        public int TotalGame;
        public int GroupId;
        public DateTime RegDate;
        public HashSet<long> Friends = new HashSet<long>();
        /// <summary>Friends invited in all; the friend-gift rewards are reached by this count.</summary>
        public int InviteCount;
        /// <summary>GSNs invited in the month InviteMonth (yyyyMM, 0 for none).</summary>
        public List<string> InviteList = new List<string>();
        public int InviteMonth;
        /// <summary>Indexes into the friend-gift table of the rewards already received.</summary>
        public HashSet<int> InviteRewards = new HashSet<int>();
        public List<Mail> Mail = new List<Mail>();
        public int RefillLeft;
        public DateTime? LastRefill;
        public int TimeBonusLeft;
        /// <summary>When the next time bonus can be taken; null for now.</summary>
        public DateTime? NextTimeBonus;
        /// <summary>Money won per channel seq in the current ranking.</summary>
        public Dictionary<int, long> RankMoney = new Dictionary<int, long>();
        public KingsOrder KingsOrder = new KingsOrder();
    }

    public class Mail
    {
        public long Id;
        /// <summary>"gift", "heart" or "msg".</summary>
        public string Kind;
        public bool Read;
        public long FromGsn;
        public string Product;
        public string Text;
        public DateTime Sent;
    }

    public class KingsOrder
    {
        public int CurrentStep;
        public int State;
        public DateTime? EndDate;
        public int CompleteCnt;
        public int ProgressCnt;
    }

    /// <summary>The last ranking's winner (top_ranker).</summary>
    public class Ranker
    {
        public long Gsn;
        public int Channel;
        public long Money;
    }

    /// <summary>The data file's shape (standin-data.json; keys are these names in camelCase).</summary>
    public partial class StandInData
    {
        public string RankUpdateStart;
        public string RankUpdateEnd;
        public NewUser NewUser;
        /// <summary>Chips under which a user may take a refill (user_group.onMoney).</summary>
        public long RefillMoney;
        public int HandsVersion;
        public List<HandPoint> Hands = new List<HandPoint>();
        public int ChannelsVersion;
        public List<Channel> Channels = new List<Channel>();
        public int ProductsVersion;
        public List<Product> Products = new List<Product>();
        public int ShopVersion;
        public List<ShopItem> Shop = new List<ShopItem>();
        public int FriendGiftsVersion;
        public List<FriendGift> FriendGifts = new List<FriendGift>();
        public LuckyBonus LuckyBonus;
        public List<Announcement> Announcements = new List<Announcement>();
        public List<EventPopup> EventPopups = new List<EventPopup>();
        public List<HotTime> HotTimes = new List<HotTime>();
        public List<Banner> Banners = new List<Banner>();
    }

    public class NewUser
    {
        /// <summary>The nickname is this and the GSN.</summary>
        public string Nickname;
        public int Level;
        public int Exp;
        /// <summary>Also the welcome money (user_group.signMoney).</summary>
        public long Chips;
        public int Stars;
        public int Hearts;
        public int VideoCount;
        public int ChannelVideoCount;
        public int LuckyCount;
        public int GroupId;
        public int RefillCount;
        public int TimeBonusCount;
    }

    public class HandPoint
    {
        /// <summary>"Front", "Middle", "Back" or "Special".</summary>
        public string Position;
        /// <summary>A GameDefines.HandsName name.</summary>
        public string Name;
        public int Point;
    }

    public class Channel
    {
        public int Seq;
        public string Name;
        public long TableMoney;
        public long MinMoney;
        public long MaxMoney;
        /// <summary>Per mille of the winnings.</summary>
        public int Fee;
        public bool AutoRefill;
    }

    public class Product
    {
        public string Pid;
        public int Div;
        public int SType;
        public long GiftCnt;
        /// <summary>Image name, served at /img/NAME.png.</summary>
        public string Img;
        public string Post;
        public int DelDay;
    }

    public class ShopItem
    {
        public int Div;
        /// <summary>Channel seqs joined by '/'.</summary>
        public string Channel;
        public int Icon;
        public int SType;
        public int SPercent;
        public long RealGiftCnt;
        public long OriGiftCnt;
        public string BuyCash;
        public string StartDate;
        public string EndDate;
        /// <summary>The product id (a Pid of Products).</summary>
        public string Product;
        public int Ord;
    }

    public class FriendGift
    {
        /// <summary>Invites needed.</summary>
        public int Cnt;
        public string Product;
        public string AddProduct;
    }

    public class LuckyBonus
    {
        public int MaxCount;
        /// <summary>Three wheels, low to high.</summary>
        public List<LuckyWheel> Wheels;
    }

    public class LuckyWheel
    {
        /// <summary>Hearts per play.</summary>
        public int Cost;
        public string MaxRewardType;
        public long MaxReward;
    }

    public class Announcement
    {
        public int Seq;
        public int Platform;
        public int Status;
        public string StartDate;
        public string EndDate;
        public bool Repeat;
        public int RepeatSec;
        public int DisplayLoc;
        public string Description;
    }

    public class EventPopup
    {
        public int Seq;
        public string Img;
        public int LinkType;
        public string LinkUrl;
        public string StartDate;
        public string EndDate;
    }

    public class HotTime
    {
        public int GroupId;
        public string StartDate;
        public string EndDate;
        public int RewardPlay;
    }

    public class Banner
    {
        public string Img;
        public string LinkType;
        public string StartDate;
        public string EndDate;
    }

    public partial class StandInServer
    {
        /// <summary>The users by GSN.</summary>
        public readonly Dictionary<long, User> Users = new Dictionary<long, User>();
        /// <summary>The tables from the data file.</summary>
        public StandInData Data;
        /// <summary>Notices to all users, by mail id (mail_count.allMsg).</summary>
        public readonly List<Mail> Notices = new List<Mail>();
        /// <summary>The last ranking's winner; null for none.</summary>
        public Ranker TopRanker;

        /// <summary>Lock this to read or change the state while the server runs.</summary>
        public object SyncRoot { get { return sync; } }

        void LoadData()
        {
            string file = options.DataFile ?? Path.Combine(Path.GetDirectoryName(typeof(StandInServer).Assembly.Location), "standin-data.json");
            var json = new JsonSerializerOptions
            {
                IncludeFields = true, PropertyNameCaseInsensitive = true,
                ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true
            };
            Data = JsonSerializer.Deserialize<StandInData>(File.ReadAllText(file), json);
        }

        /// <summary>The user with this GSN, made from the data file's NewUser at the first login.</summary>
        public User UserFor(long gsn, int memberType)
        {
            User user;
            if (Users.TryGetValue(gsn, out user)) return user;
            NewUser fresh = Data.NewUser;
            user = new User
            {
                Gsn = gsn, MemberType = memberType, Nickname = fresh.Nickname + gsn, ProfileUrl = (Math.Abs(gsn) % 10).ToString(),
                Level = fresh.Level, Exp = fresh.Exp, Chips = fresh.Chips, Stars = fresh.Stars, Hearts = fresh.Hearts,
                LeftVideoCnt = fresh.VideoCount, LeftChVideoCnt = fresh.ChannelVideoCount, LeftLuckyCnt = fresh.LuckyCount,
                GroupId = fresh.GroupId, RegDate = DateTime.Now, RefillLeft = fresh.RefillCount, TimeBonusLeft = fresh.TimeBonusCount
            };
            Users.Add(gsn, user);
            return user;
        }

        /// <summary>Users seated in rooms of the channel with this seq.</summary>
        int SeatedIn(int channelSeq)
        {
            return rooms.Values.Where(r => r.CategoryId == channelSeq).Sum(r => r.Members.Count);
        }

        /// <summary>The most money won in the channel's current ranking; 0 for none.</summary>
        long TopRankMoney(int channelSeq)
        {
            return Users.Values.Select(u => u.RankMoney.ContainsKey(channelSeq) ? u.RankMoney[channelSeq] : 0).DefaultIfEmpty(0).Max();
        }

        /// <summary>The image names the data refers to, each served at /img/NAME.png.</summary>
        IEnumerable<string> ImageNames()
        {
            return Data.Banners.Select(b => b.Img).Concat(Data.EventPopups.Select(e => e.Img)).Concat(Data.Products.Select(p => p.Img));
        }
    }
}
