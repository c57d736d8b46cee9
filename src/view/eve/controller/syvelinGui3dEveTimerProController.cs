/*
 * Shows a node's week timers and the events of one chosen day, and turns taps into callbacks. The
 * pane does not load events itself. A tap on a day or on the timer button clears the rows and
 * raises onDayCallback or onDayRebuildCallback, and rows come back only through AddEvent. New and
 * changed events go through the editor given to SetEventController, and _editing tells whether
 * Done makes a row or updates one. A change of label, timer, calendar dates, feedback flag, size
 * or rows ends in layout, which places everything on a grid of twelve rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//! The week timers of a node (msFactory.CreateTimer): the title, then "_back", "_timer" (the timer shown; a tap shows
//! the next one), "_calendar" (the count of calendar days; a tap adds or removes the date of the chosen day in this
//! week) and "_add" (a new event, through the event editor); the day bar of a tuner week ("_week": a tap on a day lists
//! its events); and the events of the chosen day ("_event0"…: a tap edits one in the event editor).
public class syvelinGui3dEveTimerProController : MonoBehaviour, syvelinIGui3dEveTimerProController
{
  private syvelinGui3dButtonController          _panel = new syvelinGui3dButtonController();
  private syvelinGui3dTunerWeekController       _week = new syvelinGui3dTunerWeekController();
  private syvelinIGui3dButtonController[]       _bar;
  private syvelinGui3dEventProController        _event;
  /// <summary>
  /// The row open in the editor, or null when Add opened it; null makes Done create a row instead
  /// of changing one.
  /// </summary>
  private syvelinGui3dEveEventSummaryProController _editing;
  private List<syvelinGui3dEveEventSummaryProController> _events = new List<syvelinGui3dEveEventSummaryProController>();
  private List<string>                          _timers = new List<string>();
  private string                                _label = "";
  private bool                                  _useModeInEvents;
  private bool                                  _isFeedbackBarVisible;
  /// <summary>
  /// Index into _timers. It may lie past the end of the list, in which case layout shows an empty
  /// timer name.
  /// </summary>
  private int                                   _currentTimer;
  /// <summary>
  /// Day of the week counted from Monday as 0, as today() returns it. It stays 0 until SelectToday
  /// or a tap on a day.
  /// </summary>
  private int                                   _currentDay;
  /// <summary>
  /// Starts empty so that layout shows "0 days" and toggleCalendarDay has a list to copy before any
  /// date is set.
  /// </summary>
  private DateTime[]                            _selectedDateInCalendar = new DateTime[0];
  private syvelinGui3dEveTimerProControllerEvent _onDayCallback;
  private syvelinGui3dEveTimerProControllerEvent _onDayRebuildCallback;
  private syvelinGui3dEveTimerProControllerEvent _onBackCallback;
  private syvelinGui3dEveTimerProControllerEvent _onCalendarDaysChangeCallback;
  private Action<syvelinIGui3dEveTimerProController, syvelinIGui3dEveEventSummaryProController> _onCreateEventSummary;
  private Action<syvelinIGui3dEveTimerProController, syvelinIGui3dEveEventSummaryProController> _onEventRemoveCallback;
  private Action<syvelinIGui3dEveTimerProController, syvelinIGui3dEventProController, syvelinIGui3dEveEventSummaryProController> _onEventEditCallback;
  private Action<syvelinIGui3dEveTimerProController, syvelinIGui3dEveEventSummaryProController> _onEventEditValueCallback;
  private Action<syvelinIGui3dEveTimerProController, syvelinIGui3dEveEventSummaryProController> _onEventStateCallback;
  private Action<syvelinIGui3dEveTimerProController, syvelinIGui3dEveEventSummaryProController> _onEventModeCallback;

  #region Properties
  public syvelinIGui3dItem              item { get { return _panel.item; } }
  public syvelinIGui3dMeshText          text { get { return _panel.text; } }
  public float                          zHeight { get { return 0.0f; } }
  public string                         label { set { _label = value; layout(); } }
  //! Events at sunrise or sunset: each event offers its mode.
  public bool                           useModeInEvents { set { _useModeInEvents = value; } }
  public bool                           isFeedbackBarVisible { set { _isFeedbackBarVisible = value; layout(); } }
  public int                            currentTimer { get { return _currentTimer; } set { _currentTimer = value; layout(); } }
  /// <summary>
  /// Bit _currentDay, in the editor's bit order: Wednesday is day 2, so the mask is 4.
  /// </summary>
  public int                            currentDayMask { get { return 1 << _currentDay; } }
  /// <summary>
  /// The setter keeps the array it is given and redraws the day count.
  /// </summary>
  public DateTime[]                     selectedDateInCalendar { get { return _selectedDateInCalendar; } set { _selectedDateInCalendar = value; layout(); } }
  public syvelinGui3dEveTimerProControllerEvent onDayCallback { get { return _onDayCallback; } set { _onDayCallback = value; } }
  public syvelinGui3dEveTimerProControllerEvent onDayRebuildCallback { get { return _onDayRebuildCallback; } set { _onDayRebuildCallback = value; } }
  public syvelinGui3dEveTimerProControllerEvent onBackCallback { get { return _onBackCallback; } set { _onBackCallback = value; } }
  public syvelinGui3dEveTimerProControllerEvent onCalendarDaysChangeCallback { get { return _onCalendarDaysChangeCallback; } set { _onCalendarDaysChangeCallback = value; } }
  public Action<syvelinIGui3dEveTimerProController, syvelinIGui3dEveEventSummaryProController> onCreateEventSummary { get { return _onCreateEventSummary; } set { _onCreateEventSummary = value; } }
  public Action<syvelinIGui3dEveTimerProController, syvelinIGui3dEveEventSummaryProController> onEventRemoveCallback { get { return _onEventRemoveCallback; } set { _onEventRemoveCallback = value; } }
  public Action<syvelinIGui3dEveTimerProController, syvelinIGui3dEventProController, syvelinIGui3dEveEventSummaryProController> onEventEditCallback { get { return _onEventEditCallback; } set { _onEventEditCallback = value; } }
  public Action<syvelinIGui3dEveTimerProController, syvelinIGui3dEveEventSummaryProController> onEventEditValueCallback { get { return _onEventEditValueCallback; } set { _onEventEditValueCallback = value; } }
  public Action<syvelinIGui3dEveTimerProController, syvelinIGui3dEveEventSummaryProController> onEventStateCallback { get { return _onEventStateCallback; } set { _onEventStateCallback = value; } }
  public Action<syvelinIGui3dEveTimerProController, syvelinIGui3dEveEventSummaryProController> onEventModeCallback { get { return _onEventModeCallback; } set { _onEventModeCallback = value; } }
  #endregion

  #region Methods
  void                                  Awake()
  {
    // The panel must exist first, because the text anchor, the size callback and the buttons all
    // hang on it or on its transform.
    _panel.onAwake(gameObject);
    ((syvelinGui3dMeshText) _panel.text).anchor = TextAnchor.UpperCenter;
    // Any size change lays the whole pane out again.
    _panel.item.onSizeChangedCallback += (syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize) => layout();
    // The bar buttons in the left-to-right order layout uses. Back raises onBackCallback, and Add
    // clears _editing and opens the editor on the chosen day at the current hour and minute. Add
    // and the event rows use _event, so SetEventController has to run before either is tapped.
    _bar = new syvelinIGui3dButtonController[] {
      syvelinGui3dEveControls.Button(transform, "_back", delegate { raise(_onBackCallback); }),
      syvelinGui3dEveControls.Button(transform, "_timer", delegate {
        // Moves to the next timer and wraps, so with three timers 2 becomes 0. With none the
        // divisor is 1, so the index stays 0 instead of dividing by zero. The setter lays out, and
        // then the day's rows are dropped and asked for again.
        currentTimer = (_currentTimer + 1) % Math.Max(_timers.Count, 1);
        RemoveAllEvents();
        DispatchEvents();
      }),
      syvelinGui3dEveControls.Button(transform, "_calendar", toggleCalendarDay),
      syvelinGui3dEveControls.Button(transform, "_add", delegate { _editing = null; _event.Edit(currentDayMask, (byte) DateTime.Now.Hour, (byte) DateTime.Now.Minute); })
    };
    // Only Back and Add have fixed texts; the timer and calendar texts are rewritten on every
    // layout.
    _bar[0].text.text = "Back";
    _bar[3].text.text = "Add";
    // The day bar is a tuner week on its own child object, which gets a BoxCollider before onAwake
    // runs on it.
    GameObject oWeek = new GameObject("_week");
    oWeek.AddComponent<BoxCollider>();
    oWeek.transform.parent = transform;
    _week.onAwake(oWeek);
    // the tuner's day bar alone: its hours, buttons and texts are for tuners
    foreach (Transform oChild in oWeek.transform) {
      oChild.gameObject.SetActive(oChild.name.EndsWith("day"));
    }
    for (byte i = 0; i < 7; i++) {
      // Copying i into day gives each handler its own day. A for-loop variable is shared by all
      // iterations, so without the copy every handler would see 7.
      byte day = i;
      _week.GetDay(i).item.selectionCallbacks.onClickedCallback += (syvelinSelectionManager.SelectionData oData) => {
        // A tap chooses the day, drops the shown rows and raises onDayCallback.
        _currentDay = day;
        RemoveAllEvents();
        raise(_onDayCallback);
      };
    }
  }

  void                                  OnDestroy()
  {
    // Tears down the two controllers that Awake set up with onAwake.
    _week.onDestroy();
    _panel.onDestroy();
  }

  /// <summary>
  /// Explicit implementation, reachable only through the syvelinIGui3dBaseController interface; it
  /// only runs layout again.
  /// </summary>
  void                                  syvelinIGui3dBaseController.Update()
  {
    layout();
  }

  public void                           AddTimer(string name)
  {
    // Only the order matters: currentTimer indexes this list, and the name is shown on the timer
    // button.
    _timers.Add(name);
  }

  //! The event's row; disable is the reverse of the enabled bit of its days.
  public syvelinIGui3dEveEventSummaryProController AddEvent(byte daysMask, byte hour, byte minutes, byte mode, bool disable)
  {
    // Each row is a child named after the row count at the time it is added.
    syvelinGui3dEveEventSummaryProController summary = syvelinGui3dEveControls.Widget<syvelinGui3dEveEventSummaryProController>(transform, "_event" + _events.Count);
    summary.pane = this;
    summary.Set(daysMask, hour, minutes, mode, disable);
    // The mode shows only if useModeInEvents was set before this call; setting it later leaves
    // existing rows as they are.
    if (_useModeInEvents) {
      summary.ShowMode();
    }
    // A tap makes this row the edited one and opens the editor on its values, so Done updates it
    // and Delete removes it.
    summary.onClickComponentCallback = delegate {
      _editing = summary;
      _event.Edit(summary.maskDays, summary.hours, summary.minutes);
    };
    _events.Add(summary);
    layout();
    return summary;
  }

  /// <summary>
  /// The summary must be a row made by AddEvent; the cast throws for any other implementation.
  /// </summary>
  public void                           SetEventUserData(syvelinIGui3dEveEventSummaryProController summary, object data)
  {
    ((syvelinGui3dEveEventSummaryProController) summary).userData = data;
  }

  public object                         GetEventUserData(syvelinIGui3dEveEventSummaryProController summary)
  {
    return ((syvelinGui3dEveEventSummaryProController) summary).userData;
  }

  //! The pane keeps the editor: done makes a new event or changes the edited one, delete removes the edited one.
  public void                           SetEventController(syvelinIGui3dEventProController eventController)
  {
    // The editor becomes a child of the pane. The handlers below are added to the editor's
    // callbacks and do not replace them.
    _event = (syvelinGui3dEventProController) eventController;
    _event.item.transform.parent = transform;
    _event.onBackCallback += (syvelinIGui3dEventProController sender) => {
      if (_editing == null) {
        // With no row being edited, Done makes a new enabled row with mode 0 from the editor's
        // values and hands it to onCreateEventSummary.
        Raise(_onCreateEventSummary, AddEvent((byte) _event.maskDays, _event.hours, _event.minutes, 0, false));
      } else {
        // The edited row takes the new days and time but keeps its own mode and disabled flag.
        _editing.Set(_event.maskDays, _event.hours, _event.minutes, _editing.mode, _editing.disable);
        _editing.Update();
        if (_onEventEditCallback != null) {
          _onEventEditCallback(this, _event, _editing);
        }
      }
    };
    _event.onDeleteCallback += (syvelinIGui3dEventProController sender) => {
      // Delete does nothing when Add opened the editor. The callback runs before the row leaves
      // the list and is destroyed, so the listener still sees it, and layout then closes the gap.
      if (_editing != null) {
        Raise(_onEventRemoveCallback, _editing);
        _events.Remove(_editing);
        Destroy(_editing.gameObject);
        layout();
      }
    };
  }

  public void                           SelectToday()
  {
    // Sets the chosen day and highlights it on the day bar, without raising onDayCallback or
    // laying out.
    _currentDay = today();
    _week.SelectDay((byte) _currentDay);
  }

  public void                           RemoveAllEvents()
  {
    // Destroys every row object and empties the list. No callback is raised and layout does not
    // run.
    foreach (syvelinGui3dEveEventSummaryProController summary in _events) {
      Destroy(summary.gameObject);
    }
    _events.Clear();
  }

  //! Asks for the events of the chosen day again.
  public void                           DispatchEvents()
  {
    // The listener refills the rows through AddEvent.
    raise(_onDayRebuildCallback);
  }

  /// <summary>
  /// Raise passes a row along with the pane, while raise passes the pane alone. Both do nothing
  /// when the callback is null.
  /// </summary>
  internal void                         Raise(Action<syvelinIGui3dEveTimerProController, syvelinIGui3dEveEventSummaryProController> callback, syvelinIGui3dEveEventSummaryProController summary)
  {
    if (callback != null) {
      callback(this, summary);
    }
  }

  private void                          raise(syvelinGui3dEveTimerProControllerEvent callback)
  {
    if (callback != null) {
      callback(this);
    }
  }

  private static int                    today()
  {
    // DayOfWeek counts from Sunday as 0, and adding 6 modulo 7 counts from Monday instead: Sunday
    // (0) gives 6 and Monday (1) gives 0.
    return ((int) DateTime.Now.DayOfWeek + 6) % 7;
  }

  private void                          toggleCalendarDay()
  {
    // The date of the chosen day in the current week. On a Wednesday (2) with Monday (0) chosen,
    // it is today minus two days. DateTime.Today is at midnight, so only stored dates at midnight
    // match it.
    DateTime day = DateTime.Today.AddDays(_currentDay - today());
    List<DateTime> days = new List<DateTime>(_selectedDateInCalendar);
    // Remove returns false when the date is absent, so one call removes a present date or adds an
    // absent one.
    if (!days.Remove(day)) {
      days.Add(day);
    }
    // Setting through the property redraws the day count before listeners are told.
    selectedDateInCalendar = days.ToArray();
    raise(_onCalendarDaysChangeCallback);
  }

  //! The title on the first row, the buttons on the second, the days on the next two, then one row per event.
  private void                          layout()
  {
    Vector3 size = _panel.item.size;
    // With a height of 120 each row is 10. The bar then sits at -10, the day bar at -20 and 20
    // high, and event 0 at -40.
    float row = size.y / 12.0f;
    _panel.text.text = _label + (_isFeedbackBarVisible ? " ..." : "");
    // An out-of-range currentTimer, as with no timers, shows an empty name.
    _bar[1].text.text = _currentTimer < _timers.Count ? _timers[_currentTimer] : "";
    _bar[2].text.text = _selectedDateInCalendar.Length + " days";
    for (int i = 0; i < _bar.Length; i++) {
      // Four equal slots: at a width of 400 each slot is 100 wide, and button i starts at 100·i.
      syvelinGui3dEveControls.Place(_bar[i], new Vector3(i * size.x / _bar.Length, -row, -0.01f), new Vector3(size.x / _bar.Length, row));
    }
    _week.item.transform.localPosition = new Vector3(0.0f, -row * 2.0f, -0.001f);
    _week.item.size = new Vector3(size.x, row * 2.0f);
    // Event i sits i+4 rows down, so events from index 8 on lie beyond the twelve rows of the
    // panel's height.
    for (int i = 0; i < _events.Count; i++) {
      syvelinGui3dEveControls.Place(_events[i], new Vector3(0.0f, -row * (i + 4), -0.01f), new Vector3(size.x, row));
    }
    _panel.Update();
  }
  #endregion
}
