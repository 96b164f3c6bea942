/*
 * Dispatches each decoded incoming message. Private messages, and also AnsLogin, are consumed
 * inside the library: a Ping refreshes the liveness state, ClientLogLevel changes logging, and
 * AnsLogin triggers a reconnect to the address it carries. Every other message becomes a
 * RecvMessage event on the client's queue.
 */
using System.Net.Sockets;

namespace KLP
{
    public static class MessageHandler
    {
        public static void HandleMessage(IMessage message, KLPClient client) 
        {
            if(message == null) {
                client.Logger.Debug("Null message received");
                return;
            }

            // Private messages never reach the caller as events.
            if(AnswerMessageConverter.IsPrivateMessage(message))
            {
                PrivateMessageHandler.HandlePrivateMessage(message, client);
                return;
            }
            
            KLPEvent klpEvent;
            if(KLPEventFactory.MakeKLPEvent(KLPEventType.RecvMessage, message, out klpEvent))
            {
                client.PushEvent(klpEvent);
            }
        }
    }

    public static class PrivateMessageHandler
    {
        public static void HandlePrivateMessage(IMessage message, KLPClient client)
        {
            var messageType = message.GetType();
            // AnsLogin is matched by exact type before the IPrivateMessage cast, because it is an
            // answer rather than a private message and the cast below would give null for it.
            if(typeof(AnsLogin) == messageType) 
            {
                var ansLogin = message as AnsLogin;
                client.Reconnect(ansLogin.ip, ansLogin.port);
                return;
            } 

            var privateMessage = message as IPrivateMessage;

            switch(privateMessage.MessageType)
            {
                case PrivateMessageType.Ping:
                    var ping = privateMessage as Ping;
                    client.SocketConditionManager.NotifyAliveToServer(ping.TimeStamp);
                    break;

                case PrivateMessageType.ClientLogLevel:
                    var logLevel = privateMessage as ClientLogLevel;
                    client.SetLogger(logLevel.logLevelString);
                    break;
                // Pong, ForwardMessage, NtfPause and NtfResume are ignored when they are received.
                default:
                    break;
            }
        }
    }
}
