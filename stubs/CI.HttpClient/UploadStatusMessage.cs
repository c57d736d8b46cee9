// Stands in for the Unity asset CI.HttpClient: CI.HttpClient.UploadStatusMessage, the upload progress of a request.
namespace CI.HttpClient
{
    public class UploadStatusMessage
    {
    }
}
