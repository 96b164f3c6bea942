using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using KLP;
using Xunit;
using static Susun.Tests.KlpTestKit;

namespace Susun.Tests
{
    /// <summary>Each job of the KLP library (L1-L12) against the stand-in server, and its error paths.</summary>
    [Collection("network")]
    public class KlpJobTests
    {
        [Fact]
        public void L1_ConnectsOverTcpByAddressListAndUrl()
        {
            var server = StartServer();
            IKLPClient client = KLPClient.CreateClient();
            // Connect only starts the attempt and reports whether it was taken; the outcome
            // arrives later as a Connected event, whose port must be the server's TCP port.
            Assert.True(client.Connect(new[] { "127.0.0.1" }, server.TcpPort));
            IKLPEvent connected = WaitEvent(client, KLPEventType.Connected);
            Assert.Equal(server.TcpPort, connected.Connected.port);
            client.Close(false);
            WaitEvent(client, KLPEventType.Disconnected);

            Assert.True(client.Connect("tcp://127.0.0.1:" + server.TcpPort));
            WaitEvent(client, KLPEventType.Connected);
            client.Close(false);
            server.Stop();
        }

        [Fact]
        public void L1_NoServerGivesErrorConnect()
        {
            int port = RefusedPort();

            IKLPClient client = KLPClient.CreateClient();
            // Connect returns true even though nothing listens on the port: the failure comes
            // afterwards as an ErrorConnect event, not as the call's result.
            Assert.True(client.Connect("127.0.0.1", port));
            WaitEvent(client, KLPEventType.ErrorConnect);
            // Back to idle, so it may connect again.
            Assert.True(client.Connect("127.0.0.1", port));
            WaitEvent(client, KLPEventType.ErrorConnect);

            // While the later servers of a list are still tried, a second connect is refused.
            Assert.True(client.Connect(Enumerable.Repeat("127.0.0.1", 300).ToArray(), port));
            // The 50 ms pause lets the 300-entry attempt begin; it is still working through the
            // list when the next Connect returns false, and only one ErrorConnect is then awaited
            // for the whole list.
            Thread.Sleep(50);
            Assert.False(client.Connect("127.0.0.1", port));
            WaitEvent(client, KLPEventType.ErrorConnect);

            // A WebSocket address the socket rejects is a connect error too.
            Assert.True(client.Connect("ws://localhost:" + port + "/#part"));
            // The call itself still returns true; the rejection arrives as the same ErrorConnect
            // event an unreachable port gives.
            WaitEvent(client, KLPEventType.ErrorConnect);
        }

        [Fact]
        public void L2_ConnectsOverWebSocketAndExchangesMessages()
        {
            var server = StartServer();
            IKLPClient client = KLPClient.CreateClient();
            Assert.True(client.Connect(new[] { "ws://localhost:" + server.WsPort }));
            WaitEvent(client, KLPEventType.Connected);

            client.Send(new ReqVersion { SSN = 100, ContentsClientVersion = 3, ContentsProtocolVersion = 4 });
            var version = WaitMessage<AnsVersion>(client);
            Assert.Equal(3, version.ContentsServerVersion);
            // The received bytes are counted on WebSocket too.
            Assert.NotEqual("0 bytes", client.RecvPacketSize());
            client.Close(false);
            WaitEvent(client, KLPEventType.Disconnected);
            server.Stop();
        }

        [Fact]
        public void L3_GatewayRequestsAreAnswered()
        {
            var server = StartServer();
            IKLPClient client = Connect(server);

            client.Send(new ReqVersion { SSN = 100, ContentsClientVersion = 3, ContentsProtocolVersion = 4 });
            var version = WaitMessage<AnsVersion>(client);
            Assert.Equal(ErrorCode.Success, version.Result.Code);
            // The request's SSN of 100 comes back unchanged in the answer.
            Assert.Equal(100, (int)version.SSN);

            client.Send(new ReqLogin { Key = 5, SSN = 100, MembershipType = MembershipType.kMemberShipTypeBribevel, MemberInfo = "4242" });
            var login = WaitMessage<AnsLogin>(client);
            Assert.Equal(5, (int)login.Key);
            Assert.Equal(4242L, (long)login.GSN);
            Assert.Equal(UserLocationType.Lobby, WaitMessage<NtfLoginComplete>(client).UserLocation.Type);

            client.Send(new ReqCreateAndJoinRoom { CategoryID = 7 });
            var created = WaitMessage<AnsCreateAndJoinRoom>(client);
            Assert.Equal(7, (int)created.CategoryID);
            client.Send(new ReqLeaveRoom());
            Assert.Equal(ErrorCode.Success, WaitMessage<AnsLeaveRoom>(client).Result.Code);

            client.Send(new ReqJoinRoom { RoomID = (long)created.RoomID });
            // After its creator left, the room is gone: joining it by the ID just returned gives
            // NotExist.
            Assert.Equal(ErrorCode.NotExist, WaitMessage<AnsJoinRoom>(client).Result.Code);

            client.Send(new ReqRandomJoinRoom { CategoryID = 2 });
            var random = WaitMessage<AnsRandomJoinRoom>(client);
            Assert.Equal(ErrorCode.Success, random.Result.Code);

            IKLPClient other = Login(server, "77");
            other.Send(new ReqJoinRoom { RoomID = random.RoomID });
            // A second user, logged in as 77, can join the room the random join produced, and the
            // answer carries category 2, so that join made or found a room of the requested
            // category.
            Assert.Equal(2, (int)WaitMessage<AnsJoinRoom>(other).CategoryID);

            client.Send(new ReqLogout());
            Assert.Equal(ErrorCode.Success, WaitMessage<AnsLogout>(client).Result.Code);
            client.Close(false);
            other.Close(false);
            server.Stop();
        }

        [Fact]
        public void L3_LobbyAndRoomRequestsAreAnswered()
        {
            var server = StartServer();
            IKLPClient client = Login(server, "1");
            client.Send(new ReqCreateAndJoinRoom { CategoryID = 3 });
            RoomID room = WaitMessage<AnsCreateAndJoinRoom>(client).RoomID;

            IKLPClient lobby = Login(server, "2");
            lobby.Send(new ReqCategoryList());
            // With one room open, in category 3, the category list holds exactly that category and
            // the room search and info list each find exactly that room.
            Assert.Equal(3, (int)WaitMessage<AnsCategoryList>(lobby).Categories.Single().CategoryID);
            lobby.Send(new ReqSearchRoom { CategoryID = 3, MaxRoomCount = 10 });
            Assert.Equal((long)room, (long)WaitMessage<AnsSearchRoom>(lobby).RoomInfos.Single().RoomID);
            lobby.Send(new ReqRoomInfoList { RoomIDs = new List<long> { (long)room } });
            Assert.Single(WaitMessage<AnsRoomInfoList>(lobby).RoomInfos);
            lobby.Send(new ForwardToLobbyContents { ContentsMessage = "hello lobby" });
            // A lobby contents message is sent back to its sender as ForwardFromLobbyContents with
            // the same text.
            Assert.Equal("hello lobby", (string)WaitMessage<ForwardFromLobbyContents>(lobby).ContentsMessage);

            client.Send(new ForwardToRoomContents { ContentsMessage = new byte[] { 1, 2, 3 } });
            // Room contents bytes come back to the room's only member unchanged, as a byte array.
            Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])WaitMessage<ForwardFromRoomContents>(client).ContentsMessage);
            client.Close(false);
            lobby.Close(false);
            server.Stop();
        }

        [Fact]
        public void L3_L10_WebBusinessContentsComeBackUnzipped()
        {
            var server = StartServer();
            IKLPClient client = Login(server, "1");
            client.Send(new ReqBribevelBusinessContents { URL = "api", BusineesContentsMessage = "{\"pg\":\"new_check_title\"}" });
            var answer = WaitMessage<AnsBribevelBusinessContents>(client);
            Assert.Equal("api", answer.URL);
            // Only the start of the JSON is checked: success plus the request's pg; a body still
            // compressed would not start with this text, so the client must hand it back unzipped.
            Assert.StartsWith("{\"result\":\"success\",\"pg\":\"new_check_title\"", (string)answer.BusinessContentsMessage);
            client.Close(false);
            server.Stop();
        }

        [Fact]
        public void L3_FriendsAndForwardToAnotherUser()
        {
            var server = StartServer();
            IKLPClient me = Login(server, "11");
            IKLPClient friend = Login(server, "22");

            me.Send(new ReqUpdateFriends { Gsns = new List<GSN> { 22 } });
            Assert.Equal(ErrorCode.Success, WaitMessage<AnsUpdateFriends>(me).Result.Code);
            me.Send(new ReqAddFriends { Gsns = new List<GSN> { 33 } });
            WaitMessage<AnsAddFriends>(me);
            me.Send(new ReqRemoveFriends { Gsns = new List<GSN> { 33 } });
            WaitMessage<AnsRemoveFriends>(me);
            me.Send(new ReqFriendLocations());
            // Locations hold an entry for friend 22, who is logged in and so in the lobby.
            Assert.Equal(UserLocationType.Lobby, WaitMessage<AnsFriendLocations>(me).Locations[22].Type);
            me.Send(new ReqUserLocations { Gsns = new List<GSN> { 22, 99 } });
            // Of the two GSNs asked for, only 22, who logged in, has a location; 99 never did and
            // gets no entry.
            Assert.Equal(new GSN[] { 22 }, WaitMessage<AnsUserLocations>(me).Locations.Keys.ToArray());
            me.Send(new ReqLobbyUserList { Req_Cnt = 10 });
            // The lobby list leaves out the asker: 11 is in the lobby too, yet only 22 is listed.
            Assert.Equal(new GSN[] { 22 }, WaitMessage<AnsLobbyUserList>(me).Gsns.ToArray());

            me.Send(new ForwardToObject { Destination = new ObjectId(ObjectType.User, 22), Message = "invite" });
            var forwarded = WaitMessage<ForwardFromObject>(friend);
            Assert.Equal("invite", (string)forwarded.Message);
            // The forwarded message names the sender's GSN, 11, as the source serial.
            Assert.Equal(11L, forwarded.Source.serial);
            me.Close(false);
            friend.Close(false);
            server.Stop();
        }

        [Fact]
        public void L4_PingsOnSilenceAndAnswersTheServersPing()
        {
            var server = StartServer(new ServerOptions { SendPing = true });
            IKLPClient client = Connect(server);
            client.SetOptions(new Dictionary<KLPLibraryOptionKeys, double> { { KLPLibraryOptionKeys.KeepAliveTimeOut, 3 } });
            Thread.Sleep(2500);
            // With a 3 s keep-alive time-out, 2.5 s of silence is enough for the client to ping at
            // least once without closing, and the server's own ping (SendPing) was answered by
            // exactly one pong.
            Assert.True(server.PingsReceived >= 1);
            Assert.Equal(1, server.PongsReceived);
            client.Close(false);
            server.Stop();
        }

        [Fact]
        public void L4_ClosesAfterTheKeepAliveTimeOut()
        {
            using (var peer = new RawPeer())
            {
                IKLPClient client = KLPClient.CreateClient();
                client.SetOptions(new Dictionary<KLPLibraryOptionKeys, double> { { KLPLibraryOptionKeys.KeepAliveTimeOut, 1 } });
                client.Connect("127.0.0.1", peer.Port);
                WaitEvent(client, KLPEventType.Connected);
                // Nothing is written from the peer's side in this test, so with a 1 s keep-alive
                // time-out the client must close on its own within the 5000 ms wait.
                WaitEvent(client, KLPEventType.Disconnected, 5000);
            }
        }

        [Fact]
        public void L5_PauseAndResumeKeepTheConnection()
        {
            var server = StartServer();
            IKLPClient client = Connect(server);
            client.Pause(30);
            client.Resume();
            client.Send(new ReqVersion { SSN = 100 });
            // After a Pause(30) and Resume, the connection still carries a request and its answer.
            WaitMessage<AnsVersion>(client);
            client.Close(false);
            server.Stop();
        }

        [Fact]
        public void L5_PauseThatOutlivesItsTimeEndsInNtfLogout()
        {
            var server = StartServer();
            IKLPClient client = Connect(server);
            var pushed = new List<KLPEventType>();
            client.Pause(1, e => pushed.Add(e.EventType));
            // A pause of 1 s that is never resumed ends with the server's NtfLogout giving
            // ReconnectTimeout, then a disconnect.
            Assert.Equal(RemoveUserReason.ReconnectTimeout, WaitMessage<NtfLogout>(client, 5000).Reason);
            WaitEvent(client, KLPEventType.Disconnected, 5000);
            // Events that arrive during the pause are handed to the Pause callback, which saw at
            // least one RecvMessage.
            Assert.Contains(KLPEventType.RecvMessage, pushed);
            server.Stop();
        }

        [Fact]
        public void L6_RedirectedLoginReconnectsAndLogsInAgain()
        {
            var target = StartServer();
            var first = StartServer(new ServerOptions { RedirectPort = target.TcpPort });
            IKLPClient client = Connect(first);
            client.Send(new ReqLogin { SSN = 100, MembershipType = MembershipType.kMemberShipTypeBribevel, MemberInfo = "5" });
            var login = WaitMessage<AnsLogin>(client);
            Assert.Equal(ErrorCode.Success, login.Result.Code);
            // The answer reports success and the target's port, so the login that succeeded was
            // made on the redirect target.
            Assert.Equal(target.TcpPort, login.port);
            client.Close(false);
            first.Stop();
            target.Stop();
        }

        [Fact]
        public void L6_AfterAFailedRedirectTheClientCanReconnectAgain()
        {
            int refused = RefusedPort();
            var target = StartServer();
            var first = StartServer(new ServerOptions { RedirectPort = refused });
            // The cast is needed for Reconnect, which IKLPClient does not declare.
            var client = (KLPClient)Connect(first);
            client.Send(new ReqLogin { SSN = 100, MembershipType = MembershipType.kMemberShipTypeBribevel, MemberInfo = "5" });
            // The redirect points at a refused port, so the login ends in ErrorConnect rather than
            // an answer.
            WaitEvent(client, KLPEventType.ErrorConnect);

            client.Reconnect("127.0.0.1", target.TcpPort);
            // No ReqLogin is sent after Reconnect, yet a successful AnsLogin arrives from the
            // target, so Reconnect logs in again by itself.
            Assert.Equal(ErrorCode.Success, WaitMessage<AnsLogin>(client).Result.Code);
            client.Close(false);
            first.Stop();
            target.Stop();
        }

        [Fact]
        public void L7_GracefulCloseSendsWhatIsQueuedThenDisconnects()
        {
            var server = StartServer();
            IKLPClient client = Connect(server);
            client.Send(new ReqVersion { SSN = 100 });
            // The graceful close still sends the queued ReqVersion before disconnecting.
            client.Close(true);
            WaitEvent(client, KLPEventType.Disconnected);
            // Once disconnected, Send returns false instead of queuing.
            Assert.False(client.Send(new ReqVersion { SSN = 100 }));
            server.Stop();
        }

        [Fact]
        public void L8_PacketSizesAreCountedAndReset()
        {
            var server = StartServer();
            var client = (KLPClient)Connect(server);
            client.Send(new ReqVersion { SSN = 100 });
            WaitMessage<AnsVersion>(client);
            Assert.NotEqual("0 bytes", client.SentPacketSize());
            Assert.NotEqual("0 bytes", client.RecvPacketSize());
            client.ResetSentPacketSize();
            client.ResetRecvPacketSize();
            Assert.Equal("0 bytes", client.SentPacketSize());
            Assert.Equal("0 bytes", client.RecvPacketSize());
            // AddSentPacketSize exists only on KLPClient (NotAKlpClient implements the whole
            // interface without it), hence the cast; 1024 added to a reset counter reads "1 KB",
            // so a kilobyte here is 1024 bytes.
            client.AddSentPacketSize(1024);
            Assert.Equal("1 KB", client.SentPacketSize());
            client.Close(false);
            server.Stop();
        }

        /// <summary>
        /// Collects the text of every log line passed to it, whatever its level.
        /// </summary>
        class ListLogger : Logger
        {
            public readonly List<string> Lines = new List<string>();
            public override void PrintLog(LogLevel level, string log) { lock (Lines) Lines.Add(log); }
        }

        [Fact]
        public void L9_LogLevelFromOptionsAndServerReachesRegisteredLoggers()
        {
            var server = StartServer(new ServerOptions { LogLevel = "DEBUG" });
            var client = (KLPClient)KLPClient.CreateClient();
            var logger = new ListLogger();
            Assert.True(client.RegisterLogger(logger));
            Assert.True(client.Connect("127.0.0.1", server.TcpPort));
            WaitEvent(client, KLPEventType.Connected);
            // The server's DEBUG level reaches the client only after connecting, so the test polls
            // for up to 5000 ms before asserting it.
            SpinWait.SpinUntil(() => client.Logger.LogLevel == LogLevel.Debug, 5000);
            Assert.Equal(LogLevel.Debug, client.Logger.LogLevel);
            client.Logger.Debug("seen");
            Assert.Contains(logger.Lines.ToArray(), l => l.Contains("seen"));

            client.UnRegisterLogger(logger);
            client.SetOptions(new Dictionary<KLPLibraryOptionKeys, double> { { KLPLibraryOptionKeys.ShowLogs, 1 } });
            // The ShowLogs option set to 1 switches the client's level to Print.
            Assert.Equal(LogLevel.Print, client.Logger.LogLevel);
            client.Logger.Print("unseen");
            // An unregistered logger no longer receives lines, even at a level the client prints.
            Assert.DoesNotContain(logger.Lines.ToArray(), l => l.Contains("unseen"));
            client.Close(false);
            server.Stop();
        }

        [Fact]
        public void L11_BodiesAreObfuscatedOnTheWireExceptTheVersionCheck()
        {
            using (var peer = new RawPeer())
            {
                IKLPClient client = KLPClient.CreateClient();
                client.Connect("127.0.0.1", peer.Port);
                WaitEvent(client, KLPEventType.Connected);
                client.Send(new ReqVersion { SSN = 100 });
                client.Send(new ReqLogin { SSN = 100, MemberInfo = "1" });

                Datagram version = peer.ReadFrame();
                // The version request goes out as its plain serialized body; frames are read in
                // the order the requests were sent.
                Assert.Equal(MessageSerializer.Serialize(new ReqVersion { SSN = 100 }).GetBody(), version.GetBody());
                Datagram login = peer.ReadFrame();
                byte[] plain = MessageSerializer.Serialize(new ReqLogin { SSN = 100, MemberInfo = "1" }).GetBody();
                Assert.NotEqual(plain, login.GetBody());
                Obfuscation.Deobfuscate(login.GetBody(), login.GetBody().Length, 0, 3);
                Assert.Equal(plain, login.GetBody());
                client.Close(false);
            }
        }

        [Fact]
        public void AFrameTheClientCannotReadClosesTheConnection()
        {
            using (var peer = new RawPeer())
            {
                IKLPClient client = KLPClient.CreateClient();
                client.Connect("127.0.0.1", peer.Port);
                WaitEvent(client, KLPEventType.Connected);
                peer.WriteFrame(new byte[] { 0, 99, 0, 1, 0 });
                // The client cannot read these five bytes as a frame and closes the connection.
                WaitEvent(client, KLPEventType.Disconnected);
            }
        }

        [Fact]
        public void AResetConnectionIsAReceiveErrorAndCloses()
        {
            using (var peer = new RawPeer())
            {
                IKLPClient client = KLPClient.CreateClient();
                client.Connect("127.0.0.1", peer.Port);
                WaitEvent(client, KLPEventType.Connected);
                peer.Reset();
                // A reset from the peer shows up as ErrorRecv first, then Disconnected.
                WaitEvent(client, KLPEventType.ErrorRecv);
                WaitEvent(client, KLPEventType.Disconnected);
            }
        }

        [Fact]
        public void L12_OptUnityRegistersTheConsoleAndFileLoggers()
        {
            var client = (KLPClient)KLPClient.CreateClient();
            string folder = Path.Combine(UnityEngine.Application.persistentDataPath, "KLPClient");
            // Only log files written from a second before this point on are searched, so older
            // KLPClient logs left in the same folder cannot satisfy the assert.
            DateTime before = DateTime.Now.AddSeconds(-1);
            Assert.NotNull(OptUnity.InitOptUnity(client));
            // The level is set to INFO so that the Info line below is written to the file logger
            // that InitOptUnity registered.
            client.SetLogger("INFO");
            client.Logger.Info("written to the file");
            Assert.Contains(Directory.GetFiles(folder, "KLPClient_*.log").Where(f => File.GetLastWriteTime(f) >= before),
                f => File.ReadAllText(f).Contains("written to the file"));
            // InitOptUnity takes only a KLPClient; any other IKLPClient gives an
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => OptUnity.InitOptUnity(new NotAKlpClient()));
        }

        /// <summary>
        /// A bare IKLPClient whose members do nothing, used only to show that InitOptUnity rejects
        /// a client that is not a KLPClient.
        /// </summary>
        class NotAKlpClient : IKLPClient
        {
            public bool Connect(string ip, int port) { return false; }
            public bool Connect(string[] ipList, int port) { return false; }
            public bool Connect(string url) { return false; }
            public bool Connect(string[] urls) { return false; }
            public bool Send(IRequest request) { return false; }
            public IKLPEvent PopEvent() { return null; }
            public void Close(bool graceful) { }
            public string SentPacketSize() { return null; }
            public void ResetSentPacketSize() { }
            public string RecvPacketSize() { return null; }
            public void ResetRecvPacketSize() { }
            public void Pause(double pingAliveSeconds) { }
            public void Pause(double pingAliveSeconds, KLPEventCallback callback) { }
            public void Resume() { }
            public bool SetOptions(Dictionary<KLPLibraryOptionKeys, double> options) { return true; }
        }
    }
}
