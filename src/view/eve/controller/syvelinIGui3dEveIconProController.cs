//! A node shown as an icon with its label under it.
public interface syvelinIGui3dEveIconProController : syvelinIGui3dBaseController
{
  IconModel                             icon { set; }
}
