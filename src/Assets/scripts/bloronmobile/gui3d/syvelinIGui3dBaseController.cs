//! What every Gui3d controller shows: its base item, its text, its depth, and its refresh.
public interface syvelinIGui3dBaseController
{
  syvelinIGui3dItem                     item { get; }
  syvelinIGui3dMeshText                 text { get; }
  float                                 zHeight { get; }
  void                                  Update();
}
