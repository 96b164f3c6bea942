/*
 * Builds Ping and Pong messages and hands them to the client's Send. A Ping carries a request key
 * and a timestamp, and a Pong carries only a timestamp.
 */
namespace KLP
{
    /**
     * ping pong 주고받기.
     */
    public class PingPongSender
    {
        public static void SendPing(RequestKey key, long timeStamp, KLPClient client)
        {
            Ping sendPing = new Ping();
            sendPing.TimeStamp = timeStamp;
            sendPing.Key = key;
            client.Send(sendPing);
        }

        public static void SendPong(long timeStamp, KLPClient client)
        {
            Pong sendPong = new Pong();
            sendPong.TimeStamp = timeStamp;
            client.Send(sendPong);
        }
    }
}
