// Stands in for the Unity asset CI.HttpClient: CI.HttpClient.HttpClient. It hands the requests on to System.Net.Http
// and calls back with the response on a worker thread; what the callback throws is logged, as the engine would.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace CI.HttpClient
{
    public class HttpClient
    {
        private static readonly System.Net.Http.HttpClient _http = new System.Net.Http.HttpClient();
        private readonly IDictionary<string, string> _headers = new Dictionary<string, string>();

        public IDictionary<string, string> Headers { get { return _headers; } }

        public void Get(Uri uri, HttpCompletionOption completionOption, Action<HttpResponseMessage> responseCallback)
        {
            send(new HttpRequestMessage(HttpMethod.Get, uri), responseCallback);
        }

        public void Post(Uri uri, IHttpContent content, HttpCompletionOption completionOption, Action<HttpResponseMessage> responseCallback, Action<UploadStatusMessage> uploadStatusCallback = null)
        {
            send(new HttpRequestMessage(HttpMethod.Post, uri) { Content = content.content }, responseCallback);
        }

        private void send(HttpRequestMessage request, Action<HttpResponseMessage> responseCallback)
        {
            foreach (KeyValuePair<string, string> header in _headers) request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            _http.SendAsync(request).ContinueWith(t => {
                try { responseCallback(new HttpResponseMessage(t)); }
                catch (Exception e) { UnityEngine.Debug.LogError(e.Message); }
            });
        }
    }
}
