using UnityEngine;

//! The list of items that a pop-up shows, under its title bar; they go with the pop-up.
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
    item.item.transform.localPosition = new Vector3(0.0f, -msUtility.CalculateHeightRow(), -0.005f);
  }
  #endregion
}
