// Part of the stand-in game server (not a rebuild of it): HTTP on 127.0.0.1. GET /config.json is the
// config the title reads first (its "android" object goes to AppConfig.SetConfig): the options'
// mode, versions, maintenance and notice, this server's KLP address, and the data file's banners.
// GET /img/NAME.png serves a blank 1x1 PNG for each image name the data refers to.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>A 1x1 transparent PNG.</summary>
        static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR42mNgAAIAAAUAAen63NgAAAAASUVORK5CYII=");

        HttpListener http;
        DateTime startTime;

        public int HttpPort { get; private set; }
        /// <summary>http://127.0.0.1:PORT, the config's root_webview.</summary>
        public string HttpBase { get { return "http://127.0.0.1:" + HttpPort; } }
        public string ConfigUrl { get { return HttpBase + "/config.json"; } }

        void StartHttp()
        {
            for (int attempt = 0; http == null; attempt++)
            {
                int port = options.HttpPort;
                if (port == 0)
                {
                    var probe = new TcpListener(IPAddress.Loopback, 0);
                    probe.Start();
                    port = ((IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();
                }
                var listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                try
                {
                    listener.Start();
                    http = listener;
                    HttpPort = port;
                }
                catch (HttpListenerException)
                {
                    // A free port taken again between the probe and the start: try another.
                    listener.Close();
                    if (options.HttpPort != 0 || attempt >= 5) throw;
                }
            }
            new Thread(ServeHttp) { IsBackground = true, Name = "StandInHttp" }.Start();
        }

        void StopHttp()
        {
            if (http != null) http.Close();
        }

        void ServeHttp()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = http.GetContext(); }
                catch (Exception) { return; }
                try { AnswerHttp(context); }
                catch (Exception) { }
            }
        }

        void AnswerHttp(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            int status = 200;
            string type;
            byte[] body;
            lock (sync)
            {
                if (context.Request.HttpMethod == "GET" && path == "/config.json")
                {
                    type = "application/json";
                    body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(Config()));
                }
                else if (context.Request.HttpMethod == "GET" && path.StartsWith("/img/") && path.EndsWith(".png")
                    && ImageNames().Contains(path.Substring(5, path.Length - 9)))
                {
                    type = "image/png";
                    body = BlankPng;
                }
                else
                {
                    status = 404;
                    type = "text/plain";
                    body = Encoding.UTF8.GetBytes("not found: " + path);
                }
            }
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>The URL at which an image name of the data is served.</summary>
        string ImageUrl(string name)
        {
            return HttpBase + "/img/" + name + ".png";
        }

        Dictionary<string, object> Config()
        {
            DateTime inspectStart = options.InspectStart ?? startTime;
            var android = new Dictionary<string, object>
            {
                { "mode", options.Mode },
                { "ver", options.Ver },
                { "min_ver", options.MinVer },
                { "url_install", HttpBase + "/install" },
                { "inspect", options.Inspect },
                { "inspectStart", Date(inspectStart) },
                { "inspectEnd", Date(options.InspectEnd ?? inspectStart.AddHours(2)) },
                { "inspectNotice", options.InspectNotice ?? "" },
                { "notice", options.Notice ?? "" },
                { "server_address", "127.0.0.1" },
                { "server_port", TcpPort },
                { "root_api", HttpBase + "/api" },
                { "root_webview", HttpBase },
                { "bannerInfoList", Data.Banners.Select(b => new Dictionary<string, object>
                    {
                        { "start_date", b.StartDate }, { "end_date", b.EndDate }, { "url", ImageUrl(b.Img) }, { "link_type", b.LinkType }
                    }).ToList() },
                { "rank_update_start", Data.RankUpdateStart },
                { "rank_update_end", Data.RankUpdateEnd }
            };
            return new Dictionary<string, object> { { "android", android } };
        }
    }
}
