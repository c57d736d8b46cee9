//! A button: its item takes the clicks (item.selectionCallbacks), its text is the label.
public interface syvelinIGui3dButtonController : syvelinIGui3dBaseController
{
}
