// Stand-in for the game's server, not a rebuild of it: it listens on 127.0.0.1 (TCP and, when asked,
// WebSocket) and speaks KLP with the project's own classes (Datagram, Obfuscation, Serializer,
// ThriftFactory and the bridetia structs). It answers each request with the matching answer, echoing
// Request_key and carrying values taken from the request and from its own small state (logged-in
// users, rooms, friend lists). Backend answers come wrapped in the gateway's ForwardMessage.
// The other parts of the class: World.cs (users and tables), Web.cs (the web pages behind
// ReqBribevelBusinessContents), Pages.*.cs (the pages), Http.cs (the config file and images),
// Rooms.cs (rooms: numbers, options, joining and search), RoomGame.cs (the hand played in a room),
// RoomEvents.cs (hot time, King's order, ranking, refill and the tan tool in a room).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using KLP;
using Thrift.Protocol;
using Thrift.Transport;
using WebSocketSharp.Server;
using Proto = bridetia.klp.protocol;
using error = bridetia.klp.protocol.error;
using client_to_lobby = bridetia.klp.protocol.client_to_lobby;
using lobby_to_client = bridetia.klp.protocol.lobby_to_client;
using client_to_room = bridetia.klp.protocol.client_to_room;
using room_to_client = bridetia.klp.protocol.room_to_client;
using client_to_web_gateway = bridetia.klp.protocol.client_to_web_gateway;
using web_gateway_to_client = bridetia.klp.protocol.web_gateway_to_client;
using client_to_friends = bridetia.klp.protocol.client_to_friends;
using friends_to_client = bridetia.klp.protocol.friends_to_client;
using contents_to_contents = bridetia.klp.protocol.contents_to_contents;
using Gw = bridetia.klp.protocol.client_to_user_gateway;
using ToClient = bridetia.klp.protocol.user_gateway_to_client;

namespace GameServer
{
    public class ServerOptions
    {
        /// <summary>0 takes a free port.</summary>
        public int TcpPort;
        /// <summary>Null for no WebSocket listener; 0 takes a free port.</summary>
        public int? WsPort;
        /// <summary>Send a Ping to each new connection.</summary>
        public bool SendPing;
        /// <summary>Send an NtfClientNetLibConfig with this log level to each new connection.</summary>
        public string LogLevel;
        /// <summary>Answer every login with IncorrectServer, pointing at this port on 127.0.0.1.</summary>
        public int RedirectPort;
        /// <summary>HTTP port for the config file and images; 0 takes a free port.</summary>
        public int HttpPort;
        /// <summary>The config's mode: "qa", "dev" or "live" (only "live" checks Ver).</summary>
        public string Mode = "qa";
        /// <summary>The config's ver: in "live" mode a client newer than this is refused.</summary>
        public string Ver = "2.0.2";
        /// <summary>The config's min_ver: a client older than this must update.</summary>
        public string MinVer = "2.0.2";
        /// <summary>Maintenance: the title shows the inspect panel with these times and text.</summary>
        public bool Inspect;
        /// <summary>Maintenance start; null is the server's start time.</summary>
        public DateTime? InspectStart;
        /// <summary>Maintenance end; null is two hours after the start.</summary>
        public DateTime? InspectEnd;
        public string InspectNotice = "";
        /// <summary>A notice the title shows before logging in; empty for none.</summary>
        public string Notice = "";
        /// <summary>The stand-in's data file; null is standin-data.json beside the program.</summary>
        public string DataFile;
    }

    public partial class StandInServer
    {
        const int ObfuscationKey = 3;

        // Other parts of a session or a room may stand in other files of the server.
        partial class Session
        {
            public Action<byte[]> SendDatagram;
            public int Port;
            public long Gsn;
            public bool LoggedIn;
            public Room Room;
            public HashSet<long> Friends = new HashSet<long>();
        }

        partial class Room
        {
            public long Id;
            public int CategoryId;
            public List<Session> Members = new List<Session>();
        }

        class WsSession : WebSocketBehavior
        {
            readonly StandInServer server;
            readonly Session session;

            public WsSession(StandInServer server)
            {
                this.server = server;
                session = new Session { SendDatagram = Send, Port = server.WsPort };
            }

            protected override void OnOpen() { server.Open(session); }
            protected override void OnMessage(WebSocketSharp.MessageEventArgs e) { server.Receive(session, e.RawData, e.RawData.Length); }
            protected override void OnClose(WebSocketSharp.CloseEventArgs e) { server.Remove(session); }
        }

        readonly ServerOptions options;
        readonly object sync = new object();
        readonly List<Session> sessions = new List<Session>();
        readonly List<Socket> sockets = new List<Socket>();
        readonly Dictionary<long, Room> rooms = new Dictionary<long, Room>();
        long nextRoomId = 1;
        long nextGsn = 1000;
        TcpListener listener;
        WebSocketServer wsServer;

        public StandInServer(ServerOptions options)
        {
            this.options = options;
            LoadData();
            FindPages();
        }

        public int TcpPort { get; private set; }
        public int WsPort { get; private set; }
        /// <summary>Keep-alive Pings received from clients.</summary>
        public int PingsReceived { get; private set; }
        /// <summary>Pongs received from clients, each an answer to a server Ping.</summary>
        public int PongsReceived { get; private set; }

        public void Start()
        {
            startTime = DateTime.Now;
            listener = new TcpListener(IPAddress.Loopback, options.TcpPort);
            listener.Start();
            TcpPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true, Name = "StandInAccept" }.Start();

            if (options.WsPort.HasValue)
            {
                WsPort = options.WsPort.Value;
                if (WsPort == 0)
                {
                    var probe = new TcpListener(IPAddress.Loopback, 0);
                    probe.Start();
                    WsPort = ((IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();
                }
                wsServer = new WebSocketServer(IPAddress.Loopback, WsPort);
                wsServer.AddWebSocketService<WsSession>("/", () => new WsSession(this));
                wsServer.Start();
            }
            StartHttp();
            StartClock();
        }

        public void Stop()
        {
            listener.Stop();
            if (wsServer != null) wsServer.Stop();
            StopHttp();
            clock?.Dispose();
            lock (sync)
            {
                foreach (var socket in sockets) socket.Close();
            }
        }

        void Accept()
        {
            while (true)
            {
                Socket socket;
                try { socket = listener.AcceptSocket(); }
                catch (Exception) { return; }
                socket.NoDelay = true;
                var session = new Session { Port = TcpPort, Close = socket.Close };
                session.SendDatagram = datagram =>
                {
                    var frame = new byte[4 + datagram.Length];
                    BytesConversion.GetNetworkBytes(datagram.Length).CopyTo(frame, 0);
                    datagram.CopyTo(frame, 4);
                    lock (socket) { try { socket.Send(frame); } catch (Exception) { } }
                };
                lock (sync) sockets.Add(socket);
                new Thread(() => ReadFrames(socket, session)) { IsBackground = true, Name = "StandInSession" }.Start();
            }
        }

        void ReadFrames(Socket socket, Session session)
        {
            Open(session);
            var header = new byte[4];
            try
            {
                while (ReadAll(socket, header, 4))
                {
                    int length = BytesConversion.GetHostInt32(header);
                    var body = new byte[length];
                    if (length <= 0 || !ReadAll(socket, body, length)) break;
                    Receive(session, body, length);
                }
            }
            catch (Exception) { }
            socket.Close();
            Remove(session);
        }

        static bool ReadAll(Socket socket, byte[] buffer, int length)
        {
            int got = 0;
            while (got < length)
            {
                int n = socket.Receive(buffer, got, length - got, SocketFlags.None);
                if (n == 0) return false;
                got += n;
            }
            return true;
        }

        void Open(Session session)
        {
            lock (sync) sessions.Add(session);
            if (options.SendPing)
                Send(session, ToClient.MessageType.kPing, new ToClient.Ping { Request_key = 1, Time_stamp = DateTime.UtcNow.Ticks });
            if (options.LogLevel != null)
                Send(session, ToClient.MessageType.kNtfClientNetLibConfig, new ToClient.NtfClientNetLibConfig { Contents = options.LogLevel });
        }

        void Remove(Session session)
        {
            lock (sync)
            {
                sessions.Remove(session);
                if (!KeepSeat(session)) LeaveRoom(session);
            }
        }

        void Receive(Session session, byte[] buffer, int length)
        {
            Datagram datagram = Datagram.Deserialize(buffer, length);
            if (datagram == null) return;
            if (!Obfuscation.IsExceptedObfuscation(datagram.Category, datagram.Type))
                Obfuscation.Deobfuscate(datagram.GetBody(), datagram.GetBody().Length, 0, ObfuscationKey);
            lock (sync) Dispatch(session, datagram);
        }

        void Dispatch(Session session, Datagram datagram)
        {
            TBase message = ThriftFactory.RequestThriftMessage(datagram.Category, datagram.Type);
            if (message == null) return;
            // A WebSocket frame may carry padding after the struct; reading stops at its Stop byte.
            message.Read(new TBinaryProtocol(new TStreamTransport(new MemoryStream(datagram.GetBody()), null)));

            switch (message)
            {
                case Gw.ForwardMessage m:
                    Datagram inner = Datagram.Deserialize(m.Enveloped_message, m.Enveloped_message.Length);
                    if (inner != null) Dispatch(session, inner);
                    break;
                case Gw.ReqVersion m:
                    Send(session, ToClient.MessageType.kAnsVersion, new ToClient.AnsVersion
                    {
                        Request_key = m.Request_key, Result = Ok(), Ssn = m.Ssn, Klp_server = m.Klp_client,
                        Klp_protocol = m.Klp_protocol, Contents_server = m.Contents_client, Contents_protocol = m.Contents_protocol
                    });
                    break;
                case Gw.ReqLogin m:
                    Login(session, m);
                    break;
                case Gw.ReqLogout m:
                    LeaveRoom(session);
                    session.LoggedIn = false;
                    Send(session, ToClient.MessageType.kAnsLogout, new ToClient.AnsLogout { Request_key = m.Request_key, Result = Ok() });
                    break;
                case Gw.ReqCreateAndJoinRoom m:
                    CreateAndJoin(session, m);
                    break;
                case Gw.ReqJoinRoom m:
                    Join(session, m);
                    break;
                case Gw.ReqRandomJoinRoom m:
                    RandomJoin(session, m);
                    break;
                case Gw.ReqLeaveRoom m:
                    LeaveRoom(session);
                    Send(session, ToClient.MessageType.kAnsLeaveRoom, new ToClient.AnsLeaveRoom { Request_key = m.Request_key, Result = Ok() });
                    break;
                case Gw.Ping m:
                    PingsReceived++;
                    Send(session, ToClient.MessageType.kPong, new ToClient.Pong { Request_key = m.Request_key, Time_stamp = m.Time_stamp });
                    break;
                case Gw.Pong m:
                    PongsReceived++;
                    break;

                case client_to_lobby.ReqCategoryList m:
                    Send(session, lobby_to_client.MessageType.kAnsCategoryList, new lobby_to_client.AnsCategoryList
                    {
                        Request_key = m.Request_key, Result = Ok(),
                        Categories = rooms.Values.GroupBy(r => r.CategoryId).Select(g => new lobby_to_client.CategoryInfo
                        { Category_id = g.Key, Title = "category " + g.Key, Max_user_count = 4 * g.Count(), Current_user_count = g.Sum(r => r.Members.Count) }).ToList()
                    });
                    break;
                case client_to_lobby.ReqSearchRoom m:
                    Search(session, m);
                    break;
                case client_to_lobby.ReqRoomInfoList m:
                    Send(session, lobby_to_client.MessageType.kAnsRoomInfoList, new lobby_to_client.AnsRoomInfoList
                    {
                        Request_key = m.Request_key, Result = Ok(),
                        Room_infos = m.Room_ids.Where(rooms.ContainsKey).Select(id => Info(rooms[id])).ToList()
                    });
                    break;
                case client_to_lobby.ForwardToLobbyContents m:
                    Send(session, lobby_to_client.MessageType.kForwardFromLobbyContents, new lobby_to_client.ForwardFromLobbyContents { Contents_message = m.Contents_message });
                    break;
                case client_to_room.ForwardToRoomContents m:
                    if (!RoomFrame(session, m.Contents_message))
                        Send(session, room_to_client.MessageType.kForwardFromRoomContents, new room_to_client.ForwardFromRoomContents { Contents_message = m.Contents_message });
                    break;
                case client_to_web_gateway.ReqBribevelBusinessContents m:
                    Send(session, web_gateway_to_client.MessageType.kAnsBribevelBusinessContents, WebAnswer(session, m));
                    break;

                case client_to_friends.ReqUserLocations m:
                    Send(session, friends_to_client.MessageType.kAnsUserLocations, new friends_to_client.AnsUserLocations { Request_key = m.Request_key, Locations = Locations(m.Gsns) });
                    break;
                case client_to_friends.ReqFriendLocations m:
                    Send(session, friends_to_client.MessageType.kAnsFriendLocations, new friends_to_client.AnsFriendLocations { Request_key = m.Request_key, Locations = Locations(session.Friends) });
                    break;
                case client_to_friends.ReqUpdateFriends m:
                    session.Friends.Clear();
                    session.Friends.UnionWith(m.Gsns);
                    Send(session, friends_to_client.MessageType.kAnsUpdateFriends, new friends_to_client.AnsUpdateFriends { Request_key = m.Request_key, Result = Ok() });
                    break;
                case client_to_friends.ReqAddFriends m:
                    session.Friends.UnionWith(m.Gsns);
                    Send(session, friends_to_client.MessageType.kAnsAddFriends, new friends_to_client.AnsAddFriends { Request_key = m.Request_key, Result = Ok() });
                    break;
                case client_to_friends.ReqRemoveFriends m:
                    session.Friends.ExceptWith(m.Gsns);
                    Send(session, friends_to_client.MessageType.kAnsRemoveFriends, new friends_to_client.AnsRemoveFriends { Request_key = m.Request_key, Result = Ok() });
                    break;
                case client_to_friends.ReqLobbyUserList m:
                    Send(session, friends_to_client.MessageType.kAnsLobbyUserList, new friends_to_client.AnsLobbyUserList
                    {
                        Request_key = m.Request_key,
                        Gsns = sessions.Where(s => s != session && s.LoggedIn && s.Room == null).Take(m.Req_cnt).Select(s => s.Gsn).ToList()
                    });
                    break;

                case contents_to_contents.ForwardToObject m:
                    foreach (var target in sessions.Where(s => s.LoggedIn && m.Destination != null
                        && m.Destination.Type == contents_to_contents.ObjectType.kUser && s.Gsn == m.Destination.Serial))
                    {
                        Send(target, contents_to_contents.MessageType.kForwardToObject, new contents_to_contents.ForwardToObject
                        {
                            Ssn = m.Ssn, Destination = m.Destination, Message = m.Message,
                            Source = new contents_to_contents.ObjectId { Type = contents_to_contents.ObjectType.kUser, Serial = session.Gsn }
                        });
                    }
                    break;
            }
        }

        void Login(Session session, Gw.ReqLogin m)
        {
            if (options.RedirectPort > 0)
            {
                Send(session, ToClient.MessageType.kAnsLogin, new ToClient.AnsLogin
                {
                    Request_key = m.Request_key, Ip = "127.0.0.1", Port = options.RedirectPort, Gsn = 0, Contents_result = "",
                    Result = new error.Error { Error_code = error.ErrorCode.kIncorrectServer, Error_string = "use port " + options.RedirectPort }
                });
                return;
            }
            // The member info of an account is its user id, or "ver2|" and a JSON object with the
            // user's "gsn"; a numeric id is the user's GSN.
            long gsn;
            string memberInfo = m.Member_info == null ? "" : Encoding.UTF8.GetString(m.Member_info);
            if (memberInfo.StartsWith("ver2|"))
            {
                var info = MiniJSON.Json.Deserialize(memberInfo.Substring(5)) as Dictionary<string, object>;
                memberInfo = info != null && info.ContainsKey("gsn") && info["gsn"] != null ? info["gsn"].ToString() : "";
            }
            if (!long.TryParse(memberInfo, out gsn))
            {
                while (Users.ContainsKey(nextGsn)) nextGsn++;
                gsn = nextGsn++;
            }
            session.Gsn = gsn;
            session.LoggedIn = true;
            User user = UserFor(gsn, m.Membership_type);
            session.Friends = user.Friends;
            Send(session, ToClient.MessageType.kAnsLogin, new ToClient.AnsLogin
            { Request_key = m.Request_key, Result = Ok(), Ip = "127.0.0.1", Port = session.Port, Gsn = gsn, Contents_result = "" });
            bool attached = Reattach(session);
            Send(session, ToClient.MessageType.kNtfLoginComplete, new ToClient.NtfLoginComplete
            { Is_attached = attached, User_location = Location(session), Session_info = new Proto.SessionInfo() });
        }

        Room CreateRoom(int categoryId)
        {
            var room = new Room { Id = nextRoomId++, CategoryId = categoryId };
            rooms.Add(room.Id, room);
            return room;
        }

        void JoinRoom(Session session, Room room)
        {
            LeaveRoom(session);
            room.Members.Add(session);
            session.Room = room;
        }

        void LeaveRoom(Session session)
        {
            if (session.Room == null) return;
            session.Room.Members.Remove(session);
            if (session.Room.Members.Count == 0) rooms.Remove(session.Room.Id);
            session.Room = null;
        }

        static Proto.RoomInfo Info(Room room)
        {
            return new Proto.RoomInfo { Category_id = room.CategoryId, Ssn = 0, Room_id = room.Id, Room_contents_data = new byte[0] };
        }

        static Proto.UserLocation Location(Session session)
        {
            return session.Room == null
                ? new Proto.UserLocation { Type = Proto.UserLocationType.kLobby, Category_id = 0, Room_id = 0 }
                : new Proto.UserLocation { Type = Proto.UserLocationType.kRoom, Category_id = session.Room.CategoryId, Room_id = session.Room.Id };
        }

        Dictionary<long, Proto.UserLocation> Locations(IEnumerable<long> gsns)
        {
            var locations = new Dictionary<long, Proto.UserLocation>();
            foreach (long gsn in gsns)
            {
                Session user = sessions.FirstOrDefault(s => s.LoggedIn && s.Gsn == gsn);
                if (user != null) locations[gsn] = Location(user);
            }
            return locations;
        }

        static error.Error Ok()
        {
            return new error.Error { Error_code = error.ErrorCode.kSuccess, Error_string = "" };
        }

        void Send<T>(Session session, T type, TBase message) where T : Enum
        {
            short category = Category(type.GetType().Namespace);
            Datagram datagram = Serializer.Serialize(category, Convert.ToInt16(type), message);
            int serverType = ServerType(category);
            if (serverType >= 0)
            {
                // Backend answers reach the client through the gateway, enveloped.
                var envelope = new ToClient.ForwardMessage { Enveloped_message = Datagram.Serialize(datagram), Server_type = serverType };
                datagram = Serializer.Serialize((short)Proto.MessageCategory.kUserGatewayToClient, (short)ToClient.MessageType.kForwardMessage, envelope);
            }
            if (!Obfuscation.IsExceptedObfuscation(datagram.Category, datagram.Type))
                Obfuscation.Obfuscate(datagram.GetBody(), datagram.GetBody().Length, 0, ObfuscationKey);
            session.SendDatagram(Datagram.Serialize(datagram));
        }

        static short Category(string typeNamespace)
        {
            switch (typeNamespace.Substring(typeNamespace.LastIndexOf('.') + 1))
            {
                case "lobby_to_client": return (short)Proto.MessageCategory.kLobbyToClient;
                case "room_to_client": return (short)Proto.MessageCategory.kRoomToClient;
                case "web_gateway_to_client": return (short)Proto.MessageCategory.kWebGatewayToClient;
                case "friends_to_client": return (short)Proto.MessageCategory.kFriendsToClient;
                case "contents_to_contents": return (short)Proto.MessageCategory.kContentsToContents;
                default: return (short)Proto.MessageCategory.kUserGatewayToClient;
            }
        }

        static int ServerType(short category)
        {
            switch ((Proto.MessageCategory)category)
            {
                case Proto.MessageCategory.kLobbyToClient: return Proto.Constants.kLobbyServer;
                case Proto.MessageCategory.kRoomToClient: return Proto.Constants.kRoomServer;
                case Proto.MessageCategory.kWebGatewayToClient: return Proto.Constants.kWebGatewayServer;
                case Proto.MessageCategory.kFriendsToClient: return Proto.Constants.kFriendsServer;
                default: return -1;
            }
        }
    }
}
