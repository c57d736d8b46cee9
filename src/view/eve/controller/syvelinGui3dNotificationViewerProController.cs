using System;
using System.Collections.Generic;
using UnityEngine;

//! The notification viewer: a panel listing the notifications received from the top down, each as two rows:
//! its title, bold beside its icon, and its body. A tap on a notification reads it and the "_clear" button at the
//! bottom reads them all: they go and onReadNotification is told. It hides while it holds none.
public class syvelinGui3dNotificationViewerProController : MonoBehaviour, syvelinIGui3dNotificationViewerProController
{
  private syvelinGui3dItem                      _baseItem;
  private syvelinGui3dMeshText                  _textItem;
  private List<syvelinIGui3dEveRowProController> _rows = new List<syvelinIGui3dEveRowProController>();
  private syvelinIGui3dButtonController         _clear;
  private Action<syvelinIGui3dNotificationViewerProController, bool> _onReadNotification;

  #region Properties
  public syvelinIGui3dItem              item { get { return _baseItem; } }
  public syvelinIGui3dMeshText          text { get { return _textItem; } }
  public float                          zHeight { get { return 0.0f; } }
  public Action<syvelinIGui3dNotificationViewerProController, bool> onReadNotification { get { return _onReadNotification; } set { _onReadNotification = value; } }
  #endregion

  #region Methods
  void                                  Awake()
  {
    _baseItem = new syvelinGui3dItem();
    _baseItem.Init(gameObject, GetComponent<BoxCollider>(), this);
    _baseItem.mesh.color = syvelinGui3dSystem.backgroundColor;
    _textItem = syvelinGui3dMeshText.Create(gameObject, "_text");
    _clear = syvelinGui3dEveControls.Button(transform, "_clear", () => read(0, _rows.Count, true));
    _clear.text.text = "Clear all";
  }

  void                                  OnDestroy()
  {
    _baseItem.Term();
  }

  public void                           AddNotificationItem(string title, string body, IconModel icon)
  {
    syvelinIGui3dEveRowProController titleRow = msFactory.CreateRow(title);
    titleRow.baseItemRow.icon = icon;
    titleRow.boldText = true;
    add(titleRow);
    add(msFactory.CreateRow(body));
    gameObject.SetActive(true);
  }

  public void                           Update()
  {
    _baseItem.mesh.Update();
    float height = msUtility.CalculateHeightRow();
    for (int i = 0; i < _rows.Count; i++) {
      _rows[i].item.transform.localPosition = new Vector3(0.0f, -height * i, -0.01f);
      _rows[i].item.size = new Vector3(_baseItem.size.x, height);
      _rows[i].Update();
    }
    syvelinGui3dEveControls.Place(_clear, new Vector3(0.0f, height - _baseItem.size.y, -0.01f), new Vector3(_baseItem.size.x, height));
  }

  private void                          add(syvelinIGui3dEveRowProController row)
  {
    row.item.transform.parent = transform;
    row.baseItemRow.onClickComponentCallback = () => read(_rows.IndexOf(row) / 2 * 2, 2, false);
    _rows.Add(row);
  }

  //! Removes count rows from index on, tells onReadNotification, and hides when none is left.
  private void                          read(int index, int count, bool cancelAll)
  {
    for (int i = index; i < index + count; i++) {
      Destroy(_rows[i].item.gameObject);
    }
    _rows.RemoveRange(index, count);
    gameObject.SetActive(_rows.Count > 0);
    if (_onReadNotification != null) {
      _onReadNotification(this, cancelAll);
    }
  }
  #endregion
}
