// Part of the stand-in game server (not a rebuild of it): the web page of the room's invite panel,
// new_user_roominvite: the profiles of the users it names (user: their GSNs), for the invite list.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class StandInServer
    {
        [WebPage("new_user_roominvite")]
        object RoomInvite(WebRequest request)
        {
            object users;
            request.Args.TryGetValue("user", out users);
            return ((users as List<object>) ?? new List<object>()).Select(gsn => long.Parse(gsn.ToString())).Where(Users.ContainsKey).Select(gsn => Users[gsn])
                .Select(u => new Dictionary<string, object>
                {
                    { "gsn", u.Gsn.ToString() }, { "memberId", u.Gsn.ToString() }, { "nickname", u.Nickname },
                    { "memberType", u.MemberType }, { "profileUrl", u.ProfileUrl }, { "chip", u.Chips }
                }).ToList();
        }
    }
}
