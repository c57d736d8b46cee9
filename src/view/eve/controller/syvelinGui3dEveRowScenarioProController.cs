using System;
using UnityEngine;

//! The scenario row: a button at the row's right ("_run"), in the selection colour while the scenario is active;
//! a tap on it calls onRunClick. In timer mode the button gives way to the row.
public class syvelinGui3dEveRowScenarioProController : syvelinGui3dEveRowProController, syvelinIGui3dEveRowScenarioProController
{
  private syvelinIGui3dButtonController         _run;
  private bool                                  _isActive;
  private Action                                _onRunClick;

  #region Properties
  public bool                           isActive { get { return _isActive; } set { _isActive = value; } }
  protected override bool               iconSelected { get { return _isActive; } }
  public bool                           isTimerMode { set { _run.item.gameObject.SetActive(!value); } }
  public Action                         onRunClick { get { return _onRunClick; } set { _onRunClick = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    syvelinGui3dButton oButton = syvelinGui3dSystem.Create3dButton();
    oButton.name = "_run";
    oButton.transform.parent = transform;
    _run = oButton.syvelinController;
    _run.item.selectionCallbacks.onClickedCallback += delegate { if (_onRunClick != null) _onRunClick(); };
  }

  public override void                  Update()
  {
    base.Update();
    _run.item.transform.localPosition = new Vector3(item.size.x - item.size.y, 0.0f, -0.01f);
    _run.item.size = new Vector3(item.size.y, item.size.y);
    _run.item.mesh.color = _isActive ? syvelinGui3dSystem.skin.selectionColor : syvelinGui3dSystem.backgroundColor;
    _run.Update();
  }
  #endregion
}
