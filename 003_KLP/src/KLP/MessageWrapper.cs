/*
 * Wraps backend-bound Thrift messages in a client-to-user-gateway ForwardMessage and unwraps
 * ForwardMessages coming back from the gateway. The check methods look at category, and for
 * forwards also at type, to decide whether any wrapping applies.
 */
using System;
using KLP;
using Thrift.Protocol;

namespace KLP
{
    public static class MessageWrapper
    {
        /// <summary>
        /// Returns null and leaves category and type untouched when the message is not for a
        /// backend. Otherwise it builds a ForwardMessage and, through the ref parameters, switches
        /// the caller's header to the gateway's forward category and type.
        /// </summary>
        public static TBase WrappingForwardMessage(ref Int16 category, ref Int16 type,
            TBase thrift)
        {
            if (!isToBackendMessage(category, type)) return null;

            // The inner message is serialized with its own category and type, and its Datagram
            // bytes become the envelope, so the receiver can restore the original header.
            var envelope = Serializer.Serialize(category, type, thrift);
            var converted = new bridetia.klp.protocol.client_to_user_gateway.ForwardMessage();

            converted.Server_type = EnumConverter.ToThriftServer(category);
            converted.Enveloped_message = Datagram.Serialize(envelope);

            // ForwardType gives no value only for friends types it does not list; Forward_type is
            // then not set.
            var actualType = ForwardType(category, type);
            if (actualType.HasValue) converted.Forward_type = actualType.Value;

            category = EnumConverter.ConvertToInt16(
                bridetia.klp.protocol.MessageCategory.kClientToUserGateway);
            type = EnumConverter.ConvertToInt16(
                bridetia.klp.protocol.client_to_user_gateway.MessageType.kForwardMessage);

            return converted;
        }

        /// <summary>
        /// Returns null unless the header is the gateway's forward; otherwise the envelope bytes
        /// are decoded back into a Datagram.
        /// </summary>
        public static Datagram UnwrappingForwardMessage(Int16 category, Int16 type,
            TBase thriftMessage)
        {
            if (!isForwardMessageFromUserGateway(category, type)) return null;

            var message = thriftMessage as bridetia.klp.protocol.user_gateway_to_client.ForwardMessage;
            return Datagram.Deserialize(message.Enveloped_message, message.Enveloped_message.Length);
        }

        /// <summary>
        /// Only the category decides; type is not checked.
        /// </summary>
        public static bool isToBackendMessage(short category, short type)
        {
            return category == EnumConverter.ConvertToInt16(bridetia.klp.protocol.MessageCategory.kClientToLobby) ||
                   category == EnumConverter.ConvertToInt16(bridetia.klp.protocol.MessageCategory.kClientToRoom) ||
                   category == EnumConverter.ConvertToInt16(bridetia.klp.protocol.MessageCategory.kClientToWebGateway) ||
                   category == EnumConverter.ConvertToInt16(bridetia.klp.protocol.MessageCategory.kClientToFriends);
        }

        /// <summary>
        /// Same check as isToBackendMessage, for the backend-to-client categories.
        /// </summary>
        public static bool isFromBackMessage(short category, short type)
        {
            return category == EnumConverter.ConvertToInt16(bridetia.klp.protocol.MessageCategory.kLobbyToClient) ||
                   category == EnumConverter.ConvertToInt16(bridetia.klp.protocol.MessageCategory.kRoomToClient) ||
                   category == EnumConverter.ConvertToInt16(bridetia.klp.protocol.MessageCategory.kWebGatewayToClient) ||
                   category == EnumConverter.ConvertToInt16(bridetia.klp.protocol.MessageCategory.kFriendsToClient);
        }

        /// <summary>
        /// Both the category and the type must match the gateway's forward message.
        /// </summary>
        public static bool isForwardMessageFromUserGateway(short category, short type)
        {
            return category == EnumConverter.ConvertToInt16(bridetia.klp.protocol.MessageCategory.kUserGatewayToClient) &&
                   type == EnumConverter.ConvertToInt16(
                       bridetia.klp.protocol.user_gateway_to_client.MessageType.kForwardMessage);
        }


        /// <summary>
        /// Sets Forward_type on the given message for listed friends requests. For other categories
        /// or types it leaves the message as is, unlike ForwardType, which returns Anycast for
        /// non-friends categories.
        /// </summary>
        public static void WrapForwardType(short category, short type,
            ref bridetia.klp.protocol.client_to_user_gateway.ForwardMessage thriftMessage)
        {
            if (category != EnumConverter.ConvertToInt16(bridetia.klp.protocol.MessageCategory.kClientToFriends))
                return;

            switch (EnumConverter.GetEnum<bridetia.klp.protocol.client_to_friends.MessageType>(type))
            {
                case bridetia.klp.protocol.client_to_friends.MessageType.kReqUserLocations:
                case bridetia.klp.protocol.client_to_friends.MessageType.kReqFriendLocations:
                case bridetia.klp.protocol.client_to_friends.MessageType.kReqLobbyUserList:
                    thriftMessage.Forward_type = bridetia.klp.protocol.ForwardType.kAnycast;
                    break;

                case bridetia.klp.protocol.client_to_friends.MessageType.kReqUpdateFriends:
                case bridetia.klp.protocol.client_to_friends.MessageType.kReqAddFriends:
                case bridetia.klp.protocol.client_to_friends.MessageType.kReqRemoveFriends:
                    thriftMessage.Forward_type = bridetia.klp.protocol.ForwardType.kMulticast;
                    break;
            }
        }


        /// <summary>
        /// Non-friends categories always get Anycast. Friends location and user-list requests get
        /// Anycast, friend list changes get Multicast, and any other friends type gets null.
        /// </summary>
        public static bridetia.klp.protocol.ForwardType? ForwardType(short category, short type)
        {
            if (category != EnumConverter.ConvertToInt16(bridetia.klp.protocol.MessageCategory.kClientToFriends))
                return bridetia.klp.protocol.ForwardType.kAnycast;


            switch (EnumConverter.GetEnum<bridetia.klp.protocol.client_to_friends.MessageType>(type))
            {
                case bridetia.klp.protocol.client_to_friends.MessageType.kReqUserLocations:
                case bridetia.klp.protocol.client_to_friends.MessageType.kReqFriendLocations:
                case bridetia.klp.protocol.client_to_friends.MessageType.kReqLobbyUserList:
                    return bridetia.klp.protocol.ForwardType.kAnycast;

                case bridetia.klp.protocol.client_to_friends.MessageType.kReqUpdateFriends:
                case bridetia.klp.protocol.client_to_friends.MessageType.kReqAddFriends:
                case bridetia.klp.protocol.client_to_friends.MessageType.kReqRemoveFriends:
                    return bridetia.klp.protocol.ForwardType.kMulticast;
            }

            return null;
        }
    }
}
