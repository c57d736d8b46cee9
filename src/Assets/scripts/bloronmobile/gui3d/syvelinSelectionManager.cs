using System;
using System.Collections.Generic;
using UnityEngine;

//! Each frame, casts a ray from the main camera through the pointer, reports the hit,
//! and hands a press to the item it began on: down, moves, then up (or cancelled when it leaves the item).
public class syvelinSelectionManager : MonoBehaviour
{
  //! One step of a press: the pressed item, the phase, and what the ray hit this frame.
  public class SelectionData
  {
    public syvelinIGui3dItem            item;
    public TouchPhase                   phase;
    public bool                         isHit;
    public RaycastHit                   hit;
  }

  private Dictionary<GameObject, syvelinGui3dItem> _items = new Dictionary<GameObject, syvelinGui3dItem>();
  private syvelinGui3dItem                      _selected;
  private bool                                  _isOver;
  private bool                                  _wasDown;
  private Action<RaycastHit>                    _onHitCallback;

  #region Properties
  //! Every hit of the ray, pressed or not.
  public Action<RaycastHit>             onHitCallback { get { return _onHitCallback; } set { _onHitCallback = value; } }
  #endregion

  #region Methods
  public void                           Add(syvelinGui3dItem item) { _items[item.gameObject] = item; }
  public void                           Remove(syvelinGui3dItem item) { _items.Remove(item.gameObject); }

  void Update()
  {
    bool isDown = syvelinHIDManager.touchCount > 0;
    RaycastHit hit;
    bool isHit = Physics.Raycast(syvelin.Unity.Gui.System.mainCamera.camera.ScreenPointToRay(syvelinHIDManager.position), out hit);
    syvelinGui3dItem over = null;
    if (isHit) {
      if (_onHitCallback != null) {
        _onHitCallback(hit);
      }
      _items.TryGetValue(hit.collider.gameObject, out over);
    }
    if (!isDown) {
      // released: a click when the pointer was last over the pressed item
      if (_selected != null) {
        notify(_selected, TouchPhase.Ended, false, new RaycastHit());
      }
      _selected = null;
    } else if (!_wasDown) {
      _selected = over;
      _isOver = true;
      if (over != null) {
        notify(over, TouchPhase.Began, isHit, hit);
      }
    } else if (_selected != null) {
      _isOver = over == _selected;
      if (_isOver || _selected.isGesturable) {
        notify(_selected, TouchPhase.Moved, isHit, hit);
      } else {
        notify(_selected, TouchPhase.Canceled, isHit, hit);
        _selected = null;
      }
    }
    _wasDown = isDown;
  }

  private void                          notify(syvelinGui3dItem item, TouchPhase phase, bool isHit, RaycastHit hit)
  {
    SelectionData data = new SelectionData { item = item, phase = phase, isHit = isHit, hit = hit };
    syvelinGui3dSelectable selectable = item.selectable;
    if (selectable.parentNotify && selectable.onChildrenNotify != null) {
      selectable.onChildrenNotify(data);
    }
    if (!item.isInteractive || !selectable.enabled) {
      return;
    }
    if (selectable.onSelectionCallBack != null) {
      selectable.onSelectionCallBack(data);
    }
    syvelinGui3dSelectionCallbacks callbacks = item.selectionCallbacks;
    Action<SelectionData> callback = phase == TouchPhase.Began ? callbacks.onDownCallback : phase == TouchPhase.Moved ? null : callbacks.onUpCallback;
    if (callback != null) {
      callback(data);
    }
    if (phase == TouchPhase.Ended && _isOver && callbacks.onClickedCallback != null) {
      callbacks.onClickedCallback(data);
    }
  }
  #endregion
}
