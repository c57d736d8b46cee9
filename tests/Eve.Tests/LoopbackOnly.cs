using System.Net;
using System.Runtime.CompilerServices;

// What the app asks of hosts other than this machine goes to a proxy on 127.0.0.1 that nothing listens on,
// so that it fails here without leaving the machine; what it asks of 127.0.0.1 goes there direct.
static class LoopbackOnly
{
    [ModuleInitializer]
    internal static void Init()
    {
        // Set at module load, before any test builds an HttpClient; true lets local addresses
        // bypass the proxy.
        System.Net.Http.HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9", true);
    }
}
