//! The buttons of a message box: a button's index in ShowMessageBox, its bit in the mask, and the id it answers.
public enum syvelinMessageBoxMetrics
{
  kOk = 0,
  kCancel = 2,
}
