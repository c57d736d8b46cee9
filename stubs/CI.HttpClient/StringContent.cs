// Stands in for the Unity asset CI.HttpClient: CI.HttpClient.StringContent, a text body.
using System.Text;

namespace CI.HttpClient
{
    public class StringContent : IHttpContent
    {
        private readonly System.Net.Http.StringContent _content;

        public StringContent(string content, Encoding encoding, string mediaType) { _content = new System.Net.Http.StringContent(content, encoding, mediaType); }

        public System.Net.Http.HttpContent content { get { return _content; } }
    }
}
