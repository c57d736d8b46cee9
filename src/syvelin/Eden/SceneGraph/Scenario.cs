namespace syvelin.Eden.SceneGraph
{
    // A scenario the server runs.
    public class Scenario : Base { }
}
