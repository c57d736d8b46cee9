using System;
using UnityEngine;

//! The browser row: the shared row and, at its right, the "_open" button that asks for the web page.
//! In the timer and edit modes the button is hidden, and a tap on the row goes to its options.
public class syvelinGui3dEveRowBrowserProController : syvelinGui3dEveRowProController, syvelinIGui3dEveRowBrowserProController
{
  private syvelinIGui3dButtonController         _open;
  private Action<syvelinIGui3dEveRowBrowserProController> _onOpenBrowserCallback;

  #region Properties
  public bool                           isTimerMode { set { _open.item.gameObject.SetActive(!value); } }
  public Action<syvelinIGui3dEveRowBrowserProController> onOpenBrowserCallback { get { return _onOpenBrowserCallback; } set { _onOpenBrowserCallback = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    syvelinGui3dButton oButton = syvelinGui3dSystem.Create3dButton();
    oButton.name = "_open";
    oButton.transform.parent = transform;
    oButton.syvelinController.text.text = ">";
    oButton.syvelinController.item.selectionCallbacks.onClickedCallback += (syvelinSelectionManager.SelectionData oData) => {
      if (_onOpenBrowserCallback != null) {
        _onOpenBrowserCallback(this);
      }
    };
    _open = oButton.syvelinController;
  }

  public override void                  Update()
  {
    base.Update();
    Vector3 size = item.size;
    _open.item.transform.localPosition = new Vector3(size.x - size.y, 0.0f, -0.01f);
    _open.item.size = new Vector3(size.y, size.y);
    _open.Update();
  }
  #endregion
}
