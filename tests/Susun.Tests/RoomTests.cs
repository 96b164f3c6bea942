/*
 * Runs the room entry paths from the lobby: quick join on a channel card, creating a room from the
 * friends hub, searching by room number, and invitations in both directions. The game client is
 * driven by GameKit clicks, while the other users are KLP clients logged in through KlpTestKit.
 * This lets the server's RoomOf and TableOf be checked against what the board shows. The helpers
 * wrap the repeated steps: opening the hub, marking the user signed in, typing a number on the
 * keypad, and checking each seat's nickname once the room state has been applied.
 */
using System.Collections.Generic;
using System.Linq;
using GameServer;
using KLP;
using MiniJSON;
using Susun.Tests;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// G4 quick join, G5 create a room, G6 search a room by number, G7 the play-with-friend hub, G11
// invitations: the start run against the stand-in server, a KLP client as the other user.
[Collection("engine")]
public class RoomTests
{
    // The channel wheel's card of the channel with this seq.
    static ChannelItem Card(int seq)
    {
        // First throws when no card has that channelID.
        return Object.FindObjectsOfType<ChannelItem>().First(c => c.channelID == seq);
    }

    static void OpenHub()
    {
        GameKit.Click("channelPlayWithFriendItem");
        // Two frames let the hub build its panels before they are looked up.
        EngineHost.RunFrames(2);
    }

    // A desktop login is a guest's (TitleController.DebugLogin); a Google login (Android) leaves this.
    static void SignedIn()
    {
        // Set after the login; the hub reads it each time it opens.
        ServerConnectMgr.Instance.UserGameInfo.memberType = (int)MembershipType.kMemberShipTypeGoogle;
    }

    static void EnterNumber(int number)
    {
        // Each digit is a keypad button named after it. For example, 305 clicks btn_3, btn_0 and
        // btn_5, then btn_Enter.
        foreach (char digit in number.ToString()) GameKit.Click("btn_" + digit);
        GameKit.Click("btn_Enter");
    }

    static long RoomIdOf(GameKit game, long gsn)
    {
        // .Value throws when the user is not in any room.
        return game.Server.RoomOf(gsn).Value.Id;
    }

    // Once the room state came, the board shows each seat's nickname at that seat's slot.
    static void AssertSeats(GameKit game, long gsn)
    {
        // Waits until the client stops skipping packets after attaching, so the room state has
        // been applied before the labels are read.
        GameKit.Until(() => InGameMgr.Instance != null && !InGameMgr.Instance.isSkipingPacketByAttach_);
        foreach (StandInServer.Seat seat in game.Server.TableOf(gsn).Seats.Where(s => s != null))
        {
            // The server's seat index is mapped to the board's local slot through GetUserSlot,
            // because the two can differ.
            UserProfile profile = InGameMgr.Instance.UiCTR_Board.userProfileController.userProfiles[PlayerGameDataMgr.Instance.GetUserSlot(seat.Index)];
            Assert.Equal(seat.User.Nickname, profile.GetComponentsInChildren<Text>(true).First(t => t.name == "userNickName").text);
        }
    }

    [Fact]
    public void G4_AChannelCardSeatsTheUserAndAClosedOneGivesItsToast()
    {
        using (GameKit game = new GameKit())
        {
            game.ToLobby("1001");
            // disableSet is the closed card's button. It is clicked directly and answers with the
            // LC_010 toast.
            Card(4).GetComponentsInChildren<Button>(false).First(b => b.name == "disableSet").onClick.Invoke();
            Assert.Equal(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_010"), GameKit.Find<Text>("lbl_Toast").text);

            // A second user already sits in channel 1, so the quick join puts 1001 in the same
            // room.
            IKLPClient other = RoomGameTests.SecondUser(game.Server, "2002", 1);
            Card(1).GetComponent<Button>().onClick.Invoke();
            GameKit.Until(() => GameKit.Scene == "SusunGame");
            AssertSeats(game, 1001);
            var room = game.Server.RoomOf(1001).Value;
            // The seat list is in joining order: 2002 first, then 1001.
            Assert.Equal(new long[] { 2002, 1001 }, room.Seated);
            Assert.Equal(1, room.CategoryId);
            // A quick-joined room has Number 0; created rooms get a positive number.
            Assert.Equal(0, room.Number);
            // The client keeps the room's ID, not its number, as curRoomNumber.
            Assert.Equal(room.Id, ServerConnectMgr.Instance.curRoomNumber);
            // Closes the second user's connection before the session is disposed.
            other.Close(false);
        }
    }

    [Fact]
    public void G7_TheHubShowsAGuestTheLoginPromptAndTakesOthersToCreateAndSearch()
    {
        using (GameKit game = new GameKit())
        {
            game.ToLobby("1001");
            OpenHub();
            // A guest opening the hub gets the login prompt instead of the create and search
            // buttons.
            Assert.NotNull(GameKit.Find<RectTransform>("Pan_GuestLogin"));
            GameKit.Click("btn_LoginBBM");
            Assert.NotNull(GameKit.Find<LoginController>("PopupLogin"));
            GameKit.Click("btn_loginBack");
            GameKit.Click("btn_Close");

            SignedIn();
            OpenHub();
            // After SignedIn, the prompt is no longer shown.
            Assert.Null(GameKit.Find<RectTransform>("Pan_GuestLogin"));
            GameKit.Click("btn_CreateRoom");
            Assert.NotNull(GameKit.Find<RoomCreateController>("Root_CreateRoom"));
            // Opening create closes the hub.
            Assert.Null(GameKit.Find<PlayWithFriendController>("Root_PlayWithFriend"));
            GameKit.Click("btn_Close");
            OpenHub();
            GameKit.Click("btn_SearchRoom");
            Assert.NotNull(GameKit.Find<SearchRoomController>("Root_SearchRoom"));
        }
    }

    [Fact]
    public void G5_CreateMakesANumberedRoomWithTheStakeShownAndTheChosenOptions()
    {
        using (GameKit game = new GameKit())
        {
            game.ToLobby("1001");
            SignedIn();
            OpenHub();
            GameKit.Click("btn_CreateRoom");
            EngineHost.RunFrames(2);
            GameKit.Click("btn_Close");
            // The chips change in the lobby (as a bonus leaves them): the stakes are now channels 2-4.
            ServerConnectMgr.Instance.UserGameInfo.chips = 300000;
            // The hub is reopened so the create panel reads the new chip count.
            OpenHub();
            GameKit.Click("btn_CreateRoom");
            EngineHost.RunFrames(2);
            SpinnerItem_BetMoney shown = GameKit.Find<ScrollSpinnerUtil>("spinner").SelectItemObj.GetComponent<SpinnerItem_BetMoney>();
            // With 300,000 chips the spinner starts on seq 3, the highest of the allowed channels
            // 2 to 4.
            Assert.Equal(3, shown.nowSeq);
            GameKit.Click("tog_player2");
            // Setting isOn directly raises the toggle's change event, as a click would.
            GameKit.Find<Toggle>("toggle_secreat").isOn = false;
            GameKit.Find<Toggle>("toggle_misi").isOn = true;
            GameKit.Click("btn_Create");
            GameKit.Until(() => GameKit.Scene == "SusunGame");
            var room = game.Server.RoomOf(1001).Value;
            // The room's category is the channel the spinner shows.
            Assert.Equal(3, room.CategoryId);
            Assert.Equal(2, room.MaxUser);
            Assert.False(room.Private);
            Assert.True(room.Mission);
            // A created room gets a number above 0, which the board shows once it has loaded.
            Assert.True(room.Number > 0);
            Assert.Equal(room.Id, ServerConnectMgr.Instance.curRoomNumber);
            GameKit.Until(() => GameKit.Find<Text>("roomNumberText")?.text == room.Number.ToString());
        }
    }

    [Fact]
    public void G6_ARoomsNumberJoinsItAndOtherNumbersShowTheirText()
    {
        using (GameKit game = new GameKit())
        {
            IKLPClient host = KlpTestKit.Login(game.Server, "2002");
            // A private room for two players, so the guest joining next fills it.
            host.Send(new ReqCreateAndJoinRoom { CategoryID = 1, RoomOption = "susun\0__{\"private_room\":1,\"max_user\":2,\"mission\":0}" });
            KlpTestKit.WaitMessage<AnsCreateAndJoinRoom>(host);
            RoomGameTests.Post(host, new susun.protocol.to_room.ReqRoomStateDetail());
            IKLPClient guest = KlpTestKit.Login(game.Server, "3003");
            guest.Send(new ReqJoinRoom { RoomID = RoomIdOf(game, 2002) });
            KlpTestKit.WaitMessage<AnsJoinRoom>(guest);
            // The room's number is what the keypad search takes, unlike the ID used in
            // ReqJoinRoom.
            int number = game.Server.RoomOf(2002).Value.Number;

            game.ToLobby("1001");
            SignedIn();
            OpenHub();
            GameKit.Click("btn_SearchRoom");
            EngineHost.RunFrames(2);
            // number + 1 matches no room, and the search answers LC_012.
            EnterNumber(number + 1);
            GameKit.Until(() => GameKit.Find<Text>("connectMsgText").text == TableDataMgr.Instance.GetLocalizedTextFromKey("LC_012"));
            // The room is full.
            EnterNumber(number);
            GameKit.Until(() => GameKit.Find<Text>("connectMsgText").text == TableDataMgr.Instance.GetLocalizedTextFromKey("LC_008"));

            // Once the guest leaves, the room has a free seat, so the same number now joins it.
            guest.Send(new ReqLeaveRoom());
            KlpTestKit.WaitMessage<AnsLeaveRoom>(guest);
            EnterNumber(number);
            GameKit.Until(() => GameKit.Scene == "SusunGame");
            // The search seated 1001 in the host's room.
            Assert.Equal(RoomIdOf(game, 2002), RoomIdOf(game, 1001));
            AssertSeats(game, 1001);
            host.Close(false);
            guest.Close(false);
        }
    }

    // An invitation as the room's invite row sends it (ServerConnectMgr.SendKLP_InviteRoomP2P), or a message.
    static void Forward(IKLPClient from, Dictionary<string, object> message)
    {
        // The JSON message is sent to user 1001's object, which is the client under test.
        from.Send(new ForwardToObject { Destination = new ObjectId(ObjectType.User, 1001), Message = Json.Serialize(message) });
    }

    static Dictionary<string, object> Invitation(long room, long min)
    {
        // min is the room's lowest stake. 1,000 brings up the invitation, while 100,000 shows
        // none.
        return new Dictionary<string, object>
        { { "usrCnt", 1 }, { "type", "user" }, { "rq", "invite" }, { "nick", "Player2002" }, { "room", room }, { "name", "100" }, { "min", min }, { "max", 200000 } };
    }

    [Fact]
    public void G11_AnInvitationInTheLobbyJoinsItsRoomAndTheRoomInvitesALobbyUser()
    {
        using (GameKit game = new GameKit())
        {
            game.ToLobby("1001");
            IKLPClient host = KlpTestKit.Login(game.Server, "2002");
            host.Send(new ReqRandomJoinRoom { CategoryID = 1 });
            // The room ID comes from the join answer; the invitation carries it as "room".
            long room = (long)KlpTestKit.WaitMessage<AnsRandomJoinRoom>(host).RoomID;
            RoomGameTests.Post(host, new susun.protocol.to_room.ReqRoomStateDetail());
            Forward(host, Invitation(room, 1000));
            GameKit.Until(() => GameKit.Find<InGameInviteMgr>("Pan_InGameInvite") != null);
            // The invitation's "name" field is what the pop-up shows as its bet text.
            Assert.Equal("100", GameKit.Find<Text>("lblBetText").text);
            Assert.Equal(TableDataMgr.Instance.GetLocalizedTextFromKey("LC_030"), GameKit.Find<Text>("lblMsgText").text);
            GameKit.Click("btn_OK");
            GameKit.Until(() => GameKit.Scene == "SusunGame");
            Assert.Equal(room, RoomIdOf(game, 1001));
            AssertSeats(game, 1001);

            IKLPClient lobby = KlpTestKit.Login(game.Server, "3003");
            GameKit.Click("btn_invite");
            // Waits for the invite list to load, since 3003 logged in only just before.
            GameKit.Until(() => Object.FindObjectsOfType<Text>().Any(t => t.text == "Player3003"));
            InviteUIItem row3003 = Object.FindObjectsOfType<InviteUIItem>().First(i => i.GetComponentsInChildren<Text>(false).Any(t => t.text == "Player3003"));
            // The row's first active button is clicked by its name.
            GameKit.Click(row3003.GetComponentsInChildren<Button>(false)[0].name);
            // The lobby user receives the invitation as JSON holding the room's ID.
            var invitation = (Dictionary<string, object>)Json.Deserialize((string)KlpTestKit.WaitMessage<ForwardFromObject>(lobby).Message);
            Assert.Equal(room, (long)invitation["room"]);
            lobby.Send(new ReqJoinRoom { RoomID = room });
            KlpTestKit.WaitMessage<AnsJoinRoom>(lobby);
            Assert.Equal(room, RoomIdOf(game, 3003));
            host.Close(false);
            lobby.Close(false);
        }
    }

    [Fact]
    public void G11_ACreatedRoomInvitesTheUsersFriendsInTheLobby()
    {
        using (GameKit game = new GameKit())
        {
            lock (game.Server.SyncRoot) game.Server.UserFor(1001, 1).Friends.UnionWith(new long[] { 2002, 3003 });
            // Friend 2002 is already playing in a room, and 4004 is not a friend.
            IKLPClient away = RoomGameTests.SecondUser(game.Server, "2002", 1);
            IKLPClient friend = KlpTestKit.Login(game.Server, "3003");
            IKLPClient stranger = KlpTestKit.Login(game.Server, "4004");
            game.ToLobby("1001");
            SignedIn();
            OpenHub();
            GameKit.Click("btn_CreateRoom");
            EngineHost.RunFrames(2);
            GameKit.Click("btn_Create");
            GameKit.Until(() => GameKit.Scene == "SusunGame" && InGameMgr.Instance != null && !InGameMgr.Instance.isSkipingPacketByAttach_);

            // Of the friends, the one in the lobby; not the lobby's other users.
            GameKit.Click("btn_invite");
            GameKit.Until(() => Object.FindObjectsOfType<InviteUIItem>().Length > 0);
            // Single fails unless exactly one row is listed: friend 3003.
            InviteUIItem row = Object.FindObjectsOfType<InviteUIItem>().Single();
            Assert.Contains(row.GetComponentsInChildren<Text>(false), t => t.text == "Player3003");
            GameKit.Click("btn_inviteUser0");
            var invitation = (Dictionary<string, object>)Json.Deserialize((string)KlpTestKit.WaitMessage<ForwardFromObject>(friend).Message);
            // An invitation to a friend is sent with type "friend" rather than "user".
            Assert.Equal("friend", invitation["type"]);
            Assert.Equal(RoomIdOf(game, 1001), (long)invitation["room"]);
            away.Close(false);
            friend.Close(false);
            stranger.Close(false);
        }
    }

    [Fact]
    public void G11_NoInvitationShowsWhenRefusedOrOutOfRangeAndAGoneRoomIsNotJoined()
    {
        using (GameKit game = new GameKit())
        {
            game.ToLobby("1001");
            IKLPClient host = KlpTestKit.Login(game.Server, "2002");
            // What the settings' block-invitations switch stores (SettingsController.OnEventBlockRoomInvitationOn).
            PlayerPrefs.SetString("RefuseRoomInvitationSetting", true.ToString());
            // This blocked invitation does not show. The message after it is a marker: once its
            // toast appears, the invitation sent before it has been handled too.
            Forward(host, Invitation(1, 1000));
            Forward(host, new Dictionary<string, object> { { "rq", "msg" }, { "msg", "a" } });
            GameKit.Until(() => GameKit.Find<Text>("lbl_Toast")?.text == "From User 2002 : a");
            Assert.Null(GameKit.Find<InGameInviteMgr>("Pan_InGameInvite"));
            PlayerPrefs.SetString("RefuseRoomInvitationSetting", false.ToString());
            // With invitations allowed again, a minimum of 100,000 still shows nothing. The
            // message b marks that this invitation has been handled.
            Forward(host, Invitation(1, 100000));
            Forward(host, new Dictionary<string, object> { { "rq", "msg" }, { "msg", "b" } });
            GameKit.Until(() => GameKit.Find<Text>("lbl_Toast").text == "From User 2002 : b");
            Assert.Null(GameKit.Find<InGameInviteMgr>("Pan_InGameInvite"));

            // No room has ID 999. Accepting the invitation gives the LC_008 alert and leaves the
            // user in the lobby scene.
            Forward(host, Invitation(999, 1000));
            GameKit.Until(() => GameKit.Find<InGameInviteMgr>("Pan_InGameInvite") != null);
            GameKit.Click("btn_OK");
            GameKit.Until(() => GameKit.Find<Text>("lbl_Alert")?.text == TableDataMgr.Instance.GetLocalizedTextFromKey("LC_008"));
            Assert.Equal("NewOutGame", GameKit.Scene);
            host.Close(false);
        }
    }
}
