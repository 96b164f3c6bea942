/*
 * Client front end that connects, queues outgoing messages and buffers incoming events. Connect
 * picks a TCP or WebSocket connection manager from the URL scheme. Send adds messages to sendQueue
 * only while the socket is established and signals klpSendEvent. SafelyGetMessage consumes that
 * queue, returning null once the connection is idle or closing. Incoming events enter the bounded
 * eventQueue through PushEvent, which blocks while the queue is full until PopEvent signals
 * klpPopEvent. Pause installs a callback that PushEvent calls for each event, and Resume removes
 * it.
 */
using System;
using System.Collections.Generic;
using Thrift;

namespace KLP
{
	public class KLPClient : IKLPClient
	{
        // wait limit for PAUSE triggering force close (milli seconds)
        private const int PAUSE_SEND_WAIT_LIMIT = 1000;

        //Message Queue
        private KLPEventQueue eventQueue;
        /// <summary>
        /// Send adds to this queue and SafelyGetMessage removes from it. Both sides take
        /// sendQueueLock.
        /// </summary>
        private Queue<IMessage> sendQueue = new Queue<IMessage>();

        //Thread Handle Event
        private System.Threading.AutoResetEvent klpPopEvent = new System.Threading.AutoResetEvent(false);
        /// <summary>
        /// Send sets this so a consumer in SafelyGetMessage wakes at once instead of waiting out
        /// its 10 ms poll.
        /// </summary>
        private System.Threading.AutoResetEvent klpSendEvent = new System.Threading.AutoResetEvent(false);
        /// <summary>
        /// Running byte totals, changed and read only under statisticsLock and cleared by the Reset
        /// methods.
        /// </summary>
        private int sentPacketSize = 0;
        private int recvPacketSize = 0;

        /// <summary>
        /// Starts at 0, so the first GetNextSequence call returns 1. The increment takes no lock.
        /// </summary>
        private int sequence = 0;

        private SocketConditionManager socketConditionManager;
        private IConnectionManager connectionManager;
        private Logger logger;
        /// <summary>
        /// The last ReqLogin passed to Send(IRequest), kept so Auth can send it again.
        /// </summary>
        private ReqLogin userInfo = null;//temporal code for reconnecting

        //Event Callback
        private KLPEventCallback eventCallback;

        //Thread lock
        private object threadLock = new object();
        private object addressLock = new object();
        private object stateLock = new object();
        private object closingStateLock = new object();
        private object sendQueueLock = new object();
        /// <summary>
        /// Guards eventQueue and eventCallback together, so PushEvent runs the callback while it
        /// still holds this lock.
        /// </summary>
        private object eventQueueLock = new object();
        private object disconnectLock = new object();
        private object statisticsLock = new object();
        private object optionalDictLock = new object();

        //Config member
        private float connectionTimeOutSeconds = 5.0f;
        private System.Threading.ThreadPriority threadPriority = System.Threading.ThreadPriority.Highest;
        public float ConfigConnectionTimeOutSeconds
        {
            get { return connectionTimeOutSeconds; }
            set { connectionTimeOutSeconds = value; }
        }
        /// <summary>
        /// Changes the capacity that eventQueue.IsFull is measured against, and so how many events
        /// PushEvent lets in before it blocks.
        /// </summary>
        public int ConfigReceiveQueueSize
        {
            get
            {
                lock (eventQueueLock)
                {
                    return eventQueue.MaxKlpCount;
                }
            }
            set
            {
                lock (eventQueueLock)
                {
                    eventQueue.MaxKlpCount = value;
                }
            }
        }

        public Logger Logger
        { get { return logger; } }

        public SocketConditionManager SocketConditionManager
        { get { return socketConditionManager; } }

        /// <summary>
        /// A snapshot only; the queue can change as soon as the lock is released.
        /// </summary>
        private bool SafeIsSendQueueEmpty
        {
            get
            {
                lock (sendQueueLock)
                {
                    return sendQueue.Count == 0;
                }
            }
        }

        private KLPEventCallback SafeEventCallback
        {
            get
            {
                lock (eventQueueLock)
                {
                    return eventCallback;
                }
            }
            set
            {
                lock (eventQueueLock)
                {
                    eventCallback = value;
                }
            }
        }

        /// <summary>
        /// Private; instances come only from CreateClient. The logger is a CompositeLogger holding
        /// a ConsoleLogger, and RegisterLogger and UnRegisterLogger rely on that when they cast it.
        /// </summary>
        private KLPClient()
        {
            Initialize();
            socketConditionManager = new SocketConditionManager(this);
            CompositeLogger logger = new CompositeLogger();
            logger.AddLogger(new ConsoleLogger());
            this.logger = logger;
            eventQueue = new KLPEventQueue(KLPAttributes.KLPQueueSize);
        }

        /// <summary>
        /// Finalization closes any connection without the graceful option.
        /// </summary>
        ~KLPClient()
        {
            if (connectionManager != null)
                connectionManager.TryClose(false);
        }

        private void Initialize()
        {
            sequence = 0;
        }

        /// <summary>
        /// Divides by 1024 while the value is at least 1024, and only the last remainder becomes the
        /// fraction. For example, 1536 gives "1.5 KB" and 3145728 gives "3 MB".
        /// </summary>
        private string FormattingDataSizeWithUnit(int dataSize)
        {
            // A negative size never enters the loop and is printed in bytes. Since int tops out
            // below 1024^4, unitIndex goes no higher than 3.
            int divider = 1024;
            int value = dataSize;
            int remain = 0;
            int unitIndex = 0;

            while (value >= divider)
            { 
                ++unitIndex;
                remain = value % divider;
                value = value / divider;
            }

            float finalValue = value + ((float)remain / (float)divider);

            string unitStr = "";
            switch (unitIndex)
            {
                case 0:
                    unitStr = "bytes";
                    break;
                case 1:
                    unitStr = "KB";
                    break;
                case 2:
                    unitStr = "MB";
                    break;
                case 3:
                    unitStr = "GB";
                    break;
                default:
                    return "Packet size is over TB";
            }

            return finalValue.ToString() + " " + unitStr;

        }

        /// <summary>
        /// Only two keys are acted on. For ShowLogs, only the key's presence matters; its value is
        /// not read.
        /// </summary>
        private void HandleOptions(Dictionary<KLPLibraryOptionKeys, double> options)
        {
            if (options.ContainsKey(KLPLibraryOptionKeys.KeepAliveTimeOut))
            {
                socketConditionManager.SetKeepAliveTimeOutSeconds(options[KLPLibraryOptionKeys.KeepAliveTimeOut]);
            }
            if (options.ContainsKey(KLPLibraryOptionKeys.ShowLogs))
            {
                SetLogger("PRINT");
            }
        }

        /// <summary>
        /// True only when the URL parses, its scheme matches case-insensitively, the host is
        /// non-empty and the port is positive. A parse failure is logged and gives false.
        /// </summary>
        private bool IsProtocol(string url, string protocolScheme)
        {
            if (!string.IsNullOrEmpty(url))
            {
                try
                {
                    Uri parsedUri = new Uri(url);
                    if (parsedUri.Scheme.Equals(protocolScheme, StringComparison.OrdinalIgnoreCase) &&
                        parsedUri.Host.Length > 0 && parsedUri.Port > 0)
                        return true;
                }
                catch (Exception)
                {
                    Logger.Warning("error occured when parsing url : " + url);
                }
            }

            return false;
        }

        /// <summary>
        /// Every URL must match. An empty array gives true, which is why Connect(string[]) rejects
        /// an empty list first.
        /// </summary>
        private bool IsProtocol(string[] urls, string protocolScheme)
        {
            foreach (string url in urls)
            {
                if (!IsProtocol(url, protocolScheme))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Once the level is Print, later calls have no effect, so the ShowLogs option makes Print
        /// stick.
        /// </summary>
        public void SetLogger(string logLevel)
        {
            if (logger.LogLevel != LogLevel.Print)
                logger.LogLevel = LoggerUtil.ParseLogLevel(logLevel);
        }

        public bool RegisterLogger(Logger logger)
        {
            if (logger==null) 
            { 
                Logger.Warning("logger argument cannot be null");
                return false;
            }

            CompositeLogger logs = this.Logger as CompositeLogger;
            logs.AddLogger(logger);
            return true;
        }

        public bool UnRegisterLogger(Logger logger)
        {
            if (logger == null)
            {
                Logger.Warning("logger argument cannot be null");
                return false;
            }

            CompositeLogger logs = this.Logger as CompositeLogger;
            logs.RemoveLogger(logger);
            return true;
        }

        public void AddSentPacketSize(int size)
        {
            lock (statisticsLock)
            {
                sentPacketSize += size;
            }
        }

        public void AddRecvPacketSize(int size)
        {
            lock (statisticsLock)
            {
                recvPacketSize += size;
            }
        }

        /// <summary>
        /// Sends again the login request that Send(IRequest) stored.
        /// </summary>
        public void Auth()
        {
            Send(userInfo);
        }

        /// <summary>
        /// Returns false and queues nothing for a null message or when the socket is not
        /// established, so the caller must send again later. Otherwise it queues the message and
        /// wakes the consumer.
        /// </summary>
        public bool Send(IMessage message)
        {
            if (message == null)
                return false;

            if (socketConditionManager.IsEstablished())
            {
                lock (sendQueueLock)
                {
                    sendQueue.Enqueue(message);
                }
                klpSendEvent.Set();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Can block in IsEventAvailable until PopEvent frees a slot. With a callback set, the
        /// event is both queued and passed to the callback on the calling thread while
        /// eventQueueLock is held. So a callback that never pops still fills the queue.
        /// </summary>
        public void PushEvent(KLPEvent klpEvent)
        {
            if (IsEventAvailable())
            {
                lock (eventQueueLock)
                {
                    Logger.Trace(klpEvent.EventType.ToString() + " pushed");
                    eventQueue.Enqueue(klpEvent);

                    //Execute callback if it was a synchronous call.
                    if (eventCallback != null)
                    {
                        Logger.Trace(klpEvent.EventType.ToString() + " callbacked");
                        eventCallback(klpEvent);
                    }
                }
            }
        }

        /// <summary>
        /// Needs an earlier Connect, because the URL is rebuilt with the scheme of the current
        /// connection manager.
        /// </summary>
        public void Reconnect(string ip, int port)
        {
            Logger.Debug("Reconnecting... IP : " + ip + " Port : " + port.ToString());
            // ip, port have to be able to extract scheme string
            var url = ConvertIpToUrl(ip, port, connectionManager.CurrentScheme());
            connectionManager.TryReconnect(url);
        }

        /// <summary>
        /// Polls in 10 ms waits or wakes on klpSendEvent. It returns null when the socket is idle
        /// or closing. During a graceful close it returns null only after the queue has drained, so
        /// queued messages are still handed out first.
        /// </summary>
        public IMessage SafelyGetMessage()
        {
            while (true)
            {
                klpSendEvent.WaitOne(10);

                if (socketConditionManager.IsIdle())
                {
                    Logger.Debug("Socket is not connected to server");
                    return null;
                }

                if (socketConditionManager.IsClosing())
                {
                    return null;
                }

                if (SafeIsSendQueueEmpty)
                {
                    if (socketConditionManager.IsClosingGraceful())
                    {
                        return null;
                    }
                    continue;
                }
                else
                {
                    lock (sendQueueLock)
                    {
                        IMessage msg = sendQueue.Dequeue();
                        return msg;
                    }
                }
            }
        }

        /// <summary>
        /// When the queue is full, this waits with no timeout for PopEvent to signal klpPopEvent.
        /// WaitOne without a timeout returns true, so the result is always true.
        /// </summary>
        public bool IsEventAvailable()
        {
            bool isFull = false;
            lock (eventQueueLock)
            {
                isFull = eventQueue.IsFull;
            } 
            if (isFull)
                return klpPopEvent.WaitOne();
            return true;
        }

        public int GetNextSequence()
        {
            return ++(this.sequence);
        }

        /// <summary>
        /// Uri parse failures reach the caller. For a scheme Uri knows, a URL without a port yields
        /// that scheme's default port.
        /// </summary>
        public static void ConvertUrlToIp(string url, out string ip , out int port)
        {
            try
            {
                var uri = new Uri(url);
                ip = uri.Host;
                port = uri.Port;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static string ConvertIpToUrl(string ip, int port , string protocolScheme)
        {
            return string.Format("{0}://{1}:{2}", protocolScheme, ip, port);
        }

        /// <summary>
        /// Every address gets the same port and scheme.
        /// </summary>
        public static string[] ConvertIpsToUrls(string[] ips, int port, string protocolScheme)
        {
            string[] urls = new string[ips.Length];
            for (int ii = 0; ii < ips.Length; ii++)
            {
                urls[ii] = ConvertIpToUrl(ips[ii], port, protocolScheme);
            }
            return urls;
        }

        public static IKLPClient CreateClient()
        {
            return new KLPClient();
        }

        /// <summary>
        /// IP overloads always use the TCP scheme; use the URL overloads to reach the WebSocket
        /// manager.
        /// </summary>
        public bool Connect(string ip, int port)
        {
            return Connect(ConvertIpToUrl(ip, port, TcpSocketConnectionManager.Scheme()));
        }

        public bool Connect(string[] ipList, int port)
        {
            return Connect(ConvertIpsToUrls(ipList, port, TcpSocketConnectionManager.Scheme()));
        }

        /// <summary>
        /// Only allowed in the idle state. The TCP scheme is tested before WebSocket, and
        /// connectionManager is replaced only when a scheme matches. An invalid URL leaves the
        /// previous manager in place.
        /// </summary>
        public bool Connect(string url)
        {
            if (!socketConditionManager.IsIdle())
            {
                Logger.Error("Can't try to connect. Client is not Idle state");
                return false;
            }

            if (IsProtocol(url, TcpSocketConnectionManager.Scheme()))
            {
                connectionManager = new TcpSocketConnectionManager(socketConditionManager, this);
                return connectionManager.TryConnect(url);
            }

            if (IsProtocol(url, WebSocketConnectionManager.Scheme()))
            {
                connectionManager = new WebSocketConnectionManager(socketConditionManager, this);
                return connectionManager.TryConnect(url);
            }
            
            logger.Error("url is invalid");
            return false;
        }
        
        /// <summary>
        /// All URLs must share one scheme; a list mixing TCP and WebSocket URLs matches neither
        /// check and fails.
        /// </summary>
        public bool Connect(string[] urls)
        {
            if (urls.Length == 0)
            {
                logger.Error("url is empty");
                return false;
            }

            if (!socketConditionManager.IsIdle())
            {
                Logger.Error("Can't try to connect. Client is not Idle state");
                return false;
            }

            if (IsProtocol(urls, TcpSocketConnectionManager.Scheme()))
            {
                connectionManager = new TcpSocketConnectionManager(socketConditionManager, this);
                return connectionManager.TryConnect(urls);
            }

            if (IsProtocol(urls, WebSocketConnectionManager.Scheme()))
            {
                connectionManager = new WebSocketConnectionManager(socketConditionManager, this);
                return connectionManager.TryConnect(urls);
            }

            logger.Error("urls is invalid");
            return false;
        }

        /// <summary>
        /// The login is stored before the send is attempted, so it is kept even when Send returns
        /// false because the socket is not established.
        /// </summary>
        public bool Send(IRequest request)
        {
            if (request.MessageType == ReqMessageType.ReqLogin)
            {
                logger.Trace("Store user login info for reconnecting");
                userInfo = request as ReqLogin;
            }
            return Send(request as IMessage);
        }

        /// <summary>
        /// Returns null when the queue is empty. klpPopEvent is set on every call, even one that
        /// pops nothing, which releases a PushEvent blocked on a full queue.
        /// </summary>
        public IKLPEvent PopEvent()
        {
            IKLPEvent e;
            lock (eventQueueLock)
            {
                e = eventQueue.Dequeue();
                if (e != null)
                {
                    if (e.EventType == KLPEventType.RecvMessage && e.Message != null)
                    {
                        switch (e.Message.MessageType)
                        {
                            default:
                                this.logger.Trace("poped Event :" + e.Message.MessageType);
                                break;
                        }

                    }
                    else
                    {
                        switch (e.EventType)
                        {
                            default:
                                this.logger.Trace("poped Event :" + e.EventType);
                                break;
                        }
                    }
                }
            }
            klpPopEvent.Set();
            return e;
        }

        /// <summary>
        /// Does nothing if Connect never created a connection manager.
        /// </summary>
        public void Close(bool graceful)
        {
            this.Logger.Info("Client requested close");
            if (connectionManager != null)
                connectionManager.TryClose(graceful);
        }

        /// <summary>
        /// Marks the socket as sleeping, sends the pause command, then checks the send queue every
        /// 300 ms until it is empty or 1000 ms have passed. The queue is checked at most about four
        /// times, and Pause returns even if messages are still queued.
        /// </summary>
        public void Pause(double pingAliveSeconds)
        {
            this.Logger.Info("Pause with : " + pingAliveSeconds);
            // Setting client as asleep state
            this.socketConditionManager.SetSleepTime(pingAliveSeconds);
            // sending pause command to server
            PauseResumeSender.SendPause(pingAliveSeconds, this);
            var startTime = DateTime.Now;

            // wait for PAUSE_SEND_WAIT_LIMIT milliseconds
            while (!Utils.IsExpiredMilliSecondsFromNow(startTime, PAUSE_SEND_WAIT_LIMIT))
            {
                // if send queue is empty finishing the pause procedure.
                if (this.SafeIsSendQueueEmpty)
                {
                    return;
                }

                // Block this thread until the send buffer is empty
                System.Threading.Thread.Sleep(300);
            }
        }

        /// <summary>
        /// The callback is installed before pausing, so events pushed during the pause reach it
        /// right away from PushEvent.
        /// </summary>
        public void Pause(double pingAliveSeconds, KLPEventCallback callback)
        {
            SafeEventCallback = callback;
            Pause(pingAliveSeconds);
        }

        /// <summary>
        /// The callback is cleared only after the resume command is sent. Later events go to the
        /// queue alone.
        /// </summary>
        public void Resume()
        {
            // Awaking client from sleep
            this.socketConditionManager.WakeUp();
            PauseResumeSender.SendResume(this);
            SafeEventCallback = null;
        }

        /// <summary>
        /// Formatting happens under statisticsLock so the total cannot change partway through.
        /// </summary>
        public string SentPacketSize()
        {
            lock (statisticsLock)
            {
                return FormattingDataSizeWithUnit(sentPacketSize);
            }            
        }

        public void ResetSentPacketSize()
        {
            lock (statisticsLock)
            {
                sentPacketSize = 0;
            }            
        }

        public string RecvPacketSize()
        {
            lock (statisticsLock)
            {
                return FormattingDataSizeWithUnit(recvPacketSize);
            }                    
        }

        public void ResetRecvPacketSize()
        {
            lock (statisticsLock)
            {
                recvPacketSize = 0;
            }            
        }

        /// <summary>
        /// Always returns true; keys other than KeepAliveTimeOut and ShowLogs are ignored.
        /// </summary>
        public bool SetOptions(Dictionary<KLPLibraryOptionKeys,double> options)
        {
            HandleOptions(options);
            return true;
        }
    }
}
