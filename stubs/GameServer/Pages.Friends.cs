// Part of the stand-in game server (not a rebuild of it): the friends' and profiles' web pages
// (new_friend_pmanglist, new_friend_players, new_friend_pmanginvite, new_friend_pmangdelete,
// new_user_visitor, new_user_profile). A friend added is in the user's Friends (new_friend_bribevel
// reads them too), at most MaxFriends; the players are the other users the server knows.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class User
    {
        public int WinCount;
        public int BestChip;
        public int SpecialCount;
        /// <summary>Medals won, by channel seq (0 for the total).</summary>
        public Dictionary<int, int> Emblems = new Dictionary<int, int>();
    }

    public partial class StandInServer
    {
        const int MaxFriends = 30;

        [WebPage("new_friend_pmanglist")]
        object FriendPmangList(WebRequest request)
        {
            User user = request.User;
            return user.Friends.Where(Users.ContainsKey).Select(gsn =>
            {
                DateTime next;
                return new Dictionary<string, object>
                {
                    { "gsn", gsn.ToString() }, { "nickname", Users[gsn].Nickname }, { "memberType", Users[gsn].MemberType },
                    { "profileUrl", Users[gsn].ProfileUrl }, { "chips", Users[gsn].Chips },
                    { "expireTime", user.NextHeart.TryGetValue(gsn, out next) ? Date(next) : "none" }
                };
            }).ToList();
        }

        [WebPage("new_friend_players")]
        object FriendPlayers(WebRequest request)
        {
            return Users.Values.Where(u => u.Gsn != request.User.Gsn).Take(MaxFriends).Select(u => new Dictionary<string, object>
            {
                { "gsn", u.Gsn.ToString() }, { "nickname", u.Nickname }, { "memberType", u.MemberType }, { "profileUrl", u.ProfileUrl }, { "memberId", "none" }
            }).ToList();
        }

        /// <summary>getResult 1 added, -1 a friend already, -2 the list is full, -3 no such user.</summary>
        [WebPage("new_friend_pmanginvite")]
        object FriendInvite(WebRequest request)
        {
            HashSet<long> friends = request.User.Friends;
            long gsn = request.Number("friend", 0);
            int result = !Users.ContainsKey(gsn) ? -3 : friends.Contains(gsn) ? -1 : friends.Count >= MaxFriends ? -2 : 1;
            if (result == 1) friends.Add(gsn);
            return new Dictionary<string, object> { { "getResult", result } };
        }

        /// <summary>getResult 1 removed, -1 not a friend.</summary>
        [WebPage("new_friend_pmangdelete")]
        object FriendDelete(WebRequest request)
        {
            return new Dictionary<string, object> { { "getResult", request.User.Friends.Remove(request.Number("friend", 0)) ? 1 : -1 } };
        }

        [WebPage("new_user_visitor")]
        object UserVisitor(WebRequest request)
        {
            return ProfileOf(Users[request.Number("visitor", 0)]);
        }

        [WebPage("new_user_profile")]
        object UserProfile(WebRequest request)
        {
            return ProfileOf(request.User);
        }

        static Dictionary<string, object> ProfileOf(User user)
        {
            return new Dictionary<string, object>
            {
                { "level", user.Level }, { "exp", user.Exp }, { "accStars", user.Stars }, { "accChips", user.Chips },
                { "totalGame", user.TotalGame }, { "winCount", user.WinCount }, { "bestChip", user.BestChip }, { "spCount", user.SpecialCount },
                { "emblem", user.Emblems.Select(e => new Dictionary<string, object> { { "channel", e.Key }, { "cnt", e.Value } }).ToList() }
            };
        }
    }
}
