using UnityEngine;

//! One event of the timer pane, as a row: its time and days as the label, "_state" (a tap turns the event on or off)
//! and the control that sets its value; a tap on the row edits it. The pane that made it hears its changes.
//! When the pane offers modes, "_mode" before "_state" shows the event's mode.
public class syvelinGui3dEveEventSummaryProController : syvelinGui3dEveRowProController, syvelinIGui3dEveEventSummaryProController
{
  private static readonly string[]              kDays = { "Mo", "Tu", "We", "Th", "Fr", "Sa", "Su" };
  private static readonly string[]              kModes = { "Time", "Sunrise", "Sunset" };
  private syvelinIGui3dButtonController         _state;
  private syvelinIGui3dButtonController         _modeButton;
  private syvelinIGui3dEveRowDropDownProController _component;
  private int                                   _maskDays;
  private bool                                  _disable;
  private byte                                  _hours;
  private byte                                  _minutes;
  private byte                                  _mode;

  #region Properties
  public int                            maskDays { get { return _maskDays; } }
  public bool                           disable { get { return _disable; } }
  public byte                           hours { get { return _hours; } }
  public byte                           minutes { get { return _minutes; } }
  public byte                           mode { get { return _mode; } }
  internal syvelinGui3dEveTimerProController pane;
  internal object                       userData;
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    _state = syvelinGui3dEveControls.Button(transform, "_state", delegate {
      _disable = !_disable;
      Update();
      pane.Raise(pane.onEventStateCallback, this);
    });
  }

  //! The event's mode (at its time, at sunrise, at sunset) as "_mode": a tap moves it to the next one.
  internal void                         ShowMode()
  {
    _modeButton = syvelinGui3dEveControls.Button(transform, "_mode", delegate {
      _mode = (byte) ((_mode + 1) % kModes.Length);
      Update();
      pane.Raise(pane.onEventModeCallback, this);
    });
  }

  //! The days (bits 0-6 from Monday; the enabled bit is left out) and the time.
  internal void                         Set(int maskDays, byte hours, byte minutes, byte mode, bool disable)
  {
    _maskDays = maskDays & 0x7F;
    _hours = hours;
    _minutes = minutes;
    _mode = mode;
    _disable = disable;
  }

  public string                         GetValue()
  {
    return _component.selectedItem.ToString();
  }

  //! The value's drop-down goes at the right of the row; choosing there changes the event's value.
  public void                           AddComponent(syvelinIGui3dBaseController component)
  {
    _component = (syvelinIGui3dEveRowDropDownProController) component;
    _component.item.transform.parent = transform;
    _component.onSelectionChangedCallback += (syvelinIGui3dEveRowDropDownProController sender) => pane.Raise(pane.onEventEditValueCallback, this);
  }

  public override void                  Update()
  {
    string days = "";
    for (int i = 0; i < 7; i++) {
      days += (_maskDays & (1 << i)) != 0 ? " " + kDays[i] : "";
    }
    label = _hours.ToString("00") + ":" + _minutes.ToString("00") + days;
    base.Update();
    Vector3 size = item.size;
    _state.text.text = _disable ? "Off" : "On";
    syvelinGui3dEveControls.Place(_state, new Vector3(size.x * 0.5f, 0.0f, -0.01f), new Vector3(size.y * 2.0f, size.y));
    if (_modeButton != null) {
      _modeButton.text.text = kModes[_mode];
      syvelinGui3dEveControls.Place(_modeButton, new Vector3(size.x * 0.5f - size.y * 2.0f, 0.0f, -0.01f), new Vector3(size.y * 2.0f, size.y));
    }
    if (_component != null) {
      syvelinGui3dEveControls.Place(_component, new Vector3(size.x * 0.5f + size.y * 2.0f, 0.0f, -0.01f), new Vector3(size.x * 0.5f - size.y * 2.0f, size.y));
    }
  }
  #endregion
}
