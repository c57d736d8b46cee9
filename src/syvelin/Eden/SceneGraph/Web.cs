namespace syvelin.Eden.SceneGraph
{
    // A web page shown in the app.
    public class Web : Base { }
}
