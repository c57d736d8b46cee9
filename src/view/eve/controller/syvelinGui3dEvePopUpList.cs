using UnityEngine;

//! The list of items that a pop-up shows, under its title bar, one below the other; they go with the pop-up.
public class syvelinGui3dEvePopUpList
{
  private Transform                             _transform;
  private float                                 _height;

  #region Methods
  public syvelinGui3dEvePopUpList(Transform transform)
  {
    _transform = transform;
  }

  public void                           AddItem(syvelinIGui3dBaseController item, object userData = null)
  {
    item.item.transform.SetParent(_transform);
    // Below the title row and the items before it: after items 0.3 and 0.2 high, the next sits 0.5
    // under the title.
    item.item.transform.localPosition = new Vector3(0.0f, -msUtility.CalculateHeightRow() - _height, -0.005f);
    _height += item.item.size.y;
  }
  #endregion
}
