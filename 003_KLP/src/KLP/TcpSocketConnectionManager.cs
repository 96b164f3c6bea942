/*
 * Manages one TCP connection for the client, running connect, disconnect and reconnect each on its
 * own thread. TryConnect rotates the server list by a random amount, and the connect thread tries
 * each server in turn with a one-second wait. On success it activates the condition manager,
 * builds the sender and receiver on the socket and raises Connected; if every server fails it
 * raises ErrorConnect. TryClose starts a disconnect thread that stops the sender and receiver,
 * shuts the socket and raises Disconnected. TryReconnect sets a flag that hides those two events,
 * closes synchronously, connects to the given address and authenticates again.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;

namespace KLP
{
    public class TcpSocketConnectionManager : IConnectionManager
    {
        /// <summary>
        /// Shared with the sender, the receiver and the watchdog. Its state is the gate that every
        /// connect and close checks.
        /// </summary>
        private SocketConditionManager socketConditionManager;
        
        private object connectLock = new object();
        private object disconnectLock = new object();
        private object reconnectLock = new object();
        
        /// <summary>
        /// Each flag is true while its thread body runs, so the finalizer joins only threads that
        /// are still running.
        /// </summary>
        private bool connectJoinable = false;
        private bool disconnectJoinable = false;
        private bool isReconnectFlag = false;
        
        private static string SCHEME = "tcp";
        
        /// <summary>
        /// How long each server gets to complete its connect before the next one is tried.
        /// </summary>
        private const int timeOut = 1000; //miliseconds
        
        private KLPClient client;
        private Socket socket;
        private Thread connectThread;
        private Thread disconnectThread;
        private Thread reconnectThread;
        
        private MessageSender sender;
        private MessageReceiver receiver;

        private bool SafeIsReconnect
        {
            get {
                lock (reconnectLock)
                {
                    return isReconnectFlag;
                }
            }
            set {
                lock (reconnectLock)
                {
                    isReconnectFlag = value;
                }
            }
        }

        private bool SafeConnectJoinable
        {
            get {
                lock (connectLock)
                {
                    return connectJoinable;
                }
            }
            set {
                lock (connectLock)
                {
                    connectJoinable = value;
                }
            }
        }

        private bool SafeDisconnectJoinable
        {
            get {
                lock (disconnectLock)
                {
                    return disconnectJoinable;
                }
            }
            set {
                lock (disconnectLock)
                {
                    disconnectJoinable = value;
                }
            }
        }

        public TcpSocketConnectionManager(SocketConditionManager socketConditionManager, KLPClient client)
        {
            this.socketConditionManager = socketConditionManager;
            this.client = client;
        }
        
        /// <summary>
        /// Waits for any running connect or disconnect thread, then shuts the socket down. An
        /// ObjectDisposedException means the socket was already closed and is logged only at trace
        /// level.
        /// </summary>
        ~TcpSocketConnectionManager()
        {
            try
            {
                if (connectThread != null && SafeConnectJoinable)
                {
                    client.Logger.Info("start join connect thread");
                    connectThread.Join();
                }
                if (disconnectThread != null && SafeDisconnectJoinable)
                {
                    client.Logger.Info("start join disconnect thread");
                    disconnectThread.Join();
                }

                socket.Shutdown(SocketShutdown.Both);
                socket.Close();
            }
            catch (ObjectDisposedException)
            {
                client.Logger.Trace("already disposed");
            }
            catch (Exception e)
            {
                client.Logger.Warning("error:" + e.ToString());
            }
        }
        
        private void InitializeSocket()
        {
            // A new IPv4 socket is made for every attempt because a closed Socket cannot be
            // reused. NoDelay turns off Nagle's algorithm so small messages are sent at once.
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.NoDelay = true;
            client.Logger.Trace("block:" + socket.Blocking);
        }

        public bool TryConnect(string url)
        {
            string[] urlArr = {url};
            return TryConnect(urlArr);
        }
        
        public bool TryConnect(string[] urls)
        {
            // An empty list fails at once without touching the state.
            if (urls.Length == 0)
            {
                client.Logger.Error("No ip list");
                return false;
            }
            
            bool canConnect = false;
            // The Idle check and the move to Connecting happen under connectLock, so two
            // concurrent calls cannot both start a connect thread.
            lock (connectLock)
            {
                if (socketConditionManager.IsIdle())
                {
                    socketConditionManager.SetConnecting();
                    client.Logger.Trace("Connecting...");
                    // Rotation changes the starting server but keeps the cyclic order of the list.
                    Queue<string> queue = new Queue<string>(urls);
                    RandomRotateQueue(ref queue);
                  
                    try
                    {
                        connectThread = new Thread(new ParameterizedThreadStart(Connecting));
                        connectThread.Priority = ThreadPriority.Highest;
                        connectThread.Name = "ELTATECTcpConnectThread";
                        connectThread.Start(queue);
                    }
                    catch (Exception e)
                    {
                        client.Logger.Fatal(e.ToString());
                    }

                    // Returns true once the attempt is handed off. The outcome arrives later as a
                    // Connected or ErrorConnect event.
                    return true;
                }
            }
            
            client.Logger.Error("Can't try to connect. Client is not Idle state");
            
            return false;
        }
        
        /// <summary>
        /// Completes the asynchronous connect. EndConnect rethrows a connect error, which is only
        /// logged here.
        /// </summary>
        public void EndTryConnect(System.Object result)
        {
            try
            {
                IAsyncResult ar = (IAsyncResult)result;
                socket.EndConnect(ar);
            }
            catch (Exception e)
            {
                client.Logger.Fatal(e.ToString());
            }

            // Only a reconnect authenticates here. Clearing the flag afterwards re-enables
            // Disconnected and Connected events and TryClose.
            if (SafeIsReconnect)
                client.Auth();

            SafeIsReconnect = false;
        }
        
        public void TryReconnect(string reconnectUrl)
        {
            if (SafeIsReconnect)
            {
                client.Logger.Debug("Already reconnecting..");
                return;
            }
            
            // While this flag is set, TryClose returns at once and Disconnected and Connected
            // events are held back. That lets the reconnect close and reopen without telling the
            // user.
            SafeIsReconnect = true;
            // Reconnect is neither Idle nor Closing, so the TrySyncClose that follows goes on to
            // disconnect.
            socketConditionManager.SetReconnect();
            lock(reconnectLock)
            { 
                try
                {
                    reconnectThread = new Thread(new ParameterizedThreadStart(Reconnecting));
                    reconnectThread.Priority = ThreadPriority.Highest;
                    reconnectThread.Name = "ELTATECTcpReconnectThread";
                    reconnectThread.Start(reconnectUrl);
                }
                catch (ThreadStateException e)
                {
                    client.Logger.Fatal(e.ToString());
                }
            }
        }
        
        /// <summary>
        /// Returns at once during a reconnect, because the reconnect thread does its own close.
        /// </summary>
        public void TryClose(bool graceful)
        {
            if (SafeIsReconnect)
            {
                client.Logger.Debug("TrySyncClose was processed");
                return;
            }
            
            lock(disconnectLock)
            { 
                if (socketConditionManager.IsIdle() || socketConditionManager.IsClosing())
                {
                    client.Logger.Debug("Already closed");
                    return;
                }

                client.Logger.Trace("Trying to disconnect the socket");
                // The state changes before the thread starts, so the watchdog and any repeated
                // TryClose see the close straight away.
                socketConditionManager.Deactivating(graceful);

                try
                {
                    disconnectThread = new Thread(Disconnecting);
                    disconnectThread.Priority = ThreadPriority.Lowest;
                    disconnectThread.Name = "ELTATECTcpDisconnectThread";
                    disconnectThread.Start();
                }
                catch (ThreadStateException e)
                {
                    client.Logger.Fatal(e.ToString());
                    throw;
                }  
            }
        }

        /// <summary>
        /// Runs on the reconnect thread and closes inline, so the new connect starts only after the
        /// old socket is gone. If a disconnect is already under way, it waits for that thread to
        /// finish first.
        /// </summary>
        private void TrySyncClose(bool graceful)
        {
            lock (disconnectLock)
            {
                if (socketConditionManager.IsIdle() || socketConditionManager.IsClosing())
                {
                    if (disconnectJoinable)
                    {
                        // The disconnect thread takes this lock as it ends, so it is joined outside it.
                        Monitor.Exit(disconnectLock);
                        disconnectThread.Join();
                        Monitor.Enter(disconnectLock);
                    }
                    client.Logger.Debug("Already closed");
                    return;
                }

                client.Logger.Trace("Trying to Sync disconnect the socket");
                socketConditionManager.Deactivating(graceful);
                
                // Disconnecting ends with Deactivate, which returns the state to Idle. That lets
                // the TryConnect in Reconnecting pass its Idle check.
                Disconnecting();
            }
        }
        
        private void Connecting(object param)
        {
            SafeConnectJoinable = true;
            Queue<string> urls = param as Queue<string>;
            try
            {
                if (urls == null)
                    return;

                // An already established link returns without any event.
                if (socketConditionManager.IsEstablished())
                {
                    return;
                }
                
                do
                {
                    string url = urls.Dequeue();
                    string ip;
                    int port;
                    KLPClient.ConvertUrlToIp(url, out ip, out port);
                    InitializeSocket();

                    // BeginConnect starts the connect. WaitOne returns after at most timeOut ms,
                    // so one unresponsive server costs about a second.
                    IAsyncResult result = socket.BeginConnect(ip, port, null, null);

                    result.AsyncWaitHandle.WaitOne(timeOut);

                    client.Logger.Trace("connectResult:" + result.IsCompleted.ToString());
                    // The attempt counts as a success only if the async operation has completed
                    // and the socket reports a remote endpoint.
                    if (result.IsCompleted && socket.RemoteEndPoint != null)
                    {
                        IPEndPoint entry = socket.RemoteEndPoint as IPEndPoint;
                        client.Logger.Info("connected to:" + entry.Address);

                        // Activate runs before the sender and receiver are built, so they start
                        // with the state Established and the watchdog running.
                        socketConditionManager.Activate();

                        sender = new MessageSender(client, socketConditionManager, socket);
                        receiver = new MessageReceiver(client, socketConditionManager, socket);

                        // EndTryConnect completes the async connect and, for a reconnect,
                        // authenticates again and clears the reconnect flag. The user hears of the
                        // connection only after that, so an answer to the user's first request can't
                        // start a reconnect that this connect then clears.
                        bool isReconnect = SafeIsReconnect;
                        EndTryConnect(result);

                        KLPEvent ke;
                        if (KLPEventFactory.MakeKLPEvent(KLPEventType.Connected, socket.RemoteEndPoint, out ke))
                        {
                            if (!isReconnect)
                            {
                                client.PushEvent(ke);
                            }
                        }
                        return;
                    }
                    else
                    {
                        client.Logger.Error("Fail connecting");
                        // The failed socket is closed. The next attempt builds a new one in
                        // InitializeSocket.
                        socket.Close();
                        // The manager stays Connecting while servers remain, and goes back to Idle
                        // after the last one.
                        if (urls.Count == 0)
                            socketConditionManager.Deactivate();
                        Thread.Sleep(1);
                    }
                }
                while (urls.Count > 0);

                // Reached only after every server has failed, so the catch below raises
                // ErrorConnect. For example, servers A, B and C rotated by 1 are tried in the
                // order B, C, A, taking up to about 3 s.
                throw new SocketException((int)SocketError.TimedOut);
            }
            catch (Exception e)
            {
                if (e is System.UriFormatException)
                {
                    client.Logger.Error("error occurred while parsing url");
                }
                // The socket is closed here only if Activate had already run before the exception.
                if (socketConditionManager.IsEstablished())
                    socket.Close();

                client.Logger.Trace(e.ToString());
                // A failed reconnect ends the reconnect, so later closes and connects act again.
                SafeIsReconnect = false;
                KLPEvent ne;
                if (KLPEventFactory.MakeKLPEvent(KLPEventType.ErrorConnect, e, out ne)) 
                {
                    client.PushEvent(ne);
                }
                else
                {
                    client.Logger.Error("failed to make ErrorConnect message error");
                }

                // Returns to Idle so a later TryConnect is accepted.
                socketConditionManager.Deactivate();
            }
            finally
            {
                SafeConnectJoinable = false;
            }
        }
        
        /// <summary>
        /// Runs on the disconnect thread started by TryClose, or inline from TrySyncClose. The
        /// sender stops before the socket shuts so nothing writes to a closing socket. The receiver
        /// stops after the close, then Deactivate resets the state to Idle before Disconnected is
        /// raised.
        /// </summary>
        private void Disconnecting()
        {
            SafeDisconnectJoinable = true;
            if (socketConditionManager.IsIdle())
            {
                return;
            }
            
            if (sender != null) sender.Stop();

            try
            {
                socket.Shutdown(SocketShutdown.Both);
                socket.Close();
            }
            catch (Exception e)
            {
                client.Logger.Trace(e.ToString());
            }
            finally
            {
                if (receiver != null) receiver.Stop();
                
                socketConditionManager.Deactivate();

                client.Logger.Trace("Reconnect Flag : " + SafeIsReconnect);
                KLPEvent ke;
                if (KLPEventFactory.MakeKLPEvent(KLPEventType.Disconnected, null, out ke))
                {
                    // During a reconnect, Disconnected is held back so the user sees neither the
                    // drop nor the reconnect.
                    if (!SafeIsReconnect)
                    {
                        client.PushEvent(ke);
                    }
                }
                SafeDisconnectJoinable = false;
            }
        }

        /// <summary>
        /// Body of the reconnect thread. If TryConnect refuses to start, the flag is cleared here.
        /// Otherwise EndTryConnect or the connect thread's catch clears it.
        /// </summary>
        private void Reconnecting(object param)
        {
            string reconnectUrl = param as string;
            try
            {
                TrySyncClose(false);

                if (!TryConnect(reconnectUrl))
                    SafeIsReconnect = false;
            }
            catch (Exception e)
            {
                client.Logger.Debug(e.ToString());
            }
        }

        /// <summary>
        /// Moves a random number of items, from 0 to Count - 1, from the front to the back. For
        /// example, A, B, C with a count of 2 gives B, C, A and then C, A, B.
        /// </summary>
        private void RandomRotateQueue<T>(ref Queue<T> queue)
        {
            Random rand = new Random();
            int randomCount = rand.Next(queue.Count);
            for (int index = 0; index < randomCount; index++)
            {
                queue.Enqueue(queue.Dequeue());
            }
        }

        private void StopSenderAndReceiver()
        {
            sender.Stop();
            receiver.Stop();
            client.Logger.Debug("Stopped sender and receiver");
        }

        /// <summary>
        /// The instance method and the static Scheme both return the same "tcp" value.
        /// </summary>
        public string CurrentScheme()
        {
            return SCHEME;
        }
        
        public static string Scheme()
        {
            return SCHEME;
        }
    }
}
