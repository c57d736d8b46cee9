//! A row showing a value.
public interface syvelinIGui3dEveRowInfoProController : syvelinIGui3dEveRowProController
{
  string                                value { set; }
}
