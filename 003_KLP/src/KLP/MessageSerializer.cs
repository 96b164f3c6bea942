/*
 * Converts between KLP messages and Datagrams through Thrift objects. On the way out, a message is
 * converted, wrapped in a user-gateway forward message when it targets a backend, then serialized.
 * On the way in, a gateway forward is unwrapped and its inner datagram decoded the same way.
 */
using System;
using KLP;
using Thrift.Protocol;

namespace KLP
{
    public static class MessageSerializer
    {
        public static Datagram Serialize(IMessage message)
        {
            TBase converted = null;
            Int16 category = -1;
            Int16 type = -1;

            // Returns null when the message has no Thrift conversion.
            if (!RequestMessageConverter.ConvertToThriftMessage(message, out category, out type,
                    out converted)) return null;

            // May rewrite category and type to the gateway forward header, so they must be read
            // after this call.
            var wrapped = MessageWrapper.WrappingForwardMessage(ref category, ref type, converted);
            if (wrapped != null) converted = wrapped;

            return Serializer.Serialize(category, type, converted);
        }

        public static IMessage Deserialize(Datagram datagram)
        {
            var category = datagram.Category;
            var type = datagram.Type;
            var message = Serializer.Deserialize(datagram);

            if (message == null) return null;

            var unwrapped = MessageWrapper.UnwrappingForwardMessage(category, type, message);
            // Recursion lets a forward nested inside another forward be unwrapped as well.
            if (unwrapped != null) return Deserialize(unwrapped);

            return AnswerMessageConverter.ConvertToKLPMessage(message, category, type);
        }
    }
}
