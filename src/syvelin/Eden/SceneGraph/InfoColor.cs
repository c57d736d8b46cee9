namespace syvelin.Eden.SceneGraph
{
    // An information row shown with coloured icons.
    public class InfoColor : Base { }
}
