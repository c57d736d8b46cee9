using syvelin.Eden.SceneGraph;

namespace syvelin.Eden
{
    // The connection to an Eve server: its scene, and the changes that the app sends to it.
    public interface IEveClientController
    {
        Scene scene { get; }
        string currentAddress { get; }
        string userName { get; }
        string serverDbMd5 { get; }
        string serverSerial { get; }

        // Sends the node's value; the server's echo sets the node (EChanger.Input).
        void DispatchNodeValue(Base node);
        // Sends a week timer of a node; the server's echo raises its onTimerChangeCallback.
        void DispatchTimer(SceneWeekTimer timer);
    }
}
