//! A row showing a text value.
public interface syvelinIGui3dEveRowInfoColorTextProController : syvelinIGui3dEveRowProController
{
  string                                value { set; }
}
