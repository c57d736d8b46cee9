/*
 * Stacks the controllers handed to addItemToList under this list, reparenting each one and laying
 * out the whole list again on every add. Update places each item from its index and the shared row
 * height, then updates it, so items run top-down in the order they were added. removeAllItemToList
 * destroys the items' GameObjects as well.
 */
using System.Collections.Generic;
using UnityEngine;

//! The rows of a list view, one under the other, as wide as the list, each a row high.
public class syvelinGui3dEveListViewProController : MonoBehaviour, syvelinIGui3dEveListViewProController
{
  private syvelinGui3dButtonController          _panel = new syvelinGui3dButtonController();
  private List<syvelinIGui3dBaseController>     _items = new List<syvelinIGui3dBaseController>();

  #region Properties
  public syvelinIGui3dItem              item { get { return _panel.item; } }
  public syvelinIGui3dMeshText          text { get { return _panel.text; } }
  public float                          zHeight { get { return 0.0f; } }
  #endregion

  #region Methods
  void                                  Awake()
  {
    _panel.onAwake(gameObject);
  }

  void                                  OnDestroy()
  {
    _panel.onDestroy();
  }

  public void                           addItemToList(syvelinIGui3dBaseController item)
  {
    // Reparenting makes each item's position local to the list.
    item.item.transform.SetParent(transform);
    _items.Add(item);
    Update();
  }

  public void                           removeAllItemToList()
  {
    foreach (syvelinIGui3dBaseController oItem in _items) {
      Destroy(oItem.item.gameObject);
    }
    _items.Clear();
  }

  public void                           Update()
  {
    float row = msUtility.CalculateHeightRow();
    for (int i = 0; i < _items.Count; i++) {
      // Item i sits i row heights below the top: with a row height of 0.1, the third item is at y
      // -0.2.
      _items[i].item.transform.localPosition = new Vector3(0.0f, -row * i, -0.01f);
      _items[i].item.size = new Vector3(item.size.x, row);
      _items[i].Update();
    }
    _panel.Update();
  }
  #endregion
}
