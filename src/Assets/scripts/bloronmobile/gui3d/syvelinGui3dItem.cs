/*
 * Holds the state a Gui3d widget shares: its GameObject, collider, border mesh, selection parts
 * and size. Init adds the item to the main selection manager when it has a collider, and hooks it
 * to the screen-change event. Term undoes both and releases the mesh. The size, layer and
 * transparency setters push the value on to the mesh, collider or GameObject, and raise their
 * callback only when the value really changes.
 */
using System;
using UnityEngine;

public class syvelinGui3dItem : syvelinIGui3dItem
{
  //! How the item is drawn: rounded on a map, square in a list; as an icon alone, its widget leaves out its label.
  public enum EVisualStyle { Map, List, IconStyle }

  private GameObject                            _gameObject;
  private BoxCollider                           _collider;
  private syvelinIGui3dBaseController           _controller;
  private syvelinGui3dMeshBorder                _mesh = new syvelinGui3dMeshBorder();
  private syvelinGui3dSelectable                _selectable = new syvelinGui3dSelectable();
  private syvelinGui3dSelectionCallbacks        _selectionCallbacks = new syvelinGui3dSelectionCallbacks();
  private syvelinGui3dAnimator                  _animator = new syvelinGui3dAnimator();
  private Vector3                               _size = Vector3.zero;
  private bool                                  _isInteractive = true;
  private bool                                  _isGesturable;
  private EVisualStyle                          _eVisualStyle;
  private Action<float, float>                  _onScreenChangedCallback;
  private Action<GameObject, int>               _onLayerChangedCallback;
  private Action<syvelinIGui3dItem, Vector3, Vector3> _onSizeChangedCallback;
  private Action<float>                         _onTransparencyCallback;

  #region Properties
  public GameObject                     gameObject { get { return _gameObject; } }
  public Transform                      transform { get { return _gameObject.transform; } }
  public string                         name { get { return _gameObject.name; } set { _gameObject.name = value; } }
  public syvelinIGui3dBaseController    controller { get { return _controller; } }
  public syvelinGui3dMeshBorder         mesh { get { return _mesh; } }
  public syvelinGui3dSelectable         selectable { get { return _selectable; } }
  public syvelinGui3dSelectionCallbacks selectionCallbacks { get { return _selectionCallbacks; } }
  public syvelinGui3dAnimator           animator { get { return _animator; } }
  public bool                           isInteractive { get { return _isInteractive; } set { _isInteractive = value; } }
  //! A gesturable item keeps the selection while the pointer moves off it.
  public bool                           isGesturable { get { return _isGesturable; } set { _isGesturable = value; } }
  public EVisualStyle                   eVisualStyle {
    get { return _eVisualStyle; }
    // Only the Map style gets rounded corners; List and IconStyle set the radius to 0.
    set { _eVisualStyle = value; _mesh.cornerRadius = value == EVisualStyle.Map ? syvelinGui3dSystem.cornerRadiusWidget : 0.0f; }
  }
  public bool                           isActive { set { _gameObject.SetActive(value); } }

  //! The collider and the mesh follow the size; the callback is raised on a change.
  public Vector3                        size {
    get { return _size; }
    set {
      Vector3 previous = _size;
      // An unchanged size returns here, so the controllers that redraw in onSizeChangedCallback
      // are not run again for nothing.
      if (previous == value) {
        return;
      }
      _size = _mesh.size = value;
      if (_collider != null) {
        _collider.size = value;
        // The item grows right and down from its origin, so the collider's centre sits half the
        // size right and half below: a 2×1 item gets centre (1, -0.5, 0).
        _collider.center = new Vector3(value.x * 0.5f, -value.y * 0.5f, 0.0f);
      }
      if (_onSizeChangedCallback != null) {
        // The callback gets the new size first, then the previous one.
        _onSizeChangedCallback(this, value, previous);
      }
    }
  }

  public int                            layer {
    get { return _gameObject.layer; }
    set {
      int previous = _gameObject.layer;
      // The callback gets the old layer; the new one is already on the GameObject.
      if (previous != value) {
        _gameObject.layer = value;
        if (_onLayerChangedCallback != null) {
          _onLayerChangedCallback(_gameObject, previous);
        }
      }
    }
  }

  public float                          transparency {
    get { return _mesh.transparency; }
    set {
      // Compared with the mesh's current value, so setting an equal value raises nothing.
      if (_mesh.transparency != value) {
        _mesh.transparency = value;
        if (_onTransparencyCallback != null) {
          _onTransparencyCallback(value);
        }
      }
    }
  }

  public Action<float, float>           onScreenChangedCallback { get { return _onScreenChangedCallback; } set { _onScreenChangedCallback = value; } }
  public Action<GameObject, int>        onLayerChangedCallback { get { return _onLayerChangedCallback; } set { _onLayerChangedCallback = value; } }
  public Action<syvelinIGui3dItem, Vector3, Vector3> onSizeChangedCallback { get { return _onSizeChangedCallback; } set { _onSizeChangedCallback = value; } }
  public Action<float>                  onTransparencyCallback { get { return _onTransparencyCallback; } set { _onTransparencyCallback = value; } }
  #endregion

  #region Methods
  //! The item draws on oObj; a collider makes it selectable through the main selection manager.
  public void                           Init(GameObject oObj, BoxCollider oCollider, syvelinIGui3dBaseController oController)
  {
    _gameObject = oObj;
    _collider = oCollider;
    _controller = oController;
    _mesh.Init(oObj);
    if (_collider != null) {
      // Only items with a collider are added here, while Term calls Remove whether or not a
      // collider was given.
      syvelinGui3dSystem.mainSelectionManager.Add(this);
    }
    // The subscription is on a static event, so it keeps this item referenced until Term
    // unsubscribes it.
    syvelin.Unity.syvelinSystem.onScreenChangedCallback += on_screen_changed;
  }

  public void                           Term()
  {
    syvelin.Unity.syvelinSystem.onScreenChangedCallback -= on_screen_changed;
    syvelinGui3dSystem.mainSelectionManager.Remove(this);
    _mesh.Term();
  }

  //! Places the item, from its top-left corner, in the middle of the main camera's view; z stays.
  public void                           AlignToScreen(syvelinAlignUtility.EMode mode)
  {
    // The screen centre in world space, taken at depth 0 through the main camera.
    Vector3 center = syvelin.Unity.Gui.System.mainCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0.0f));
    // The top-left corner goes half the size left and half up from that centre, so the item's
    // middle lands on it: centre (0, 0) and size (2, 1) give position (-1, 0.5).
    transform.position = new Vector3(center.x - (_size.x * 0.5f), center.y + (_size.y * 0.5f), transform.position.z);
  }

  //! Shows or hides the item at once: no animation is played.
  public void                           Show(bool show, bool animate, float delay, bool deactivate)
  {
    _gameObject.SetActive(show);
  }

  private void                          on_screen_changed()
  {
    // Passes the screen size as it is when the event fires.
    if (_onScreenChangedCallback != null) {
      _onScreenChangedCallback(Screen.width, Screen.height);
    }
  }
  #endregion
}
