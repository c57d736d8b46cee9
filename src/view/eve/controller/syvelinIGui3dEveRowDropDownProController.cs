/*
 * Declares a drop-down row: a selected index that can be read and set, an item list whose only
 * edits are ClearAllItems and AddItem, and write-only display flags.
 */
using System;
using UnityEngine;

//! A row choosing one of a list of items, each a text and an icon.
public interface syvelinIGui3dEveRowDropDownProController : syvelinIGui3dEveRowProController
{
  int                                   selectedItem { get; set; }
  bool                                  isReadOnly { set; }
  bool                                  isOnlyText { set; }
  bool                                  isFeedbackBarVisible { set; }
  bool                                  isTimerMode { set; }
  Action<syvelinIGui3dEveRowDropDownProController> onSelectionChangedCallback { get; set; }
  void                                  ClearAllItems();
  /// <summary>
  /// Has the same parameter list as AddItem on syvelinIGui3dEveDynamicProController, so one class
  /// can implement both with a single method.
  /// </summary>
  void                                  AddItem(string text, Color32 color, Texture2D icon, Rect textureTransform);
  void                                  DisableDropDownArrow(bool disable);
}
