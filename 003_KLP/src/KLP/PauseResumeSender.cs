/*
 * Sends the pause and resume notifications through the client's normal send queue; the pause
 * carries its duration.
 */
namespace KLP
{
   internal class PauseResumeSender
   {
        public static void SendPause(double pauseTime, KLPClient client)
        {
            NtfPause ntfPause = new NtfPause();
            ntfPause.PauseTime = pauseTime;
            client.Send(ntfPause);
        }

        public static void SendResume(KLPClient client)
        {
            NtfResume ntfResume = new NtfResume();
            client.Send(ntfResume);
        }
   }
}
