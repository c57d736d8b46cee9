using UnityEngine;

//! A press or release on the image.
public delegate void syvelinGui3dImageProEvent(syvelinIGui3dEveImageProController sender, int index);

//! A row showing an image; as a switch it reports presses and releases.
public interface syvelinIGui3dEveImageProController : syvelinIGui3dEveRowProController
{
  Texture2D                             image { get; set; }
  Color                                 imageColor { set; }
  bool                                  isBlinking { set; }
  bool                                  letterBox { set; }
  bool                                  isSwitch { set; }
  syvelinGui3dImageProEvent             onDownCallback { get; set; }
  syvelinGui3dImageProEvent             onUpCallback { get; set; }
}
