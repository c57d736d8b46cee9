//! A row with a slider.
public interface syvelinIGui3dEveRowSliderProController : syvelinIGui3dEveRowProController
{
  float                                 zHeigthNumericPad { set; }
  void                                  SetIcon(IconModel icon);
}
