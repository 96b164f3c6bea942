/*
 * Implements the client's connection seam over WebSocketSharp. TryConnect moves the state to
 * Connecting and starts a thread that tries each URL in a randomly rotated list, waiting up to one
 * second for the open callback. The open callback activates the state, starts a MessageSender and
 * reports Connected; incoming messages are decoded straight from the message callback. TryClose
 * starts a Disconnecting thread that stops the sender, closes the socket and returns the state to
 * Idle. Reconnecting chains close, join and connect under its own lock. isReconnectFlag hides the
 * Disconnected and Connected events during a reconnect and makes EndTryConnect authenticate again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using WebSocketSharp;

namespace KLP 
{
    public class WebSocketConnectionManager : IConnectionManager
    {
        /// <summary>
        /// Milliseconds to wait for each URL; with three URLs that all fail, the attempt gives up
        /// after about 3 seconds of waiting.
        /// </summary>
        const int timeOut = 1000;

        SocketConditionManager socketConditionManager;
        KLPClient client;

        WebSocket websocket;
        Thread connectThread;
        Thread disconnectThread;
        Thread reconnectThread;
        MessageSender sender;

        object connectLock = new object();
        object disconnectLock = new object();
        object reconnectLock = new object();

        /// <summary>
        /// Set by TryReconnect and cleared in EndTryConnect; while set, Disconnected and Connected
        /// are not pushed to the caller.
        /// </summary>
        bool isReconnectFlag = false;
        /// <summary>
        /// Set by the open or close callback while connecting, which wakes Connecting before its
        /// timeout; auto-reset, so each WaitOne consumes one signal.
        /// </summary>
        AutoResetEvent waitConnecting = new AutoResetEvent(false);
        string targetUrl;

        static string SCHEME = "ws";

        public WebSocketConnectionManager(SocketConditionManager socketConditionManager, KLPClient client) 
        {
            this.socketConditionManager = socketConditionManager;
            this.client = client;
        }  

        ~WebSocketConnectionManager()
        {
            if(connectThread != null) connectThread.Join();
            if(disconnectThread != null) disconnectThread.Join();

            if(websocket != null) {
                DetachEventListener();
                websocket.Close();
            }
        }
        
        /// <summary>
        /// Each URL gets a fresh WebSocket in the shared field, so the previous one must already be
        /// detached and closed, which Connecting does before moving on.
        /// </summary>
        void InitializeSocket(string url) {
            
            targetUrl = url;
            websocket = new WebSocket(targetUrl);
            websocket.OnMessage += OnMessageListener;
            websocket.OnOpen += OnOpenListener;
            websocket.OnClose += OnCloseListener;
            websocket.OnError += OnErrorListener;
        }

        void DetachEventListener()
        {
            if(websocket != null) {
                websocket.OnMessage -= OnMessageListener;
                websocket.OnOpen -= OnOpenListener;
                websocket.OnClose -= OnCloseListener;
                websocket.OnError -= OnErrorListener;
            }
        }

        public bool TryConnect(string url)
        {
            var urls = new string[]{url};
            return TryConnect(urls);
        }

        /// <summary>
        /// An empty list fails at once. Otherwise, while Idle, the state becomes Connecting and a
        /// thread takes over, so true means an attempt began; success or failure is reported later
        /// as an event. Any other state returns false.
        /// </summary>
        public bool TryConnect(string[] urls)
        {
            if(urls.Length == 0) {
                client.Logger.Error("No url list");
                return false;
            }

            // 레이스 컨디션 방지
            lock(connectLock)
            {
                // 이미 연결 중인지 or 연결 되어있던 경우 예외처리
                if (socketConditionManager.IsIdle())
                {
                    client.Logger.Trace("WSConnecting...");
                    var queue = new Queue<string>(urls);
                    // Rotation keeps the list order but varies the starting URL: [a, b, c] with a
                    // draw of 2 becomes [c, a, b].
                    RandomRotateQueue(ref queue);
                    // Connecting 상태로 만들고 Connecting 함수 탈출
                    socketConditionManager.SetConnecting();
                    try 
                    {
                        connectThread = new Thread(Connecting);
                        connectThread.Priority = ThreadPriority.Highest;
                        connectThread.Name = "KLPWSConnectThread";
                        connectThread.Start(queue);
                    } 
                    catch (Exception e) 
                    {
                        client.Logger.Fatal(e.ToString());
                    }

                    return true;
                }
            }

            client.Logger.Error("WS, Can't try to connect. Client is not Idle state");
            return false;
        }

        /// <summary>
        /// Called from the open callback; only a reconnect re-runs client.Auth, and the flag is
        /// cleared either way.
        /// </summary>
        public void EndTryConnect(object result) 
        {
            if(isReconnectFlag) client.Auth();
            
            isReconnectFlag = false;
        }

        /// <summary>
        /// The flag is set before the thread starts so that the Disconnecting pass it triggers does
        /// not report Disconnected.
        /// </summary>
        public void TryReconnect(string reconnectUrl) 
        {
            isReconnectFlag = true;
            socketConditionManager.SetReconnect();
            reconnectThread = new Thread(Reconnecting);
            reconnectThread.Priority = ThreadPriority.Highest;
            reconnectThread.Name = "KLPWSReconnectThread";
            reconnectThread.Start(reconnectUrl);
        }

        /// <summary>
        /// Under the lock, the Idle/Closing check plus Deactivating marks the connection as closing
        /// before the thread starts, so a second call returns early instead of starting another
        /// disconnect thread.
        /// </summary>
        public void TryClose(bool graceful)
        {
            // 레이스 컨디션 방지
            lock(disconnectLock)
            {
                // 연결이 안되었거나 Closing중인 경우 combo disconnect 방지
                if (socketConditionManager.IsIdle() || socketConditionManager.IsClosing())
                {
                    client.Logger.Debug("WS, Already closed");
                    return;
                }

                client.Logger.Trace("WS, Trying to disconnect the socket");

                // 연결을 끊으려는 시점
                socketConditionManager.Deactivating(graceful);

                try
                {
                    // disconnectThread는 Connecting 함수가 수행된 후 Connecting 상태인 Socket에게 접근한다.
                    disconnectThread = new Thread(Disconnecting);
                    disconnectThread.Priority = ThreadPriority.Lowest;
                    disconnectThread.Name = "KLPWSDisconnectThread";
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
        /// Runs on the connect thread. Each URL gets a fresh socket, a connect call and a bounded
        /// wait, after which the shared state decides between success and moving on. When the URLs
        /// run out, a TimedOut exception routes to the catch, which pushes ErrorConnect and returns
        /// the state to Idle.
        /// </summary>
        void Connecting(object param)
        {
            var queue = param as Queue<string>;

            try
            {
                if(queue == null)
                    return;

                // compare and exchange
                if (socketConditionManager.IsEstablished()) 
                    return;

                // The queue always holds at least one URL, because TryConnect rejects an empty
                // list and the reconnect path passes a single URL.
                do {
                    string url = queue.Dequeue();

                    InitializeSocket(url);

                    //connect
                    websocket.Connect();

                    //wait for respond until timeout.
                    waitConnecting.WaitOne(timeOut);

                    //compare and exchange
                    if (socketConditionManager.IsEstablished()) 
                    {
                        client.Logger.Debug("WSSocket IsEstablished");
                        return;
                    } 
                    else 
                    {
                        // Listeners are detached before Close so callbacks from the abandoned
                        // socket don't act on this manager.
                        DetachEventListener();
                        websocket.Close();
                    }
                    Thread.Sleep(1);
                } while (queue.Count > 0);

                throw new SocketException((int)SocketError.TimedOut);
            }
            catch (Exception e)
            {
                DetachEventListener();
                if(websocket != null) websocket.Close();

                // Connecting Thread Exception은 무조건 Connect 실패를 의미함
                client.Logger.Trace(e.ToString());

                KLPEvent klpEvent;
                if(KLPEventFactory.MakeKLPEvent(KLPEventType.ErrorConnect, e, out klpEvent))
                {
                    client.PushEvent(klpEvent);
                }

                // Connecting에서 에러 발생
                // 이 시점은 connectThread에서 접근이 가능 해야 하기 때문
                socketConditionManager.Deactivate();
            }
        }

        /// <summary>
        /// Runs on the disconnect thread. The order matters: the send thread is joined before the
        /// socket closes, listeners are removed before the state returns to Idle, and only then is
        /// Disconnected pushed, unless a reconnect is in progress.
        /// </summary>
        void Disconnecting()
        {
            // 연결이 안된 상태이므로 Disconnecting을 수행하지 않음
            if (socketConditionManager.IsIdle())
                return;

            if (sender != null) sender.Stop();

            websocket.Close();

            DetachEventListener();
            
            socketConditionManager.Deactivate();
            client.Logger.Trace("WS, Reconnect Flag : " + isReconnectFlag);

            KLPEvent klpEvent;
            if(KLPEventFactory.MakeKLPEvent(KLPEventType.Disconnected, null, out klpEvent))
            {
                if (!isReconnectFlag)
                {
                    client.Logger.Debug("[DisConnection] push event -> Disconnect");
                    client.PushEvent(klpEvent);
                }
            }
        }


        /// <summary>
        /// The lock keeps reconnects one at a time. TryClose starts the disconnect thread, the join
        /// waits for it to reach Idle, and only then can TryConnect accept the new URL. Exceptions,
        /// including one from the join, are logged and end the attempt without connecting.
        /// </summary>
        void Reconnecting(object param)
        {
            string reconnectUrl = param as string;

            lock (reconnectLock)
            {
                try
                {
                    // TryClose에도 잠금이 존재하지만, call close로 Thread를 들어올 때, 잠금이 걸리는 상황을 고려
                    TryClose(false);

                    // call disconnect를 통해서 Disconnecting스레드를 수행하고, 완료될 때 까지 대기한다.
                    disconnectThread.Join();
                    TryConnect(reconnectUrl);
                }
                catch (Exception e) 
                {
                    client.Logger.Debug(e.ToString());
                }
            }
        }

        //ref : https://stackoverflow.com/questions/15321/how-to-rotate-items-in-a-queuet
        void RandomRotateQueue<T>(ref Queue<T> queue)
        {

            var random = new Random();
            var randomDequeCount = random.Next(queue.Count);
            for (int idx = 0; idx < randomDequeCount; idx++)
            {
                queue.Enqueue(queue.Dequeue());
            }
        }

        /// <summary>
        /// Each WebSocket message is one whole datagram with no length header. Every message
        /// refreshes liveness, and a decode failure is only logged; unlike the raw receiver, it
        /// does not close the client.
        /// </summary>
        void OnMessageListener(object obj, MessageEventArgs args) {
            client.Logger.Debug("WS-OnMessageListener");

            socketConditionManager.Alive();
            client.AddRecvPacketSize(args.RawData.Length);

            if (!MessageReceiver.MessageDeserializeAndHandle(client, args.RawData, args.RawData.Length))
            {
                client.Logger.Error("Deserializing failed");
            }
        }

        void OnOpenListener(object obj, EventArgs args) {
            client.Logger.Debug("WS-OnOpenListener");

            // Acts only while Connecting; an open that arrives after Connecting has given up on
            // that URL finds another state and is ignored.
            if(socketConditionManager.IsConnecting()) {
                socketConditionManager.Activate();

                sender = new MessageSender(client, socketConditionManager, websocket);

                // Signalled after Activate, so Connecting sees IsEstablished when it wakes. The
                // user hears of the connection only after EndTryConnect, so an answer to the
                // user's first request can't start a reconnect that this open then clears.
                bool isReconnect = isReconnectFlag;
                waitConnecting.Set();
                EndTryConnect(null);

                KLPEvent klpEvent;

                string ip;
                int port;
                // The Connected event reports the first DNS address of the target host and its
                // port.
                KLPClient.ConvertUrlToIp(targetUrl, out ip, out port);
                IPEndPoint endPoint = new IPEndPoint(System.Net.Dns.GetHostAddresses(ip)[0], port);
                if(KLPEventFactory.MakeKLPEvent(KLPEventType.Connected, endPoint, out klpEvent))
                {
                    if (!isReconnect)
                        client.PushEvent(klpEvent);
                }
            }
        }

        void OnCloseListener(object obj, CloseEventArgs args) {
            client.Logger.Debug($"WS-OnCloseListener. reason:{args.Reason}, code:{args.Code}, WasClean:{args.WasClean}");

            // During connecting, a close wakes Connecting early so it moves to the next URL; on an
            // established link, it starts a normal non-graceful close.
            if(socketConditionManager.IsConnecting()) {
                waitConnecting.Set();
            }
            else if(socketConditionManager.IsEstablished()) {
                TryClose(false);
            }
        }

        void OnErrorListener(object obj, ErrorEventArgs args) {
            client.Logger.Debug($"WS-OnErrorListener-Exception: {args.Exception?.Message ?? "null"}");
        }
        /// <summary>
        /// Both accessors return "ws" for this transport.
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
