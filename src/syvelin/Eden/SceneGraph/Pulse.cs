namespace syvelin.Eden.SceneGraph
{
    // A button that is 1 while pressed and 0 when released.
    public class Pulse : Base { }
}
