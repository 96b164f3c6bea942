using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameDefines;
using GameServer;
using KLP;
using susun.protocol.from_room;
using susun.protocol.to_room;
using Thrift.Protocol;
using Thrift.Transport;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Susun.Tests.KlpTestKit;

// G8 Play a hand (and the tan tool), G10 In the room, G24 Missions, G12 recommendation after going
// broke and refill, G20 ranking, G22 King's order and G23 hot time in the room: run from the start
// against the stand-in server's room, where a lone user plays the stand-in's seat.
[Collection("engine")]
public class RoomGameTests
{
    static InGameMgr Game { get { return InGameMgr.Instance; } }

    static T Part<T>(Component root, string name) where T : Component
    {
        return root.GetComponentsInChildren<T>(true).First(c => c.name == name);
    }

    // The stand-in's next deck: these cards to seat 0, those to seat 1, the rest after them.
    static List<byte> Deck(params int[] cards)
    {
        return cards.Concat(Enumerable.Range(0, 52).Except(cards)).Select(c => (byte)c).ToList();
    }

    // The three lines, each in card order: Done sends each line sorted its own way.
    static string Lines(List<byte> hand)
    {
        return string.Join("|", new[] { hand.Take(3), hand.Skip(3).Take(5), hand.Skip(8) }.Select(l => string.Join(",", l.OrderBy(c => c))));
    }

    // A second user: the project's KLP client, quick-joined to the channel (missions on, as the
    // game client's default) and seated by its room state request; room frames as the client frames them.
    internal static IKLPClient SecondUser(StandInServer server, string uid, int channel)
    {
        IKLPClient other = Login(server, uid);
        other.Send(new ReqRandomJoinRoom { CategoryID = (CategoryID)channel, RoomOption = "susun\0__{\"private_room\":0,\"max_user\":4,\"mission\":1}" });
        WaitMessage<AnsRandomJoinRoom>(other);
        Post(other, new ReqRoomStateDetail());
        Receive<NtfRoomStateDetailForNew>(other);
        return other;
    }

    internal static void Post(IKLPClient client, TBase message)
    {
        var frame = new MemoryStream();
        frame.Write(BytesConversion.GetNetworkBytes((short)susun.protocol.MessageCategory.kToRoom), 0, 2);
        frame.Write(BytesConversion.GetNetworkBytes((short)Enum.Parse<ToRoomType>("k" + message.GetType().Name)), 0, 2);
        message.Write(new TBinaryProtocol(new TStreamTransport(null, frame)));
        client.Send(new ForwardToRoomContents { ContentsMessage = frame.ToArray() });
    }

    internal static T Receive<T>(IKLPClient client) where T : TBase, new()
    {
        short type = (short)Enum.Parse<FromRoomType>("k" + typeof(T).Name);
        byte[] frame = (byte[])((ForwardFromRoomContents)WaitEvent(client, e => e.Message is ForwardFromRoomContents f
            && BytesConversion.GetHostInt16(((byte[])f.ContentsMessage).Skip(2).Take(2).ToArray()) == type).Message).ContentsMessage;
        T message = new T();
        message.Read(new TBinaryProtocol(new TStreamTransport(new MemoryStream(frame, 4, frame.Length - 4), null)));
        return message;
    }

    // Seat 0 gets low cards, a run and three aces; seat 1 a pair, three queens and a flush.
    static readonly List<byte> FirstDeal = Deck(51, 38, 12, 13, 1, 28, 44, 20, 3, 17, 32, 47, 9, 24, 37, 0, 10, 23, 36, 14, 15, 39, 40, 42, 46, 48);

    static void UntilCombine()
    {
        GameKit.Until(() => Game.NowUiState == InGameMgr.InGameUiState.Combine);
    }

    // The board shows each seat's chips and level as the stand-in left them.
    static void AssertBoardShows(StandInServer.Room room)
    {
        foreach (StandInServer.Seat seat in room.Seats.Where(s => s != null))
        {
            int slot = PlayerGameDataMgr.Instance.GetUserSlot(seat.Index);
            UserProfile profile = Game.UiCTR_Board.userProfileController.userProfiles[slot];
            Assert.Equal(AppUtilities.GetDisplayChip(seat.User.Chips), Part<Text>(profile, "moneyText").text);
            Assert.Equal((slot == 3 ? "" : "Lv.") + seat.User.Level, Part<Text>(profile, "userLevel").text);
        }
    }

    [Fact]
    public void G8_PlaysAHandToItsResultsThenASpecialHand()
    {
        using (GameKit game = new GameKit())
        {
            game.Server.ReadySeconds = 1;
            game.Server.ResultSeconds = 4;
            game.Server.NextDeck = FirstDeal;
            game.ToRoom(1001, 1);
            UntilCombine();
            StandInServer.Room room = game.Server.TableOf(1001);
            PlayerGameDataMgr data = PlayerGameDataMgr.Instance;
            Assert.Equal(room.Seats[0].Cards.OrderBy(c => c), CardIndexConvertor.Instance.DicToArrayList(data.TotalHand).OrderBy(c => c));
            GameObject warning = Part<Transform>(Game.UiCTR_Combine, "badArrangeObj").gameObject;
            Text middle = Part<Text>(Part<HandsObject>(Game.UiCTR_Combine, "Middle"), "jockbo_Text");

            // Dealt in order, the run in the middle beats the aces behind it: a bad arrangement,
            // which Done refuses with a toast, sending nothing.
            Assert.True(warning.activeSelf);
            Assert.Equal("Straight", middle.text);
            GameKit.Click("btn_done");
            Assert.Equal(TableDataMgr.Instance.GetLocalizedTextFromKey("LK_031"), Part<Text>(UiRootMgr.Instance.ToastTooltip, "lbl_Toast").text);
            Assert.Equal(UserState.UserState_Playing, room.Seats[0].State);
            // An ace swapped into the middle, as the card objects swap cards.
            data.SwapPlayerCard(1, 0, 2, 2);
            Assert.False(warning.activeSelf);
            Assert.Equal("HighCard", middle.text);
            GameKit.Click("btn_autoSort");
            Assert.True(warning.activeSelf);
            GameKit.Click("btn_recommend");
            Assert.False(warning.activeSelf);
            List<byte> arranged = CardIndexConvertor.Instance.DicToArrayList(data.TotalHand);

            GameKit.Click("btn_done");
            GameKit.Until(() => Game.NowUiState == InGameMgr.InGameUiState.Compare);
            Assert.Equal(Lines(arranged), Lines(room.Seats[0].Hand));
            GameKit.Advance(() => Game.NowUiState == InGameMgr.InGameUiState.Result, 20);
            EngineHost.Advance(2f);
            Assert.Equal(2, room.Seats[0].User.Level);
            AssertBoardShows(room);

            // The next hand deals seat 0 a dragon: the special hand's own result.
            game.Server.NextDeck = Deck(0, 14, 28, 42, 4, 18, 32, 46, 8, 22, 36, 50, 12);
            long before = room.Seats[0].User.Chips;
            UntilCombine();
            GameKit.Click("btn_done");
            GameKit.Until(() => Game.isSpecialHand);
            Assert.True(Part<SpecialHandResultCutscene>(Game.UiCTR_Compare, "SpecialHand").gameObject.activeInHierarchy);
            GameKit.Advance(() => Game.NowUiState == InGameMgr.InGameUiState.Result, 10);
            Assert.True(room.Seats[0].User.Chips > before);
            AssertBoardShows(room);
        }
    }

    [Fact]
    public void G8_TappedCardsArrangeTheHand()
    {
        using (GameKit game = new GameKit())
        {
            game.Server.ReadySeconds = 1;
            game.Server.NextDeck = FirstDeal;
            game.ToRoom(1001, 1);
            UntilCombine();
            // A tap selects a card, a second tap on it lets it go; a tap on another swaps the two:
            // the ace into the middle, as in G8's hand.
            GameKit.Click("M0");
            GameKit.Click("M0");
            Assert.Null(Game.UiCTR_Combine.clickCardObject);
            GameKit.Click("M0");
            GameKit.Click("B2");
            Assert.False(Part<Transform>(Game.UiCTR_Combine, "badArrangeObj").gameObject.activeSelf);
            Assert.Equal("HighCard", Part<Text>(Part<HandsObject>(Game.UiCTR_Combine, "Middle"), "jockbo_Text").text);
        }
    }

    [Fact]
    public void G8_TimeOverSendsTheSortedHandAndOutOfTurnRequestsAreRefused()
    {
        using (GameKit game = new GameKit())
        {
            game.Server.ReadySeconds = 1;
            game.Server.PlaySeconds = 6;
            game.Server.NextDeck = FirstDeal;
            game.ToRoom(1001, 1);
            UntilCombine();
            StandInServer.Seat seat = game.Server.TableOf(1001).Seats[0];

            // A waiting seat's Done and a cancel with no exit reserved are refused.
            IKLPClient other = SecondUser(game.Server, "2002", 1);
            Post(other, new ReqDone { Sorted_cards = seat.Cards });
            Assert.Equal(1, Receive<AnsDoneFailed>(other).Reason);
            Post(other, new ReqExitCancel());
            Assert.Equal(1, Receive<AnsExitCancelFailed>(other).Reason);

            // Time over: the hand is sorted and sent as a correction, and it is played as sent.
            GameKit.Until(() => Game.NowUiState != InGameMgr.InGameUiState.Combine);
            List<byte> sorted = CardIndexConvertor.Instance.DicToArrayList(PlayerGameDataMgr.Instance.TotalHand);
            GameKit.Until(() => Game.NowUiState == InGameMgr.InGameUiState.Compare);
            Assert.Equal(sorted, seat.Hand);
            Assert.Equal(UserState.UserState_Playing, seat.State);
            other.Close(false);
        }
    }

    [Fact]
    public void G8_AfterDoneTheUserReArrangesWhileAnotherArrangesAndTheTanToolAnswers()
    {
        using (GameKit game = new GameKit())
        {
            // A second user plays a hand against the stand-in seat while the game client watches;
            // the next hand deals to both users, the client FirstDeal's seat 0 cards.
            game.Server.ReadySeconds = 1;
            game.Server.ResultSeconds = 1;
            IKLPClient other = SecondUser(game.Server, "2002", 1);
            List<byte> first = Receive<NtfDeal>(other).Cards;
            game.ToRoom(1001, 1);
            StandInServer.Seat seat = game.Server.TableOf(1001).Seats.First(s => s != null && s.User.Gsn == 1001);
            List<byte> deck = FirstDeal.Skip(13).ToList();
            deck.InsertRange(13 * seat.Index, FirstDeal.Take(13));
            game.Server.NextDeck = deck;

            // The tan tool's editor (a super-pass user's on the phones; anyone's here) sends its line.
            GameKit.Click("btn_tan");
            GameKit.Type("editorChat", "tan");
            GameKit.Until(() => GameKit.Find<Text>("lbl_Toast")?.text == "Tan Tool : " + AppDefines.SusunErrorReason.kReasonSystemBounce);

            Post(other, new ReqDone { Sorted_cards = first });
            List<byte> dealt = Receive<NtfDeal>(other).Cards;
            UntilCombine();
            // Only a seat that is done may re-arrange.
            Post(other, new ReqResort());
            Assert.Equal(1, Receive<AnsResortFailed>(other).Reason);
            PlayerGameDataMgr.Instance.SwapPlayerCard(1, 0, 2, 2);
            GameKit.Click("btn_done");
            GameKit.Until(() => seat.State == UserState.UserState_Done && GameKit.Find<Button>("btn_resort") != null);
            List<byte> done = seat.Hand;
            GameKit.Click("btn_resort");
            Assert.Equal(seat.Index, Receive<NtfUserResort>(other).Player_index);
            Assert.Equal(UserState.UserState_Playing, seat.State);
            UntilCombine();
            GameKit.Click("btn_recommend");
            List<byte> held = CardIndexConvertor.Instance.DicToArrayList(PlayerGameDataMgr.Instance.TotalHand);
            GameKit.Click("btn_done");
            GameKit.Until(() => seat.State == UserState.UserState_Done);
            Assert.NotEqual(Lines(done), Lines(seat.Hand));
            Assert.Equal(Lines(held), Lines(seat.Hand));
            Post(other, new ReqDone { Sorted_cards = dealt });
            GameKit.Until(() => Game.NowUiState == InGameMgr.InGameUiState.Compare);
            other.Close(false);
        }
    }

    [Fact]
    public void G10_EmoticonsRecordsAndGuidesInTheRoom()
    {
        using (GameKit game = new GameKit())
        {
            // A second user plays a hand against the stand-in seat; the game client joins to watch.
            game.Server.ReadySeconds = 1;
            IKLPClient other = SecondUser(game.Server, "2002", 1);
            List<byte> dealt = Receive<NtfDeal>(other).Cards;
            game.ToRoom(1001, 1);
            StandInServer.Room room = game.Server.TableOf(2002);
            int slot = PlayerGameDataMgr.Instance.GetUserSlot(room.Seats.First(s => s != null && s.User.Gsn == 2002).Index);

            // The guides open over the board.
            GameKit.Until(() => GameKit.Find<Button>("btn_specialGuide") != null);
            GameKit.Click("btn_specialGuide");
            EngineHost.RunFrames(1);
            InGameSpecialGuide special = Part<InGameSpecialGuide>(Game, "SpecialGuide");
            Assert.True(special.gameObject.activeSelf);
            Assert.Equal("X13", Part<Text>(special, "lbl_RateDragon").text);
            GameKit.Click("btn_ruleGuide");
            Assert.True(Part<InGameSpecialGuide>(Game, "RuleGuide").gameObject.activeSelf);

            // An emoticon reaches the other seat (one in 2 s of real time since the start is sent);
            // the other's texticon shows at its seat.
            GameKit.Until(() => Time.realtimeSinceStartup > 2);
            GameKit.Click("btn_emoticon");
            GameKit.Click("btn_emoticon0");
            Assert.Equal(Game.emoticonImage[0], Part<Image>(Game.UiCTR_Board, "emoticonImageObj3").sprite);
            NtfChatEmoticon chat = Receive<NtfChatEmoticon>(other);
            Assert.Equal(room.Seats.First(s => s != null && s.User.Gsn == 1001).Index, chat.Player_index);
            Assert.Equal((byte)EmoticonType.kEmoticon0, chat.Emoticon_type);
            Post(other, new ReqChatEmoticon { Emoticon_type = (byte)EmoticonType.kTexticon1 });
            Text texticon = Part<Text>(Game.UiCTR_Board, "texticonText" + slot);
            GameKit.Until(() => texticon.text == TableDataMgr.Instance.GetLocalizedTextFromKey(constTexticonData.kTexticon1ID));

            // After the hand, the other's record as the server keeps it.
            Post(other, new ReqDone { Sorted_cards = dealt });
            GameKit.Until(() => Game.NowUiState == InGameMgr.InGameUiState.Compare);
            GameKit.Advance(() => Game.NowUiState == InGameMgr.InGameUiState.Result, 20);
            StandInServer.Seat seat = room.Seats.First(s => s != null && s.User.Gsn == 2002);
            GameKit.Click("Profile" + slot);
            Text wins = Part<Text>(Part<UserRecordInfo>(Game.UiCTR_Board, "UserRecords_" + slot), "lblWinInfo_");
            GameKit.Until(() => wins.text.Contains("WIN"));
            Assert.Equal(seat.Wins + " WIN (" + (100.0 * seat.Wins / seat.Plays).ToString("F2") + "%)", wins.text);
            other.Close(false);
        }
    }

    [Fact]
    public void G10_LeavesAfterTheHandOrChangesRoom()
    {
        using (GameKit game = new GameKit())
        {
            game.Server.ReadySeconds = 1;
            game.Server.ResultSeconds = 1;
            game.Server.NextDeck = FirstDeal;
            game.ToRoom(1001, 1);
            UntilCombine();
            StandInServer.Seat seat = game.Server.TableOf(1001).Seats[0];

            // Leaving reserved, cancelled, reserved again: back to the lobby after the hand.
            GameKit.Click("btn_exit");
            GameKit.Until(() => GameKit.Find<Button>("btn_exitCancel") != null);
            Assert.True(seat.Exit);
            GameKit.Click("btn_exitCancel");
            GameKit.Until(() => GameKit.Find<Button>("btn_exit") != null);
            Assert.False(seat.Exit);
            GameKit.Click("btn_exit");
            GameKit.Click("btn_recommend");
            GameKit.Click("btn_done");
            GameKit.Until(() => GameKit.Scene == "NewOutGame" && GameKit.Find<ChannelController>("Root_Lobby") != null);
            Assert.Equal(AppDefines.SusunErrorReason.kReasonExitReserv, ServerConnectMgr.Instance.LastKickOutInfo_);
            Assert.Null(game.Server.TableOf(1001));

            // Watching another user's hand, the user changes room: a new quick join in the channel.
            IKLPClient other = SecondUser(game.Server, "2002", 1);
            Receive<NtfDeal>(other);
            GameKit.EnterRoom(1);
            StandInServer.Room watched = game.Server.TableOf(1001);
            other.Send(new ReqLeaveRoom());
            GameKit.Until(() => game.Server.TableOf(2002) == null);
            GameKit.Until(() => GameKit.Find<Button>("btn_shiftRoom") != null);
            GameKit.Click("btn_shiftRoom");
            GameKit.Until(() => game.Server.TableOf(1001) != watched && game.Server.TableOf(1001) != null && !Game.isSkipingPacketByAttach_);
            Assert.Equal(watched.CategoryId, game.Server.TableOf(1001).CategoryId);
            other.Close(false);
        }
    }

    [Fact]
    public void G10_PausesAndReconnectsIntoTheRoom()
    {
        using (GameKit game = new GameKit())
        {
            game.Server.ReadySeconds = 1;
            game.Server.NextDeck = FirstDeal;
            game.ToRoom(1001, 1);
            UntilCombine();
            StandInServer.Seat seat = game.Server.TableOf(1001).Seats[0];
            PlayerGameDataMgr.Instance.SwapPlayerCard(1, 0, 2, 2);

            // A pause sends the arrangement held; the resume asks for the room's state again.
            EngineHost.Pause(true);
            Assert.True(Game.isSkipingPacketByAttach_);
            GameKit.Until(() => seat.Hand.SequenceEqual(CardIndexConvertor.Instance.DicToArrayList(PlayerGameDataMgr.Instance.TotalHand)));
            EngineHost.Pause(false);
            GameKit.Until(() => !Game.isSkipingPacketByAttach_);

            // The connection drops and, paused meanwhile, the client reconnects into its seat.
            game.Server.Drop(1001);
            GameKit.Until(() => !ServerConnectMgr.Instance.isConnectServer);
            EngineHost.Pause(true);
            GameKit.Until(() => ServerConnectMgr.Instance.isLoginServer && seat.Session != null && !seat.Offline);
            EngineHost.Pause(false);
            EngineHost.RunFrames(2);
            Assert.Equal("SusunGame", GameKit.Scene);
            GameKit.Until(() => !Game.isSkipingPacketByAttach_);
            GameKit.Click("btn_done");
            GameKit.Until(() => Game.NowUiState == InGameMgr.InGameUiState.Compare);
            Assert.Equal(UserState.UserState_Done, seat.State);
        }
    }

    [Fact]
    public void G24_AMissionRoomDealsAMissionHand()
    {
        using (GameKit game = new GameKit())
        {
            game.Server.ReadySeconds = 1;
            game.ToSettledLobby(1001);
            // The mission-room choice (a hidden button off Android) toggles and is kept.
            Button choice = Part<Button>(GameKit.Find<MenuController>("Root_Menu"), "btn_joinMisi");
            choice.onClick.Invoke();
            Assert.Equal(0, PlayerPrefs.GetInt("MisiRoomJoin", -1));
            choice.onClick.Invoke();
            Assert.Equal(1, PlayerPrefs.GetInt("MisiRoomJoin", -1));

            GameKit.EnterRoom(1);
            StandInServer.Room room = game.Server.TableOf(1001);
            Assert.True(room.Mission);
            Assert.True(Game.isMisiRoom);
            UntilCombine();
            // The banner shows the mission's line, hand and rate.
            Assert.Equal(new[] { "Front", "Middle", "Back" }[room.MissionHand], Part<Text>(Game.UiCTR_Board, "misiHandText").text);
            Assert.Equal(JOKBO_NAME_STR.Mission_[room.MissionJokbo], Part<Text>(Game.UiCTR_Board, "misiJokboText").text);
            Assert.Equal("misiRatioSpriteList" + (room.MissionRate - 2), Part<Image>(Game.UiCTR_Board, "misiRatioimg").sprite.name);
            Assert.Equal("MissionRatioSpriteList_" + (room.MissionRate - 2), Part<Image>(Game.UiCTR_Combine, "imgMissionRatio").sprite.name);
        }
    }

    [Fact]
    public void G12_GoingBrokeRecommendsAVideoAProductOrTheLobby()
    {
        using (GameKit game = new GameKit())
        {
            game.Server.ReadySeconds = 1;
            game.Server.ResultSeconds = 1;
            // Seat 0 gets high cards and a pair of aces; the stand-in's seat kings, a full house and a straight flush.
            game.Server.NextDeck = Deck(0, 14, 28, 42, 5, 19, 33, 9, 48, 10, 24, 38, 25, 11, 37, 50, 8, 21, 34, 39, 26, 43, 44, 45, 46, 47);
            User user = game.ToRoom(1001, 2, u => u.Chips = 5000);
            UntilCombine();
            GameKit.Click("btn_done");

            // Broke under the channel's minimum, the user is sent out with that reason.
            GameKit.Until(() => GameKit.Find<ProductRecommendationMgr>("Pan_PopupAdvice") != null);
            Assert.Equal(0, user.Chips);
            Assert.Equal(AppDefines.SusunErrorReason.kReasonNotAutoRefillChannel, ServerConnectMgr.Instance.LastKickOutInfo_);
            Assert.Null(game.Server.TableOf(1001));
            ProductRecommendationMgr advice = GameKit.Find<ProductRecommendationMgr>("Pan_PopupAdvice");
            EngineHost.RunFrames(1);
            Assert.Equal("IDR " + AppUtilities.GetCommaNumber(15000), Part<Text>(advice, "productBtnGold1").text);

            // The video: the channel videos left come from the server; the ads stand-in plays none.
            user.LeftChVideoCnt = 2;
            GameKit.Click("btn_video");
            GameKit.Until(() => ServerConnectMgr.Instance.UserGameInfo.leftChWatchCount == 2);
            // Buying: billing is unavailable off the phones, the purchase fails and the chips stay.
            GameKit.Click("btn_buy");
            Assert.Equal(TableDataMgr.Instance.GetLocalizedTextFromKey("LD_017"), Part<Text>(UiRootMgr.Instance.Dialog, "lbl_Alert").text);
            Assert.Equal(0, user.Chips);
            GameKit.Click("btn_alertOk");
            GameKit.Click("btn_toLobby");
            GameKit.Until(() => GameKit.Scene == "NewOutGame" && GameKit.Find<MenuController>("Root_Menu") != null);
        }
    }

    // Seat 0's dragon, a special hand that wins whatever the other seat holds.
    static readonly int[] Dragon = { 0, 14, 28, 42, 4, 18, 32, 46, 8, 22, 36, 50, 12 };

    // The hand dealt, played as dealt to its results on the board.
    static void PlayHand()
    {
        UntilCombine();
        GameKit.Click("btn_done");
        GameKit.Until(() => Game.NowUiState == InGameMgr.InGameUiState.Compare);
        GameKit.Advance(() => Game.NowUiState == InGameMgr.InGameUiState.Result, 20);
    }

    static void LeaveToLobby()
    {
        GameKit.Click("btn_exit");
        GameKit.Until(() => GameKit.Scene == "NewOutGame" && GameKit.Find<MenuController>("Root_Menu") != null && GameKit.Find<ChannelController>("Root_Lobby") != null);
        EngineHost.RunFrames(2);
    }

    static string Toast { get { return GameKit.Find<Text>("lbl_Toast")?.text; } }

    [Fact]
    public void G23_AHotTimeInTheRoomCountsTheHandsPlayedInIt()
    {
        using (GameKit game = new GameKit())
        {
            game.Server.ReadySeconds = 1;
            game.Server.NextDeck = Deck(Dragon);
            User user = game.ToRoom(1001, 1);
            HottimeIngameController panel = Part<HottimeIngameController>(Game.UiCTR_Board, "hottimeIngameCtrl");
            ImgNumFont_Mgr count = Part<ImgNumFont_Mgr>(panel, "countingNum"), reward = Part<ImgNumFont_Mgr>(panel, "maxCountNum");

            // A hot time of the user's group begins while the user is seated; a hand reaches its reward count.
            var hot = new HotTime { GroupId = 1, RewardPlay = 1, StartDate = DateTime.Now.AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss"), EndDate = "2099-01-01 00:00:00" };
            lock (game.Server.SyncRoot) game.Server.Data.HotTimes.Add(hot);
            GameKit.Until(() => reward.GetImageString() == "1");
            PlayHand();
            Assert.Equal("1", count.GetImageString());
            // The count starts again; the hot time ends and its panel goes.
            GameKit.Until(() => count.GetImageString() == "0");
            Assert.Equal(0, user.HotTimePlays);
            lock (game.Server.SyncRoot) hot.EndDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            GameKit.Until(() => !panel.gameObject.activeSelf);
        }
    }

    [Fact]
    public void G22_AHandWonCountsTowardTheKingsOrder()
    {
        using (GameKit game = new GameKit())
        {
            game.Server.ReadySeconds = 1;
            game.Server.SpecialResultSeconds = 4;
            game.Server.NextDeck = Deck(Dragon);
            User user = game.ToRoom(1001, 1, u => u.KingsOrder = new KingsOrder
                { State = 1, CurrentStep = 31, EndDate = DateTime.Now.AddMinutes(30), CompleteCnt = 2, ProgressCnt = 1 });
            KingsOrderInGame order = Game.UiCTR_Board.kingsOrderCtrl;
            Assert.Equal("(1/2)", Part<Text>(order, "missionCntText").text);
            PlayHand();
            Assert.Equal("(2/2)", Part<Text>(order, "missionCntText").text);
            Assert.True(Part<Animator>(order, "successEff").gameObject.activeSelf);
            // The order is done: the server keeps none and the lobby shows none.
            Assert.Equal(0, user.KingsOrder.State);
            LeaveToLobby();
            Assert.Null(GameKit.Find<KingsOrderOutGameController>("kingsOrderOutGameCtrl"));
        }
    }

    [Fact]
    public void G20_AHandWonEntersTheChannelsRankingOnTheBoardAndTheRankingBoard()
    {
        using (GameKit game = new GameKit())
        {
            game.Server.ReadySeconds = 1;
            game.Server.SpecialResultSeconds = 4;
            game.Server.NextDeck = Deck(Dragon);
            lock (game.Server.SyncRoot) game.Server.UserFor(2001, 1).RankMoney[1] = 1000;
            User user = game.ToRoom(1001, 1);
            GameObject marker = Game.UiCTR_Board.userProfileController.Obj_RankInList[3];
            Assert.False(marker.activeSelf);
            PlayHand();
            Assert.True(marker.activeSelf);

            LeaveToLobby();
            GameKit.Click("btn_ranking");
            GameKit.Until(() => GameKit.Find<RankingboardItem>("rank2") != null);
            GameKit.Click("btn_tabCh1");
            GameKit.Until(() => GameKit.Find<RankingboardItem>("rank2") != null && Part<Text>(GameKit.Find<RankingboardItem>("rank1"), "nickname0").text == "Player1001");
            Assert.Equal(AppUtilities.GetDisplayChip(user.RankMoney[1], true), Part<Text>(GameKit.Find<RankingboardItem>("rank1"), "money0").text);
        }
    }

    [Fact]
    public void G12_APlayerUnderTheMinimumIsRefilledInTheRoom()
    {
        using (GameKit game = new GameKit())
        {
            game.Server.ReadySeconds = 1;
            game.Server.ResultSeconds = 3;
            // Seat 0 loses each line to the stand-in seat's kings, full house and straight flush: 10
            // stakes, in a room without missions.
            game.Server.NextDeck = Deck(0, 14, 28, 42, 5, 19, 33, 9, 48, 10, 24, 38, 25, 11, 37, 50, 8, 21, 34, 39, 26, 43, 44, 45, 46, 47);
            User user = game.ToSettledLobby(1001, u => u.Chips = 1500);
            ServerConnectMgr.Instance.MisiRoomJoin = false;
            GameKit.EnterRoom(1);
            PlayHand();
            GameKit.Until(() => Toast == TableDataMgr.Instance.GetLocalizedTextFromKey("LD_015"));
            Assert.Equal(500 + game.Server.Data.RefillChips, user.Chips);
            Assert.Equal(game.Server.Data.NewUser.RefillCount - 1, user.RefillLeft);
            AssertBoardShows(game.Server.TableOf(1001));
        }
    }

    [Fact]
    public void G8_TheTanToolStacksTheRoomsNextDeal()
    {
        using (GameKit game = new GameKit())
        {
            game.ToRoom(1001, 1);
            GameKit.Click("btn_tan");
            GameKit.Type("editorChat", "0,1,2");
            GameKit.Until(() => Toast == "Tan Tool : " + AppDefines.SusunErrorReason.kReasonSystemBounce);
            GameKit.Type("editorChat", string.Join(",", Dragon));
            GameKit.Until(() => Toast == "Tan Tool : " + AppDefines.SusunErrorReason.kReasonOK);
            UntilCombine();
            Assert.Equal(Dragon.OrderBy(c => c), CardIndexConvertor.Instance.DicToArrayList(PlayerGameDataMgr.Instance.TotalHand).Select(c => (int)c).OrderBy(c => c));
        }
    }
}
