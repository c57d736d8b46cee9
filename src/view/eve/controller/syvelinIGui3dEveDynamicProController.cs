using UnityEngine;

//! A choice made on the dynamic row.
public delegate void syvelinGui3dEveDynamicProEvent(syvelinIGui3dEveDynamicProController sender);

//! A row choosing one of a list that the node's value gives.
public interface syvelinIGui3dEveDynamicProController : syvelinIGui3dEveRowProController
{
  syvelinGui3dEveDynamicProEvent        onSelectionChangedCallback { get; set; }
  int                                   selectedItem { get; set; }
  bool                                  isTimerMode { set; }
  void                                  ClearAllItems();
  void                                  AddItem(string text, Color32 color, Texture2D icon, Rect textureTransform);
}
