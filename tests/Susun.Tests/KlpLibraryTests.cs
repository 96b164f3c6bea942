/*
 * Checks, with no connection, the rules the client relies on: how a request is wrapped in a
 * gateway envelope and an answer unwrapped from one, how user-gateway requests go out bare, the
 * in-place body transform and its exceptions, the gzip round trip, and the name-based mapping of
 * enums and error codes. Expected wire messages are built by hand from the generated Thrift types
 * under bridetia.klp.protocol and read back through the Protocol helper at the end.
 */
using System.Collections.Generic;
using System.Text;
using KLP;
using Xunit;
using Proto = bridetia.klp.protocol;

namespace Susun.Tests
{
    /// <summary>The rules the library's jobs rest on, without a connection.</summary>
    public class KlpLibraryTests
    {
        [Fact]
        public void RequestIsWrappedForItsBackendAndAnAnswerIsUnwrapped()
        {
            Datagram sent = MessageSerializer.Serialize(new ReqSearchRoom { Key = 7, CategoryID = 3, MaxRoomCount = 5, SearchCondition = "x" });
            // A lobby request does not go straight to the lobby: it leaves as a ForwardMessage to
            // the user gateway.
            Assert.Equal((short)Proto.MessageCategory.kClientToUserGateway, sent.Category);
            Assert.Equal((short)Proto.client_to_user_gateway.MessageType.kForwardMessage, sent.Type);

            var envelope = new Proto.client_to_user_gateway.ForwardMessage();
            envelope.Read(Protocol(sent.GetBody()));
            // The envelope names the lobby as the server to pass it on to, and carries the real
            // request as a whole serialized datagram.
            Assert.Equal(Proto.Constants.kLobbyServer, envelope.Server_type);
            Datagram inner = Datagram.Deserialize(envelope.Enveloped_message, envelope.Enveloped_message.Length);
            Assert.Equal((short)Proto.MessageCategory.kClientToLobby, inner.Category);
            var request = new Proto.client_to_lobby.ReqSearchRoom();
            request.Read(Protocol(inner.GetBody()));
            // The KLP Key 7 becomes Request_key in the inner Thrift request.
            Assert.Equal(7, request.Request_key);
            Assert.Equal(5, request.Max_room_count);

            var answer = new Proto.lobby_to_client.AnsSearchRoom
            {
                Request_key = 7,
                Result = new Proto.error.Error { Error_code = Proto.error.ErrorCode.kSuccess, Error_string = "" },
                Room_infos = new List<Proto.RoomInfo> { new Proto.RoomInfo { Category_id = 3, Ssn = 100, Room_id = 42, Room_contents_data = new byte[] { 1 } } }
            };
            // The answer is built the way it reaches the client: a lobby datagram first, then
            // serialized again into a gateway-to-client ForwardMessage.
            Datagram answerDatagram = Serializer.Serialize((short)Proto.MessageCategory.kLobbyToClient, (short)Proto.lobby_to_client.MessageType.kAnsSearchRoom, answer);
            var wrapped = new Proto.user_gateway_to_client.ForwardMessage { Enveloped_message = Datagram.Serialize(answerDatagram), Server_type = Proto.Constants.kLobbyServer };
            Datagram received = Serializer.Serialize((short)Proto.MessageCategory.kUserGatewayToClient, (short)Proto.user_gateway_to_client.MessageType.kForwardMessage, wrapped);

            // Deserialize peels off both layers and maps the result to the KLP AnsSearchRoom type.
            var klp = (AnsSearchRoom)MessageSerializer.Deserialize(received);
            Assert.Equal(7, (int)klp.Key);
            Assert.Equal(ErrorCode.Success, klp.Result.Code);
            // RoomInfos carry over field by field; room 42 keeps its id.
            Assert.Equal(42L, (long)klp.RoomInfos[0].RoomID);
        }

        [Fact]
        public void UserGatewayRequestGoesUnwrapped()
        {
            Datagram sent = MessageSerializer.Serialize(new ReqVersion { SSN = 100, ContentsClientVersion = 3, ContentsProtocolVersion = 4 });
            // User-gateway requests carry their own message type, with no ForwardMessage envelope
            // around them.
            Assert.Equal((short)Proto.client_to_user_gateway.MessageType.kReqVersion, sent.Type);
            var version = new Proto.client_to_user_gateway.ReqVersion();
            version.Read(Protocol(sent.GetBody()));
            Assert.Equal(100, version.Ssn);
            // ContentsClientVersion 3 ends up as Contents_client in the Thrift message.
            Assert.Equal(3, version.Contents_client);
        }

        [Fact]
        public void ObfuscationRoundTripsAndSkipsTheExceptedMessages()
        {
            byte[] body = { 0x0A, 0x00, 0x7F, 0xFF };
            // The transform changes the buffer in place; with offset 0 and argument 3, the first
            // two bytes must come out as the values asserted below.
            Obfuscation.Obfuscate(body, body.Length, 0, 3);
            Assert.Equal(new byte[] { 0xBE, 0xFF }, new[] { body[0], body[1] });
            Obfuscation.Deobfuscate(body, body.Length, 0, 3);
            // The reverse call with the same arguments restores all four bytes.
            Assert.Equal(new byte[] { 0x0A, 0x00, 0x7F, 0xFF }, body);

            // Only the category and type pairs listed here are exempt; (1,2) is transformed as
            // usual.
            Assert.True(Obfuscation.IsExceptedObfuscation(1, 1));
            Assert.True(Obfuscation.IsExceptedObfuscation(2, 1));
            Assert.True(Obfuscation.IsExceptedObfuscation(2, 15));
            Assert.False(Obfuscation.IsExceptedObfuscation(1, 2));
        }

        [Fact]
        public void GZipRoundTrips()
        {
            byte[] text = Encoding.UTF8.GetBytes("{\"pg\":\"new_check_title\"}");
            // Compressing and then decompressing must give back the exact UTF-8 bytes.
            Assert.Equal(text, GZipUtil.DecompressGZip(GZipUtil.CompressGZip(text)));
        }

        [Fact]
        public void EnumsAndErrorCodesMapByName()
        {
            Assert.Equal(ErrorCode.IncorrectServer, ErrorConverter.Convert(new Proto.error.Error { Error_code = Proto.error.ErrorCode.kIncorrectServer }).Code);
            // A code that only the server knows becomes Internal.
            Assert.Equal(ErrorCode.Internal, ErrorConverter.Convert(new Proto.error.Error { Error_code = Proto.error.ErrorCode.kParse }).Code);
            // The mapping also runs from KLP back to Thrift.
            Assert.Equal(Proto.error.ErrorCode.kSuccess, ErrorConverter.Convert(new Error { Code = ErrorCode.Success }).Error_code);

            // Enums convert by member name, kReconnectTimeout becoming ReconnectTimeout.
            Assert.Equal(RemoveUserReason.ReconnectTimeout, EnumConverter.GetEnum<RemoveUserReason>(Proto.RemoveUserReason.kReconnectTimeout));

            var thrift = new Proto.UserLocation { Type = Proto.UserLocationType.kRoom, Category_id = 2, Room_id = 9 };
            UserLocation location = KLPDataConverter.Convert(thrift);
            Assert.Equal(UserLocationType.Room, location.Type);
            // Compare checks a converted KLP location against the Thrift one it came from.
            Assert.True(KLPDataConverter.Compare(location, thrift));
        }

        /// <summary>
        /// Wraps a body in a binary protocol over a memory stream so a generated message can Read
        /// it; the output stream is null because nothing is written.
        /// </summary>
        static Thrift.Protocol.TProtocol Protocol(byte[] body)
        {
            return new Thrift.Protocol.TBinaryProtocol(new Thrift.Transport.TStreamTransport(new System.IO.MemoryStream(body), null));
        }
    }
}
