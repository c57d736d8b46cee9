/*
 * Lists the view modes that Combo and IPCameraImage read from their viewMode text.
 */
namespace syvelin.Eden.SceneGraph
{
    public enum EComponentGuiViewMode { Classic, ClassicWithText, TextOnly, KeepOpened }
}
