// Stand-in for the game's server (not a rebuild of it): see StandInServer.cs.
// Usage: dotnet run --project stubs/GameServer -- --tcp PORT [--ws PORT] [--http PORT] [--ping] [--loglevel LEVEL]
//   [--redirect PORT] [--mode qa|dev|live] [--ver VER] [--min-ver VER] [--inspect NOTICE] [--inspect-start DATE]
//   [--inspect-end DATE] [--notice TEXT] [--data FILE]
using System;
using System.Globalization;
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
                    case "--http": options.HttpPort = int.Parse(args[++i]); break;
                    case "--mode": options.Mode = args[++i]; break;
                    case "--ver": options.Ver = args[++i]; break;
                    case "--min-ver": options.MinVer = args[++i]; break;
                    case "--inspect": options.Inspect = true; options.InspectNotice = args[++i]; break;
                    case "--inspect-start": options.InspectStart = DateTime.Parse(args[++i], CultureInfo.InvariantCulture); break;
                    case "--inspect-end": options.InspectEnd = DateTime.Parse(args[++i], CultureInfo.InvariantCulture); break;
                    case "--notice": options.Notice = args[++i]; break;
                    case "--data": options.DataFile = args[++i]; break;
                    default:
                        Console.Error.WriteLine("unknown argument " + args[i]);
                        return 2;
                }
            }
            var server = new StandInServer(options);
            server.Start();
            Console.WriteLine("stand-in game server on 127.0.0.1, tcp " + server.TcpPort + (server.WsPort > 0 ? ", ws " + server.WsPort : "")
                + ", http " + server.HttpPort + ", config " + server.ConfigUrl);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
