/*
 * Keeps a DateTime and draws it as text on every Update, between two day-step buttons that
 * button() builds in Awake. A tap first checks the base row's IsDisable and the timer flag. It
 * then shifts _value, runs Update so the text follows, and raises onValueChange. Setting Value or
 * dateOnly does not redraw by itself; the text changes on the next Update.
 */
using System;
using System.Globalization;
using UnityEngine;

//! The date picker row: the date (and the time unless dateOnly) at the right, between a button a day back ("_prev")
//! and one a day on ("_next"). A tap on either (not while the row is disabled or in timer mode) moves the date
//! and tells onValueChange.
public class syvelinGui3dEveRowDatePickerProController : syvelinGui3dEveRowProController, syvelinIGui3dEveRowDatePickerProController
{
  private syvelinIGui3dButtonController         _prev;
  private syvelinIGui3dButtonController         _next;
  private syvelinGui3dMeshText                  _valueText;
  private DateTime                              _value;
  private bool                                  _dateOnly;
  private bool                                  _isTimerMode;
  private syvelinGui3dEveRowDatePickerProEvent  _onValueChange;

  #region Properties
  public bool                           dateOnly { set { _dateOnly = value; } }
  public DateTime                       Value { get { return _value; } set { _value = value; } }
  public bool                           isTimerMode { set { _isTimerMode = value; } }
  public syvelinGui3dEveRowDatePickerProEvent onValueChange { get { return _onValueChange; } set { _onValueChange = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    _prev = button("_prev", -1);
    _next = button("_next", 1);
    _valueText = syvelinGui3dMeshText.Create(gameObject, "_value");
  }

  /// <summary>
  /// days sets both the step and the arrow: a negative count gives "&lt;", any other gives "&gt;".
  /// The lambda captures days, so each button keeps its own step.
  /// </summary>
  private syvelinIGui3dButtonController button(string name, int days)
  {
    syvelinGui3dButton oButton = syvelinGui3dSystem.Create3dButton();
    oButton.name = name;
    oButton.transform.parent = transform;
    oButton.syvelinController.text.text = days < 0 ? "<" : ">";
    oButton.syvelinController.item.selectionCallbacks.onClickedCallback += (syvelinSelectionManager.SelectionData oData) => {
      if (!IsDisable && !_isTimerMode) {
        // AddDays throws if the step would pass DateTime.MinValue or MaxValue.
        _value = _value.AddDays(days);
        // The redraw comes before the callback, so a listener already sees the new date on screen.
        Update();
        if (_onValueChange != null) {
          _onValueChange(this);
        }
      }
    };
    return oButton.syvelinController;
  }

  public override void                  Update()
  {
    base.Update();
    Vector3 size = item.size;
    _valueText.text = _value.ToString(_dateOnly ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
    _valueText.offset = new Vector3(size.x * 0.5f, 0.0f, 0.0f);
    // On a row 10 wide and 1 high, _prev sits at 4, the text spans 5 to 9, and _next sits at 9.
    _valueText.containerSize = new Vector3(size.x * 0.5f - size.y, size.y);
    _valueText.Update();
    place(_prev, size.x * 0.5f - size.y, size.y);
    place(_next, size.x - size.y, size.y);
  }

  private static void                   place(syvelinIGui3dButtonController oButton, float x, float side)
  {
    oButton.item.transform.localPosition = new Vector3(x, 0.0f, -0.01f);
    oButton.item.size = new Vector3(side, side);
    oButton.Update();
  }
  #endregion
}
