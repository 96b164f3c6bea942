/*
 * Wraps a MemoryStream so 16- and 32-bit integers are written with BytesConversion's network-byte
 * conversion and read back from fixed 2- and 4-byte reads. Datagram uses it both to build outgoing
 * bytes and to parse incoming ones.
 */
using System.IO;

namespace KLP
{
    public class NetOrderStream
    {
        private MemoryStream stream;

        public NetOrderStream()
        {
            stream = new MemoryStream();
        }

        public NetOrderStream(byte[] bytes)
            : this(bytes, bytes.Length)
        {
        }

        /// <summary>
        /// A MemoryStream built over the caller's array cannot grow and reads only the first length
        /// bytes; Position starts at 0.
        /// </summary>
        public NetOrderStream(byte[] bytes, int length)
        {
            stream = new MemoryStream(bytes, 0, length);
        }

        public long Length
        {
            get { return stream.Length; }
        }

        public long Position
        {
            get { return stream.Position; }
            set { stream.Position = value; }
        }

        /// <summary>
        /// A MemoryStream created over a caller's array throws UnauthorizedAccessException here. On
        /// the growable stream, the buffer can be longer than Length, so ToArray is the exact copy.
        /// </summary>
        public byte[] GetBuffer()
        {
            return stream.GetBuffer();
        }

        public byte[] ToArray()
        {
            return stream.ToArray();
        }

        public void Write(short value)
        {
            var buffer = BytesConversion.GetNetworkBytes(value);
            Write(buffer, buffer.Length);
        }

        public void Write(int value)
        {
            var buffer = BytesConversion.GetNetworkBytes(value);
            Write(buffer, buffer.Length);
        }

        public void Write(byte[] bytes, int count)
        {
            stream.Write(bytes, 0, count);
        }

        /// <summary>
        /// The count returned by Read is not checked, so if fewer than 2 bytes remain, the missing
        /// bytes stay zero.
        /// </summary>
        public short ReadInt16()
        {
            var buffer = new byte[2];
            stream.Read(buffer, 0, buffer.Length);
            return BytesConversion.GetHostInt16(buffer);
        }

        public int ReadInt32()
        {
            var buffer = new byte[4];
            stream.Read(buffer, 0, buffer.Length);
            return BytesConversion.GetHostInt32(buffer);
        }

        /// <summary>
        /// Returns the number of bytes actually read, which is less than count near the end of the
        /// stream.
        /// </summary>
        public int Read(byte[] buffer, int count)
        {
            return stream.Read(buffer, 0, count);
        }
    }
}
