using UnityEngine;

//! A row showing a value by a colour.
public interface syvelinIGui3dEveRowInfoColorProController : syvelinIGui3dEveRowProController
{
  Color                                 color { set; }
  void                                  SetIcon(IconModel icon, float scale);
}
