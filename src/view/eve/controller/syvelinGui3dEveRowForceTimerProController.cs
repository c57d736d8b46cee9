using System;
using System.Globalization;
using UnityEngine;

//! One forced value, as a row: "_start" and "_end" (its dates; a tap moves one on by a day; the StartDate style hides
//! the end) and the control that sets the value.
public class syvelinGui3dEveRowForceTimerProController : syvelinGui3dEveRowProController, syvelinIGui3dEveRowForceTimerProController
{
  private syvelinIGui3dButtonController         _start;
  private syvelinIGui3dButtonController         _end;
  private syvelinIGui3dEveRowDropDownProController _component;
  private DateTime                              _startDateTime = DateTime.Today;
  /// <summary>
  /// Today and tomorrow by default; the setters don't redraw, so new dates show on the next Update.
  /// </summary>
  private DateTime                              _endDateTime = DateTime.Today.AddDays(1);
  private EForceTimerRowStyle                   _uiStyle;

  #region Properties
  public DateTime                       startDateTime { set { _startDateTime = value; } }
  public DateTime                       endDateTime { set { _endDateTime = value; } }
  public EForceTimerRowStyle            uiStyle { set { _uiStyle = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    _start = syvelinGui3dEveControls.Button(transform, "_start", delegate { _startDateTime = _startDateTime.AddDays(1); Update(); });
    _end = syvelinGui3dEveControls.Button(transform, "_end", delegate { _endDateTime = _endDateTime.AddDays(1); Update(); });
  }

  //! The value's drop-down goes at the right of the row.
  public void                           AddComponent(syvelinIGui3dBaseController component)
  {
    // Any other controller type makes this cast throw InvalidCastException.
    _component = (syvelinIGui3dEveRowDropDownProController) component;
    // Setting parent keeps the world position; Update then places it.
    _component.item.transform.parent = transform;
  }

  internal ForceTimerModel              GetData()
  {
    // Needs AddComponent first. The end date is returned even when the style hides it.
    return new ForceTimerModel { StartDate = _startDateTime, EndDate = _endDateTime, Value = _component.selectedItem.ToString() };
  }

  //! The dates and the value side by side, a third of the row each.
  public override void                  Update()
  {
    base.Update();
    // In a row 6 wide, start is at 0, end at 2 and value at 4, each 2 wide.
    Vector3 third = new Vector3(item.size.x / 3.0f, item.size.y);
    _start.text.text = _startDateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    _end.text.text = _endDateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    // Hidden unless StartEndDate; the value keeps the right third.
    _end.item.gameObject.SetActive(_uiStyle == EForceTimerRowStyle.StartEndDate);
    syvelinGui3dEveControls.Place(_start, new Vector3(0.0f, 0.0f, -0.01f), third);
    syvelinGui3dEveControls.Place(_end, new Vector3(third.x, 0.0f, -0.01f), third);
    if (_component != null) {
      syvelinGui3dEveControls.Place(_component, new Vector3(third.x * 2.0f, 0.0f, -0.01f), third);
    }
  }
  #endregion
}
