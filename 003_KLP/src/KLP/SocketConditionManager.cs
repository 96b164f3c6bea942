/*
 * Tracks the connection's lifecycle state and runs a background watchdog that keeps the link
 * alive. Activate starts the watchdog and marks the link Established. Every 10 ms the watchdog
 * checks, in order, whether a sleep deadline has passed (it pushes a logout event and closes),
 * whether no data arrived within the keep-alive timeout (it closes), and whether a ping is due.
 * Alive and WakeUp refresh the last-data time. Deactivate waits for the watchdog to end and then
 * resets all timing through Initialize.
 */
using System;
using System.Threading;

namespace KLP
{
    public class SocketConditionManager
    {
        private enum SocketConditionState
        {
            Idle,
            Connecting,
            Established,
            WaitClose,
            Reconnect,
            ClosingGraceful,
            Closing,
        }
        
        private object timeCheckThreadLock = new object();
        private bool SafeTimeCheckJoinable
        {
            get
            {
                lock(timeCheckThreadLock)
                {
                    return timeCheckJoinable;
                }
            }
            set
            {
                lock(timeCheckThreadLock)
                {
                    timeCheckJoinable = value;
                }
            }
        }
        
        private object dataLock = new object();
        private object stateLock = new object();
        
        private SocketConditionState state;
        private SocketConditionState ThreadSafeState
        {
            get 
            { 
                lock(stateLock)
                {
                    return state;
                }
            }
            set 
            {
                lock(stateLock)
                {
                    state = value;
                }
            }
        }
        
        /// <summary>
        /// MaxValue means no data has been seen yet. Now minus MaxValue is negative, so neither the
        /// disconnect check nor the ping check fires until Alive or WakeUp sets a real time.
        /// </summary>
        private DateTime lastDataReceivedTime;
        
        private bool timeCheckJoinable = false;
        
        private Thread timeCheckThread = null;
        private long pingPeriod;
        /// <summary>
        /// Value is in milliseconds. The ping period is a third of it, so the default 13000 gives
        /// 4333 ms through integer division.
        /// </summary>
        private long keepAliveTimeOut = 13000; // 13초 
        
        private DateTime lastPingSentTime;
        /// <summary>
        /// Incremented before every ping. ++ on an enum adds one to its underlying value, so the
        /// first ping carries K0's value plus one.
        /// </summary>
        private RequestKey key = RequestKey.K0;
        
        /// <summary>
        /// MaxValue means no sleep deadline is set. SetSleepTime sets one, and WakeUp clears it
        /// again.
        /// </summary>
        private DateTime sleepTime;
        private KLPClient client;
        
        public SocketConditionManager(KLPClient baseClient)
        {
            Initialize();
            this.client = baseClient;
        }
        
        public bool IsIdle()
        {
            return ThreadSafeState == SocketConditionState.Idle;
        }
        
        public bool IsConnecting()
        {
            return ThreadSafeState == SocketConditionState.Connecting;
        }
        
        public bool IsEstablished()
        {
            return ThreadSafeState == SocketConditionState.Established;
        }
        
        public bool IsClosing()
        {
            return ThreadSafeState == SocketConditionState.Closing;
        }
        
        public bool IsClosingGraceful()
        {
            return ThreadSafeState == SocketConditionState.ClosingGraceful;
        }
        
        /// <summary>
        /// Returns to Idle with nothing armed: last-data MaxValue disables the disconnect and ping
        /// checks, and last-ping MinValue lets the first ping go as soon as the data is older than
        /// pingPeriod.
        /// </summary>
        public void Initialize()
        {
            ThreadSafeState = SocketConditionState.Idle;
            lastDataReceivedTime = DateTime.MaxValue;
            lastPingSentTime = DateTime.MinValue;
            sleepTime = DateTime.MaxValue;
            UpdatePingPeriod();
        }
        
        public void SetKeepAliveTimeOutSeconds(double seconds)
        {
            lock(dataLock)
            {
                // Convert.ToInt64 rounds to the nearest whole number, with ties going to the even
                // one, before multiplying. So 2.5 s becomes 2000 ms and the ping period becomes
                // 666 ms.
                keepAliveTimeOut = System.Convert.ToInt64(seconds) * 1000;
                UpdatePingPeriod();
            }
        }
        
        public void Activate()
        {
            client.Logger.Trace("ConditionManager Activate");
            try
            {
                // The thread starts before the state becomes Established. Until Alive runs just
                // below, the MaxValue last-data time keeps the watchdog from pinging or
                // disconnecting.
                timeCheckThread = new Thread(TimeThreadRun);
                timeCheckThread.IsBackground = true;
                timeCheckThread.Priority = ThreadPriority.Lowest;
                timeCheckThread.Name = "ELTATECSockeConditionThread";
                timeCheckThread.Start();
                
                ThreadSafeState = SocketConditionState.Established;
                Alive();
            }
            catch(Exception e)
            {
                client.Logger.Fatal(e.ToString());
            }
        }
        
        /// <summary>
        /// Changes only the state. The watchdog loop ends by itself when the state is Closing.
        /// </summary>
        public void Deactivating(bool isGraceful)
        {
            if(isGraceful)
                ThreadSafeState = SocketConditionState.ClosingGraceful;
            else
                ThreadSafeState = SocketConditionState.Closing;
        }
        
        /// <summary>
        /// Joins the watchdog only while it is running. The watchdog clears the flag before it
        /// calls this itself, so it never joins its own thread.
        /// </summary>
        public void Deactivate()
        {
            client.Logger.Trace("ConditionManager Deactivate");
            if(timeCheckThread != null && SafeTimeCheckJoinable == true)
                timeCheckThread.Join();
            // Initialize runs after the join so the watchdog cannot overwrite the reset
            // timestamps.
            Initialize();
        }
        
        public void Alive()
        {
            lock(dataLock)
            {
               lastDataReceivedTime = DateTime.Now;
            }
        }
        
        /// <summary>
        /// The argument is a number of seconds from now. Once the deadline passes while the state
        /// is Established, the watchdog logs out and closes.
        /// </summary>
        public void SetSleepTime(double aliveTime)
        {
            sleepTime = DateTime.Now.AddSeconds(aliveTime);
        }
        
        /// <summary>
        /// Clears the deadline, restores Established unless the state is Idle, and restarts the
        /// keep-alive clock from now so the link is not dropped at once for the time spent asleep.
        /// </summary>
        public void WakeUp()
        {
            sleepTime = DateTime.MaxValue;
            if(IsIdle() == false)
                ThreadSafeState = SocketConditionState.Established;
            lastDataReceivedTime = DateTime.Now;
        }
        
        /// <summary>
        /// Pongs go out only while Established, never while connecting, reconnecting or closing.
        /// </summary>
        public void NotifyAliveToServer(long timeStamp)
        {
            if(ThreadSafeState == SocketConditionState.Established)
            {
                PingPongSender.SendPong(timeStamp, client);
                client.Logger.Trace("Send pong");
            }
        }
        
        /// <summary>
        /// Only Idle moves to Connecting. Any other state is left unchanged.
        /// </summary>
        public void SetConnecting()
        {
            if(ThreadSafeState == SocketConditionState.Idle)
                ThreadSafeState = SocketConditionState.Connecting;
        }
        
        public void SetReconnect()
        {
            ThreadSafeState = SocketConditionState.Reconnect;
        }
        
        private void TimeThreadRun()
        {
            try
            {
                SafeTimeCheckJoinable = true;
                
                while (true)
                {
                    Thread.Sleep(10);
                    
                    // The sleep deadline is checked first. The keep-alive disconnect below applies
                    // only when no deadline is set, so while a deadline is set, silence alone
                    // never drops the link.
                    if(HasToSleep())
                    {
                        client.Logger.Debug("exceed ping alive seconds");
                        // Builds a logout notice with reason ReconnectTimeout as if it had arrived
                        // from the server, queues it as an event, then closes without the graceful
                        // flag.
                        NtfLogout nt = new NtfLogout();
                        nt.Reason = RemoveUserReason.ReconnectTimeout;
                        KLPEvent ke;
                        if(KLPEventFactory.MakeKLPEvent(KLPEventType.RecvMessage, nt, out ke))
                        {
                            client.PushEvent(ke);
                        }
                        else
                        {
                            client.Logger.Warning("failed to make logout event..");
                        }
                        
                        client.Close(false);
                        break;
                    }
                    
                    if(sleepTime == DateTime.MaxValue && HasToDisconnect())
                    {
                        client.Logger.Debug("keepAliveTimeout");
                        client.Close(false);
                        break;
                    }
                    
                    // With the 13000 ms default, a ping goes out once both the last data and the
                    // last ping are more than 4333 ms old. A silent link is therefore pinged about
                    // every 4.3 s and dropped after 13 s without data.
                    if(HasToSendPing())
                    {
                        lastPingSentTime = DateTime.Now;
                        ++key;
                        client.Logger.Trace("Ping key : " + (int)key);
                        // Sent with timestamp 0. Only the incremented key tells pings apart.
                        PingPongSender.SendPing(key, 0, client);
                    }
                    
                    if(ThreadSafeState == SocketConditionState.WaitClose)
                    {
                        continue;
                    }
                    else if(ThreadSafeState == SocketConditionState.Closing)
                    {
                        break;
                    }
                }
            }
            catch(Exception e)
            {
                client.Logger.Fatal(e.ToString());
                // The flag is cleared before Deactivate so that call does not join the watchdog's
                // own thread. Deactivate then resets the state to Idle.
                SafeTimeCheckJoinable = false;
                Deactivate();
            }
            finally{
                SafeTimeCheckJoinable = false;
            }
        }

        private bool HasToSleep()
        {
            // A zero threshold means the check is true as soon as the deadline is past. A MaxValue
            // deadline never fires.
            if(Utils.IsExpiredMilliSecondsFromNow(sleepTime, 0) && ThreadSafeState == SocketConditionState.Established)
                return true;
            return false;
        }
            
        private bool HasToDisconnect()
        {
            if(Utils.IsExpiredMilliSecondsFromNow(lastDataReceivedTime, keepAliveTimeOut))
                return true;
            return false;
        }
        
        private bool HasToSendPing()
        {
            // Both clocks must exceed the period: data that arrived recently, or a ping sent
            // recently, each hold the next ping back.
            if(Utils.IsExpiredMilliSecondsFromNow(lastDataReceivedTime, pingPeriod) 
                 && Utils.IsExpiredMilliSecondsFromNow(lastPingSentTime, pingPeriod)
            )   
                return true;
             return false;   
        }
        
        private void UpdatePingPeriod()
        {
            // Integer division, for example 13000 / 3 = 4333.
            pingPeriod = keepAliveTimeOut / 3;
        }
    }
}
