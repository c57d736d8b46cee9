using System;
using UnityEngine;

//! The lock row: a button at the row's right ("_lock"), in the selection colour while the lock is open;
//! a tap on it calls onLockClick. In timer mode the button gives way to the row.
public class syvelinGui3dEveRowLockProController : syvelinGui3dEveRowProController, syvelinIGui3dEveRowLockProController
{
  private syvelinIGui3dButtonController         _lock;
  private bool                                  _isOpen;
  private Action                                _onLockClick;

  #region Properties
  public bool                           isOpen { get { return _isOpen; } set { _isOpen = value; } }
  protected override bool               iconSelected { get { return _isOpen; } }
  public bool                           isTimerMode { set { _lock.item.gameObject.SetActive(!value); } }
  public Action                         onLockClick { get { return _onLockClick; } set { _onLockClick = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    syvelinGui3dButton oButton = syvelinGui3dSystem.Create3dButton();
    oButton.name = "_lock";
    oButton.transform.parent = transform;
    _lock = oButton.syvelinController;
    _lock.item.selectionCallbacks.onClickedCallback += delegate { if (_onLockClick != null) _onLockClick(); };
  }

  public override void                  Update()
  {
    base.Update();
    _lock.item.transform.localPosition = new Vector3(item.size.x - item.size.y, 0.0f, -0.01f);
    _lock.item.size = new Vector3(item.size.y, item.size.y);
    _lock.item.mesh.color = _isOpen ? syvelinGui3dSystem.skin.selectionColor : syvelinGui3dSystem.backgroundColor;
    _lock.Update();
  }
  #endregion
}
