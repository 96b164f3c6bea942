/*
 * Mutable event record passed from the connection layer to the client's event queue. Each Set
 * method chooses the EventType and fills the matching Connected, Message or Error data, and leaves
 * the other fields as they were. The error setters throw the given exception again inside a try so
 * their catch clauses can sort it by runtime type.
 */
using System;

namespace KLP
{
    public class KLPEvent : IKLPEvent
	{
        private KLPConnected connected;
		private KLPEventType type;
        private KLPError error;

        private IAnswer message;
        public KLPEvent()
        {

        }

        public KLPConnected Connected
        {
            get{
                return connected;
            }set
            {
                connected = value;
            }
        }

        public KLPEventType  EventType
        {
            get { return type; }
            set { type = value; }
        }

        public KLPError Error
        {
            get { return error; }
            set { error = value; }
        }

        public IAnswer Message
        {
            get { return message; }
            set { message = value; }
        }

        /// <summary>
        /// Fills a KLPConnected value with the endpoint and marks the event as Connected.
        /// </summary>
        public void SetConnectedEvent(string ip, int port)
        {
            KLPConnected klpConnected;
            klpConnected.host = ip;
            klpConnected.port = port;
            this.Connected = klpConnected;
            EventType = KLPEventType.Connected;
        }

        public void SetDisconnectEvent()
        {
            EventType = KLPEventType.Disconnected;
        }

        public void SetMessage(IAnswer message)
        {
            EventType = KLPEventType.RecvMessage;
            this.Message = message;
        }

        /// <summary>
        /// A SocketException keeps its own ErrorCode; any other exception is recorded with code 1.
        /// </summary>
        public void SetErrorConnectEvent(Exception exception)
        {
            try
            {
                throw exception;
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                SetError(KLPEventType.ErrorConnect, ex.ErrorCode, ex.Message);
            }
            catch (Exception ex)
            {
                // ErrorCode map : Exception(All Exception without SocketException) = 1 
                SetError(KLPEventType.ErrorConnect, 1, ex.Message);
            }
        }

        /// <summary>
        /// Only a SocketException is caught here. Any other exception propagates out of this
        /// method, and the event is left unchanged.
        /// </summary>
        public void SetErrorReceiveEvent(Exception exception)
        {
            try
            {
                throw exception;
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                SetError(KLPEventType.ErrorRecv, ex.ErrorCode, ex.Message);
            }
        }

        /// <summary>
        /// As with receive errors, only a SocketException is caught, and other exceptions propagate
        /// to the caller.
        /// </summary>
        public void SetErrorSendEvent(Exception exception)
        {
            try
            {
                throw exception;
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                SetError(KLPEventType.ErrorSend, ex.ErrorCode, ex.Message);
            }
        }
        /// <summary>
        /// Error and EventType are set together so the code, message and kind always describe the
        /// same failure.
        /// </summary>
        private void SetError(KLPEventType eventType, int errorCode, string errorMsg)
        {
            KLPError klpError;
            klpError.code = errorCode;
            klpError.msg = errorMsg;
            this.Error = klpError;
            this.EventType = eventType;
        }
}
}
