// Stands in for the Unity asset CI.HttpClient: CI.HttpClient.HttpResponseMessage, the response a request calls back with.
using System.Threading.Tasks;

namespace CI.HttpClient
{
    public class HttpResponseMessage
    {
        private readonly Task<System.Net.Http.HttpResponseMessage> _response;

        internal HttpResponseMessage(Task<System.Net.Http.HttpResponseMessage> response) { _response = response; }

        // The body as text; throws what made the request fail.
        public string ReadAsString()
        {
            return _response.GetAwaiter().GetResult().Content.ReadAsStringAsync().GetAwaiter().GetResult();
        }
    }
}
