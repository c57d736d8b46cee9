using UnityEngine;

//! The list of items that a pop-up shows: each stays where its caller placed it, and goes with the pop-up.
public class syvelinGui3dEvePopUpList
{
  private Transform                             _transform;

  #region Methods
  public syvelinGui3dEvePopUpList(Transform transform)
  {
    _transform = transform;
  }

  public void                           AddItem(syvelinIGui3dBaseController item, object userData = null)
  {
    item.item.transform.SetParent(_transform);
  }
  #endregion
}
