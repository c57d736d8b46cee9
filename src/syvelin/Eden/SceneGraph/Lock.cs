namespace syvelin.Eden.SceneGraph
{
    // A lock: a row with a closed and an open icon.
    public class Lock : Base { }
}
