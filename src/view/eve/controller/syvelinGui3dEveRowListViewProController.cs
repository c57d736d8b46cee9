using System;

//! The list view row: a tap opens its pop-up, except in the edit modes (isTimerMode), where the tap is for the options.
public class syvelinGui3dEveRowListViewProController : syvelinGui3dEveRowProController, syvelinIGui3dEveRowListViewProController
{
  private bool                                  _isTimerMode;
  private Action<syvelinIGui3dEveRowListViewProController> _onListViewPopUpClick;

  #region Properties
  public bool                           isTimerMode { get { return _isTimerMode; } set { _isTimerMode = value; } }
  public Action<syvelinIGui3dEveRowListViewProController> onListViewPopUpClick { get { return _onListViewPopUpClick; } set { _onListViewPopUpClick = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    item.selectionCallbacks.onClickedCallback += (syvelinSelectionManager.SelectionData oData) => {
      if (!_isTimerMode && _onListViewPopUpClick != null) {
        _onListViewPopUpClick(this);
      }
    };
  }
  #endregion
}
