// Stand-in for the game's server (not a rebuild of it): see StandInServer.cs.
// Usage: dotnet run --project stubs/GameServer -- --tcp PORT [--ws PORT] [--ping] [--loglevel LEVEL] [--redirect PORT]
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = new ServerOptions();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--tcp": options.TcpPort = int.Parse(args[++i]); break;
                    case "--ws": options.WsPort = int.Parse(args[++i]); break;
                    case "--ping": options.SendPing = true; break;
                    case "--loglevel": options.LogLevel = args[++i]; break;
                    case "--redirect": options.RedirectPort = int.Parse(args[++i]); break;
                    default:
                        Console.Error.WriteLine("unknown argument " + args[i]);
                        return 2;
                }
            }
            var server = new StandInServer(options);
            server.Start();
            Console.WriteLine("stand-in game server on 127.0.0.1, tcp " + server.TcpPort + (server.WsPort > 0 ? ", ws " + server.WsPort : ""));
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
