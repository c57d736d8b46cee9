namespace syvelin.Eden.SceneGraph
{
    // A web page the server builds.
    public class DynamicWebPage : Base { }
}
