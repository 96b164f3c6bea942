/*
 * Checks MELDARAMessageFactory's framing in both directions. Outgoing requests are captured
 * through the send callback given to Initialize. Incoming frames built by Frame go through
 * DeserializeAndRunCallBack to a recording DispatchProxy receiver. Initialize sets the factory's
 * handlers for every later call, so each test calls it first and passes only the parts it uses.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using KLP.MELDARA;
using susun.protocol;
using MessageCategory = susun.protocol.MessageCategory;
using susun.protocol.from_room;
using susun.protocol.to_room;
using Thrift.Protocol;
using Thrift.Transport;
using Xunit;

// G8's room protocol: MELDARAMessageFactory frames (2-byte category, 2-byte type, Thrift body).
public class RoomProtocolTests
{
    // Records each receiver call as its method name and arguments.
    public class Receiver : DispatchProxy
    {
        /// <summary>
        /// Calls are kept in arrival order. Assert.Single later requires exactly one.
        /// </summary>
        public List<(string, object[])> Calls = new List<(string, object[])>();

        protected override object Invoke(MethodInfo method, object[] args)
        {
            Calls.Add((method.Name, args));
            // null is returned for every call, which fits receiver methods that return nothing.
            return null;
        }
    }

    /// <summary>
    /// Builds an incoming frame the way the factory reads it: the category and type as two
    /// network-order shorts, then the body.
    /// </summary>
    static byte[] Frame(MessageCategory category, short type, TBase body)
    {
        MemoryStream stream = new MemoryStream();
        stream.Write(KLP.BytesConversion.GetNetworkBytes((short)category), 0, 2);
        stream.Write(KLP.BytesConversion.GetNetworkBytes(type), 0, 2);
        // The transport is given only an output stream because it only writes here. The body's
        // bytes follow the 4-byte header on the same stream.
        body.Write(new TBinaryProtocol(new TStreamTransport(null, stream)));
        return stream.ToArray();
    }

    [Fact]
    public void ARequestGoesOutAsAFramedForwardToRoomContents()
    {
        KLP.IRequest sent = null;
        // Only the send callback is set, and it keeps the last request sent.
        MELDARAMessageFactory.Initialize(null, req => sent = req, null);
        List<byte> cards = new List<byte> { 0, 13, 26, 39, 51, 12, 25, 5, 18, 31, 44, 7, 20 };

        // Send_ReqDone returns true once the request has been handed to the send callback.
        Assert.True(MELDARAMessageFactory.Send_ReqDone(cards));

        // The request is a ForwardToRoomContents whose content is the raw frame.
        byte[] frame = (byte[])((KLP.ForwardToRoomContents)sent).ContentsMessage;
        Assert.Equal(KLP.BytesConversion.GetNetworkBytes((short)MessageCategory.kToRoom), frame[0..2]);
        Assert.Equal(KLP.BytesConversion.GetNetworkBytes((short)ToRoomType.kReqDone), frame[2..4]);
        ReqDone body = new ReqDone();
        // The body is read back from byte 4 on, after the category and type.
        body.Read(new TBinaryProtocol(new TStreamTransport(new MemoryStream(frame[4..]), null)));
        Assert.Equal(cards, body.Sorted_cards);
    }

    [Fact]
    public void ANotificationReachesTheReceiverWithItsFields()
    {
        MELDARARecvInterface receiver = DispatchProxy.Create<MELDARARecvInterface, Receiver>();
        MELDARAMessageFactory.Initialize(receiver, null, null);
        NtfHandResult result = new NtfHandResult();
        result.Other_results = new List<PlayerGameResultInfo> { new PlayerGameResultInfo { Player_index = 2, Hand_cards = new List<byte> { 1, 2, 3 } } };
        result.Remain_gold = new ShortGold { Gold_value = 15, Gold_expression = 6 };
        result.Bankruptcy_hand = 255;

        // True means a receiver method was found and called.
        Assert.True(MELDARAMessageFactory.DeserializeAndRunCallBack(Frame(MessageCategory.kFromRoom, (short)FromRoomType.kNtfHandResult, result)));

        (string name, object[] args) = Assert.Single(((Receiver)(object)receiver).Calls);
        Assert.Equal("OnMELDARA_NtfHandResult", name);
        // Arguments are passed in the receiver method's order, so args[0] is the other players'
        // results with their card lists intact.
        Assert.Equal(new List<byte> { 1, 2, 3 }, ((List<PlayerGameResultInfo>)args[0])[0].Hand_cards);
        // ShortGold with value 15 and expression 6 restores to 15,000,000, which is 15 × 10^6.
        Assert.Equal(15000000L, GameDefines.Util.RestoreGoldPacket((ShortGold)args[2]));
        // args[8] is the bankruptcy hand, passed on unchanged as 255.
        Assert.Equal((byte)255, args[8]);
    }

    [Fact]
    public void UnknownOrDroppedFramesReachNoReceiver()
    {
        MELDARARecvInterface receiver = DispatchProxy.Create<MELDARARecvInterface, Receiver>();
        bool drop = false;
        // The third argument is a filter called with the category and type. Setting isContinue to
        // false stops the dispatch.
        MELDARAMessageFactory.Initialize(receiver, null, (MessageCategory category, short type, out bool isContinue) => isContinue = !drop);

        // A frame with the kToRoom category is not dispatched as incoming, so the result is false.
        Assert.False(MELDARAMessageFactory.DeserializeAndRunCallBack(Frame(MessageCategory.kToRoom, (short)FromRoomType.kNtfPlaying, new NtfPlaying())));
        // Type 999 has no handler, so the result is false.
        Assert.False(MELDARAMessageFactory.DeserializeAndRunCallBack(Frame(MessageCategory.kFromRoom, 999, new NtfPlaying())));
        drop = true;
        // A frame the filter drops still counts as handled and returns true, but no receiver
        // method runs.
        Assert.True(MELDARAMessageFactory.DeserializeAndRunCallBack(Frame(MessageCategory.kFromRoom, (short)FromRoomType.kNtfPlaying, new NtfPlaying())));

        // None of the three frames reached the receiver.
        Assert.Empty(((Receiver)(object)receiver).Calls);
    }
}
