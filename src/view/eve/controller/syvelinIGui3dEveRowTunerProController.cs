//! A row tuning a value up and down by steps.
public interface syvelinIGui3dEveRowTunerProController : syvelinIGui3dEveRowProController
{
  float                                 zHeigthNumericPad { set; }
  void                                  setIcons(IconModel first, IconModel second, IconModel third);
}
