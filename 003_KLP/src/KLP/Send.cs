/*
 * Runs the two worker threads of a connection. MessageReceiver reads length-prefixed frames from a
 * raw Socket, restores each body and hands it to MessageHandler. MessageSender drains the client's
 * outgoing queue, serializes each message, and writes it either with a 4-byte length header on a
 * raw Socket or as a bare binary message on a WebSocket. Both threads start in their constructors,
 * share a SocketConditionManager whose state decides how a socket error is handled, and call
 * client.Close on fatal errors. Stop joins a thread only while its running flag is set.
 */
using System;
using System.Net.Sockets;
using System.Threading;

using WebSocketSharp;

namespace KLP
{
    /// <summary>
    /// Owns the receive thread for a raw Socket; the WebSocket path bypasses this thread and calls
    /// MessageDeserializeAndHandle directly.
    /// </summary>
    public class MessageReceiver
    {
        KLPClient client;
        SocketConditionManager conditionManager;
        Thread recvThread;
        /// <summary>
        /// Locked flag, true from the start of RunReceiving until its loop exits, so that Stop,
        /// running on another thread, joins only a live loop.
        /// </summary>
        private bool SafeRecvJoinable
        {
            get
            {
                lock(recvJoinableLock)
                {
                    return recvJoinable;
                }
            }

            set
            {
                lock(recvJoinableLock)
                {
                    recvJoinable = value;
                }
            }
        }

        /// <summary>
        /// Reused for every frame and touched only by the receive thread; frames longer than
        /// MaxMessageSize are rejected before any read into it.
        /// </summary>
        byte[] buffer = new byte[KLPAttributes.MaxMessageSize];
        object recvJoinableLock = new object();
        bool recvJoinable = false;

        /// <summary>
        /// The thread starts at once with the socket as its argument, so the socket must already be
        /// connected when the receiver is built.
        /// </summary>
        public MessageReceiver(KLPClient client, SocketConditionManager conditionManager, Socket socket) 
        {
            this.client = client;
            this.conditionManager = conditionManager;
            client.Logger.Debug("ctor message receiver");
            recvThread = new Thread(RunReceiving);
            recvThread.Priority = ThreadPriority.Highest;
            recvThread.Name = "KLPMessageReceiveThread";
            recvThread.Start(socket);
        }

        ~MessageReceiver()
        {
            try
            {
                client.Logger.Debug("dest message receiver");
                Stop();
            }
            catch(Exception e)
            {
                client.Logger.Warning("Receiver, thread join exception: " + e.ToString());
            }
        }

        /// <summary>
        /// Each pass reads a 4-byte length, then exactly that many payload bytes, then decodes and
        /// dispatches them. Peer close, an oversized length and a failed decode all close the
        /// client and end the thread; other exceptions are sorted in the catch blocks below.
        /// </summary>
        public void RunReceiving(object socketObject)
        {
            SafeRecvJoinable = true;
            var socket = (Socket)socketObject;

            while(true)
            {
                try
                {
                    Thread.Sleep(1);

                    byte[] lengthData = new byte[4];
                    if(Read(socket, lengthData, 4) == false)
                    {
                        client.Logger.Info("The socket closed by peer(host)");
                        client.Close(false);
                        break;
                    }

                    // Any received header counts as proof of life, before the payload is even
                    // read.
                    conditionManager.Alive();
                    
                    // The header counts only the payload: a frame whose datagram is 120 bytes
                    // starts with 120, and 124 bytes are added to the receive counter below.
                    int messageLength = BytesConversion.GetHostInt32(lengthData);
                    
                    if(0 >= messageLength)  // zero payload is not allowed
                    {
                        client.Logger.Error("Message length is something wrong, length =< 0");
                        break;
                    }

                    // Closing here matters because the stream is left partway through a frame and
                    // could not be resynchronized.
                    if(messageLength > buffer.Length)
                    {
                        client.Logger.Error("Message length is something wrong, length > " + buffer.Length);
                        client.Close(false);
                        break;
                    }

                    if(Read(socket, buffer, messageLength) == false)
                    {
                        client.Logger.Info("The socket closed by peer(host)");
                        client.Close(false);
                        break;
                    }

                    client.AddRecvPacketSize(lengthData.Length + messageLength);

                    // Only the first messageLength bytes are decoded, so bytes left in the buffer
                    // from a longer earlier frame don't matter.
                    if (!MessageDeserializeAndHandle(client, buffer, messageLength))
                    {
                        client.Logger.Error("Deserializing failed");
                        client.Close(false);
                        break;
                    }
                }
                catch(SocketException exception)
                {
                    // Outcome by state: Idle or Closing ends the thread; a WouldBlock timeout with
                    // no bytes pending keeps looping; while Established an ErrorRecv event is
                    // pushed and the client closed; any other case loops again.
                    client.Logger.Trace("SocketException. error_code : " + exception.SocketErrorCode + ", error_string: " + exception.ToString());

                    if (conditionManager.IsIdle())
                    {
                        client.Logger.Warning("Client Library is not connected to server");
                        break;
                    }
                    else if (conditionManager.IsClosing())
                    {
                        // ignore and exit
                        break;
                    }

                    // 실제로 WouldBlock인지 체크
                    int avail = socket.Available;
                    client.Logger.Trace("Available: " + avail);
                    // Available being 0 with WouldBlock means the receive timed out with nothing
                    // pending, so reading simply resumes.
                    if (avail == 0 && exception.SocketErrorCode == SocketError.WouldBlock)
                    {
                        // 일종의 예외처리
                        continue;
                    }

                    // MesssageSender에서의 Exception을 처리하기 위해 조건 체크
                    if (conditionManager.IsEstablished())
                    {
                        client.Logger.Trace(exception.ToString());

                        KLPEvent klpEvent;
                        if(KLPEventFactory.MakeKLPEvent(KLPEventType.ErrorRecv, exception, out klpEvent))
                        {
                            client.PushEvent(klpEvent);
                        }
                        client.Close(false);
                    }
                    
                }
                catch(ObjectDisposedException exception)
                {
                    client.Logger.Error(exception.ToString());
                    client.Close(false);
                    break;
                }
                catch(Exception exception)
                {
                    // Any other exception is logged and the loop keeps reading.
                    client.Logger.Error(exception.ToString());
                }
            }
            
            // Reached only through a break, so Stop after this point does not join.
            SafeRecvJoinable = false;
        }

        /// <summary>
        /// Blocks until RunReceiving returns; a join from the receive thread itself would never
        /// return, so this belongs to other threads or the finalizer.
        /// </summary>
        public void Stop()
        {
            // 재접속 시, Thread 객체 join 체크
            if(recvThread != null && SafeRecvJoinable)
                recvThread.Join();
        }
    
        /// <summary>
        /// Fills buffer from offset 0 until messageLength bytes have arrived; the next write offset
        /// is messageLength - remainLength. For 10 bytes with a first receive of 6, the second
        /// receive writes 4 bytes at offset 6. Returns false when Receive yields 0 (peer closed).
        /// WouldBlock is retried here, and other socket errors propagate to RunReceiving.
        /// </summary>
        public bool Read(Socket socket, byte[] buffer, int messageLength)
        {
            var remainLength = messageLength;

            while( remainLength > 0 ) 
            {
                try
                {
                    int recved = socket.Receive(buffer, messageLength - remainLength, remainLength, SocketFlags.None);
                    if(recved == 0) 
                    {
                        return false;
                    }
                    remainLength -= recved;
                    client.Logger.Trace("read:" + recved);
                }
                catch (SocketException exception)
                {
                    client.Logger.Trace("SocketException. error_code : " + exception.SocketErrorCode + ", error_string: " + exception.ToString());
                    if (exception.SocketErrorCode == SocketError.WouldBlock)
                    {
                        // 일종의 예외처리
                        client.Logger.Debug("timeout for Read function");
                        continue;
                    }
                    else {
                        throw exception;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Shared by the raw receiver and WebSocketConnectionManager.OnMessageListener. Returns
        /// false only when no message can be built from the datagram; otherwise the message is
        /// dispatched through MessageHandler on the calling thread.
        /// </summary>
        public static bool MessageDeserializeAndHandle(KLPClient client, byte[] buffer, int messageLength)
        {
            var stream = new NetOrderStream(buffer, messageLength);
            stream.Position = 0;

            var key = 3;
            Datagram datagram = Datagram.Deserialize(stream);
            // Unless the category/type pair is exempt, the body is restored in place with the same
            // key and exemption check that MessageSender applies before sending, so the two sides
            // must stay in step.
            if(!Obfuscation.IsExceptedObfuscation(datagram.Category, datagram.Type))
            {
                Obfuscation.Deobfuscate(datagram.GetBody(), datagram.GetBody().Length, 0, key);
            }

            IMessage message = MessageSerializer.Deserialize(datagram);
            if(message == null)
                return false;
            
            MessageHandler.HandleMessage(message, client);
            return true;
        }
    }

    /// <summary>
    /// Owns the send thread for either transport; socket is a Socket or a WebSocket, and RunSending
    /// picks the framing by testing its type.
    /// </summary>
    public class MessageSender
    {
        KLPClient client;
        SocketConditionManager conditionManager;
        Thread sendThread;
        private bool SafeSendJoinable
        {
            get
            {
                lock(sendJoinableLock)
                {
                    return sendJoinable;
                }
            }

            set
            {
                lock(sendJoinableLock)
                {
                    sendJoinable = value;
                }
            }
        }
        bool sendJoinable = false;
        object sendJoinableLock = new object();

        public MessageSender(KLPClient client, SocketConditionManager conditionManager, object socket) 
        {
            this.client = client;
            this.conditionManager = conditionManager;
            client.Logger.Debug("ctor messsge sender");
            sendThread = new Thread(RunSending);
            sendThread.Priority = ThreadPriority.Highest;
            sendThread.Name = "KLPMessageSendThread";
            sendThread.Start(socket);
        }

        ~MessageSender()
        {
            try
            {
                client.Logger.Debug("dest message sender");
                Stop();
            }
            catch(Exception e)
            {
                client.Logger.Warning("Sender, thread join exception: " + e.ToString());
            }
        }

        /// <summary>
        /// Each pass takes one message from the client queue, serializes it, transforms the body
        /// unless exempt, frames it for the transport and writes it. A null message ends the
        /// thread. Exceptions are logged and, unlike in the receiver, most don't stop the loop.
        /// </summary>
        public void RunSending(object socketObject)
        {
            SafeSendJoinable = true;
            bool isRaw = (socketObject is Socket);

            while(true)
            {
                try
                {
                    Thread.Sleep(1);

                    // 1. 메세지 큐에 들어있는 메시지를 꺼내고
                    // 2. 메시지를 직렬화하고
                    // 3. Send
                    IMessage message = client.SafelyGetMessage();
                    // A null from the queue ends sending; if a graceful close is under way, this
                    // is where it is moved on through Deactivating(false).
                    if(message == null)
                    {
                        if(conditionManager.IsClosingGraceful())
                            conditionManager.Deactivating(false);
                        
                        break;
                    }

                    var datagram = MessageSerializer.Serialize(message);
                    if(datagram == null)
                    {
                        client.Logger.Error("Serializing failed");
                        client.Close(false);
                        break;
                    }

                    var stream = new NetOrderStream();
                    // Raw sockets need a 4-byte length placeholder in front of the datagram;
                    // WebSocket messages carry their own length, so none is written for them.
                    if(isRaw) PrepareLengthFieldOfStream(stream);
                    
                    var key = 3;
                    if(!Obfuscation.IsExceptedObfuscation(datagram.Category, datagram.Type))
                    {
                        Obfuscation.Obfuscate(datagram.GetBody(), datagram.GetBody().Length, 0, key);
                    }

                    Datagram.Serialize(datagram, stream);
                    
                    // The length is patched in after serialization, once the full size is known.
                    if(isRaw)
                    {
                        WriteLengthOfStream(stream);
                        Send(socketObject as Socket, stream.GetBuffer(), (int)stream.Length);
                    }
                    else
                        Send(socketObject as WebSocket, stream.GetBuffer(), (int)stream.Length);
                    
                    // For raw sockets the count includes the 4-byte header.
                    client.AddSentPacketSize((int)stream.Length);
                }
                catch(SocketException exception)
                {
                    client.Logger.Trace(exception.ToString());

                    // MesssageReceive에서의 Exception을 처리하기 위해 조건 체크
                    if (conditionManager.IsEstablished())
                    {
                        KLPEvent klpEvent;
                        if(KLPEventFactory.MakeKLPEvent(KLPEventType.ErrorSend, exception, out klpEvent))
                        {
                            client.PushEvent(klpEvent);
                        }

                        client.Close(false);
                    }
                }
                catch(ObjectDisposedException exception)
                {
                    client.Logger.Error(exception.ToString());
                    client.Close(false);
                }
                catch(Exception exception)
                {
                    client.Logger.Error(exception.ToString());
                }
            }

            SafeSendJoinable = false;
        }

        //ref datagram.Length_type
          // short | char | char
        void PrepareLengthFieldOfStream(NetOrderStream stream)
        {
            int dummy = 0;
            stream.Write(dummy);
        }

        //ref datagram.Length
        void WriteLengthOfStream(NetOrderStream stream)
        {
            // Excludes the header itself: a 124-byte stream gets 120 written at position 0,
            // matching what the receiver expects to read after the header.
            int messageLength = (int)stream.Length - 4;

            stream.Position = 0;
            stream.Write(messageLength);
        }

        /// <summary>
        /// Waits for the send thread to leave its loop; Disconnecting calls this before closing the
        /// WebSocket.
        /// </summary>
        public void Stop()
        {
            // 재접속 시, Thread 객체 join 체크
            if(sendThread != null && SafeSendJoinable)
                sendThread.Join();
        }
        
        /// <summary>
        /// Loops until every byte is written, starting each call at the offset already sent; a call
        /// that writes 0 bytes waits 1 ms and tries again. Socket exceptions propagate to
        /// RunSending.
        /// </summary>
        public void Send(Socket socketObject, byte[] buffer, int messageLength)
        { 
            int remainLength = messageLength;

            while( remainLength > 0 ) 
            {
                int sent = socketObject.Send(buffer, messageLength - remainLength, remainLength, SocketFlags.None);
                remainLength -= sent;
                if(sent == 0) {
                    Thread.Sleep(1);
                }
                client.Logger.Trace("sent:" + messageLength);
            }
        }

        /// <summary>
        /// WebSocket Send delivers the whole array as one binary message, which the peer decodes
        /// without a length header.
        /// </summary>
        public void Send(WebSocket socketObject, byte[] buffer, int messageLength)
        {
            // GetBuffer may return more than Length bytes, so only the message is sent.
            byte[] message = new byte[messageLength];
            Array.Copy(buffer, message, messageLength);
            socketObject.Send(message);
        }
    }
}
