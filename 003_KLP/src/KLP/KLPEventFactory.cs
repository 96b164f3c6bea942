/*
 * Turns an event kind plus an optional payload into a KLPEvent for the client's event queue. The
 * payload's expected type depends on the kind: an IPEndPoint for Connected, an IMessage for
 * RecvMessage, an Exception for each error kind, and nothing for Disconnected.
 */
using System;
using System.Net;

namespace KLP
{
    public static class KLPEventFactory
    {
        /// <summary>
        /// Returns false and sets the out value to null when the payload is null for any kind
        /// except Disconnected, or when the kind is unknown. A payload of the wrong type throws
        /// InvalidCastException from the casts below.
        /// </summary>
        public static bool MakeKLPEvent(KLPEventType type, object extraInfo, out KLPEvent klpEvent)
        {
            // Allocated up front so every true-returning branch only has to fill it; each false
            // branch replaces it with null.
            klpEvent = new KLPEvent();

            switch(type)
            {
                case KLPEventType.Connected:
                    if(extraInfo == null)
                    {
                        klpEvent = null;
                        return false;
                    }

                    IPEndPoint endPoint = (IPEndPoint)extraInfo;
                    klpEvent.SetConnectedEvent(endPoint.Address.ToString(), endPoint.Port);
                    return true;

                // Needs no payload; Disconnecting passes null here.
                case KLPEventType.Disconnected:
                    klpEvent.SetDisconnectEvent();
                    return true;
                    
                case KLPEventType.RecvMessage:
                    if(extraInfo == null)
                    {
                        klpEvent = null;
                        return false;
                    }

                    IMessage message = (IMessage)extraInfo;
                    klpEvent.SetMessage(message as IAnswer);
                    return true;
                    
                case KLPEventType.ErrorRecv:
                    if(extraInfo == null)
                    {
                        klpEvent = null;
                        return false;
                    }

                    Exception errorRecvException = (Exception)extraInfo;
                    klpEvent.SetErrorReceiveEvent(errorRecvException);
                    return true;
                    
                case KLPEventType.ErrorSend:
                    if(extraInfo == null)
                    {
                        klpEvent = null;
                        return false;
                    }

                    Exception errorSendException = (Exception)extraInfo;
                    klpEvent.SetErrorSendEvent(errorSendException);
                    return true;

                case KLPEventType.ErrorConnect:
                    if(extraInfo == null)
                    {
                        klpEvent = null;
                        return false;
                    }

                    Exception errorConnectException = (Exception)extraInfo;
                    klpEvent.SetErrorConnectEvent(errorConnectException);
                    return true;
                    
                default:
                    klpEvent = null;
                    return false;
            }
        }
    }
}
