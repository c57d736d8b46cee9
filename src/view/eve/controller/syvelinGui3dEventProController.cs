/*
 * Holds the days, hour and minute of one event and lets taps change them. Edit loads the values,
 * shows the panel and lays it out. Each tap changes one field and lays out again. Done and Delete
 * only report to their callbacks, leaving it to the listener to save, remove or hide anything.
 */
using System;
using UnityEngine;

//! The editor of one timer event (syvelin.Unity.Gui.System.CreateEvent): a button per day ("_day0"… from Monday, a tap
//! turns the day on or off), "_hours" and "_minutes" (a tap moves them on by one hour and five minutes), "_back"
//! (done: onBackCallback) and "_delete" (onDeleteCallback).
public class syvelinGui3dEventProController : MonoBehaviour, syvelinIGui3dEventProController
{
  private static readonly string[]              kDays = { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };
  private syvelinGui3dButtonController          _panel = new syvelinGui3dButtonController();
  private syvelinIGui3dButtonController[]       _days = new syvelinIGui3dButtonController[7];
  private syvelinIGui3dButtonController         _hoursButton;
  private syvelinIGui3dButtonController         _minutesButton;
  private syvelinIGui3dButtonController         _back;
  private syvelinIGui3dButtonController         _delete;
  /// <summary>
  /// Bit i set means day i of kDays is on, Monday being bit 0.
  /// </summary>
  private int                                   _maskDays;
  private byte                                  _hours;
  private byte                                  _minutes;
  private Action<syvelinIGui3dEventProController> _onBackCallback;
  private Action<syvelinIGui3dEventProController> _onDeleteCallback;

  #region Properties
  public syvelinIGui3dItem              item { get { return _panel.item; } }
  public syvelinIGui3dMeshText          text { get { return _panel.text; } }
  public float                          zHeight { get { return 0.0f; } }
  public int                            maskDays { get { return _maskDays; } }
  public byte                           hours { get { return _hours; } }
  public byte                           minutes { get { return _minutes; } }
  public Action<syvelinIGui3dEventProController> onBackCallback { get { return _onBackCallback; } set { _onBackCallback = value; } }
  public Action<syvelinIGui3dEventProController> onDeleteCallback { get { return _onDeleteCallback; } set { _onDeleteCallback = value; } }
  #endregion

  #region Methods
  void                                  Awake()
  {
    _panel.onAwake(gameObject);
    _panel.item.onSizeChangedCallback += (syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize) => layout();
    for (int i = 0; i < 7; i++) {
      int day = i;
      // XOR flips only the tapped day: with Monday and Wednesday on (5), a tap on Tuesday gives 7.
      // The copy of i gives each handler its own day.
      _days[i] = syvelinGui3dEveControls.Button(transform, "_day" + i, delegate { _maskDays ^= 1 << day; layout(); });
      _days[i].text.text = kDays[i];
    }
    // Hours wrap from 23 to 0.
    _hoursButton = syvelinGui3dEveControls.Button(transform, "_hours", delegate { _hours = (byte) ((_hours + 1) % 24); layout(); });
    // Minutes step by five and wrap at 60. A value from Edit that is off the five-minute grid
    // stays off it, so 57 becomes 2.
    _minutesButton = syvelinGui3dEveControls.Button(transform, "_minutes", delegate { _minutes = (byte) ((_minutes + 5) % 60); layout(); });
    _back = syvelinGui3dEveControls.Button(transform, "_back", delegate { if (_onBackCallback != null) _onBackCallback(this); });
    _back.text.text = "Done";
    _delete = syvelinGui3dEveControls.Button(transform, "_delete", delegate { if (_onDeleteCallback != null) _onDeleteCallback(this); });
    _delete.text.text = "Delete";
  }

  void                                  OnDestroy()
  {
    _panel.onDestroy();
  }

  //! Shows the editor with these days and time.
  internal void                         Edit(int maskDays, byte hours, byte minutes)
  {
    // Values are taken as given, with no range check, and the panel is activated before layout.
    _maskDays = maskDays;
    _hours = hours;
    _minutes = minutes;
    item.isActive = true;
    layout();
  }

  void                                  syvelinIGui3dBaseController.Update()
  {
    layout();
  }

  //! The days on the first row (the chosen ones in the selection colour), the time on the second, the buttons on the last.
  private void                          layout()
  {
    Vector3 size = _panel.item.size;
    // Eight rows of height/8 each. At a height of 80 the time sits at -10, and Done and Delete sit
    // at row minus height, -70, which is the last row.
    float row = size.y / 8.0f;
    for (int i = 0; i < 7; i++) {
      _days[i].item.mesh.color = (_maskDays & (1 << i)) != 0 ? syvelinGui3dSystem.skin.selectionColor : syvelinGui3dSystem.backgroundColor;
      syvelinGui3dEveControls.Place(_days[i], new Vector3(i * size.x / 7.0f, 0.0f, -0.01f), new Vector3(size.x / 7.0f, row));
    }
    // Always two digits, so 7 shows as "07".
    _hoursButton.text.text = _hours.ToString("00");
    syvelinGui3dEveControls.Place(_hoursButton, new Vector3(0.0f, -row, -0.01f), new Vector3(size.x * 0.5f, row));
    _minutesButton.text.text = _minutes.ToString("00");
    syvelinGui3dEveControls.Place(_minutesButton, new Vector3(size.x * 0.5f, -row, -0.01f), new Vector3(size.x * 0.5f, row));
    syvelinGui3dEveControls.Place(_back, new Vector3(0.0f, row - size.y, -0.01f), new Vector3(size.x * 0.5f, row));
    syvelinGui3dEveControls.Place(_delete, new Vector3(size.x * 0.5f, row - size.y, -0.01f), new Vector3(size.x * 0.5f, row));
    _panel.Update();
  }
  #endregion
}
