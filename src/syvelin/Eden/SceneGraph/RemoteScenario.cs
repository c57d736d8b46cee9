namespace syvelin.Eden.SceneGraph
{
    // A scenario run on a remote server.
    public class RemoteScenario : Base { }
}
