//! One event of a week timer as the timer pane lists it, with the control that sets its value.
public interface syvelinIGui3dEveEventSummaryProController : syvelinIGui3dBaseController
{
  int                                   maskDays { get; }
  bool                                  disable { get; }
  byte                                  hours { get; }
  byte                                  minutes { get; }
  byte                                  mode { get; }
  string                                GetValue();
  void                                  AddComponent(syvelinIGui3dBaseController component);
}
