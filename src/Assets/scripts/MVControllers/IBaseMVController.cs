//! A controller that shows one scene node in a widget and carries the changes both ways.
public interface IBaseMVController
{
    syvelinIGui3dBaseController baseGfx { get; }
    string referenceID { get; }
    syvelin.Eden.SceneGraph.Base nodeBase { get; }
    void Destroy();
    void UpdatePresentation();
}
