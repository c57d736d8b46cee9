namespace syvelin.Eden.SceneGraph
{
    // Who changed a node: the app (Model) or the server (Input; the controllers name it in several ways).
    public enum EChanger { Unknown, Model, Input, GUI = Input, Gui = Input, View = Input, File = Input, All = Input }
}
