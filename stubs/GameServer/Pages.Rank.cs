// Part of the stand-in game server (not a rebuild of it): the ranking pages (new_rank_info,
// new_rank_channel). A channel's ranking is its users' money won there (User.RankMoney), highest
// first; the total ranking (channel 0) takes each user's best channel. The last ranking's winner is
// TopRanker, or the data file's topRanker while the server has none.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>The data file's top ranker: the last ranking's winner as the title data carries it.</summary>
    public class TopRankerEntry
    {
        public long Gsn;
        public string Nickname;
        public string ProfileUrl;
        public int MemberType;
        public int Channel;
        public long Money;
    }

    public partial class StandInData
    {
        public TopRankerEntry TopRanker;
    }

    public partial class StandInServer
    {
        [WebPage("new_rank_info")]
        object RankInfo(WebRequest request)
        {
            int channel = (int)request.Number("channel", 0);
            Dictionary<string, object> winner = TopRankerInfo();
            // A channel's board shows the last winner only when the winner won in that channel.
            bool won = winner["gsn"].ToString() != "-1" && (channel == 0 || winner["channel"].ToString() == channel.ToString());
            return new Dictionary<string, object>
            {
                { "oldGsn", won ? winner["gsn"] : "-1" }, { "nickname", won ? winner["nickname"] : "" },
                { "profileUrl", won ? winner["profileUrl"] : "0" }, { "memberType", won ? winner["memberType"] : 0 },
                { "oldChannel", won ? winner["channel"] : -1 }, { "oldMoney", won ? winner["money"] : 0 },
                { "rank_list", Ranking(channel).Select((r, i) => new Dictionary<string, object>
                    {
                        { "rank", i + 1 }, { "gsn", r.User.Gsn.ToString() }, { "nickname", r.User.Nickname }, { "profileUrl", r.User.ProfileUrl },
                        { "memberType", r.User.MemberType }, { "channel", r.Channel }, { "money", r.Money }
                    }).ToList() }
            };
        }

        /// <summary>The leader of each channel asked for ("5,4"), or gsn "none".</summary>
        [WebPage("new_rank_channel")]
        object RankChannel(WebRequest request)
        {
            var rank = new List<object>();
            foreach (string seq in (request.Text("channel") ?? "").Split(',', System.StringSplitOptions.RemoveEmptyEntries))
            {
                int channel = int.Parse(seq);
                var leader = Ranking(channel).FirstOrDefault();
                rank.Add(leader.User == null
                    ? new Dictionary<string, object> { { "channel", channel }, { "gsn", "none" } }
                    : new Dictionary<string, object>
                    {
                        { "channel", channel }, { "gsn", leader.User.Gsn.ToString() }, { "nickname", leader.User.Nickname },
                        { "profileUrl", leader.User.ProfileUrl }, { "memberType", leader.User.MemberType }, { "money", leader.Money }
                    });
            }
            return new Dictionary<string, object> { { "rank", rank } };
        }

        /// <summary>Ranks 1 to 100 of a channel, or of all channels for 0: each user's money won there.</summary>
        List<(User User, int Channel, long Money)> Ranking(int channel)
        {
            return Users.Values
                .Select(u => u.RankMoney.Where(m => channel == 0 || m.Key == channel).OrderByDescending(m => m.Value)
                    .Select(m => (u, m.Key, m.Value)).FirstOrDefault())
                .Where(r => r.Value > 0).OrderByDescending(r => r.Value).Take(100).ToList();
        }
    }
}
