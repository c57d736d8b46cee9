// Stands in for the Unity asset CI.HttpClient: CI.HttpClient.HttpCompletionOption, when a request calls back.
namespace CI.HttpClient
{
    public enum HttpCompletionOption
    {
        AllResponseContent
    }
}
