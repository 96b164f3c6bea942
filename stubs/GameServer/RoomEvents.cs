// Part of the stand-in game server (not a rebuild of it): what a room sends beside the hand, from the
// server's own state and data file. The hot time of the user's group (Data.HotTimes) in the room
// state, at its start and end (a clock looks each second) and after each hand played in it, the
// count starting again at its RewardPlay; the King's order (User.KingsOrder) after each hand, a hand
// won counting one: state 100 at CompleteCnt (the order is then over and cleared), 255 past its end
// (the order failed, State -1); the channel ranking (User.RankMoney: a user's best gain in one hand
// there, as the client keeps it for rank 1) with NtfRankerUpdate for each player whose hand raised
// it within the ranking's places; a refill, as new_refill_recv gives, for a player under a refill
// channel's minimum; the tan tool's text as the room's next deal.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using susun.protocol.from_room;
using Reason = AppDefines.SusunErrorReason;

namespace GameServer
{
    public partial class User
    {
        /// <summary>The hot time HotTimePlays counts in: hands played since its last RewardPlay.</summary>
        public HotTime HotTime;
        public int HotTimePlays;
    }

    public partial class StandInServer
    {
        public partial class Room
        {
            /// <summary>The tan tool's deal for the next hand; null for none.</summary>
            public List<byte> NextDeck;
        }

        public partial class Seat
        {
            /// <summary>The hot time the seat was told of; null for none.</summary>
            public HotTime HotTime;
        }

        Timer clock;

        void StartClock()
        {
            clock = new Timer(_ => { lock (sync) foreach (Room room in rooms.Values) TellHotTime(room); }, null, 1000, 1000);
        }

        /// <summary>The hot time of the user's group running now; null for none.</summary>
        HotTime HotTimeOf(User user)
        {
            DateTime now = DateTime.Now;
            return Data.HotTimes.FirstOrDefault(h => h.GroupId == user.GroupId
                && DateTime.Parse(h.StartDate, CultureInfo.InvariantCulture) < now && now < DateTime.Parse(h.EndDate, CultureInfo.InvariantCulture));
        }

        static int HotTimePlays(User user, HotTime hot)
        {
            if (user.HotTime != hot) { user.HotTime = hot; user.HotTimePlays = 0; }
            return user.HotTimePlays;
        }

        /// <summary>The room state's hot-time fields (on, RewardPlay, hands played); the seat is told of it.</summary>
        (byte On, byte Reward, byte Plays) HotTimeState(Seat seat)
        {
            HotTime hot = seat.HotTime = HotTimeOf(seat.User);
            return hot == null ? ((byte)0, (byte)0, (byte)0) : ((byte)1, (byte)hot.RewardPlay, (byte)HotTimePlays(seat.User, hot));
        }

        /// <summary>Tells each user seated of a hot time that ended or began since last told.</summary>
        void TellHotTime(Room room)
        {
            foreach (Seat seat in room.Seats.Where(s => s != null && s.Session != null))
            {
                HotTime hot = HotTimeOf(seat.User);
                if (hot == seat.HotTime) continue;
                if (seat.HotTime != null) Post(seat, new NtfHotTimeStop());
                if (hot != null) Post(seat, new NtfHotTimeStart { Reward_play_count = (byte)hot.RewardPlay });
                seat.HotTime = hot;
            }
        }

        /// <summary>After a hand's results: each user's hot-time count and King's order, then the channel's ranking.</summary>
        void AfterHand(Room room, Dictionary<Seat, long> gains)
        {
            TellHotTime(room);
            int channel = ChannelOf(room).Seq;
            var raised = new HashSet<User>();
            foreach (KeyValuePair<Seat, long> gain in gains.Where(g => g.Key.Session != null))
            {
                Seat seat = gain.Key;
                User user = seat.User;
                if (seat.HotTime != null)
                {
                    int plays = HotTimePlays(user, seat.HotTime) + 1;
                    user.HotTimePlays = plays >= seat.HotTime.RewardPlay ? 0 : plays;
                    Post(seat, new NtfHotTimePlayCount { Play_count = (byte)plays });
                }
                KingsOrder order = user.KingsOrder;
                if (order.State >= 1 && order.EndDate != null)
                {
                    byte state = 1;
                    if (order.EndDate <= DateTime.Now) { state = 255; order.State = -1; }
                    else if (gain.Value > 0 && ++order.ProgressCnt >= order.CompleteCnt) { state = 100; user.KingsOrder = new KingsOrder(); }
                    Post(seat, new NtfKingsOrderInfo { Condition_cnt = (byte)order.ProgressCnt, State = state });
                }
                long best;
                if (gain.Value > (user.RankMoney.TryGetValue(channel, out best) ? best : 0) && raised.Add(user)) user.RankMoney[channel] = gain.Value;
            }
            List<(User User, int Channel, long Money)> ranking = Ranking(channel);
            for (int i = 0; i < ranking.Count; i++)
                if (raised.Contains(ranking[i].User)) PostAll(room, new NtfRankerUpdate { Gsn = ranking[i].User.Gsn, Rank = (byte)(i + 1) });
        }

        /// <summary>A refill as new_refill_recv gives, told to the room; false when none is left.</summary>
        bool Refill(Room room, Seat seat)
        {
            if (seat.User.RefillLeft <= 0) return false;
            GiveRefill(seat.User);
            PostAll(room, new NtfRefillSuccess { Short_gold = Gold(seat.User.Chips), Player_index = (byte)seat.Index });
            return true;
        }

        /// <summary>
        /// The tan tool's text as a deal in NextDeck's notation: card numbers 0 to 51 between commas or
        /// spaces, 13 a seat in server index order for one to four seats, each card once; the cards not
        /// named follow shuffled. Null when the text is not such a deal.
        /// </summary>
        List<byte> TanDeal(string text)
        {
            var cards = new List<byte>();
            foreach (string part in (text ?? "").Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                byte card;
                if (!byte.TryParse(part, NumberStyles.None, CultureInfo.InvariantCulture, out card) || card > 51 || cards.Contains(card)) return null;
                cards.Add(card);
            }
            if (cards.Count == 0 || cards.Count % 13 != 0) return null;
            return cards.Concat(Enumerable.Range(0, 52).Select(c => (byte)c).Except(cards).OrderBy(c => shuffle.Next())).ToList();
        }

        void TanTool(Room room, Seat seat, string text)
        {
            List<byte> deal = TanDeal(text);
            if (deal != null) room.NextDeck = deal;
            Post(seat, new AnsTanTool { Reason = (byte)(deal != null ? Reason.kReasonOK : Reason.kReasonSystemBounce) });
        }
    }
}
