//! Raised with the tuner's state flags when its on or off button is pressed.
public delegate void syvelinTunerWeekOnModeChangeCallback(int state);

//! A week of hourly values (7 days x 24 hours) edited day by day with 24 sliders.
public interface syvelinIGui3dTunerWeekController
{
  syvelinIGui3dButtonController         btnOn { get; }
  syvelinIGui3dButtonController         btnOff { get; }
  syvelinIGui3dButtonController         btnPaste { get; }
  syvelinIGui3dButtonController         btnCopy { get; }
  syvelinIGui3dButtonController         btnEdit { get; }
  float[]                               hoursWeekValues { get; }
  bool                                  manual { get; set; }
  bool                                  edit { get; set; }
  syvelinTunerWeekOnModeChangeCallback  onModeChangeCallback { get; set; }
  syvelinIGui3dButtonController         GetDay(byte id);
  void                                  SelectToday();
  void                                  SelectDay(byte id);
  void                                  SetParameters(float min, float max, float step, string suffix, syvelinSliderFormatInfoCallback onFormatCallBack = null);
  void                                  SetData(float[] hoursWeek);
}
