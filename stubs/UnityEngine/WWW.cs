// Engine stand-in: WWW, a real HTTP request made in the constructor (through HTTP_PROXY when set), complete at once.
using System;
using System.Collections;
using System.Net;
using System.Net.Http;
namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        byte[] bytes = new byte[0];
        /// <summary>
        /// Always true here, because the constructor blocks until the response is in; Unity's WWW
        /// downloads in the background and sets isDone later.
        /// </summary>
        public bool isDone => true;
        public string error { get; private set; }
        public string text => System.Text.Encoding.UTF8.GetString(bytes);

        public WWW(string url, byte[] postData, Hashtable headers)
        {
            try
            {
                var handler = new HttpClientHandler();
                string proxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
                if (!string.IsNullOrEmpty(proxy)) { handler.Proxy = new WebProxy(proxy); handler.UseProxy = true; }
                using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(30) };
                using var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null) req.Content = new ByteArrayContent(postData);
                if (headers != null)
                    foreach (DictionaryEntry h in headers)
                    {
                        string k = h.Key.ToString(), v = Convert.ToString(h.Value, System.Globalization.CultureInfo.InvariantCulture);
                        if (k.Equals("Content-Length", StringComparison.OrdinalIgnoreCase)) continue;
                        if (!req.Headers.TryAddWithoutValidation(k, v)) req.Content?.Headers.TryAddWithoutValidation(k, v);
                    }
                using var resp = client.Send(req);
                using var ms = new System.IO.MemoryStream();
                resp.Content.ReadAsStream().CopyTo(ms);
                bytes = ms.ToArray();
                if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
        }
        public void Dispose() { }
    }
}
