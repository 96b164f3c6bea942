using System.Text;

namespace KLP
{
    /// <summary>
    /// Opaque payload of a message. Text converts as UTF-8; an unset Buffer converts to null.
    /// </summary>
    [System.Serializable]
    public struct Buffer
    {
        private byte[] bytes;

        public Buffer(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public static implicit operator Buffer(byte[] bytes) { return new Buffer(bytes); }
        public static implicit operator Buffer(string text) { return new Buffer(text == null ? null : Encoding.UTF8.GetBytes(text)); }
        public static explicit operator byte[](Buffer buffer) { return buffer.bytes; }
        public static explicit operator string(Buffer buffer) { return buffer.bytes == null ? null : Encoding.UTF8.GetString(buffer.bytes); }
    }
}
