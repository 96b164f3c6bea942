/*
 * Declares the public contract of the KLP client library and the enums shared by callers and the
 * wire protocol. The KLP namespace holds the caller-facing interfaces, event kinds and message
 * enums, most numbered from 0. The bridetia.klp.protocol namespaces hold the wire-side enums,
 * whose numbering differs: categories start at 1, and each category numbers its own message types
 * again from 1. A value from one set can be cast straight into the other only where the numbers
 * match, as they do for RemoveUserReason and ObjectType. IConnectionManager is the seam that
 * WebSocketConnectionManager implements for opening, closing and reconnecting.
 */
using System.Collections.Generic;

namespace KLP
{
    using System.Collections.Generic;

    /***** 인터페이스 정의 *****/
    public delegate void KLPEventCallback(IKLPEvent klpEvent);

    /// <summary>
    /// Caller-facing client: connect by host and port or by URL, queue requests with Send, and poll
    /// results with PopEvent. Connection outcomes arrive as events rather than as return values.
    /// </summary>
    public interface IKLPClient
    {
        // Thread 사용 인스턴스에 대한 double free 또는 double construct 발생 가능성
        bool Connect(string ip, int port);
        /// <summary>
        /// With several addresses, the connection manager rotates the list by a random amount and
        /// then tries each entry in turn.
        /// </summary>
        bool Connect(string[] ipList, int port);
        bool Connect(string url);
        bool Connect(string[] urls);
        bool Send(IRequest request);
        /// <summary>
        /// Returns the next queued event of the kinds listed in KLPEventType, which KLPEventFactory
        /// builds on the library's worker threads.
        /// </summary>
        IKLPEvent PopEvent();

        // graceful이 true면 close가 호출 되기 전에 수행 중인 요청을 처리하는 동안 대기 합니다.
        void Close(bool graceful);

        /// <summary>
        /// Counters of bytes sent and received. On a raw socket they include each frame's 4-byte
        /// length header; WebSocket traffic is counted without one.
        /// </summary>
        string SentPacketSize();
        void ResetSentPacketSize();
        string RecvPacketSize();
        void ResetRecvPacketSize();

        /// <summary>
        /// Pause takes the number of seconds the connection should be kept alive while paused. The
        /// callback overload also takes a KLPEventCallback.
        /// </summary>
        void Pause(double pingAliveSeconds);
        void Pause(double pingAliveSeconds, KLPEventCallback callback);
        void Resume();
        /// <summary>
        /// Options are keyed by KLPLibraryOptionKeys with double values, so ShowLogs is also passed
        /// as a number.
        /// </summary>
        bool SetOptions(Dictionary<KLPLibraryOptionKeys, double> options);
    }

    /// <summary>
    /// One event as handed to the caller; KLPEventFactory fills it through a single setter chosen
    /// by EventType, such as the connected, error or message setter.
    /// </summary>
    public interface IKLPEvent
    {
        KLPEventType EventType { get;set; }
        KLPConnected Connected { get;set; }
        KLPError     Error     { get;set; }
        IAnswer      Message   { get;set; }
    }

    /// <summary>
    /// Common base of requests, answers and private messages. Category tells which route the
    /// message belongs to, and Key is readable and writable on every message kind.
    /// </summary>
    public interface IMessage
    {
        MessageCategory Category { get; }
        RequestKey Key {
            get;
            set;
        }
    }

    public interface IRequest : IMessage
    {
        ReqMessageType MessageType { get; }
    }

    public interface IAnswer : IMessage
    {
        AnsMessageType MessageType { get; }
    }

    /// <summary>
    /// Library-internal messages; unlike requests and answers, the message type is settable here.
    /// </summary>
    public interface IPrivateMessage : IMessage
    {
        PrivateMessageType MessageType {
            get;
            set;
        }
    }

    /// <summary>
    /// Caller-side categories numbered from 0; the protocol-side MessageCategory numbers the same
    /// routes from 1 and has no ContentsToContents value at 8.
    /// </summary>
    public enum MessageCategory : short
    {
        ClientToUserGateway  = 0,
        UserGatewayToClient  = 1,
        ClientToLobby        = 2,
        LobbyToClient        = 3,
        ClientToRoom         = 4,
        RoomToClient         = 5,
        ClientToWebGateway   = 6,
        WebGatewayToClient   = 7,
        ContentsToContents   = 8,
        ClientToFriends      = 9,
        FriendsToClient      = 10,
    }

    /// <summary>
    /// Ans values answer a request, Ntf values are pushed by the server, and Forward values carry
    /// content payloads.
    /// </summary>
    public enum AnsMessageType : short
    {
        AnsNone                 = 0,
        AnsVersion              = 1,
        AnsLogin                = 2,
        AnsLogout               = 3,
        ErrorForwardMessage     = 4,

        AnsCreateAndJoinRoom    = 5,
        AnsJoinRoom             = 6,
        AnsRandomJoinRoom       = 7,
        AnsLeaveRoom            = 8,

        NtfLeaveRoom            = 9,
        NtfLogout               = 10,

        AnsCategoryList         = 11,
        AnsSearchRoom           = 12,
        AnsRoomInfoList         = 13,
        ForwardFromLobbyContents  = 14,

        ForwardFromRoomContents   = 15,

        AnsBribevelBusinessContents = 16,
        NtfBribevelBusinessContents = 17,
        
        ForwardFromObject          = 18,

        AnsUserLocations           = 19,
        AnsFriendLocations         = 20,
        AnsUpdateFriends           = 21,
        AnsAddFriends              = 22,
        AnsRemoveFriends           = 23,

        NtfLoginComplete    = 24,
        NtfNotice           = 25,

        AnsLobbyUserList           = 26,

        // Cases the client handles that the library does not raise.
        NtfRoomUser                = 27,
        NtfRoomInvited             = 28,
        ForwardToObject            = 29,
    }

    /// <summary>
    /// On receipt, PrivateMessageHandler acts only on Ping and ClientLogLevel; the other values
    /// fall through without effect. NtfPause and NtfResume are sent by PauseResumeSender.
    /// </summary>
    public enum PrivateMessageType : short {
        Ping                        = 0,
        Pong                        = 1,

        ForwardMessage              = 2,

        ClientLogLevel              = 3,

        NtfPause                    = 4,
        NtfResume                   = 5,
    }

    /// <summary>
    /// Request kinds a caller passes to Send; ForwardToObject is 14 here but 29 in AnsMessageType,
    /// so the two enums can't be matched by value.
    /// </summary>
    public enum ReqMessageType : short
    {
        ReqNone                 = 0,
        ReqVersion              = 1,
        ReqLogin                = 2,
        ReqLogout               = 3,

        ReqCreateAndJoinRoom    = 4,
        ReqJoinRoom             = 5,
        ReqRandomJoinRoom       = 6,
        ReqLeaveRoom            = 7,

        ReqCategoryList         = 8,
        ReqSearchRoom           = 9,
        ReqRoomInfoList         = 10,
        ForwardToLobbyContents	= 11,

        ForwardToRoomContents = 12,

        ReqBribevelBusinessContents = 13,

        ForwardToObject           = 14,

        ReqUserLocations           = 15,
        ReqFriendLocations         = 16,
        ReqUpdateFriends           = 17,
        ReqAddFriends              = 18,
        ReqRemoveFriends           = 19,

        ReqLobbyUserList           = 20,
    }
    
    /// <summary>
    /// Every value here except RecvMessage is produced by the connection and transfer threads;
    /// RecvMessage comes from MessageHandler for non-private messages.
    /// </summary>
    public enum KLPEventType : int
    {
        Connected = 0,
        Disconnected = 1,
        RecvMessage = 2,

        // ErrorSend, ErrorRecv의 경우 소켓측에 별도의 에러를 전달한다.
        // ErrorSend - disconnecting: Socket.Send 함수가 Exception이 발생하고,
        //                            SocketConditionManager의 disconnenct 상태가 등록
        ErrorRecv = 3,
        ErrorSend = 4,

        ErrorConnect = 5,
    }

    /// <summary>
    /// Error codes carried in answers; KLPError.code uses the same numbers.
    /// </summary>
    public enum ErrorCode
    {
        Success                 = 0,
        Unknown                 = 1,
        NotExist                = 2,
        InvalidState            = 3,
        Internal                = 4,
        InvalidParameter        = 5,
        InvalidVersion          = 6,
        Duplicated              = 7,
        IncorrectServer         = 8,
        BribevelWeb                = 9,
        RejectByContents        = 10,
        ErrorAuthContents       = 11,
        DllFull                 = 12,
    }

    /// <summary>
    /// Lobby and Room are 0 and 1 here but 1 and 2 in the protocol enum, so a direct cast maps
    /// Lobby to nothing and Room to Lobby.
    /// </summary>
    public enum UserLocationType
    {
        Lobby   = 0,
        Room    = 1,
    }

    /// <summary>
    /// UserDefinedMax is an alias of UserDefined_9 (both 1009), making it an inclusive upper bound;
    /// because of the alias, ToString on 1009 can yield either name.
    /// </summary>
    public enum RemoveUserReason
    {
        Internal             = 0,
        SerializeFail        = 1,
        ReconnectTimeout     = 2,
        FromUser             = 3,
        FromRoomContents     = 4,
        ByPurgeRoom          = 5,
        Duplicated           = 6,
        LoginForceLoss       = 7,
        UserDefined_0        = 1000,
        UserDefined_1        = 1001,
        UserDefined_2        = 1002,
        UserDefined_3        = 1003,
        UserDefined_4        = 1004,
        UserDefined_5        = 1005,
        UserDefined_6        = 1006,
        UserDefined_7        = 1007,
        UserDefined_8        = 1008,
        UserDefined_9        = 1009,
        UserDefinedMax       = 1009,
    }

    /// <summary>
    /// Max (4) sits one past Diy, the last real kind, and marks the end of the range.
    /// </summary>
    public enum ObjectType
    {
        Invalid          = 0,
        User             = 1,
        Room             = 2,
        Diy              = 3,
        Max              = 4,
    }

    /// <summary>
    /// Connection seam used by the client. TryConnect returns once an attempt has been started, and
    /// the outcome arrives later as a Connected or ErrorConnect event.
    /// </summary>
    public interface IConnectionManager
    {
        void EndTryConnect(object result);
        void TryReconnect(string reconnectUrl);
        void TryClose(bool graceful);
        bool TryConnect(string url);
        bool TryConnect(string[] urls);
        string CurrentScheme();
    }

    /// <summary>
    /// Implicit values run from None = 0 to Print = 7, so a higher number means more output.
    /// </summary>
    public enum LogLevel 
    {
        None = 0,
        Fatal,
        Error,
        Warning,
        Info,
        Debug,
        Trace,
        Print,
    }

    /// <summary>
    /// Keys for IKLPClient.SetOptions.
    /// </summary>
    public enum KLPLibraryOptionKeys
    {
        KeepAliveTimeOut = 0,
        ShowLogs = 1,
    }

}
namespace bridetia.klp.protocol 
{
	public enum ForwardType 
	{
		kMulticast = 0,
		kAnycast = 1,
	}

	/// <summary>
	/// Values 1 to 10 are client-facing routes; 100 and above are routes between server components.
	/// </summary>
	public enum MessageCategory 
	{
		kClientToUserGateway = 1,
		kUserGatewayToClient = 2,
		kClientToLobby = 3,
		kLobbyToClient = 4,
		kClientToRoom = 5,
		kRoomToClient = 6,
		kClientToWebGateway = 7,
		kWebGatewayToClient = 8,
		kClientToFriends = 9,
		kFriendsToClient = 10,

		kUserGatewayToRoom = 100,
		kRoomToUserGateway = 101,
		kUserGatewayToLobby = 102,
		kLobbyToUserGateway = 103,

		kToWebGateway = 104,
		kWebGatewayTo = 105,

		kToPresence = 106,
		kPresenceTo = 107,

		kToRoomManager = 108,
		kRoomManagerTo = 109,

		kToUserGateway = 110,
		kUserGatewayTo = 111,

		kContentsToContents = 112,
		kUserEvent = 113,
		kUserGatewayToFriends = 114,
		kFriendsToUserGateway = 115,
		kMk13 = 116,
	}

	/// <summary>
	/// Same names and numbers as KLP.RemoveUserReason, so the two convert by cast.
	/// </summary>
	public enum RemoveUserReason 
	{
		kInternal = 0,
		kSerializeFail = 1,
		kReconnectTimeout = 2,
		kFromUser = 3,
		kFromRoomContents = 4,
		kByPurgeRoom = 5,
		kDuplicated = 6,
		kLoginForceLoss = 7,
		kUserDefined_0 = 1000,
		kUserDefined_1 = 1001,
		kUserDefined_2 = 1002,
		kUserDefined_3 = 1003,
		kUserDefined_4 = 1004,
		kUserDefined_5 = 1005,
		kUserDefined_6 = 1006,
		kUserDefined_7 = 1007,
		kUserDefined_8 = 1008,
		kUserDefined_9 = 1009,
		kUserDefinedMax = 1009,
	}

	public enum UserLocationType 
	{
		kLobby = 1,
		kRoom = 2,
	}
}
namespace bridetia.klp.protocol.client_to_friends 
{
	/// <summary>
	/// Each category's MessageType starts again at 1, so a type number identifies a message only
	/// together with its category.
	/// </summary>
	public enum MessageType 
	{
		kReqUserLocations = 1,
		kReqFriendLocations = 2,
		kReqUpdateFriends = 3,
		kReqAddFriends = 4,
		kReqRemoveFriends = 5,
		kReqLobbyUserList = 6,
	}
}
namespace bridetia.klp.protocol.client_to_lobby 
{
	public enum MessageType 
	{
		kReqCategoryList = 1,
		kReqSearchRoom = 2,
		kReqRoomInfoList = 3,
		kForwardToLobbyContents = 4,
	}
}
namespace bridetia.klp.protocol.client_to_room 
{
	public enum MessageType 
	{
		kForwardToRoomContents = 1,
	}
}
namespace bridetia.klp.protocol.client_to_user_gateway 
{
	/// <summary>
	/// Ping, Pong, pause and resume travel in this category on the wire, while the caller-side
	/// enums list them under PrivateMessageType.
	/// </summary>
	public enum MessageType 
	{
		kReqVersion = 1,
		kReqLogin = 2,
		kReqLogout = 3,
		kForwardMessage = 4,
		kPong = 5,
		kReqCreateAndJoinRoom = 6,
		kReqJoinRoom = 7,
		kReqRandomJoinRoom = 8,
		kReqLeaveRoom = 9,
		kPing = 10,
		kNtfPause = 11,
		kNtfResume = 12,
	}
}
namespace bridetia.klp.protocol.client_to_web_gateway 
{
	public enum MessageType 
	{
		kReqBribevelBusinessContents = 1,
	}
}
namespace bridetia.klp.protocol.contents_to_contents 
{
	public enum MessageType 
	{
		kForwardToObject = 1,
		kForwardToMessagingChannel = 2,
	}

	/// <summary>
	/// Same numbers as KLP.ObjectType, including the Max value that follows the last kind.
	/// </summary>
	public enum ObjectType 
	{
		kInvalid = 0,
		kUser = 1,
		kRoom = 2,
		kDiy = 3,
		kMax = 4,
	}
}
