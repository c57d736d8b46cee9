//! A tap on a row's background.
public delegate void syvelinGui3dEveRowChildComponentProEvent();

//! What every row shows: its shared part (label, icon, style), its state, and the tap on it.
public interface syvelinIGui3dEveRowProController : syvelinIGui3dBaseController
{
  baseItemRow                           baseItemRow { get; }
  bool                                  boldText { set; }
  bool                                  isMapStyle { set; }
  bool                                  withoutBackground { set; }
  bool                                  IsHide { set; }
  bool                                  IsDisable { set; }
  syvelinGui3dEveRowChildComponentProEvent onClickComponentCallback { get; set; }
}
