using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using KLP;
using Xunit;

namespace Susun.Tests
{
    /// <summary>Starts the stand-in server on free loopback ports and waits for client events.</summary>
    static class KlpTestKit
    {
        public static StandInServer StartServer(ServerOptions options = null)
        {
            var server = new StandInServer(options ?? new ServerOptions { WsPort = 0 });
            server.Start();
            return server;
        }

        /// <summary>A loopback port that nothing listens on, so a connect to it is refused.</summary>
        public static int RefusedPort()
        {
            // Binding to port 0 lets the OS pick a free port. Stopping the listener right away
            // leaves that port with no listener.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public static IKLPEvent WaitEvent(IKLPClient client, Func<IKLPEvent, bool> match, int timeoutMs = 10000)
        {
            var watch = Stopwatch.StartNew();
            // When the queue is empty it sleeps 5 ms and polls again. Events that don't match are
            // popped and dropped, so later waits never see them.
            while (watch.ElapsedMilliseconds < timeoutMs)
            {
                IKLPEvent e = client.PopEvent();
                if (e == null) Thread.Sleep(5);
                else if (match(e)) return e;
            }
            throw new TimeoutException("no matching event");
        }

        public static IKLPEvent WaitEvent(IKLPClient client, KLPEventType type, int timeoutMs = 10000)
        {
            return WaitEvent(client, e => e.EventType == type, timeoutMs);
        }

        public static T WaitMessage<T>(IKLPClient client, int timeoutMs = 10000) where T : class, IAnswer
        {
            // The cast cannot fail, because the filter already checked that the message is a T.
            return (T)WaitEvent(client, e => e.EventType == KLPEventType.RecvMessage && e.Message is T, timeoutMs).Message;
        }

        public static IKLPClient Connect(StandInServer server)
        {
            IKLPClient client = KLPClient.CreateClient();
            Assert.True(client.Connect("127.0.0.1", server.TcpPort));
            // A true return from Connect is not enough: callers get the client only after its
            // Connected event, so they can send at once.
            WaitEvent(client, KLPEventType.Connected);
            return client;
        }

        public static IKLPClient Login(StandInServer server, string uid)
        {
            IKLPClient client = Connect(server);
            // Returns only after NtfLoginComplete arrives, so the session is logged in before the
            // caller uses it.
            client.Send(new ReqLogin { SSN = 100, MembershipType = MembershipType.kMemberShipTypeBribevel, MemberInfo = uid });
            WaitMessage<NtfLoginComplete>(client);
            return client;
        }
    }

    /// <summary>A bare TCP peer on a free loopback port that accepts one client and says nothing unless told.</summary>
    sealed class RawPeer : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        Socket socket;

        public RawPeer()
        {
            listener.Start();
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        /// <summary>
        /// The accept is put off until the socket is first used, and it blocks until a client
        /// connects.
        /// </summary>
        Socket Socket { get { return socket ?? (socket = listener.AcceptSocket()); } }

        public Datagram ReadFrame()
        {
            byte[] length = Read(4);
            // The 4-byte prefix goes through GetHostInt32 from network order and gives the body
            // length, which is then read in full.
            byte[] body = Read(BytesConversion.GetHostInt32(length));
            return Datagram.Deserialize(body, body.Length);
        }

        public void WriteFrame(byte[] datagram)
        {
            Socket.Send(BytesConversion.GetNetworkBytes(datagram.Length));
            Socket.Send(datagram);
        }

        byte[] Read(int count)
        {
            var buffer = new byte[count];
            // Receive may return fewer bytes than asked, so it loops until count bytes have
            // arrived.
            for (int got = 0; got < count;)
                got += Socket.Receive(buffer, got, count - got, SocketFlags.None);
            return buffer;
        }

        /// <summary>Drops the connection with a reset instead of a close.</summary>
        public void Reset()
        {
            // Linger on with a zero timeout makes Close reset the connection instead of closing it
            // gracefully.
            Socket.LingerState = new LingerOption(true, 0);
            Socket.Close();
        }

        public void Dispose()
        {
            // The socket exists only if a client was accepted; the listener is always stopped.
            if (socket != null) socket.Close();
            listener.Stop();
        }
    }
}
