/*
 * Gives widget code the item's parts and settings without the concrete class, which
 * syvelinGui3dItem implements. Several members can only be written here (name, transparency,
 * isInteractive, isGesturable, isActive), so callers that hold just the interface can set them but
 * not read them back.
 */
using System;
using UnityEngine;

//! The base of a Gui3d widget: a GameObject with a rounded mesh and a box collider, from its top-left corner.
public interface syvelinIGui3dItem
{
  GameObject                            gameObject { get; }
  Transform                             transform { get; }
  string                                name { set; }
  syvelinGui3dMeshBorder                mesh { get; }
  /// <summary>
  /// Setting an equal size does nothing; a new one resizes the mesh and collider and raises
  /// onSizeChangedCallback with the new size, then the previous one.
  /// </summary>
  Vector3                               size { get; set; }
  int                                   layer { get; set; }
  float                                 transparency { set; }
  syvelinGui3dItem.EVisualStyle         eVisualStyle { get; set; }
  bool                                  isInteractive { set; }
  bool                                  isGesturable { set; }
  syvelinGui3dSelectable                selectable { get; }
  syvelinGui3dSelectionCallbacks        selectionCallbacks { get; }
  syvelinGui3dAnimator                  animator { get; }
  Action<float, float>                  onScreenChangedCallback { get; set; }
  Action<GameObject, int>               onLayerChangedCallback { get; set; }
  Action<syvelinIGui3dItem, Vector3, Vector3> onSizeChangedCallback { get; set; }
  Action<float>                         onTransparencyCallback { get; set; }
  void                                  AlignToScreen(syvelinAlignUtility.EMode mode);
  bool                                  isActive { set; }
  void                                  Show(bool show, bool animate, float delay, bool deactivate);
}
