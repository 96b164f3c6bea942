// Part of the stand-in game server (not a rebuild of it): the web pages of the title and the lobby
// (new_check_title, new_friend_bribevel, new_friend_rewardinfo, new_check_lobby), with the pieces
// other pages share: a user's user_info and the versioned tables (verChk is true when the client
// sent the table's current version, and then the client reads nothing else of it).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class StandInServer
    {
        [WebPage("new_check_title")]
        object CheckTitle(WebRequest request)
        {
            User user = request.User;
            DateTime now = DateTime.Now;
            List<int> rankChannels = Data.Channels.Select(c => c.Seq)
                .Where(seq => user.RankMoney.ContainsKey(seq) && user.RankMoney[seq] > 0 && user.RankMoney[seq] == TopRankMoney(seq)).ToList();
            return new Dictionary<string, object>
            {
                { "server_time", new Dictionary<string, object> { { "NowTime", Date(now) } } },
                { "user_info", UserInfo(user) },
                { "user_group", new Dictionary<string, object>
                    {
                        { "groupId", user.GroupId }, { "nru", now < user.RegDate.AddDays(1) }, { "regDate", Date(user.RegDate) },
                        { "signMoney", Data.NewUser.Chips }, { "onMoney", Data.RefillMoney }
                    } },
                { "hands", HandsTable(request.Text("handsVer")) },
                { "channel", ChannelTable(request.Text("channelVer")) },
                { "product", ProductTable(request.Text("productVer")) },
                { "shop", ShopTable(request.Text("shopVer")) },
                { "friend_gift", FriendGiftTable(request.Text("friendVer")) },
                { "announce_info", new Dictionary<string, object> { { "Announce", Data.Announcements.Select(AnnounceInfo).ToList() } } },
                { "event_popup", Data.EventPopups.Select(e => new Dictionary<string, object>
                    {
                        { "seq", e.Seq }, { "imgUrl", ImageUrl(e.Img) }, { "linkType", e.LinkType }, { "linkUrl", e.LinkUrl },
                        { "startDate", e.StartDate }, { "endDate", e.EndDate }
                    }).ToList() },
                { "lucky_bonus", LuckyBonusTable() },
                { "hot_time", HotTimeTable() },
                { "top_ranker", TopRankerInfo() },
                { "myRankChannel", rankChannels.Count == 0 ? "none" : string.Join(",", rankChannels) }
            };
        }

        [WebPage("new_friend_bribevel")]
        object FriendList(WebRequest request)
        {
            return request.User.Friends.Select(gsn => gsn.ToString()).ToList();
        }

        [WebPage("new_friend_rewardinfo")]
        object FriendRewardInfo(WebRequest request)
        {
            User user = request.User;
            // The invites of an earlier month are over.
            if (user.InviteMonth != 0 && user.InviteMonth != ThisMonth())
            {
                user.InviteList.Clear();
                user.InviteMonth = 0;
            }
            return new Dictionary<string, object>
            {
                { "inviteCount", user.InviteCount },
                { "rewardState", string.Join(",", Data.FriendGifts.Select((gift, i) => user.InviteRewards.Contains(i) ? "true" : "false")) },
                { "inviteList", user.InviteList.ToList() },
                { "inviteMonth", user.InviteMonth }
            };
        }

        [WebPage("new_check_lobby")]
        object CheckLobby(WebRequest request)
        {
            User user = request.User;
            var data = new Dictionary<string, object>
            {
                { "product", ProductTable(request.Text("productVer")) },
                { "shop", ShopTable(request.Text("shopVer")) },
                { "mail_count", MailCount(user) },
                { "leftLuckyCnt", user.LeftLuckyCnt },
                { "refill_info", new Dictionary<string, object> { { "leftCount", user.RefillLeft }, { "lastTime", DateOrNone(user.LastRefill) } } },
                { "game_channel", Data.Channels.Select(c => SeatedIn(c.Seq)).ToList() },
                { "bonus_cooltime", new Dictionary<string, object> { { "leftCount", user.TimeBonusLeft }, { "lastTime", DateOrNone(user.NextTimeBonus) } } },
                { "rank", Data.Channels.Select(c => new Dictionary<string, object> { { "channel", c.Seq }, { "money", TopRankMoney(c.Seq) } }).ToList() },
                { "kings_order", new Dictionary<string, object>
                    {
                        { "CurrentStep", user.KingsOrder.CurrentStep }, { "State", user.KingsOrder.State }, { "EndDate", DateOrNone(user.KingsOrder.EndDate) },
                        { "CompleteCnt", user.KingsOrder.CompleteCnt }, { "ProgressCnt", user.KingsOrder.ProgressCnt }
                    } }
            };
            if (request.Text("user") == "true") data.Add("user_info", UserInfo(user));
            return data;
        }

        static Dictionary<string, object> AnnounceInfo(Announcement a)
        {
            return new Dictionary<string, object>
            {
                { "platform", a.Platform }, { "status", a.Status }, { "seq", a.Seq }, { "startDate", a.StartDate }, { "endDate", a.EndDate },
                { "repeatYN", a.Repeat ? "1" : "0" }, { "repeatSec", a.RepeatSec }, { "display_loc", a.DisplayLoc }, { "description", a.Description }
            };
        }

        List<Dictionary<string, object>> HotTimeTable()
        {
            return Data.HotTimes.Select(h => new Dictionary<string, object>
            {
                { "group_id", h.GroupId }, { "startDate", h.StartDate }, { "endDate", h.EndDate }, { "rewardPlay", h.RewardPlay }
            }).ToList();
        }

        static int ThisMonth()
        {
            return DateTime.Now.Year * 100 + DateTime.Now.Month;
        }

        static Dictionary<string, object> UserInfo(User user)
        {
            return new Dictionary<string, object>
            {
                { "level", user.Level }, { "exp", user.Exp }, { "chips", user.Chips }, { "stars", user.Stars }, { "hearts", user.Hearts },
                { "leftVideoCnt", user.LeftVideoCnt }, { "leftChVideoCnt", user.LeftChVideoCnt }, { "totalGame", user.TotalGame },
                { "profileUrl", user.ProfileUrl }, { "nickname", user.Nickname }
            };
        }

        /// <summary>A versioned table: verChk and curVer, and the table itself when the client's version is not current.</summary>
        static Dictionary<string, object> Versioned(string clientVersion, int version, string key, Func<object> table)
        {
            bool current = clientVersion == version.ToString();
            var answer = new Dictionary<string, object> { { "verChk", current }, { "curVer", version } };
            if (!current) answer.Add(key, table());
            return answer;
        }

        Dictionary<string, object> HandsTable(string clientVersion)
        {
            return Versioned(clientVersion, Data.HandsVersion, "Point", () => Data.Hands.Select(h => new Dictionary<string, object>
            {
                { "Position", h.Position }, { "Name", h.Name }, { "Point", h.Point }
            }).ToList());
        }

        Dictionary<string, object> ChannelTable(string clientVersion)
        {
            return Versioned(clientVersion, Data.ChannelsVersion, "Channel", () => Data.Channels.Select(c => new Dictionary<string, object>
            {
                { "seq", c.Seq }, { "name", c.Name }, { "tableMoney", c.TableMoney }, { "minMoney", c.MinMoney }, { "maxMoney", c.MaxMoney },
                { "fee", c.Fee }, { "autoRefill", c.AutoRefill }
            }).ToList());
        }

        Dictionary<string, object> ProductTable(string clientVersion)
        {
            return Versioned(clientVersion, Data.ProductsVersion, "Products", () => Data.Products.ToDictionary(p => p.Pid, p => (object)new Dictionary<string, object>
            {
                { "div", p.Div }, { "sType", p.SType }, { "GiftCnt", p.GiftCnt }, { "imgUrl", ImageUrl(p.Img) }, { "post", p.Post }, { "delDay", p.DelDay }
            }));
        }

        Dictionary<string, object> ShopTable(string clientVersion)
        {
            return Versioned(clientVersion, Data.ShopVersion, "ShopItems", () => Data.Shop.Select(s => new Dictionary<string, object>
            {
                { "div", s.Div }, { "channel", s.Channel }, { "icon", s.Icon }, { "sType", s.SType }, { "sPercent", s.SPercent },
                { "realGiftCnt", s.RealGiftCnt }, { "oriGiftCnt", s.OriGiftCnt }, { "buyCash", s.BuyCash }, { "startDate", s.StartDate },
                { "endDate", s.EndDate }, { "Products", s.Product }, { "ord", s.Ord }
            }).ToList());
        }

        Dictionary<string, object> FriendGiftTable(string clientVersion)
        {
            return Versioned(clientVersion, Data.FriendGiftsVersion, "Gift", () => Data.FriendGifts.Select(g => new Dictionary<string, object>
            {
                { "Cnt", g.Cnt }, { "product", g.Product }, { "addProduct", g.AddProduct }
            }).ToList());
        }

        Dictionary<string, object> LuckyBonusTable()
        {
            var config = new Dictionary<string, object> { { "maxCount", Data.LuckyBonus.MaxCount } };
            var maxReward = new Dictionary<string, object>();
            for (int i = 0; i < Data.LuckyBonus.Wheels.Count; i++)
            {
                LuckyWheel wheel = Data.LuckyBonus.Wheels[i];
                config.Add("Wheel" + (i + 1), wheel.Cost);
                maxReward.Add("Wheel" + (i + 1), new Dictionary<string, object> { { "maxRewardType", wheel.MaxRewardType }, { "maxReward", wheel.MaxReward } });
            }
            return new Dictionary<string, object> { { "Config", config }, { "MaxReward", maxReward } };
        }

        /// <summary>The last ranking's winner, else the data file's top ranker; gsn "-1" when there is none (the client reads the object either way).</summary>
        Dictionary<string, object> TopRankerInfo()
        {
            User winner;
            if (TopRanker == null || !Users.TryGetValue(TopRanker.Gsn, out winner))
            {
                TopRankerEntry listed = Data.TopRanker ?? new TopRankerEntry { Gsn = -1, Nickname = "", ProfileUrl = "0" };
                return new Dictionary<string, object>
                {
                    { "gsn", listed.Gsn.ToString() }, { "nickname", listed.Nickname }, { "profileUrl", listed.ProfileUrl },
                    { "memberType", listed.MemberType }, { "channel", listed.Channel }, { "money", listed.Money }
                };
            }
            return new Dictionary<string, object>
            {
                { "gsn", winner.Gsn.ToString() }, { "nickname", winner.Nickname }, { "profileUrl", winner.ProfileUrl },
                { "memberType", winner.MemberType }, { "channel", TopRanker.Channel }, { "money", TopRanker.Money }
            };
        }
    }
}
