using UnityEngine;

//! A line of text in the 3d Gui.
public interface syvelinIGui3dMeshText
{
  string                                text { get; set; }
  Color                                 color { set; }
  float                                 fontSize { set; }
  Transform                             transform { get; }
  Vector3                               MeasureText(string text);
  void                                  Update();
}
