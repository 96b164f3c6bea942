/*
 * Converts 16-bit and 32-bit integers to and from big-endian byte arrays, swapping the bytes only
 * when the host is little-endian.
 */
using System.Net;

namespace KLP
{
    /// <summary>
    /// Network (big-endian) byte order.
    /// </summary>
    public static class BytesConversion
    {
        /// <summary>
        /// Example: 0x0102 comes back as {0x01, 0x02} on any host.
        /// </summary>
        public static byte[] GetNetworkBytes(short value)
        {
            short n = IPAddress.HostToNetworkOrder(value);
            return System.BitConverter.GetBytes(n);
        }

        public static byte[] GetNetworkBytes(int value)
        {
            int n = IPAddress.HostToNetworkOrder(value);
            return System.BitConverter.GetBytes(n);
        }

        /// <summary>
        /// Reads from offset 0, so the array needs at least 2 bytes; any bytes after those are
        /// ignored.
        /// </summary>
        public static short GetHostInt16(byte[] bytes)
        {
            return IPAddress.NetworkToHostOrder(System.BitConverter.ToInt16(bytes, 0));
        }

        public static int GetHostInt32(byte[] bytes)
        {
            return IPAddress.NetworkToHostOrder(System.BitConverter.ToInt32(bytes, 0));
        }
    }
}
