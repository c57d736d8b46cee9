using System;

//! The IP camera row: its item shows the frames that MediaStreamManager hands it, or the row shows the camera's icon.
//! A tap on it, out of the timer and edit modes, calls onClickCamera.
public class syvelinGui3dEveIPCameraProController : syvelinGui3dEveRowProController, syvelinIGui3dEveIPCameraProController
{
  private bool                                  _isTimerMode;
  private Action<syvelinIGui3dEveIPCameraProController> _onClickCamera;

  #region Properties
  public bool                           isInteractive { set { item.isInteractive = value; } }
  public bool                           isTimerMode { set { _isTimerMode = value; } }
  public Action<syvelinIGui3dEveIPCameraProController> onClickCamera { get { return _onClickCamera; } set { _onClickCamera = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    item.selectionCallbacks.onClickedCallback += (syvelinSelectionManager.SelectionData oData) => {
      if (!_isTimerMode && _onClickCamera != null) {
        _onClickCamera(this);
      }
    };
  }

  public void                           setIcon(IconModel icon)
  {
    this.icon = icon;
  }
  #endregion
}
