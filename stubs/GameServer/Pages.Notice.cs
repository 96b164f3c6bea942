// Part of the stand-in game server (not a rebuild of it): what the server tells the lobby on its own,
// as NtfBribevelBusinessContents pushes to every logged-in user ({"ntf": ...}): a notice
// (SystemAnnounce; status 4 is maintenance, which sends everyone back to the title), a special hand
// won somewhere (SystemBroadcastSP), the hot-time table (SystemHottime); and new_bill_bannerlog, the log
// of ad banners shown, answered without keeping it.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using web_gateway_to_client = bridetia.klp.protocol.web_gateway_to_client;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>A new notice, or a change of one by its seq (status 1 new, 2 changed, 3 removed, 4 maintenance), told to everyone.</summary>
        public void Announce(Announcement notice)
        {
            lock (sync)
            {
                Data.Announcements.RemoveAll(a => a.Seq == notice.Seq);
                if (notice.Status != 3) Data.Announcements.Add(notice);
                Dictionary<string, object> ntf = AnnounceInfo(notice);
                ntf.Add("ntf", "SystemAnnounce");
                Push(ntf);
            }
        }

        /// <summary>Tells everyone that the user won money with a special hand (idx 11 and up).</summary>
        public void BroadcastSpecialHand(long gsn, int idx, long money)
        {
            lock (sync)
                Push(new Dictionary<string, object>
                {
                    { "ntf", "SystemBroadcastSP" }, { "gsn", gsn.ToString() }, { "profileUrl", Users[gsn].ProfileUrl }, { "idx", idx }, { "money", money }
                });
        }

        /// <summary>Tells everyone the hot-time table (Data.HotTimes) as it is now.</summary>
        public void PushHotTimes()
        {
            lock (sync) Push(new Dictionary<string, object> { { "ntf", "SystemHottime" }, { "hot_time", HotTimeTable() } });
        }

        void Push(Dictionary<string, object> ntf)
        {
            byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(ntf));
            foreach (Session session in sessions.Where(s => s.LoggedIn))
                Send(session, web_gateway_to_client.MessageType.kNtfBribevelBusinessContents,
                    new web_gateway_to_client.NtfBribevelBusinessContents { Business_contents_message = body });
        }

        [WebPage("new_bill_bannerlog")]
        object BannerLog(WebRequest request)
        {
            return new Dictionary<string, object> { { "getResult", 1 } };
        }
    }
}
