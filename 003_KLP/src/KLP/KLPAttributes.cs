/*
 * Library-wide limits. Datagram.Deserialize checks HeaderSize, and KLPClient sizes its event queue
 * with KLPQueueSize.
 */
namespace KLP
{
    public class KLPAttributes
    {
        public const int MaxMessageSize = 512000; // 512KB

        public const int KLPQueueSize = 100;
        public const int HeaderSize = 4;

        public static int LibraryVersion = 1;
    }
}
