namespace syvelin.Eden.SceneGraph
{
    // A seeker row (back and forward).
    public class Seeker : Base { }
}
