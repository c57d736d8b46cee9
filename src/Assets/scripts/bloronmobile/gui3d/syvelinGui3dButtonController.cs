/*
 * Builds a button on the GameObject it is awoken on: a base item on that object's box collider, in
 * the background colour, and a text child. Each change of the item's size runs Update, which
 * redraws the mesh and fits the text to the new size. onDestroy takes the item out of the
 * selection manager and the screen event.
 */
using UnityEngine;

public class syvelinGui3dButtonController : syvelinIGui3dButtonController
{
  private syvelinGui3dItem                      _baseItem;
  private syvelinGui3dMeshText                  _textItem;

  #region Properties
  public syvelinIGui3dItem              item { get { return _baseItem; } }
  public syvelinIGui3dMeshText          text { get { return _textItem; } }
  public float                          zHeight { get { return 0.0f; } }
  #endregion

  #region Methods
  public void                           onAwake(GameObject oObj)
  {
    _baseItem = new syvelinGui3dItem();
    _baseItem.Init(oObj, oObj.GetComponent<BoxCollider>(), this);
    _baseItem.onSizeChangedCallback += onSizeChanged;
    _baseItem.mesh.color = syvelinGui3dSystem.backgroundColor;
    _textItem = syvelinGui3dMeshText.Create(oObj, "_text");
  }

  public void                           onDestroy()
  {
    _baseItem.Term();
  }

  public void                           Update()
  {
    _baseItem.mesh.Update();
    // The text is laid out in the item's current size, so the size must be set before the text is
    // measured.
    _textItem.containerSize = _baseItem.size;
    _textItem.Update();
  }

  private void                          onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
  {
    Update();
  }
  #endregion
}
