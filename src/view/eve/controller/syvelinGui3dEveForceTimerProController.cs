/*
 * Builds a panel with fixed Back and Add buttons and a growing list of rows, each made by addEvent
 * as a named child widget with the requested style. The layout splits the panel height into twelve
 * equal bands. It reruns whenever the panel is resized or relabelled, a row is added, or Update is
 * called through the base-controller interface. GetData collects each row's model in the order the
 * rows were added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//! The forced values of a node over dates (msFactory.CreateForceTimer, for the force timer and the timer calendar):
//! the title, then "_back" and "_add", then a row per value ("_row0"…).
public class syvelinGui3dEveForceTimerProController : MonoBehaviour, syvelinIGui3dEveForceTimerProController
{
  /// <summary>
  /// A plain controller object, bound to this GameObject in Awake to give the panel its item and
  /// text, and released in OnDestroy.
  /// </summary>
  private syvelinGui3dButtonController          _panel = new syvelinGui3dButtonController();
  private syvelinIGui3dButtonController         _back;
  private syvelinIGui3dButtonController         _add;
  private List<syvelinGui3dEveRowForceTimerProController> _rows = new List<syvelinGui3dEveRowForceTimerProController>();
  private Action<syvelinIGui3dEveForceTimerProController> _onBackCallback;
  private Action<syvelinIGui3dEveForceTimerProController> _onAddCallback;

  #region Properties
  public syvelinIGui3dItem              item { get { return _panel.item; } }
  public syvelinIGui3dMeshText          text { get { return _panel.text; } }
  public float                          zHeight { get { return 0.0f; } }
  public string                         label { set { _panel.text.text = value; layout(); } }
  public Action<syvelinIGui3dEveForceTimerProController> onBackCallback { get { return _onBackCallback; } set { _onBackCallback = value; } }
  public Action<syvelinIGui3dEveForceTimerProController> onAddCallback { get { return _onAddCallback; } set { _onAddCallback = value; } }
  #endregion

  #region Methods
  void                                  Awake()
  {
    _panel.onAwake(gameObject);
    ((syvelinGui3dMeshText) _panel.text).anchor = TextAnchor.UpperCenter;
    // Any resize of the panel reruns the layout, so the children follow the new size without an
    // explicit Update.
    _panel.item.onSizeChangedCallback += (syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize) => layout();
    _back = syvelinGui3dEveControls.Button(transform, "_back", delegate { if (_onBackCallback != null) _onBackCallback(this); });
    _back.text.text = "Back";
    _add = syvelinGui3dEveControls.Button(transform, "_add", delegate { if (_onAddCallback != null) _onAddCallback(this); });
    _add.text.text = "Add";
  }

  void                                  OnDestroy()
  {
    _panel.onDestroy();
  }

  /// <summary>
  /// An explicit interface implementation, so this Update is reachable only through the
  /// base-controller interface.
  /// </summary>
  void                                  syvelinIGui3dBaseController.Update()
  {
    layout();
  }

  public List<ForceTimerModel>          GetData()
  {
    return _rows.ConvertAll(row => row.GetData());
  }

  public syvelinIGui3dEveRowForceTimerProController addEvent(EForceTimerRowStyle style)
  {
    // Row names come from the current count: the first row is "_row0", the next "_row1". After
    // removeAllItemToList the numbering starts again at zero.
    syvelinGui3dEveRowForceTimerProController row = syvelinGui3dEveControls.Widget<syvelinGui3dEveRowForceTimerProController>(transform, "_row" + _rows.Count);
    row.uiStyle = style;
    _rows.Add(row);
    layout();
    return row;
  }

  public void                           removeAllItemToList()
  {
    foreach (syvelinGui3dEveRowForceTimerProController row in _rows) {
      // Unity defers Destroy to the end of the frame, so the row objects linger until then, while
      // the list is emptied at once.
      Destroy(row.gameObject);
    }
    _rows.Clear();
  }

  //! The title on the first row, the buttons on the second, then one row per value.
  private void                          layout()
  {
    Vector3 size = _panel.item.size;
    // On a panel 1.2 high each band is 0.1. Back and Add then sit at y -0.1 and row i at -(i + 2)
    // * 0.1, so ten rows fill the panel.
    float row = size.y / 12.0f;
    // Back takes the left half of the second band and Add the right half.
    syvelinGui3dEveControls.Place(_back, new Vector3(0.0f, -row, -0.01f), new Vector3(size.x * 0.5f, row));
    syvelinGui3dEveControls.Place(_add, new Vector3(size.x * 0.5f, -row, -0.01f), new Vector3(size.x * 0.5f, row));
    for (int i = 0; i < _rows.Count; i++) {
      syvelinGui3dEveControls.Place(_rows[i], new Vector3(0.0f, -row * (i + 2), -0.01f), new Vector3(size.x, row));
    }
    _panel.Update();
  }
  #endregion
}
