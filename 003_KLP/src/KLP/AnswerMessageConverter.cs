/*
 * Turns deserialized Thrift answer structs into the library's own message objects.
 * ConvertToKLPMessage reads the category code and hands off to one of six per-source handlers.
 * Each handler switches on the type code, casts the TBase to the matching Thrift struct and copies
 * its fields into a new message, mapping errors through ErrorConverter and nested data through
 * KLPDataConverter. Any category or type without a case yields null. IsPrivateMessage then
 * classifies a converted message: types implementing IPrivateMessage are private, and so is an
 * AnsLogin whose result code is IncorrectServer.
 */
using System;
using System.Collections.Generic;
namespace KLP
{
	public class AnswerMessageConverter
	{
		/// <summary>
		/// Precondition: thrift must be the struct that matches the category and type codes,
		/// because each handler reads fields through an as-cast that gives null for any other type.
		/// Callers must handle a null return for category and type pairs that have no case.
		/// </summary>
		public static IMessage ConvertToKLPMessage(Thrift.Protocol.TBase thrift, short category, short type)
		{
			// Enum.ToObject accepts any numeric value, so an undefined category code does not
			// throw here; it matches no case and reaches the null return.
			bridetia.klp.protocol.MessageCategory msgCategory = EnumConverter.GetEnum<bridetia.klp.protocol.MessageCategory>(category);

			switch(msgCategory)
			{
			case bridetia.klp.protocol.MessageCategory.kUserGatewayToClient:
				return ProcessUserGatewayMessage(thrift, type);

			case bridetia.klp.protocol.MessageCategory.kLobbyToClient:
				return ProcessLobbyMessage(thrift, type);

			case bridetia.klp.protocol.MessageCategory.kRoomToClient:
				return ProcessRoomMessage(thrift, type);

			case bridetia.klp.protocol.MessageCategory.kWebGatewayToClient:
				return ProcessWebGatewayMessage(thrift, type);

			case bridetia.klp.protocol.MessageCategory.kContentsToContents:
				return ProcessContentsToContentsMessage(thrift, type);

			case bridetia.klp.protocol.MessageCategory.kFriendsToClient:
				return ProcessFriendsMessage(thrift, type);

			default:
				break;
			}

			return null;
		}

		/// <summary>
		/// message must not be null, because GetType is called on it first.
		/// </summary>
		public static bool IsPrivateMessage(IMessage message)
		{
			Type msgType = message.GetType();

			bool inherentPrivate = typeof(IPrivateMessage).IsAssignableFrom(msgType);
			// Both checks run, so an AnsLogin counts as private only when the server answered
			// IncorrectServer; AnsLogin with any other result code is not private unless its type
			// implements IPrivateMessage.
			bool conditionalPrivate = CheckIncorrectServerAnswer(message);

			if(inherentPrivate || conditionalPrivate)
				return true;

			return false;
		}

		/// <summary>
		/// Handles the user gateway's answers and notices. Answers copy Request_key into Key so the
		/// caller can pair them with their request; notices such as NtfLeaveRoom and NtfLogout get
		/// no key.
		/// </summary>
		static IMessage ProcessUserGatewayMessage(Thrift.Protocol.TBase thrift, short type)
		{
			switch(EnumConverter.GetEnum<bridetia.klp.protocol.user_gateway_to_client.MessageType>(type))
			{
			case bridetia.klp.protocol.user_gateway_to_client.MessageType.kAnsVersion:
			{
				// Each case's braces give it its own scope, which is what lets every case reuse
				// the names msg and klpMsg.
				var msg = thrift as bridetia.klp.protocol.user_gateway_to_client.AnsVersion;
				var klpMsg = new AnsVersion();
				klpMsg.Key = msg.Request_key;
				// ErrorConverter maps an error code the KLP enum lacks to ErrorCode.Internal
				// rather than throwing, so Result is always filled.
				klpMsg.Result = ErrorConverter.Convert(msg.Result);
				klpMsg.SSN = msg.Ssn;
				klpMsg.KLPServerVersion = msg.Klp_server;
				klpMsg.KLPProtocolVersion = msg.Klp_protocol;
				klpMsg.ContentsServerVersion = msg.Contents_server;
				klpMsg.ContentsProtocolVersion = msg.Contents_protocol;

				return klpMsg;
			}
			case bridetia.klp.protocol.user_gateway_to_client.MessageType.kAnsLogin:
			{
				var msg = thrift as bridetia.klp.protocol.user_gateway_to_client.AnsLogin;
				var klpMsg = new AnsLogin();
				klpMsg.Key = msg.Request_key;
				klpMsg.Result = ErrorConverter.Convert(msg.Result);
				klpMsg.ip = msg.Ip;
				klpMsg.port = msg.Port;
				klpMsg.GSN = msg.Gsn;
				// Besides the gateway's result, AnsLogin keeps the contents server's own result
				// and the ip and port sent back.
				klpMsg.ContentResult = msg.Contents_result;

				return klpMsg;
			}
			case bridetia.klp.protocol.user_gateway_to_client.MessageType.kAnsLogout:
			{
				var msg = thrift as bridetia.klp.protocol.user_gateway_to_client.AnsLogout;
				var klpMsg = new AnsLogout();
				klpMsg.Key = msg.Request_key;
				klpMsg.Result = ErrorConverter.Convert(msg.Result);

				return klpMsg;
			}
			// ErrorForwardMessage has no request key: it carries the enveloped message back
			// together with the server type and the error.
			case bridetia.klp.protocol.user_gateway_to_client.MessageType.kErrorForwardMessage:
			{
				var msg = thrift as bridetia.klp.protocol.user_gateway_to_client.ErrorForwardMessage;
				var klpMsg = new ErrorForwardMessage();
				klpMsg.Result = ErrorConverter.Convert(msg.Result);
				klpMsg.ServerMessage = msg.Enveloped_message;
				klpMsg.ServerType = msg.Server_type;

				return klpMsg;
			}
			case bridetia.klp.protocol.user_gateway_to_client.MessageType.kAnsCreateAndJoinRoom:
			{
				var msg = thrift as bridetia.klp.protocol.user_gateway_to_client.AnsCreateAndJoinRoom;
				// The three room-join answers copy the same five fields, including the contents
				// server's separate error code next to the gateway result.
				var klpMsg = new AnsCreateAndJoinRoom();
				klpMsg.Key = msg.Request_key;
				klpMsg.CategoryID = msg.Category_id;
				klpMsg.Result = ErrorConverter.Convert(msg.Result);
				klpMsg.RoomID = msg.Room_id;
				klpMsg.ContentsErrorCode = msg.Contents_error_code;

				return klpMsg;
			}
			case bridetia.klp.protocol.user_gateway_to_client.MessageType.kAnsJoinRoom:
			{
				var msg = thrift as bridetia.klp.protocol.user_gateway_to_client.AnsJoinRoom;
				var klpMsg = new AnsJoinRoom();
				klpMsg.Key = msg.Request_key;
				klpMsg.CategoryID = msg.Category_id;
				klpMsg.Result = ErrorConverter.Convert(msg.Result);
				klpMsg.RoomID = msg.Room_id;
				klpMsg.ContentsErrorCode = msg.Contents_error_code;

				return klpMsg;
			}
			case bridetia.klp.protocol.user_gateway_to_client.MessageType.kAnsRandomJoinRoom:
			{
				var msg = thrift as bridetia.klp.protocol.user_gateway_to_client.AnsRandomJoinRoom;
				var klpMsg = new AnsRandomJoinRoom();
				klpMsg.Key = msg.Request_key;
				klpMsg.CategoryID = msg.Category_id;
				klpMsg.Result = ErrorConverter.Convert(msg.Result);
				klpMsg.RoomID = msg.Room_id;
				klpMsg.ContentsErrorCode = msg.Contents_error_code;
				return klpMsg;
			}
			case bridetia.klp.protocol.user_gateway_to_client.MessageType.kAnsLeaveRoom:
			{
				var msg = thrift as bridetia.klp.protocol.user_gateway_to_client.AnsLeaveRoom;
				var klpMsg = new AnsLeaveRoom();
				klpMsg.Key = msg.Request_key;
				klpMsg.Result = ErrorConverter.Convert(msg.Result);

				return klpMsg;
			}
			// Leaving a room and being logged out both express their reason with RemoveUserReason.
			case bridetia.klp.protocol.user_gateway_to_client.MessageType.kNtfLeaveRoom:
			{
				var msg = thrift as bridetia.klp.protocol.user_gateway_to_client.NtfLeaveRoom;
				var klpMsg = new NtfLeaveRoom();
				klpMsg.Reason = EnumConverter.GetEnum<RemoveUserReason>(msg.Reason);

				return klpMsg;
			}
			case bridetia.klp.protocol.user_gateway_to_client.MessageType.kNtfLogout:
			{
				var msg = thrift as bridetia.klp.protocol.user_gateway_to_client.NtfLogout;
				var klpMsg = new NtfLogout();
				klpMsg.Reason = EnumConverter.GetEnum<RemoveUserReason>(msg.Reason);

				return klpMsg;
			}
			// Only the user location goes through KLPDataConverter; IsAttached and SessionInfo are
			// copied as received.
			case bridetia.klp.protocol.user_gateway_to_client.MessageType.kNtfLoginComplete:
			{
				var msg = thrift as bridetia.klp.protocol.user_gateway_to_client.NtfLoginComplete;
				var klpMsg = new NtfLoginComplete();
				klpMsg.IsAttached = msg.Is_attached;
				klpMsg.UserLocation = KLPDataConverter.Convert(msg.User_location);
				klpMsg.SessionInfo = msg.Session_info;

				return klpMsg;
			}
                case bridetia.klp.protocol.user_gateway_to_client.MessageType.kNtfNotice:
                {
                        var msg = thrift as bridetia.klp.protocol.user_gateway_to_client.NtfNotice;
                        var klpMsg = new NtfNotice();
                        klpMsg.NoticeMessage = msg.Notice_message;
                        return klpMsg;
                }
			// Ping and Pong convert the same way, keeping Key and TimeStamp; nothing here sends a
			// reply to a ping.
			case bridetia.klp.protocol.user_gateway_to_client.MessageType.kPing:
			{
				var msg = thrift as bridetia.klp.protocol.user_gateway_to_client.Ping;
				var klpMsg = new Ping();
				klpMsg.Key = msg.Request_key;
				klpMsg.TimeStamp = msg.Time_stamp;

				return klpMsg;
			}
			case bridetia.klp.protocol.user_gateway_to_client.MessageType.kPong:
			{
				var msg = thrift as bridetia.klp.protocol.user_gateway_to_client.Pong;
				var klpMsg = new Pong();
				klpMsg.Key = msg.Request_key;
				klpMsg.TimeStamp = msg.Time_stamp;

				return klpMsg;
			}
			case bridetia.klp.protocol.user_gateway_to_client.MessageType.kForwardMessage:
			{
				var msg = thrift as bridetia.klp.protocol.user_gateway_to_client.ForwardMessage;
				var klpMsg = new ForwardMessage();
				klpMsg.ContentsMessage = msg.Enveloped_message;
				klpMsg.ServerType = msg.Server_type;

				return klpMsg;
			}
                // The client network library config notice becomes a ClientLogLevel whose string
                // is the notice's Contents; because ClientLogLevel implements IPrivateMessage,
                // IsPrivateMessage reports it as private.
                case bridetia.klp.protocol.user_gateway_to_client.MessageType.kNtfClientNetLibConfig:
                {
                    var msg = thrift as bridetia.klp.protocol.user_gateway_to_client.NtfClientNetLibConfig;
                    var klpMsg = new ClientLogLevel();
                    klpMsg.logLevelString = msg.Contents;

                    return klpMsg;
                }
			default:
				break;
			}

			return null;
		}

		/// <summary>
		/// Lobby answers: list payloads are converted through KLPDataConverter, and the contents
		/// forward keeps its payload unchanged.
		/// </summary>
		static IMessage ProcessLobbyMessage(Thrift.Protocol.TBase thrift, short type)
		{
			switch(EnumConverter.GetEnum<bridetia.klp.protocol.lobby_to_client.MessageType>(type))
			{
			case bridetia.klp.protocol.lobby_to_client.MessageType.kAnsCategoryList:
			{
				var msg = thrift as bridetia.klp.protocol.lobby_to_client.AnsCategoryList;
				var klpMsg = new AnsCategoryList();
				klpMsg.Key = msg.Request_key;
				klpMsg.Result = ErrorConverter.Convert(msg.Result);
				klpMsg.Categories = KLPDataConverter.Convert(msg.Categories);

				return klpMsg;
			}
			case bridetia.klp.protocol.lobby_to_client.MessageType.kAnsSearchRoom:
			{
				var msg = thrift as bridetia.klp.protocol.lobby_to_client.AnsSearchRoom;
				var klpMsg = new AnsSearchRoom();
				klpMsg.Key = msg.Request_key;
				klpMsg.Result = ErrorConverter.Convert(msg.Result);
				klpMsg.RoomInfos = KLPDataConverter.Convert(msg.Room_infos);

				return klpMsg;
			}
			case bridetia.klp.protocol.lobby_to_client.MessageType.kAnsRoomInfoList:
			{
				var msg = thrift as bridetia.klp.protocol.lobby_to_client.AnsRoomInfoList;
				var klpMsg = new AnsRoomInfoList();
				klpMsg.Key = msg.Request_key;
				klpMsg.Result = ErrorConverter.Convert(msg.Result);
				klpMsg.RoomInfos = KLPDataConverter.Convert(msg.Room_infos);

				return klpMsg;
			}

			case bridetia.klp.protocol.lobby_to_client.MessageType.kForwardFromLobbyContents:
			{
				var msg = thrift as bridetia.klp.protocol.lobby_to_client.ForwardFromLobbyContents;
				var klpMsg = new ForwardFromLobbyContents();
				klpMsg.ContentsMessage = msg.Contents_message;

				return klpMsg;
			}

			default:
				break;
			}

			return null;
		}

		/// <summary>
		/// Room messages have one case, a forward whose contents payload is passed on as received.
		/// </summary>
		static IMessage ProcessRoomMessage(Thrift.Protocol.TBase thrift, short type)
		{
			bridetia.klp.protocol.room_to_client.MessageType msgType = EnumConverter.GetEnum<bridetia.klp.protocol.room_to_client.MessageType>(type);

			switch(msgType)
			{
			case bridetia.klp.protocol.room_to_client.MessageType.kForwardFromRoomContents:
			{
				var msg = thrift as bridetia.klp.protocol.room_to_client.ForwardFromRoomContents;
				var klpMsg = new ForwardFromRoomContents();
				klpMsg.ContentsMessage = msg.Contents_message;

				return klpMsg;
			}

			default:
				break;
			}

			return null;
		}

		static IMessage ProcessWebGatewayMessage(Thrift.Protocol.TBase thrift, short type)
		{
			switch (EnumConverter.GetEnum<bridetia.klp.protocol.web_gateway_to_client.MessageType>(type))
			{
			case bridetia.klp.protocol.web_gateway_to_client.MessageType.kAnsBribevelBusinessContents:
			{
				var msg = thrift as bridetia.klp.protocol.web_gateway_to_client.AnsBribevelBusinessContents;
				var klpMsg = new AnsBribevelBusinessContents();
				klpMsg.Key = msg.Request_key;
				klpMsg.Result = ErrorConverter.Convert(msg.Result);
				klpMsg.URL = msg.Url;
				
				// Only this answer honours the Compressed flag: when it is set, the payload is
				// gunzipped through GZipUtil before being stored. The Ntf case below copies its
				// payload with no such check.
				if(msg.Compressed)
				{
					klpMsg.BusinessContentsMessage = GZipUtil.DecompressGZip(msg.Business_contents_message);
				}
				else
				{
					klpMsg.BusinessContentsMessage = msg.Business_contents_message;
				}

				return klpMsg;
			}
			case bridetia.klp.protocol.web_gateway_to_client.MessageType.kNtfBribevelBusinessContents:
			{
				var msg = thrift as bridetia.klp.protocol.web_gateway_to_client.NtfBribevelBusinessContents;
				var klpMsg = new NtfBribevelBusinessContents();
				klpMsg.BusinessContentsMessage = msg.Business_contents_message;

				return klpMsg;
			}
			default:
				break;
			}
			return null;
		}

		/// <summary>
		/// A ForwardToObject between contents servers is turned into a ForwardFromObject, the
		/// receiving side's view, with its Source converted.
		/// </summary>
		static IMessage ProcessContentsToContentsMessage(Thrift.Protocol.TBase thrift, short type)
		{
			bridetia.klp.protocol.contents_to_contents.MessageType msgType = EnumConverter.GetEnum<bridetia.klp.protocol.contents_to_contents.MessageType>(type);

			switch(msgType)
			{
			case bridetia.klp.protocol.contents_to_contents.MessageType.kForwardToObject:
			{
				var msg = thrift as bridetia.klp.protocol.contents_to_contents.ForwardToObject;
				var klpMsg = new ForwardFromObject();
				klpMsg.Source = KLPDataConverter.Convert(msg.Source);
				klpMsg.Message = msg.Message;

				return klpMsg;
			}

			default:
				break;
			}

			return null;
		}

		static IMessage ProcessFriendsMessage(Thrift.Protocol.TBase thrift, short type)
		{
			switch(EnumConverter.GetEnum<bridetia.klp.protocol.friends_to_client.MessageType>(type))
			{
			case bridetia.klp.protocol.friends_to_client.MessageType.kAnsUserLocations:
			{
				var msg = thrift as bridetia.klp.protocol.friends_to_client.AnsUserLocations;
				var klpMsg = new AnsUserLocations();
				klpMsg.Key = msg.Request_key;
				// Each answer gets a fresh dictionary filled from the Thrift map. Dictionary.Add
				// throws ArgumentException on a repeated key, so keys must stay distinct after
				// assignment to GSN.
				klpMsg.Locations = new Dictionary<GSN,UserLocation>();

				foreach(var kv in msg.Locations)
				{
					klpMsg.Locations.Add(kv.Key, KLPDataConverter.Convert(kv.Value));
				}

				return klpMsg;
			}

			case bridetia.klp.protocol.friends_to_client.MessageType.kAnsFriendLocations:
			{
				var msg = thrift as bridetia.klp.protocol.friends_to_client.AnsFriendLocations;
				var klpMsg = new AnsFriendLocations();
				klpMsg.Key = msg.Request_key;
				klpMsg.Locations = new Dictionary<GSN,UserLocation>();

				foreach(var kv in msg.Locations)
				{
					klpMsg.Locations.Add(kv.Key, KLPDataConverter.Convert(kv.Value));
				}

				return klpMsg;
			}

			// Friend list changes report only the request key and the converted result.
			case bridetia.klp.protocol.friends_to_client.MessageType.kAnsUpdateFriends:
			{
				var msg = thrift as bridetia.klp.protocol.friends_to_client.AnsUpdateFriends;
				var klpMsg = new AnsUpdateFriends();
				klpMsg.Key = msg.Request_key;
				klpMsg.Result = ErrorConverter.Convert(msg.Result);

				return klpMsg;
			}

			case bridetia.klp.protocol.friends_to_client.MessageType.kAnsAddFriends:
			{
				var msg = thrift as bridetia.klp.protocol.friends_to_client.AnsAddFriends;
				var klpMsg = new AnsAddFriends();
				klpMsg.Key = msg.Request_key;
				klpMsg.Result = ErrorConverter.Convert(msg.Result);

				return klpMsg;
			}

			case bridetia.klp.protocol.friends_to_client.MessageType.kAnsRemoveFriends:
			{
				var msg = thrift as bridetia.klp.protocol.friends_to_client.AnsRemoveFriends;
				var klpMsg = new AnsRemoveFriends ();
				klpMsg.Key = msg.Request_key;
				klpMsg.Result = ErrorConverter.Convert(msg.Result);

				return klpMsg;
			}

			case bridetia.klp.protocol.friends_to_client.MessageType.kAnsLobbyUserList:
			{
				var msg = thrift as bridetia.klp.protocol.friends_to_client.AnsLobbyUserList;
				var klpMsg = new AnsLobbyUserList();
				klpMsg.Key = msg.Request_key;
				klpMsg.Gsns = new List<GSN>();

				foreach(var gsn in msg.Gsns)
				{
					// The assignment relies on an implicit conversion from the Thrift element type
					// to GSN. Elements are added in order and duplicates are kept.
					GSN castedGsn = gsn;
					klpMsg.Gsns.Add(castedGsn);
				}

				return klpMsg;
			}

			default:
				break;
			}

			return null;
		}

		/// <summary>
		/// Uses exact type equality, so a subclass of AnsLogin is never matched; an AnsLogin passed
		/// here needs a non-null Result.
		/// </summary>
		static bool CheckIncorrectServerAnswer(IMessage message)
		{
			Type msgType = message.GetType();

			if(msgType != typeof(AnsLogin))
				return false;

			AnsLogin ansLogin = message as AnsLogin;
			if(ErrorCode.IncorrectServer == ansLogin.Result.Code)
				return true;

			return false;
		}
	}
}
