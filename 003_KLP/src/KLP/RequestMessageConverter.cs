/*
 * Turns an outgoing KLP message into the pieces needed to send it over Thrift: a short category
 * code, a short type code and a filled Thrift message object. The public entry point sorts the
 * message into a request or a private message. A request is then routed by its category, and a
 * private message goes straight to its type switch. Each route maps KLP enums to the matching
 * Thrift enums with EnumConverter.GetEnum and asks ThriftFactory.RequestThriftMessage for an empty
 * message for that (category, type) pair. A Process method for the category then downcasts the
 * request and copies its fields into that message. Every method returns true when a message was
 * produced and false when the category or type is not handled.
 */
using System;
using System.Collections.Generic;
using System.Text;


using Thrift;
using Thrift.Protocol;
using Thrift.Transport;

using bridetia.klp.protocol;
using bridetia.klp.protocol.client_to_user_gateway;
using bridetia.klp.protocol.client_to_lobby;
using bridetia.klp.protocol.client_to_friends;


namespace KLP
{
	/// <summary>
	/// KLP의 ReqMessage를 Thrift Message로 변환하는 기능 제공
	/// </summary>
	public class RequestMessageConverter
	{
		/// <summary>
		/// KLP의 IMessage를 Theift Message로 변환
		/// </summary>
		/// <param name="message"></param>
		/// <param name="category"></param>
		/// <param name="type"></param>
		/// <param name="thriftMessage"></param>
		/// <returns></returns>
		public static bool ConvertToThriftMessage(IMessage message, out short category, out short type, out TBase thriftMessage)
		{
			// Both casts are tried up front. If a message implements both interfaces, the IRequest
			// path wins because it is checked first.
			var ireq = message as IRequest;
			var ipeq = message as IPrivateMessage;

			if (ireq != null)
				return ConvertToThriftMessage(ireq, out category, out type, out thriftMessage);
			else if (ipeq != null)
				return ConvertToThriftMessage(ipeq, out category, out type, out thriftMessage);
			else
			{
				// For any other kind of message, both codes are set to -1 and the message to null,
				// so the caller gets no partial output alongside the false result.
				category = -1;
				type = -1;
				thriftMessage = null;
				return false;
			}
		}

		/// <summary>
		/// KLP의 IRequest를 Theift Message로 변환
		/// </summary>
		/// <param name="request"></param>
		/// <param name="category"></param>
		/// <param name="type"></param>
		/// <param name="thriftMessage"></param>
		/// <returns></returns>
		public static bool ConvertToThriftMessage(IRequest request, out short category, out short type, out TBase thriftMessage)
		{
			// The category is assigned before the switch, so it already holds the mapped value
			// even when the default branch rejects the request. The KLP category enum is mapped to
			// the Thrift enum and then cast to short.
			category = (short)EnumConverter.GetEnum<bridetia.klp.protocol.MessageCategory>(request.Category);
			switch(request.Category)
			{
				// Every case below follows the same order: downcast the request, resolve its
				// MessageType against that category's own Thrift enum, get an empty message from
				// the factory for (category, type), then let the matching Process method fill it
				// in and decide the result.
				case MessageCategory.ClientToUserGateway:
				{
					var reqGateway = request as ReqGateway;
					type = (short)EnumConverter.GetEnum<bridetia.klp.protocol.client_to_user_gateway.MessageType>(request.MessageType);
					thriftMessage = ThriftFactory.RequestThriftMessage(category, type);
					return ProcessGatewayMessage(reqGateway, ref thriftMessage);
				}
				// Lobby, Room and WebGateway requests all call ProcessBackendServerMessage. The
				// overload is chosen by the static type of the downcast variable.
				case MessageCategory.ClientToLobby:
				{
					var reqLobby = request as ReqLobby;
					type = (short)EnumConverter.GetEnum<bridetia.klp.protocol.client_to_lobby.MessageType>(request.MessageType);
					thriftMessage = ThriftFactory.RequestThriftMessage(category, type);
					return ProcessBackendServerMessage(reqLobby, ref thriftMessage);
				}
				case MessageCategory.ClientToRoom:
				{
					var reqRoom = request as ReqRoom;
					type = (short)EnumConverter.GetEnum<bridetia.klp.protocol.client_to_room.MessageType>(request.MessageType);
					thriftMessage = ThriftFactory.RequestThriftMessage(category, type);
					return ProcessBackendServerMessage(reqRoom, ref thriftMessage);
				}
				case MessageCategory.ClientToWebGateway:
				{
					var reqWebGateway = request as ReqWebGateway;
					type = (short)EnumConverter.GetEnum<bridetia.klp.protocol.client_to_web_gateway.MessageType>(request.MessageType);
					thriftMessage = ThriftFactory.RequestThriftMessage(category, type);
					return ProcessBackendServerMessage(reqWebGateway, ref thriftMessage);
				}
				case MessageCategory.ContentsToContents:
				{
					var reqContents = request as ReqContents;
					type = (short)EnumConverter.GetEnum<bridetia.klp.protocol.contents_to_contents.MessageType>(request.MessageType);
					thriftMessage = ThriftFactory.RequestThriftMessage(category, type);
					return ProcessContentsToContentsMessage(reqContents, ref thriftMessage);
				}
				case MessageCategory.ClientToFriends:
				{
					var reqFriends = request as ReqFriends;
					type = (short)EnumConverter.GetEnum<bridetia.klp.protocol.client_to_friends.MessageType>(request.MessageType);
					thriftMessage = ThriftFactory.RequestThriftMessage(category, type);
					return ProcessFriendsMessage(reqFriends, ref thriftMessage);
				}
				
				
				// Unhandled categories return type 0 and a null message, while category keeps the
				// value mapped above.
				default:
				{
					thriftMessage = null;
					type = 0;
					return false;
				}
			}
		}

		/// <summary>
		/// KLP의 IPrivateMessage를 Theift Message로 변환
		/// </summary>
		/// <param name="privateMessage"></param>
		/// <param name="category"></param>
		/// <param name="type"></param>
		/// <param name="thriftMessage"></param>
		/// <returns></returns>
		public static bool ConvertToThriftMessage(IPrivateMessage privateMessage, out short category, out short type, out TBase thriftMessage)
		{
			// Private messages always resolve their type against the client_to_user_gateway enum,
			// whatever category they carry.
			category = (short)EnumConverter.GetEnum<bridetia.klp.protocol.MessageCategory>(privateMessage.Category);
			type = (short)EnumConverter.GetEnum<bridetia.klp.protocol.client_to_user_gateway.MessageType>(privateMessage.MessageType);
			thriftMessage = ThriftFactory.RequestThriftMessage(category, type);

			// A null from the factory means no Thrift message exists for this pair, so false is
			// returned before any field is copied.
			if (thriftMessage == null)
				return false;

			switch (privateMessage.MessageType)
			{
				// Ping and Pong copy the same two fields: Key narrowed to int as the request key,
				// and TimeStamp.
				case PrivateMessageType.Pong:
				{
					var p = privateMessage as Pong;
					var m = thriftMessage as bridetia.klp.protocol.client_to_user_gateway.Pong;
						m.Request_key = (int)p.Key;
						m.Time_stamp = p.TimeStamp;
					return true;
				}
				case PrivateMessageType.ForwardMessage:
				{
					var p = privateMessage as ForwardMessage;
					var m = thriftMessage as bridetia.klp.protocol.client_to_user_gateway.ForwardMessage;
						// The forwarded contents payload is passed as a byte array through an
						// explicit cast, together with the target server type.
						m.Enveloped_message = (byte[])p.ContentsMessage;
						m.Server_type = p.ServerType;
					return true;
				}
				case PrivateMessageType.Ping:
				{
					var p = privateMessage as Ping;
					var m = thriftMessage as bridetia.klp.protocol.client_to_user_gateway.Ping;
						m.Request_key = (int)p.Key;
						m.Time_stamp = p.TimeStamp;
					return true;
				}
				case PrivateMessageType.NtfPause:
				{
					var p = privateMessage as NtfPause;
					var m = thriftMessage as bridetia.klp.protocol.client_to_user_gateway.NtfPause;
						// PauseTime is narrowed to int when it is written into the pause field.
						m.Pause_time_sec = (int)p.PauseTime;
					return true;
				}
				case PrivateMessageType.NtfResume:
				{
					// NtfResume has no fields to copy, so the empty message from the factory is
					// returned as is.
					return true;
				}

				default:
					// Here thriftMessage is not cleared, so it still holds the factory's message
					// when false is returned.
					return false;
			}
		}

		/// <summary>
		/// GatewayMessage를 KLP와 Theift 사이에 Conver해준다.
		/// </summary>
		/// <param name="request">KLP request</param>
		/// <param name="thriftMessage">Thrift Message</param>
		/// <returns>변환했으면 true, Request상태가 잘못되었을 시 false</returns>
		private static bool ProcessGatewayMessage(ReqGateway request, ref TBase thriftMessage)
		{
			// Each case downcasts the request and the message to the concrete types for its
			// MessageType and copies fields across, with Key narrowed to int as Request_key. Cases
			// that break fall through to the final true, and an unknown type clears the ref
			// message and returns false.
			switch (request.MessageType)
			{
				case ReqMessageType.ReqVersion:
					{
						var r = request as ReqVersion;
						var m = thriftMessage as bridetia.klp.protocol.client_to_user_gateway.ReqVersion;
						m.Request_key = (int)r.Key;
						m.Ssn = (int)r.SSN;

						// The KLP library and protocol versions come from constants in this
						// library, while the contents client and protocol versions come from the
						// caller's request.
						m.Klp_client = KLPAttributes.LibraryVersion;
						m.Klp_protocol = bridetia.klp.protocol.Constants.klp_protocol_version;
						m.Contents_client = r.ContentsClientVersion;
						m.Contents_protocol = r.ContentsProtocolVersion;
					}
					break;
				case ReqMessageType.ReqLogin:
					{
						var r = request as ReqLogin;
						var m = thriftMessage as bridetia.klp.protocol.client_to_user_gateway.ReqLogin;
						m.Request_key = (int)r.Key;
						m.Ssn = (int)r.SSN;
						m.Membership_type = (int)r.MembershipType;
						m.Member_info = (byte[])r.MemberInfo;
					}
					break;
				case ReqMessageType.ReqLogout:
					{
						var r = request as ReqLogout;
						var m = thriftMessage as bridetia.klp.protocol.client_to_user_gateway.ReqLogout;
						m.Request_key = (int)r.Key;

					}
					break;
				case ReqMessageType.ReqCreateAndJoinRoom:
					{
						var r = request as ReqCreateAndJoinRoom;
						var m = thriftMessage as bridetia.klp.protocol.client_to_user_gateway.ReqCreateAndJoinRoom;
						// Room option and user info are passed as raw byte arrays through explicit
						// casts. The category is narrowed to int.
						m.Request_key = (int)r.Key;
						m.Category_id = (int)r.CategoryID;
						m.User_info = (byte[])r.UserInfo;
						m.Room_option = (byte[])r.RoomOption;
					}
					break;
				case ReqMessageType.ReqJoinRoom:
					{
						var r = request as ReqJoinRoom;
						var m = thriftMessage as bridetia.klp.protocol.client_to_user_gateway.ReqJoinRoom;
						m.Request_key = (int)r.Key;
						m.Room_id = (long)r.RoomID;
						m.User_info = (byte[])r.UserInfo;

					}
					break;
				case ReqMessageType.ReqRandomJoinRoom:
					{
						var r = request as ReqRandomJoinRoom;
						var m = thriftMessage as bridetia.klp.protocol.client_to_user_gateway.ReqRandomJoinRoom;
						m.Request_key = (int)r.Key;
						m.Category_id = (int)r.CategoryID;
						m.User_info = (byte[])r.UserInfo;
						// Random join also carries the search condition, room option and
						// AutoCreate flag, on top of the fields that a plain join carries.
						m.Search_condition = r.SearchCondition;
						m.Room_option = (byte[])r.RoomOption;
						m.Auto_create = r.AutoCreate;
					}
					break;
				case ReqMessageType.ReqLeaveRoom:
					{
						var r = request as ReqLeaveRoom;
						var m = thriftMessage as bridetia.klp.protocol.client_to_user_gateway.ReqLeaveRoom;
						m.Request_key = (int)r.Key;
					}
					break;
				default:
					{
						thriftMessage = null;
						return false;
					}
			}

			return true;
		}

		/// <summary>
		/// ContentsMessage를 KLP와 Theift 사이에 Conver해준다.
		/// </summary>
		/// <param name="request">KLP request</param>
		/// <param name="thriftMessage">Thrift Message</param>
		/// <returns>변환했으면 true, Request상태가 잘못되었을 시 false</returns>
		private static bool ProcessContentsToContentsMessage(ReqContents request, ref TBase thriftMessage)
		{
			switch (request.MessageType)
			{
				// Only Destination and Message come from the request. Ssn is fixed at -1, and
				// Source is a User object with serial -1, converted through
				// KLPDataConverter.Convert like the destination.
				case ReqMessageType.ForwardToObject:
					{
						var r = request as ForwardToObject;
						var b = thriftMessage as bridetia.klp.protocol.contents_to_contents.ForwardToObject;
							b.Ssn = -1;
							b.Source = KLPDataConverter.Convert(new KLP.ObjectId(ObjectType.User, -1));
							b.Destination = KLPDataConverter.Convert(r.Destination);
							b.Message = (byte[])r.Message;
					}
					break;

				default:
					{
						thriftMessage = null;
						return false;
					}
			}

			return true;
		}

		/// <summary>
		/// LobbyMessage를 KLP와 Theift 사이에 Conver해준다.
		/// </summary>
		/// <param name="request">KLP request</param>
		/// <param name="thriftMessage">Thrift Message</param>
		/// <returns>변환했으면 true, Request상태가 잘못되었을 시 false</returns>
		private static bool ProcessBackendServerMessage(ReqLobby request, ref TBase thriftMessage)
		{
			// Each lobby case copies the request key plus its own fields. An unknown type clears
			// the message and returns false.
			switch (request.MessageType)
			{
				case ReqMessageType.ReqCategoryList:
					{
						var r = request as ReqCategoryList;
						var m = thriftMessage as bridetia.klp.protocol.client_to_lobby.ReqCategoryList;
						m.Request_key = (int)r.Key;
					}
					break;
				case ReqMessageType.ReqSearchRoom:
					{
						var r = request as ReqSearchRoom;
						var m = thriftMessage as bridetia.klp.protocol.client_to_lobby.ReqSearchRoom;
							m.Request_key = (int)r.Key;
							m.Max_room_count = r.MaxRoomCount;
							m.Category_id = (int)r.CategoryID;
							m.Search_condition = r.SearchCondition;
					}
					break;
				case ReqMessageType.ReqRoomInfoList:
					{
						var r = request as ReqRoomInfoList;
						var m = thriftMessage as bridetia.klp.protocol.client_to_lobby.ReqRoomInfoList;
							m.Request_key = (int)r.Key;
							// RoomIDs is handed to the Thrift message as the same list value, with
							// no element conversion.
							m.Room_ids = r.RoomIDs;
					}
					break;
				case ReqMessageType.ForwardToLobbyContents:
					{
						var r = request as ForwardToLobbyContents;
						var m = thriftMessage as bridetia.klp.protocol.client_to_lobby.ForwardToLobbyContents;
							m.Request_key = (int)r.Key;
							m.Contents_message = (byte[])r.ContentsMessage;
					}
					break;
				default:
					{
						thriftMessage = null;
						return false;
					}
			}

			return true;
		}

		/// <summary>
		/// RoomMessage를 KLP와 Theift 사이에 Conver해준다.
		/// </summary>
		/// <param name="request">KLP request</param>
		/// <param name="thriftMessage">Thrift Message</param>
		/// <returns>변환했으면 true, Request상태가 잘못되었을 시 false</returns>
		private static bool ProcessBackendServerMessage(ReqRoom request, ref TBase thriftMessage)
		{
			switch (request.MessageType)
			{
				// ForwardToRoomContents is the only handled room message, and it sets no request
				// key, only the contents bytes.
				case ReqMessageType.ForwardToRoomContents:
					{
						var r = request as ForwardToRoomContents;
						var m = thriftMessage as bridetia.klp.protocol.client_to_room.ForwardToRoomContents;
							m.Contents_message = (byte[])r.ContentsMessage;
					}
					break;

				default:
					{
						thriftMessage = null;
						return false;
					}
			}

			return true;
		}

		/// <summary>
		/// WebGatewayMessage를 KLP와 Theift 사이에 Conver해준다.
		/// </summary>
		/// <param name="request">KLP request</param>
		/// <param name="thriftMessage">Thrift Message</param>
		/// <returns>변환했으면 true, Request상태가 잘못되었을 시 false</returns>
		private static bool ProcessBackendServerMessage(ReqWebGateway request, ref TBase thriftMessage)
		{
			switch (request.MessageType)
			{
				case ReqMessageType.ReqBribevelBusinessContents:
					{
						var r = request as ReqBribevelBusinessContents;
						var m = thriftMessage as bridetia.klp.protocol.client_to_web_gateway.ReqBribevelBusinessContents;
							m.Request_key = (int)r.Key;
							m.Url = r.URL;
							m.Business_contents_message = (byte[])r.BusineesContentsMessage;
							// The Compress flag comes from GZipUtil.IsSupported() at conversion
							// time, not from the request.
							m.Compress = GZipUtil.IsSupported();
					}
					break;

				default:
					{
						thriftMessage = null;
						return false;
					}
			}

			return true;
		}

		/// <summary>
		/// FriendsMessage를 KLP와 Theift 사이에 Conver해준다.
		/// </summary>
		/// <param name="request">KLP request</param>
		/// <param name="thriftMessage">Thrift Message</param>
		/// <returns>변환했으면 true, Request상태가 잘못되었을 시 false</returns>
		private static bool ProcessFriendsMessage(ReqFriends request, ref TBase thriftMessage)
		{
			switch (request.MessageType)
			{
				case ReqMessageType.ReqUserLocations:
					{
						var r = request as ReqUserLocations;
						var m = thriftMessage as bridetia.klp.protocol.client_to_friends.ReqUserLocations;

						// For requests built from a GSN list, a null list returns false before any
						// field is written. The factory's message stays in the ref parameter here,
						// whereas the default branch clears it.
						if(r.Gsns == null)
							return false;
						
						m.Request_key = (int)r.Key;
						
						// A fresh Int64 list is built by casting each GSN in order, so three GSNs
						// give three Int64 entries. An empty Gsns yields an empty list and still
						// succeeds.
						m.Gsns = new List<Int64>();
						foreach (GSN g in r.Gsns)
						{
							m.Gsns.Add((Int64)g);
						}
					}
					break;
				case ReqMessageType.ReqFriendLocations:
					{
						var r = request as ReqFriendLocations;
						var m = thriftMessage as bridetia.klp.protocol.client_to_friends.ReqFriendLocations;

						// Friend locations need only the request key, so this case has no input
						// check.
						m.Request_key = (int)r.Key;
					}
					break;
				case ReqMessageType.ReqUpdateFriends:
					{
						var r = request as ReqUpdateFriends;
						var m = thriftMessage as bridetia.klp.protocol.client_to_friends.ReqUpdateFriends;

						if(r.Gsns == null)
							return false;
						
						m.Request_key = (int)r.Key;
						
						m.Gsns = new List<Int64>();
						foreach (GSN g in r.Gsns)
						{
							m.Gsns.Add((Int64)g);
						}
					}
					break;
				case ReqMessageType.ReqAddFriends:
					{
						var r = request as ReqAddFriends;
						var m = thriftMessage as bridetia.klp.protocol.client_to_friends.ReqAddFriends;

						if(r.Gsns == null)
							return false;
						
						m.Request_key = (int)r.Key;
						
						m.Gsns = new List<Int64>();
						foreach (GSN g in r.Gsns)
						{
							m.Gsns.Add((Int64)g);
						}
					}
					break;
				case ReqMessageType.ReqRemoveFriends:
					{
						var r = request as ReqRemoveFriends;
						var m = thriftMessage as bridetia.klp.protocol.client_to_friends.ReqRemoveFriends;

						if(r.Gsns == null)
							return false;
						
						m.Request_key = (int)r.Key;
						
						m.Gsns = new List<Int64>();
						foreach (GSN g in r.Gsns)
						{
							m.Gsns.Add((Int64)g);
						}
					}
					break;
				case ReqMessageType.ReqLobbyUserList:
					{
						var r = request as ReqLobbyUserList;
						var m = thriftMessage as bridetia.klp.protocol.client_to_friends.ReqLobbyUserList;

						// A requested count of zero or less is rejected; for example, 0 returns
						// false, while 10 is copied into Req_cnt.
						if(r.Req_Cnt <= 0)
							return false;
						
						m.Request_key = (int)r.Key;
						m.Req_cnt = r.Req_Cnt;
					}
					break;
				default:
					{
						thriftMessage = null;
						return false;
					}
			}

			return true;
		}
	}
}
