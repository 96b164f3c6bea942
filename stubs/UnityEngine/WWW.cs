// Stand-in for the Unity engine's legacy HTTP client (UnityEngine.WWW, WWWForm): real requests
// through HttpClient, polled with isDone as the project does.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    // A GET, or a url-encoded POST of the form's fields. On an HTTP error status the answer's body is
    // kept and error says the status, e.g. "404 Not Found".
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        byte[] body;
        string failure;
        volatile bool done;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            Task.Run(async () =>
            {
                try
                {
                    HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
                    if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
                    using (HttpResponseMessage response = await http.SendAsync(request, cancel.Token))
                    {
                        body = await response.Content.ReadAsByteArrayAsync();
                        if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                catch (Exception e) { failure = e.Message; }
                finally { done = true; }
            });
        }

        public bool isDone { get { return done; } }
        public string error { get { return done ? failure : null; } }
        public string text { get { return done && body != null ? Encoding.UTF8.GetString(body) : ""; } }
        public Texture2D texture { get { return Texture2D.Decode(done ? body : null); } }

        public void Dispose() { cancel.Cancel(); }
    }
}
