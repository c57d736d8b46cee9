using System;
using UnityEngine;

//! The switch row: the switch ("_switch") at the right shows ON or OFF, and the row's icon is the on or the off one.
//! A tap on the switch turns it and calls onSwitchChangeValue. In the timer and edit modes the switch is hidden,
//! and a tap on the row goes to its options.
public class syvelinGui3dEveRowSwitchProController : syvelinGui3dEveRowProController, syvelinIGui3dEveRowSwitchProController
{
  private syvelinIGui3dButtonController         _switch;
  private IconModel                             _iconOff;
  private IconModel                             _iconOn;
  private bool                                  _switchValue;
  private Action<syvelinIGui3dEveRowSwitchProController> _onSwitchChangeValue;

  #region Properties
  public bool                           SwitchValue { get { return _switchValue; } }
  public virtual bool                   isTimerMode { set { _switch.item.gameObject.SetActive(!value); } }
  public Action<syvelinIGui3dEveRowSwitchProController> onSwitchChangeValue { get { return _onSwitchChangeValue; } set { _onSwitchChangeValue = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    _switch = syvelinGui3dEveControls.Button(transform, "_switch", delegate {
      SetSwitchState(!_switchValue);
      if (_onSwitchChangeValue != null) {
        _onSwitchChangeValue(this);
      }
    });
    SetSwitchState(false);
  }

  public void                           SetIcon(IconModel iconOff, IconModel iconOn)
  {
    _iconOff = iconOff;
    _iconOn = iconOn;
    SetSwitchState(_switchValue);
  }

  public void                           SetSwitchState(bool on)
  {
    _switchValue = on;
    icon = on ? _iconOn : _iconOff;
    _switch.text.text = on ? "ON" : "OFF";
    _switch.item.mesh.color = on ? syvelinGui3dSystem.skin.selectionColor : syvelinGui3dSystem.backgroundColor;
    _switch.Update();
  }

  //! The switch takes two squares at the right end.
  public override void                  Update()
  {
    base.Update();
    Vector3 size = item.size;
    syvelinGui3dEveControls.Place(_switch, new Vector3(size.x - (size.y * 2.0f), 0.0f, -0.01f), new Vector3(size.y * 2.0f, size.y));
  }
  #endregion
}
