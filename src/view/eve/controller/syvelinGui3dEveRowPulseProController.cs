using System;
using UnityEngine;

//! The pulse row: a button at the row's right ("_pulse"), in the selection colour while the pulse is 1; pressing
//! it calls onPulse(true), letting it go onPulse(false). In timer mode the button gives way to the row.
public class syvelinGui3dEveRowPulseProController : syvelinGui3dEveRowProController, syvelinIGui3dEveRowPulseProController
{
  private syvelinIGui3dButtonController         _pulse;
  private bool                                  _isPressed;
  private Action<bool>                          _onPulse;

  #region Properties
  public bool                           isPressed { get { return _isPressed; } set { _isPressed = value; } }
  protected override bool               iconSelected { get { return _isPressed; } }
  public bool                           isTimerMode { set { _pulse.item.gameObject.SetActive(!value); } }
  public Action<bool>                   onPulse { get { return _onPulse; } set { _onPulse = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    syvelinGui3dButton oButton = syvelinGui3dSystem.Create3dButton();
    oButton.name = "_pulse";
    oButton.transform.parent = transform;
    _pulse = oButton.syvelinController;
    _pulse.item.selectionCallbacks.onDownCallback += delegate { if (_onPulse != null) _onPulse(true); };
    _pulse.item.selectionCallbacks.onUpCallback += delegate { if (_onPulse != null) _onPulse(false); };
  }

  public override void                  Update()
  {
    base.Update();
    _pulse.item.transform.localPosition = new Vector3(item.size.x - item.size.y, 0.0f, -0.01f);
    _pulse.item.size = new Vector3(item.size.y, item.size.y);
    _pulse.item.mesh.color = _isPressed ? syvelinGui3dSystem.skin.selectionColor : syvelinGui3dSystem.backgroundColor;
    _pulse.Update();
  }
  #endregion
}
