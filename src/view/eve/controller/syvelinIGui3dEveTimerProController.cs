/*
 * Declares the contract of the week-timer pane: write-only settings for its label and display, the
 * selected timer and calendar dates, methods that fill it with timers and events, and callbacks
 * that hand back the pane and, for event actions, an event summary. AddEvent returns an event
 * summary, the same type that the event callbacks pass and the user-data methods take.
 */
using System;

//! A change of the timer pane.
public delegate void syvelinGui3dEveTimerProControllerEvent(syvelinIGui3dEveTimerProController sender);

//! The week timers of a node: its timers, the events of the selected days, and the calendar days.
public interface syvelinIGui3dEveTimerProController : syvelinIGui3dBaseController
{
  string                                label { set; }
  bool                                  useModeInEvents { set; }
  bool                                  isFeedbackBarVisible { set; }
  int                                   currentTimer { get; set; }
  /// <summary>
  /// Read-only, unlike currentTimer; it is an int while AddEvent takes its day mask as a byte, so
  /// passing this mask to AddEvent needs an explicit narrowing cast.
  /// </summary>
  int                                   currentDayMask { get; }
  /// <summary>
  /// An array, so several calendar dates are read or set together.
  /// </summary>
  DateTime[]                            selectedDateInCalendar { get; set; }
  syvelinGui3dEveTimerProControllerEvent onDayCallback { get; set; }
  syvelinGui3dEveTimerProControllerEvent onDayRebuildCallback { get; set; }
  syvelinGui3dEveTimerProControllerEvent onBackCallback { get; set; }
  syvelinGui3dEveTimerProControllerEvent onCalendarDaysChangeCallback { get; set; }
  Action<syvelinIGui3dEveTimerProController, syvelinIGui3dEveEventSummaryProController> onCreateEventSummary { get; set; }
  Action<syvelinIGui3dEveTimerProController, syvelinIGui3dEveEventSummaryProController> onEventRemoveCallback { get; set; }
  /// <summary>
  /// The only event callback that also passes an event editor, of the type SetEventController
  /// takes.
  /// </summary>
  Action<syvelinIGui3dEveTimerProController, syvelinIGui3dEventProController, syvelinIGui3dEveEventSummaryProController> onEventEditCallback { get; set; }
  Action<syvelinIGui3dEveTimerProController, syvelinIGui3dEveEventSummaryProController> onEventEditValueCallback { get; set; }
  Action<syvelinIGui3dEveTimerProController, syvelinIGui3dEveEventSummaryProController> onEventStateCallback { get; set; }
  Action<syvelinIGui3dEveTimerProController, syvelinIGui3dEveEventSummaryProController> onEventModeCallback { get; set; }
  void                                  AddTimer(string name);
  syvelinIGui3dEveEventSummaryProController AddEvent(byte daysMask, byte hour, byte minutes, byte mode, bool disable);
  /// <summary>
  /// Takes an untyped object; GetEventUserData returns object, so callers must cast what they get
  /// back.
  /// </summary>
  void                                  SetEventUserData(syvelinIGui3dEveEventSummaryProController summary, object data);
  object                                GetEventUserData(syvelinIGui3dEveEventSummaryProController summary);
  void                                  SetEventController(syvelinIGui3dEventProController eventController);
  void                                  SelectToday();
  void                                  RemoveAllEvents();
  void                                  DispatchEvents();
}
