// Part of the stand-in game server (not a rebuild of it): the web pages behind
// ReqBribevelBusinessContents. The client sends JSON (its data and {"pg": tag}); the page named by
// pg answers with the "data" of {"result":"success","pg":tag,"data":...}, gzipped when the request
// says the client can unpack it. A page is a method of StandInServer marked [WebPage("tag")],
// taking a WebRequest and returning the data; pages live in the Pages.*.cs files and are found by
// their attribute, so a new page needs no change here. A page that throws, an unknown tag or a
// request before login answers {"result":"fail","pg":tag,"message":...}.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;
using KLP;
using client_to_web_gateway = bridetia.klp.protocol.client_to_web_gateway;
using web_gateway_to_client = bridetia.klp.protocol.web_gateway_to_client;

namespace GameServer
{
    /// <summary>Marks a method of StandInServer as the web page for this pg tag.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class WebPageAttribute : Attribute
    {
        public readonly string Pg;

        public WebPageAttribute(string pg)
        {
            Pg = pg;
        }
    }

    public partial class StandInServer
    {
        /// <summary>One web request: its pg, its JSON arguments, and the logged-in user who sent it.</summary>
        class WebRequest
        {
            public string Pg;
            public Dictionary<string, object> Args;
            public Session Session;
            public User User;

            /// <summary>The argument as text; null when missing.</summary>
            public string Text(string key)
            {
                object value;
                return Args.TryGetValue(key, out value) && value != null ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
            }

            public long Number(string key, long otherwise)
            {
                long number;
                return long.TryParse(Text(key), out number) ? number : otherwise;
            }
        }

        readonly Dictionary<string, Func<WebRequest, object>> pages = new Dictionary<string, Func<WebRequest, object>>();

        void FindPages()
        {
            foreach (MethodInfo method in typeof(StandInServer).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                WebPageAttribute page = method.GetCustomAttribute<WebPageAttribute>();
                if (page != null)
                    pages.Add(page.Pg, (Func<WebRequest, object>)method.CreateDelegate(typeof(Func<WebRequest, object>), this));
            }
        }

        web_gateway_to_client.AnsBribevelBusinessContents WebAnswer(Session session, client_to_web_gateway.ReqBribevelBusinessContents m)
        {
            var answer = new Dictionary<string, object>();
            var args = MiniJSON.Json.Deserialize(Encoding.UTF8.GetString(m.Business_contents_message ?? new byte[0])) as Dictionary<string, object>;
            string pg = args != null && args.ContainsKey("pg") && args["pg"] != null ? args["pg"].ToString() : null;
            Func<WebRequest, object> page;
            User user;
            string failure = null;
            if (args == null) failure = "the request is not a JSON object";
            else if (pg == null || !pages.TryGetValue(pg, out page)) failure = "no page " + pg;
            else if (!session.LoggedIn || !Users.TryGetValue(session.Gsn, out user)) failure = "not logged in";
            else
            {
                try
                {
                    object data = page(new WebRequest { Pg = pg, Args = args, Session = session, User = user });
                    answer.Add("result", "success");
                    answer.Add("pg", pg);
                    answer.Add("data", data);
                }
                catch (Exception e)
                {
                    failure = pg + ": " + e.Message;
                    Console.Error.WriteLine("stand-in web page " + pg + " failed: " + e);
                }
            }
            if (failure != null)
            {
                answer.Clear();
                answer.Add("result", "fail");
                answer.Add("pg", pg);
                answer.Add("message", failure);
            }
            byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
            return new web_gateway_to_client.AnsBribevelBusinessContents
            {
                Request_key = m.Request_key, Result = Ok(), Url = m.Url, Compressed = m.Compress,
                Business_contents_message = m.Compress ? GZipUtil.CompressGZip(body) : body
            };
        }

        /// <summary>A date as the client parses it (DateTime.Parse).</summary>
        static string Date(DateTime time)
        {
            return time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>A date, or "none" for null, as the client reads lastTime and EndDate.</summary>
        static string DateOrNone(DateTime? time)
        {
            return time.HasValue ? Date(time.Value) : "none";
        }
    }
}
