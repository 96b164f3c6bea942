/*
 * Maps a raw (category, type) pair of shorts to a new, empty Thrift TBase instance of the matching
 * generated message class. Both public methods first convert the category through
 * EnumConverter.GetEnum, then pass the type to a per-family private helper that converts it to
 * that family's own MessageType enum and switches on it. RequestThriftMessage covers
 * client-to-server families and AnswerThriftMessage server-to-client ones; contents-to-contents
 * appears in both. Every call allocates a fresh object, nothing is cached, and any unlisted
 * pairing yields null, so callers must handle null.
 */
using Thrift.Protocol;

namespace KLP
{
	public static class ThriftFactory
	{
		/// <summary>
		/// UserGatewayToClient, LobbyToClient, RoomToClient and WebGatewayToClient break out of the
		/// switch to the null below. FriendsToClient, or any other category value, reaches the same
		/// null because it has no case.
		/// </summary>
		public static TBase RequestThriftMessage(short category, short type)
		{
			switch (EnumConverter.GetEnum<bridetia.klp.protocol.MessageCategory>(category)) {
				case bridetia.klp.protocol.MessageCategory.kClientToUserGateway: {
					// The type short is converted only once the category is known. Each family has
					// its own MessageType enum, so what a type number means depends on the
					// category.
					var messageType = EnumConverter.GetEnum<bridetia.klp.protocol.client_to_user_gateway.MessageType>(type);
					return ToUserGatewayThrift(messageType);
				}
				case bridetia.klp.protocol.MessageCategory.kClientToLobby: {
					var messageType = EnumConverter.GetEnum<bridetia.klp.protocol.client_to_lobby.MessageType>(type); 
					return ToLobbyThrift(messageType);
				}
				case bridetia.klp.protocol.MessageCategory.kClientToRoom: {
					var messageType = EnumConverter.GetEnum<bridetia.klp.protocol.client_to_room.MessageType>(type);
					return ToRoomThrift(messageType);
				}
				case bridetia.klp.protocol.MessageCategory.kClientToWebGateway: {
					var messageType = EnumConverter.GetEnum<bridetia.klp.protocol.client_to_web_gateway.MessageType>(type);
					return ToWebGatewayThrift(messageType);
				}
				case bridetia.klp.protocol.MessageCategory.kContentsToContents: {
					var messageType = EnumConverter.GetEnum<bridetia.klp.protocol.contents_to_contents.MessageType>(type);
					return ToContentsToContentsThrift(messageType);
				}
				case bridetia.klp.protocol.MessageCategory.kClientToFriends: {
					var messageType = EnumConverter.GetEnum<bridetia.klp.protocol.client_to_friends.MessageType>(type);
					return ToFriendsThrift(messageType);
				}
				case bridetia.klp.protocol.MessageCategory.kUserGatewayToClient: {
					break;
				}
				case bridetia.klp.protocol.MessageCategory.kLobbyToClient: {
					break;
				}
				case bridetia.klp.protocol.MessageCategory.kRoomToClient: {
					break;
				}
				case bridetia.klp.protocol.MessageCategory.kWebGatewayToClient: {
					break;
				}
			}
			return null;
		}

		/// <summary>
		/// Mirror of RequestThriftMessage for server-to-client messages. The client-to-lobby, room,
		/// web-gateway and friends categories break to null, and ClientToUserGateway, which has no
		/// case, also ends at null.
		/// </summary>
		public static TBase AnswerThriftMessage(short category, short type)
		{
			switch (EnumConverter.GetEnum<bridetia.klp.protocol.MessageCategory>(category))
			{
				case bridetia.klp.protocol.MessageCategory.kUserGatewayToClient:
				{
					var messageType = EnumConverter.GetEnum<bridetia.klp.protocol.user_gateway_to_client.MessageType>(type);
					return ThriftFactory.FromUserGatewayThrift(messageType);
				}
				case bridetia.klp.protocol.MessageCategory.kLobbyToClient:
				{
					var messageType = EnumConverter.GetEnum<bridetia.klp.protocol.lobby_to_client.MessageType>(type);
					return ThriftFactory.FromLobbyThrift(messageType);
				}
				case bridetia.klp.protocol.MessageCategory.kRoomToClient:
				{
					var messageType = EnumConverter.GetEnum<bridetia.klp.protocol.room_to_client.MessageType>(type);
					return ThriftFactory.FromRoomThrift(messageType);
				}
				case bridetia.klp.protocol.MessageCategory.kWebGatewayToClient:
				{
					var messageType = EnumConverter.GetEnum<bridetia.klp.protocol.web_gateway_to_client.MessageType>(type);
					return ThriftFactory.FromWebGatewayThrift(messageType);
				}
				// Contents-to-contents is accepted in both directions, so a ForwardToObject
				// instance comes back whether the caller asked for a request or an answer.
				case bridetia.klp.protocol.MessageCategory.kContentsToContents:
				{
					var messageType = EnumConverter.GetEnum<bridetia.klp.protocol.contents_to_contents.MessageType>(type);
					return ThriftFactory.FromContentsToContentsThrift(messageType);
				}
				case bridetia.klp.protocol.MessageCategory.kFriendsToClient:
				{
					var messageType = EnumConverter.GetEnum<bridetia.klp.protocol.friends_to_client.MessageType>(type);
					return ThriftFactory.FromFriendsThrift(messageType);
				}
				case bridetia.klp.protocol.MessageCategory.kClientToLobby:
				{
					break;
				}
				case bridetia.klp.protocol.MessageCategory.kClientToRoom:
				{
					break;
				}
				case bridetia.klp.protocol.MessageCategory.kClientToWebGateway:
				{
					break;
				}
				case bridetia.klp.protocol.MessageCategory.kClientToFriends:
				{
					break;
				}
			}
			return null;
		}

		/// <summary>
		/// Handles twelve client-to-user-gateway types: version, login, logout, message forwarding,
		/// ping and pong, pause and resume notifications, and the room create, join, random-join
		/// and leave requests. Any other value falls to the default and returns null.
		/// </summary>
		private static TBase ToUserGatewayThrift(bridetia.klp.protocol.client_to_user_gateway.MessageType type)
		{
			switch (type)
			{
				case bridetia.klp.protocol.client_to_user_gateway.MessageType.kReqVersion:
					return new bridetia.klp.protocol.client_to_user_gateway.ReqVersion();
				case bridetia.klp.protocol.client_to_user_gateway.MessageType.kReqLogin:
					return new bridetia.klp.protocol.client_to_user_gateway.ReqLogin();
				case bridetia.klp.protocol.client_to_user_gateway.MessageType.kReqLogout:
					return new bridetia.klp.protocol.client_to_user_gateway.ReqLogout();
				case bridetia.klp.protocol.client_to_user_gateway.MessageType.kForwardMessage:
					return new bridetia.klp.protocol.client_to_user_gateway.ForwardMessage();
				case bridetia.klp.protocol.client_to_user_gateway.MessageType.kPong:
					return new bridetia.klp.protocol.client_to_user_gateway.Pong();
				case bridetia.klp.protocol.client_to_user_gateway.MessageType.kPing:
					return new bridetia.klp.protocol.client_to_user_gateway.Ping();
				case bridetia.klp.protocol.client_to_user_gateway.MessageType.kNtfPause:
					return new bridetia.klp.protocol.client_to_user_gateway.NtfPause();
				case bridetia.klp.protocol.client_to_user_gateway.MessageType.kNtfResume:
					return new bridetia.klp.protocol.client_to_user_gateway.NtfResume();
				case bridetia.klp.protocol.client_to_user_gateway.MessageType.kReqCreateAndJoinRoom:
					return new bridetia.klp.protocol.client_to_user_gateway.ReqCreateAndJoinRoom();
				case bridetia.klp.protocol.client_to_user_gateway.MessageType.kReqJoinRoom:
					return new bridetia.klp.protocol.client_to_user_gateway.ReqJoinRoom();
				case bridetia.klp.protocol.client_to_user_gateway.MessageType.kReqRandomJoinRoom:
					return new bridetia.klp.protocol.client_to_user_gateway.ReqRandomJoinRoom();
				case bridetia.klp.protocol.client_to_user_gateway.MessageType.kReqLeaveRoom:
					return new bridetia.klp.protocol.client_to_user_gateway.ReqLeaveRoom();
				default:
					return null;
			}
		}

		/// <summary>
		/// Four lobby request types are handled: category list, room search, room info list and
		/// contents forwarding. Everything else returns null.
		/// </summary>
		private static TBase ToLobbyThrift(bridetia.klp.protocol.client_to_lobby.MessageType type)
		{
			switch (type)
			{
				case bridetia.klp.protocol.client_to_lobby.MessageType.kReqCategoryList:
					return new bridetia.klp.protocol.client_to_lobby.ReqCategoryList();
				case bridetia.klp.protocol.client_to_lobby.MessageType.kReqSearchRoom:
					return new bridetia.klp.protocol.client_to_lobby.ReqSearchRoom();
				case bridetia.klp.protocol.client_to_lobby.MessageType.kReqRoomInfoList:
					return new bridetia.klp.protocol.client_to_lobby.ReqRoomInfoList();
				case bridetia.klp.protocol.client_to_lobby.MessageType.kForwardToLobbyContents:
					return new bridetia.klp.protocol.client_to_lobby.ForwardToLobbyContents();
				default:
					return null;
			}
		}

		/// <summary>
		/// The room family has one handled type, so an if replaces the switch. The web-gateway and
		/// contents-to-contents request helpers below use the same single-case pattern.
		/// </summary>
		private static TBase ToRoomThrift(bridetia.klp.protocol.client_to_room.MessageType type)
		{
			if (type == bridetia.klp.protocol.client_to_room.MessageType.kForwardToRoomContents)
				return new bridetia.klp.protocol.client_to_room.ForwardToRoomContents();
			return null;
		}

		private static TBase ToWebGatewayThrift(bridetia.klp.protocol.client_to_web_gateway.MessageType type)
		{
			// Only the business-contents request is recognised for the web gateway; any other type
			// gives null.
			if (type == bridetia.klp.protocol.client_to_web_gateway.MessageType.kReqBribevelBusinessContents)
				return new bridetia.klp.protocol.client_to_web_gateway.ReqBribevelBusinessContents();
			return null;
		}

		private static TBase ToContentsToContentsThrift(bridetia.klp.protocol.contents_to_contents.MessageType type)
		{
			if (type == bridetia.klp.protocol.contents_to_contents.MessageType.kForwardToObject)
				return new bridetia.klp.protocol.contents_to_contents.ForwardToObject();
			return null;
		}

		/// <summary>
		/// Six friends request types, matching one-to-one by name the six answer types built in
		/// FromFriendsThrift.
		/// </summary>
		private static TBase ToFriendsThrift(bridetia.klp.protocol.client_to_friends.MessageType type)
		{
			switch (type)
			{
				case bridetia.klp.protocol.client_to_friends.MessageType.kReqUserLocations:
					return new bridetia.klp.protocol.client_to_friends.ReqUserLocations();
				case bridetia.klp.protocol.client_to_friends.MessageType.kReqFriendLocations:
					return new bridetia.klp.protocol.client_to_friends.ReqFriendLocations();
				case bridetia.klp.protocol.client_to_friends.MessageType.kReqUpdateFriends:
					return new bridetia.klp.protocol.client_to_friends.ReqUpdateFriends();
				case bridetia.klp.protocol.client_to_friends.MessageType.kReqAddFriends:
					return new bridetia.klp.protocol.client_to_friends.ReqAddFriends();
				case bridetia.klp.protocol.client_to_friends.MessageType.kReqRemoveFriends:
					return new bridetia.klp.protocol.client_to_friends.ReqRemoveFriends();
				case bridetia.klp.protocol.client_to_friends.MessageType.kReqLobbyUserList:
					return new bridetia.klp.protocol.client_to_friends.ReqLobbyUserList();
				default:
					return null;
			}
		}

		/// <summary>
		/// Sixteen user-gateway-to-client types: the answers to the gateway requests, several
		/// notifications, ErrorForwardMessage, ForwardMessage, Ping, Pong and
		/// NtfClientNetLibConfig. Ping, Pong and ForwardMessage also exist in the
		/// client-to-user-gateway family as separate classes, so the category chosen by the caller
		/// decides which one is returned.
		/// </summary>
		private static TBase FromUserGatewayThrift(bridetia.klp.protocol.user_gateway_to_client.MessageType type)
		{
			switch (type)
			{
				case bridetia.klp.protocol.user_gateway_to_client.MessageType.kAnsVersion:
					return new bridetia.klp.protocol.user_gateway_to_client.AnsVersion();
				case bridetia.klp.protocol.user_gateway_to_client.MessageType.kAnsLogin:
					return new bridetia.klp.protocol.user_gateway_to_client.AnsLogin();
				case bridetia.klp.protocol.user_gateway_to_client.MessageType.kAnsLogout:
					return new bridetia.klp.protocol.user_gateway_to_client.AnsLogout();
				case bridetia.klp.protocol.user_gateway_to_client.MessageType.kErrorForwardMessage:
					return new bridetia.klp.protocol.user_gateway_to_client.ErrorForwardMessage();
				case bridetia.klp.protocol.user_gateway_to_client.MessageType.kAnsCreateAndJoinRoom:
					return new bridetia.klp.protocol.user_gateway_to_client.AnsCreateAndJoinRoom();
				case bridetia.klp.protocol.user_gateway_to_client.MessageType.kAnsJoinRoom:
					return new bridetia.klp.protocol.user_gateway_to_client.AnsJoinRoom();
				case bridetia.klp.protocol.user_gateway_to_client.MessageType.kAnsRandomJoinRoom:
					return new bridetia.klp.protocol.user_gateway_to_client.AnsRandomJoinRoom();
				case bridetia.klp.protocol.user_gateway_to_client.MessageType.kAnsLeaveRoom:
					return new bridetia.klp.protocol.user_gateway_to_client.AnsLeaveRoom();
				case bridetia.klp.protocol.user_gateway_to_client.MessageType.kNtfLeaveRoom:
					return new bridetia.klp.protocol.user_gateway_to_client.NtfLeaveRoom();
				case bridetia.klp.protocol.user_gateway_to_client.MessageType.kNtfLogout:
					return new bridetia.klp.protocol.user_gateway_to_client.NtfLogout();
				case bridetia.klp.protocol.user_gateway_to_client.MessageType.kNtfLoginComplete:
					return new bridetia.klp.protocol.user_gateway_to_client.NtfLoginComplete();
				case bridetia.klp.protocol.user_gateway_to_client.MessageType.kNtfNotice:
					return new bridetia.klp.protocol.user_gateway_to_client.NtfNotice();
				case bridetia.klp.protocol.user_gateway_to_client.MessageType.kForwardMessage:
					return new bridetia.klp.protocol.user_gateway_to_client.ForwardMessage();
				case bridetia.klp.protocol.user_gateway_to_client.MessageType.kPing:
					return new bridetia.klp.protocol.user_gateway_to_client.Ping();
				case bridetia.klp.protocol.user_gateway_to_client.MessageType.kPong:
					return new bridetia.klp.protocol.user_gateway_to_client.Pong();
				case bridetia.klp.protocol.user_gateway_to_client.MessageType.kNtfClientNetLibConfig:
					return new bridetia.klp.protocol.user_gateway_to_client.NtfClientNetLibConfig();
				default:
					return null;
			}
		}

		/// <summary>
		/// The four lobby answers pair with the four lobby requests; ForwardFromLobbyContents is
		/// the reply-side counterpart of ForwardToLobbyContents.
		/// </summary>
		private static TBase FromLobbyThrift(bridetia.klp.protocol.lobby_to_client.MessageType type)
		{
			switch (type)
			{
				case bridetia.klp.protocol.lobby_to_client.MessageType.kAnsCategoryList:
					return new bridetia.klp.protocol.lobby_to_client.AnsCategoryList();
				case bridetia.klp.protocol.lobby_to_client.MessageType.kAnsSearchRoom:
					return new bridetia.klp.protocol.lobby_to_client.AnsSearchRoom();
				case bridetia.klp.protocol.lobby_to_client.MessageType.kAnsRoomInfoList:
					return new bridetia.klp.protocol.lobby_to_client.AnsRoomInfoList();
				case bridetia.klp.protocol.lobby_to_client.MessageType.kForwardFromLobbyContents:
					return new bridetia.klp.protocol.lobby_to_client.ForwardFromLobbyContents();
				default:
					return null;
			}
		}

		/// <summary>
		/// Only contents forwarded from a room is built here; any other room-to-client type returns
		/// null.
		/// </summary>
		private static TBase FromRoomThrift(bridetia.klp.protocol.room_to_client.MessageType type)
		{
			if (type == bridetia.klp.protocol.room_to_client.MessageType.kForwardFromRoomContents)
				return new bridetia.klp.protocol.room_to_client.ForwardFromRoomContents();
			return null;
		}

		/// <summary>
		/// A switch is used because two web-gateway types are handled, an answer and a notification
		/// for business contents, both returning distinct classes.
		/// </summary>
		private static TBase FromWebGatewayThrift(bridetia.klp.protocol.web_gateway_to_client.MessageType type)
		{
			switch (type)
			{
				case bridetia.klp.protocol.web_gateway_to_client.MessageType.kAnsBribevelBusinessContents:
					return new bridetia.klp.protocol.web_gateway_to_client.AnsBribevelBusinessContents();
				case bridetia.klp.protocol.web_gateway_to_client.MessageType.kNtfBribevelBusinessContents:
					return new bridetia.klp.protocol.web_gateway_to_client.NtfBribevelBusinessContents();
				default:
					return null;
			}
		}

		/// <summary>
		/// Same mapping as ToContentsToContentsThrift: a new ForwardToObject for kForwardToObject,
		/// and null for anything else.
		/// </summary>
		private static TBase FromContentsToContentsThrift(bridetia.klp.protocol.contents_to_contents.MessageType type)
		{
			if (type == bridetia.klp.protocol.contents_to_contents.MessageType.kForwardToObject)
				return new bridetia.klp.protocol.contents_to_contents.ForwardToObject();
			return null;
		}

		/// <summary>
		/// Six friends answers, each created empty; any unlisted type value returns null.
		/// </summary>
		private static TBase FromFriendsThrift(bridetia.klp.protocol.friends_to_client.MessageType type)
		{
			switch (type)
			{
				case bridetia.klp.protocol.friends_to_client.MessageType.kAnsUserLocations:
					return new bridetia.klp.protocol.friends_to_client.AnsUserLocations();
				case bridetia.klp.protocol.friends_to_client.MessageType.kAnsFriendLocations:
					return new bridetia.klp.protocol.friends_to_client.AnsFriendLocations();
				case bridetia.klp.protocol.friends_to_client.MessageType.kAnsUpdateFriends:
					return new bridetia.klp.protocol.friends_to_client.AnsUpdateFriends();
				case bridetia.klp.protocol.friends_to_client.MessageType.kAnsAddFriends:
					return new bridetia.klp.protocol.friends_to_client.AnsAddFriends();
				case bridetia.klp.protocol.friends_to_client.MessageType.kAnsRemoveFriends:
					return new bridetia.klp.protocol.friends_to_client.AnsRemoveFriends();
				case bridetia.klp.protocol.friends_to_client.MessageType.kAnsLobbyUserList:
					return new bridetia.klp.protocol.friends_to_client.AnsLobbyUserList();
				default:
					return null;
			}
		}
	}
}
