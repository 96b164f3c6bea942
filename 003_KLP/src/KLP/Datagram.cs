/*
 * Holds one framed message made of a 16-bit category, a 16-bit type and a raw body, and converts
 * it to and from bytes. Serialize writes category, then type, then the body through
 * NetOrderStream. Deserialize reads them back in the same order, so the two must stay in step.
 */
using System;

namespace KLP
{
    public class Datagram
    {
        readonly short category;
        readonly short type;
        readonly byte[] body;

        public Datagram(short category, short type, byte[] body)
        {
            this.category = category;
            this.type = type;
            this.body = body;
        }

        public short Category
        {
            get { return category; }
        }

        public short Type
        {
            get { return type; }
        }

        public byte[] GetBody()
        {
            return body;
        }


        public static byte[] Serialize(Datagram message)
        {
            NetOrderStream stream = new NetOrderStream();
            Datagram.Serialize(message, stream);

            return stream.ToArray();
        }

        public static void Serialize(Datagram message, NetOrderStream toStream)
        {
            toStream.Write(message.Category);
            toStream.Write(message.Type);
            toStream.Write(message.GetBody(), message.GetBody().Length);
        }

        public static Datagram Deserialize(byte[] buffer, int length)
        {
            return Datagram.Deserialize(new NetOrderStream(buffer, length));
        }

        public static Datagram Deserialize(NetOrderStream fromStream)
        {
            // At least HeaderSize (4) bytes must remain for category and type; with only 3 left
            // this returns null instead of reading a partial header.
            if (fromStream.Length - fromStream.Position < KLPAttributes.HeaderSize)
            {
                return null;
            }
            short category = fromStream.ReadInt16();
            short type = fromStream.ReadInt16();
            // There is no length field, so the body is every byte left after the header; a 4-byte
            // input gives an empty body.
            byte[] body = new byte[fromStream.Length - fromStream.Position];
            fromStream.Read(body, body.Length);

            return new Datagram(category, type, body);
        }

    }
}
