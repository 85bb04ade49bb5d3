// Stand-in for the engine's WWW and WWWForm: a real HTTP POST of the form's fields, sent to the
// scheme, host and port that GAME_SERVER names (http://127.0.0.1:5080 when unset) in place of the
// address written in the code. A request that answers within a few seconds is done in the next
// frame, so the same input gives the same run.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    public class WWW : CustomYield, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        readonly Task<KeyValuePair<string, string>> request;
        readonly int sentInFrame = Engine.frame;
        bool waited;

        public WWW(string url, WWWForm form) { request = Post(Redirect(url), form); }

        static string Redirect(string url)
        {
            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(server)) server = "http://127.0.0.1:5080";
            return server.TrimEnd('/') + new Uri(url).PathAndQuery;
        }

        // The response's text, or the error's.
        static async Task<KeyValuePair<string, string>> Post(string url, WWWForm form)
        {
            try
            {
                using (HttpResponseMessage res = await client.PostAsync(url, new FormUrlEncodedContent(form.fields)))
                {
                    string body = await res.Content.ReadAsStringAsync();
                    return res.IsSuccessStatusCode
                        ? new KeyValuePair<string, string>(body, null)
                        : new KeyValuePair<string, string>("", (int)res.StatusCode + " " + res.ReasonPhrase);
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
                return new KeyValuePair<string, string>("", e.Message);
            }
        }

        public bool isDone
        {
            get
            {
                // As in the engine, a request is never done in the frame that sent it.
                if (Engine.frame == sentInFrame) return false;
                if (!waited)
                {
                    waited = true;
                    request.Wait(TimeSpan.FromSeconds(5));
                }
                return request.IsCompleted;
            }
        }

        public string text { get { return isDone ? request.Result.Key : ""; } }
        public string error { get { return isDone ? request.Result.Value : null; } }
        internal override bool Waiting { get { return !isDone; } }
        public void Dispose() { }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }
}
