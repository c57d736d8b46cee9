using UnityEngine;

//! A row that shows a picture, tinted.
public interface syvelinIGui3dEveImageProController : syvelinIGui3dEveRowProController
{
  Texture2D                             image { get; set; }
  Color                                 imageColor { set; }
  bool                                  isBlinking { set; }
}
