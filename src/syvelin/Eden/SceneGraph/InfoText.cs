namespace syvelin.Eden.SceneGraph
{
    // An information row shown as text.
    public class InfoText : Info { }
}
