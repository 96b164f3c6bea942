// Part of the stand-in game server (not a rebuild of it): the hand played in each room, with room
// frames inside ForwardToRoomContents / ForwardFromRoomContents ([int16 category][int16 type][Thrift
// binary body], MELDARAMessageFactory's framing, with the project's susun.protocol to_room and
// from_room classes). The room seats its users by server index, and one stand-in seat when a user
// is alone (it submits its cards as dealt); each hand deals 13 cards a seat from a shuffled deck,
// takes the arrangements (ReqDone, NtfCorrection), judges them with the project's own hand rules
// (HandsJudge) and settles the channel's stake and fee, then the next hand starts. At a hand's end
// a user who reserved the exit, whose chips fell under the channel's minimum or whose connection
// dropped leaves the room.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GameDefines;
using KLP;
using susun.protocol;
using susun.protocol.from_room;
using susun.protocol.to_room;
using Thrift.Protocol;
using Thrift.Transport;
using MessageCategory = susun.protocol.MessageCategory;
using Proto = bridetia.klp.protocol;
using room_to_client = bridetia.klp.protocol.room_to_client;
using ToClient = bridetia.klp.protocol.user_gateway_to_client;

namespace GameServer
{
    public partial class StandInData
    {
        /// <summary>Experience a hand gives each seat that played it.</summary>
        public int HandExp;
        /// <summary>Experience that each level needs, from level 1 (the client's data_XP).</summary>
        public List<int> LevelExp = new List<int>();
    }

    public partial class StandInServer
    {
        /// <summary>Seconds of a hand's stages (the client's GameTimeCount).</summary>
        public float ReadySeconds = GameTimeCount.Ready, PlaySeconds = GameTimeCount.StartPlaying,
            CorrectionSeconds = GameTimeCount.GameCorrection, ResultSeconds = GameTimeCount.DisplayingResult,
            SpecialResultSeconds = GameTimeCount.DisplayingResultSpecial;
        /// <summary>The next deal's deck (13 cards a seat in server index order); null shuffles.</summary>
        public List<byte> NextDeck;
        readonly Random shuffle = new Random();

        public partial class Session
        {
            /// <summary>Closes the connection, as a dropped network does.</summary>
            public Action Close;
        }

        public partial class Room
        {
            public readonly Seat[] Seats = new Seat[4];
            public GameState State;
            /// <summary>The end of the state's key time (room seconds).</summary>
            public int StateEnd;
            /// <summary>A mission room's mission: a line, a hand and a rate (3, 0, 2 when none).</summary>
            public int MissionHand = 3, MissionJokbo, MissionRate = 2;
            internal Timer Timer;
        }

        public partial class Seat
        {
            public int Index;
            public User User;
            /// <summary>Null for the stand-in seat.</summary>
            public Session Session;
            public UserState State;
            /// <summary>The cards as dealt, and the arrangement held now.</summary>
            public List<byte> Cards, Hand;
            public bool Exit, Offline;
            public int Plays, Wins, AllKills, Bonuses, Specials;
            public long Gain;
        }

        /// <summary>The room where this user has a seat, with its hand; null for none.</summary>
        public Room TableOf(long gsn)
        {
            lock (sync) return rooms.Values.FirstOrDefault(r => r.Seats.Any(s => s != null && s.Session != null && s.Session.Room == r && s.User.Gsn == gsn));
        }

        /// <summary>Closes the user's connection from the server's side.</summary>
        public void Drop(long gsn)
        {
            lock (sync) sessions.Where(s => s.Gsn == gsn && s.Close != null).ToList().ForEach(s => s.Close());
        }

        static int Now { get { return (int)(DateTime.Now - new DateTime(1970, 1, 1, 7, 0, 0)).TotalSeconds; } }

        static bool Running(Room room) { return room.State >= GameState.Deal; }

        // A room frame from a seated user; false when the bytes are not a to_room frame.
        bool RoomFrame(Session session, byte[] frame)
        {
            if (frame == null || frame.Length < 4 || (frame[0] << 8 | frame[1]) != (int)MessageCategory.kToRoom) return false;
            Type type = typeof(ToRoomType).Assembly.GetType("susun.protocol.to_room." + ((ToRoomType)(frame[2] << 8 | frame[3])).ToString().Substring(1));
            if (type == null) return false;
            var message = (TBase)Activator.CreateInstance(type);
            message.Read(new TBinaryProtocol(new TStreamTransport(new MemoryStream(frame, 4, frame.Length - 4), null)));
            Room room = session.Room;
            if (room == null) return true;
            Seat seat = room.Seats.FirstOrDefault(s => s != null && s.Session == session);
            if (seat == null && !(message is ReqRoomStateDetail)) return true;
            Seat target;
            switch (message)
            {
                case ReqRoomStateDetail _:
                    if (seat == null) seat = Sit(room, session);
                    if (seat == null) break;
                    if (!Running(room)) Staff(room);
                    Post(seat, Detail(room, seat));
                    if (room.State == GameState.None && room.Seats.Count(s => s != null) > 1) StartReady(room);
                    break;
                case ReqRoomStateSync _:
                    var hot = HotTimeState(seat);
                    Post(seat, new NtfRoomStateSyncForNew
                    {
                        Players = Others(room, seat), Cur_key_state_end_time = room.StateEnd, Short_gold = Gold(seat.User.Chips), Level = (short)seat.User.Level,
                        Player_index = (byte)seat.Index, Player_state = (byte)seat.State, Game_state = (byte)room.State,
                        Is_hot_time = hot.On, Hot_time_reward_count = hot.Reward, Hot_time_play_count = hot.Plays
                    });
                    break;
                case ReqCards _:
                    if (room.State == GameState.GamePlaying && seat.Cards != null)
                        Post(seat, new NtfCards { Cards = seat.Hand, Mission_hand = (byte)room.MissionHand, Mission_jokbo = (byte)room.MissionJokbo, Mission_multifly = (byte)room.MissionRate });
                    else Post(seat, new AnsCardsFailed { Reason = 1 });
                    break;
                case ReqDone m:
                    if (room.State == GameState.GamePlaying && seat.State == UserState.UserState_Playing && Dealt(seat, m.Sorted_cards)) Done(room, seat, m.Sorted_cards);
                    else Post(seat, new AnsDoneFailed { Reason = 1 });
                    break;
                case NtfCorrection m:
                    if (Running(room) && seat.State == UserState.UserState_Playing && Dealt(seat, m.Cards)) seat.Hand = m.Cards;
                    break;
                case ReqResort _:
                    if (room.State != GameState.GamePlaying || seat.State != UserState.UserState_Done) Post(seat, new AnsResortFailed { Reason = 1 });
                    else
                    {
                        seat.State = UserState.UserState_Playing;
                        PostAll(room, new NtfUserResort { Player_index = (byte)seat.Index });
                    }
                    break;
                case ReqChatEmoticon m:
                    PostAll(room, new NtfChatEmoticon { Player_index = (byte)seat.Index, Emoticon_type = m.Emoticon_type });
                    break;
                case ReqUserRoomRecord m:
                    target = m.Player_index < 4 ? room.Seats[m.Player_index] : null;
                    if (target == null) Post(seat, new AnsUserRoomRecordFailed { Reason = 1 });
                    else Post(seat, new AnsUserRoomRecord
                    {
                        Win_ratio = target.Plays == 0 ? 0 : 100.0 * target.Wins / target.Plays, Short_gain_gold = Gold(target.Gain), Win_count = (short)target.Wins,
                        All_kill_count = (short)target.AllKills, Bonus_count = (short)target.Bonuses, Special_count = (short)target.Specials, Player_index = m.Player_index
                    });
                    break;
                case ReqExitReserve _:
                    seat.Exit = true;
                    PostAll(room, new NtfExitReservUser { Player_index = (byte)seat.Index });
                    if (!Running(room) || seat.Cards == null) Kick(room, seat, AppDefines.SusunErrorReason.kReasonExitReserv);
                    break;
                case ReqExitCancel _:
                    if (!seat.Exit) Post(seat, new AnsExitCancelFailed { Reason = 1 });
                    else
                    {
                        seat.Exit = false;
                        PostAll(room, new NtfExitCancelUser { Player_index = (byte)seat.Index });
                    }
                    break;
                case ReqTanTool m:
                    TanTool(room, seat, m.Tan_tool_data);
                    break;
            }
            return true;
        }

        // A user takes the first free seat; waiting while a hand runs.
        Seat Sit(Room room, Session session)
        {
            int index = Array.IndexOf(room.Seats, null);
            if (index < 0) return null;
            var seat = new Seat { Index = index, User = Users[session.Gsn], Session = session, State = Running(room) ? UserState.UserState_Waiting : UserState.UserState_None };
            room.Seats[index] = seat;
            PostAll(room, new NtfJoinUserForNew { Player = Player(seat) }, seat);
            return seat;
        }

        // One stand-in seat while a user is alone, none otherwise.
        void Staff(Room room)
        {
            Seat standIn = room.Seats.FirstOrDefault(s => s != null && s.Session == null);
            int users = room.Seats.Count(s => s != null && s.Session != null);
            Channel channel = ChannelOf(room);
            if (users == 1 && standIn == null)
            {
                int index = Array.IndexOf(room.Seats, null);
                standIn = room.Seats[index] = new Seat
                {
                    Index = index, State = UserState.UserState_None,
                    User = new User { Nickname = "Stand-in", ProfileUrl = "1", Level = Data.NewUser.Level, Exp = Data.NewUser.Exp, Chips = channel.MinMoney * 10 }
                };
                PostAll(room, new NtfJoinUserForNew { Player = Player(standIn) }, standIn);
            }
            else if (users != 1 && standIn != null)
            {
                room.Seats[standIn.Index] = null;
                PostAll(room, new NtfExitUser { Player_index = (byte)standIn.Index });
            }
            if (standIn != null && standIn.User.Chips < channel.MinMoney) standIn.User.Chips = channel.MinMoney * 10;
        }

        void StartReady(Room room)
        {
            room.State = GameState.Ready;
            room.StateEnd = Now + (int)ReadySeconds;
            foreach (Seat seat in room.Seats.Where(s => s != null)) seat.State = UserState.UserState_None;
            PostAll(room, new NtfStartReady { Curr_server_time = Now });
            Schedule(room, ReadySeconds, () => Deal(room));
        }

        void Deal(Room room)
        {
            List<Seat> seats = room.Seats.Where(s => s != null).ToList();
            if (seats.Count < 2)
            {
                room.State = GameState.None;
                PostAll(room, new NtfRoomUserWait());
                return;
            }
            List<byte> deck = room.NextDeck ?? NextDeck ?? Enumerable.Range(0, 52).Select(i => (byte)i).OrderBy(i => shuffle.Next()).ToList();
            if (room.NextDeck == null) NextDeck = null;
            room.NextDeck = null;
            room.State = GameState.GamePlaying;
            room.StateEnd = Now + (int)PlaySeconds;
            if (room.Mission)
            {
                room.MissionHand = shuffle.Next(3);
                int[] hands = room.MissionHand == 0 ? new[] { 1, 2, 4 } : new[] { 1, 2, 3, 4, 5, 6, 7 };
                room.MissionJokbo = hands[shuffle.Next(hands.Length)];
                room.MissionRate = 2 + shuffle.Next(5);
            }
            List<byte> states = room.Seats.Select(s => (byte)(s == null ? 0 : 2)).ToList();
            foreach (Seat seat in seats)
            {
                seat.Cards = deck.GetRange(13 * seat.Index, 13);
                seat.Hand = seat.Cards.ToList();
                seat.State = UserState.UserState_Playing;
                Post(seat, new NtfDeal
                {
                    Player_state_list = states, Cards = seat.Cards, Cur_key_state_end_time = room.StateEnd,
                    Mission_hand = (byte)room.MissionHand, Mission_jokbo = (byte)room.MissionJokbo, Mission_multifly = (byte)room.MissionRate
                });
            }
            Schedule(room, PlaySeconds + CorrectionSeconds, () => Finish(room));
            foreach (Seat seat in seats.Where(s => s.Session == null)) Done(room, seat, seat.Cards);
        }

        static bool Dealt(Seat seat, List<byte> cards)
        {
            return seat.Cards != null && cards != null && cards.Count == 13 && cards.OrderBy(c => c).SequenceEqual(seat.Cards.OrderBy(c => c));
        }

        void Done(Room room, Seat seat, List<byte> cards)
        {
            seat.Hand = cards;
            seat.State = UserState.UserState_Done;
            PostAll(room, new NtfUserDone { Player_index = (byte)seat.Index });
            if (room.Seats.All(s => s == null || s.State != UserState.UserState_Playing)) Finish(room);
        }

        class Judged
        {
            public bool Bad;
            public HandsName Special;
            public readonly int[] Points = new int[3];
            public readonly HandsName[] Names = new HandsName[3];
            public readonly long[] Lines = new long[3];
            public long Add;
        }

        static Judged Judge(List<byte> hand)
        {
            HandsJudgeResult result = HandsJudge.DoJudge(CardIndexConvertor.Instance.GetCardDic(hand), true);
            var judged = new Judged { Bad = result.isBadArrange(), Special = result.SpecialJokbo_ };
            for (int i = 0; i < 3; i++)
            {
                judged.Points[i] = result.GetHandsPoint(i);
                judged.Names[i] = result.GetHandResult(i);
            }
            return judged;
        }

        // The hand's results from the arrangements held: a special hand takes its rate of the stake
        // from each other seat; otherwise each line is played against each other seat for the
        // stake times the winner's bonus (and the mission rate on the mission line and hand).
        void Finish(Room room)
        {
            List<Seat> seats = room.Seats.Where(s => s != null && s.Cards != null).ToList();
            Dictionary<Seat, Judged> judged = seats.ToDictionary(s => s, s => Judge(s.Hand));
            Channel channel = ChannelOf(room);
            double fee = channel.Fee / 1000.0;
            Seat winner = seats.Where(s => judged[s].Special != HandsName.BadArrange).OrderByDescending(s => (int)judged[s].Special).FirstOrDefault();
            room.State = GameState.DisplayingResult;
            room.StateEnd = Now + (int)(winner == null ? ResultSeconds : SpecialResultSeconds);
            Schedule(room, winner == null ? ResultSeconds : SpecialResultSeconds, () => EndHand(room));
            int allKill = 255;
            if (winner != null)
            {
                HandsName name = judged[winner].Special;
                long rate = Data.Hands.Where(h => h.Position == "Special" && h.Name == name.ToString()).Select(h => (long)h.Point).FirstOrDefault();
                foreach (Seat loser in seats.Where(s => s != winner))
                    judged[winner].Add -= judged[loser].Add = -Math.Min(rate * channel.TableMoney, loser.User.Chips);
                winner.Specials++;
            }
            else
            {
                foreach (Seat a in seats)
                    foreach (Seat b in seats.Where(s => s.Index > a.Index))
                        for (int line = 0; line < 3; line++)
                        {
                            Judged ja = judged[a], jb = judged[b];
                            int sign = ja.Bad && jb.Bad ? 0 : ja.Bad ? -1 : jb.Bad ? 1 : Math.Sign(ja.Points[line] - jb.Points[line]);
                            if (sign == 0) continue;
                            Seat won = sign > 0 ? a : b;
                            long money = channel.TableMoney * Bonus(room, line, judged[won].Names[line], won);
                            (sign > 0 ? ja : jb).Lines[line] += money;
                            (sign > 0 ? jb : ja).Lines[line] -= money;
                        }
                foreach (Seat seat in seats)
                {
                    judged[seat].Add = judged[seat].Lines.Sum();
                    if (seats.Count > 1 && seats.All(o => o == seat || Enumerable.Range(0, 3).All(l => judged[seat].Bad == false
                        && (judged[o].Bad || judged[seat].Points[l] > judged[o].Points[l])))) { allKill = seat.Index; seat.AllKills++; }
                }
            }
            foreach (Seat seat in seats)
            {
                Judged j = judged[seat];
                if (j.Add > 0) j.Add -= (long)(j.Add * fee);
                seat.User.Chips = Math.Max(0, seat.User.Chips + j.Add);
                seat.User.Exp += Data.HandExp;
                seat.User.Level = Math.Max(seat.User.Level, Data.LevelExp.Count(e => seat.User.Exp >= e));
                seat.User.TotalGame++;
                seat.Plays++;
                seat.Gain += j.Add;
                if (j.Add > 0) seat.Wins++;
            }
            foreach (Seat to in room.Seats.Where(s => s != null && s.Session != null))
            {
                if (winner != null)
                {
                    Post(to, new NtfSpecialHandResult
                    {
                        Player_remain_golds = seats.ToDictionary(s => (byte)s.Index, s => Gold(s.User.Chips)),
                        Player_levels = seats.ToDictionary(s => (byte)s.Index, s => (short)s.User.Level),
                        Cards = winner.Hand, Cur_key_state_end_time = room.StateEnd, Winner_add_gold = Gold(judged[winner].Add),
                        Jokbo_type = (byte)judged[winner].Special, Winner_index = (byte)winner.Index
                    });
                    continue;
                }
                Judged mine = judged.ContainsKey(to) ? judged[to] : new Judged();
                Post(to, new NtfHandResult
                {
                    Other_results = seats.Where(s => s != to).Select(s => new PlayerGameResultInfo
                    {
                        Hand_cards = s.Hand, Player_index = (byte)s.Index, Front_result = Gold(judged[s].Lines[0]), Middle_result = Gold(judged[s].Lines[1]),
                        Back_result = Gold(judged[s].Lines[2]), Bankruptcy_hand = 255, Remain_gold = Gold(s.User.Chips), Add_gold = Gold(judged[s].Add), Level = (short)s.User.Level
                    }).ToList(),
                    Cur_key_state_end_time = room.StateEnd, Remain_gold = Gold(to.User.Chips), Level = (short)to.User.Level,
                    Front_result = Gold(mine.Lines[0]), Middle_result = Gold(mine.Lines[1]), Back_result = Gold(mine.Lines[2]),
                    All_kill_player_index = (byte)allKill, Bankruptcy_hand = 255
                });
            }
            AfterHand(room, seats.ToDictionary(s => s, s => judged[s].Add));
        }

        // Units a won line pays: the hand's bonus point for that line (1 without one), times the
        // mission rate for the mission's line and hand (hand 1: any win).
        long Bonus(Room room, int line, HandsName name, Seat won)
        {
            string position = new[] { "Front", "Middle", "Back" }[line];
            long units = Data.Hands.Where(h => h.Position == position && h.Name == name.ToString()).Select(h => (long)h.Point).FirstOrDefault();
            if (units > 0) won.Bonuses++;
            units = Math.Max(1, units);
            if (room.Mission && line == room.MissionHand && (room.MissionJokbo == 1 || room.MissionJokbo == (int)name)) units *= room.MissionRate;
            return units;
        }

        // After the results: who reserved the exit, fell under the channel's minimum (in a refill
        // channel refilled while refills are left, else with the refill limit's reason) or dropped
        // leaves; then the next hand.
        void EndHand(Room room)
        {
            Channel channel = ChannelOf(room);
            foreach (Seat seat in room.Seats.Where(s => s != null && s.Session != null).ToList())
            {
                if (seat.Offline || seat.Session.Room != room) Leave(room, seat);
                else if (seat.Exit) Kick(room, seat, AppDefines.SusunErrorReason.kReasonExitReserv);
                else if (seat.User.Chips < channel.MinMoney && !(channel.AutoRefill && Refill(room, seat)))
                    Kick(room, seat, channel.AutoRefill ? AppDefines.SusunErrorReason.kReasonLimitRefillCount : AppDefines.SusunErrorReason.kReasonNotAutoRefillChannel);
            }
            foreach (Seat seat in room.Seats.Where(s => s != null)) seat.Cards = null;
            room.State = GameState.None;
            if (room.Members.Count == 0) return;
            Staff(room);
            if (room.Seats.Count(s => s != null) > 1) StartReady(room);
            else PostAll(room, new NtfRoomUserWait());
        }

        void Kick(Room room, Seat seat, AppDefines.SusunErrorReason reason)
        {
            Post(seat, new NtfKickOutInfomation { Reason = (byte)reason });
            Send(seat.Session, ToClient.MessageType.kNtfLeaveRoom, new ToClient.NtfLeaveRoom { Reason = Proto.RemoveUserReason.kFromRoomContents });
            Leave(room, seat);
        }

        void Leave(Room room, Seat seat)
        {
            room.Seats[seat.Index] = null;
            if (seat.Session.Room == room) LeaveRoom(seat.Session);
            PostAll(room, new NtfExitUser { Player_index = (byte)seat.Index });
            if (room.Members.Count == 0) room.Timer?.Dispose();
        }

        // A dropped connection keeps its seat until the hand's end, for the user to log in again.
        bool KeepSeat(Session session)
        {
            Seat seat = session.Room?.Seats.FirstOrDefault(s => s != null && s.Session == session);
            if (seat != null) seat.Offline = true;
            return seat != null;
        }

        // At a login, the seat the user's dropped connection kept: the new session takes it.
        bool Reattach(Session session)
        {
            Room room = TableOf(session.Gsn);
            Seat seat = room?.Seats.FirstOrDefault(s => s != null && s.Offline && s.User.Gsn == session.Gsn);
            if (seat == null) return false;
            room.Members[room.Members.IndexOf(seat.Session)] = session;
            seat.Session = session;
            seat.Offline = false;
            session.Room = room;
            return true;
        }

        NtfRoomStateDetailForNew Detail(Room room, Seat seat)
        {
            var hot = HotTimeState(seat);
            return new NtfRoomStateDetailForNew
            {
                Players = Others(room, seat), Cur_key_state_end_time = room.StateEnd, Cur_server_time = Now, Room_number = room.Number,
                Short_gold = Gold(seat.User.Chips), Level = (short)seat.User.Level, Player_index = (byte)seat.Index, Player_state = (byte)seat.State,
                Game_state = (byte)room.State, Max_user = (byte)room.MaxUser,
                Is_hot_time = hot.On, Hot_time_reward_count = hot.Reward, Hot_time_play_count = hot.Plays, Is_mission = (byte)(room.Mission ? 1 : 0)
            };
        }

        List<PlayerForNew> Others(Room room, Seat seat)
        {
            return room.Seats.Where(s => s != null && s != seat).Select(Player).ToList();
        }

        static PlayerForNew Player(Seat seat)
        {
            return new PlayerForNew
            {
                Player_index = (byte)seat.Index, Player_gsn = seat.User.Gsn, Nick = seat.User.Nickname, Img_url = seat.User.ProfileUrl,
                Level = (short)seat.User.Level, Gold = Gold(seat.User.Chips), Emblem_channel_id = 0, Player_state = (byte)seat.State
            };
        }

        Channel ChannelOf(Room room)
        {
            return Data.Channels.FirstOrDefault(c => c.Seq == room.CategoryId) ?? Data.Channels[0];
        }

        // Chips as the protocol carries them: a value and a power of ten.
        static ShortGold Gold(long chips)
        {
            byte expression = 0;
            for (; chips > int.MaxValue || chips < int.MinValue; expression++) chips /= 10;
            return new ShortGold { Gold_value = (int)chips, Gold_expression = expression };
        }

        void Post(Seat seat, TBase message)
        {
            if (seat.Session == null || seat.Offline || seat.Session.Room == null || !seat.Session.Room.Seats.Contains(seat)) return;
            var frame = new MemoryStream();
            frame.Write(BytesConversion.GetNetworkBytes((short)MessageCategory.kFromRoom), 0, 2);
            frame.Write(BytesConversion.GetNetworkBytes((short)Enum.Parse<FromRoomType>("k" + message.GetType().Name)), 0, 2);
            message.Write(new TBinaryProtocol(new TStreamTransport(null, frame)));
            Send(seat.Session, room_to_client.MessageType.kForwardFromRoomContents, new room_to_client.ForwardFromRoomContents { Contents_message = frame.ToArray() });
        }

        void PostAll(Room room, TBase message, Seat except = null)
        {
            foreach (Seat seat in room.Seats.Where(s => s != null && s != except)) Post(seat, message);
        }

        // Runs the step under the server's lock after the delay, unless another step replaced it.
        void Schedule(Room room, float seconds, Action step)
        {
            room.Timer?.Dispose();
            Timer timer = null;
            timer = room.Timer = new Timer(state => { lock (sync) if (room.Timer == timer) step(); }, null, (int)(seconds * 1000), Timeout.Infinite);
        }
    }
}
