//! The list of rows a list view shows in its pop-up.
public interface syvelinIGui3dEveListViewProController : syvelinIGui3dBaseController
{
  void                                  addItemToList(syvelinIGui3dBaseController item);
  void                                  removeAllItemToList();
}
