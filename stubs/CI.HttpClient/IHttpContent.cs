// Stands in for the Unity asset CI.HttpClient: CI.HttpClient.IHttpContent, the body of a request.
namespace CI.HttpClient
{
    public interface IHttpContent
    {
        // The same body for System.Net.Http (stand-in only).
        System.Net.Http.HttpContent content { get; }
    }
}
