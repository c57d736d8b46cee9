using syvelin.Eden;
using syvelin.Eden.SceneGraph;

public class rgbLightMVController : IBaseMVController
{
    #region member node
    private RGBLight _rgbLightNode;
    private IEveClientController _eve;
    #endregion;

    #region member component
    private syvelinIGui3dEveRowRGBProController _rgbLightGfx;
    #endregion;

    #region property
    public RGBLight RGBLightNode { get { return _rgbLightNode; } }
    public IEveClientController Eve { get { return _eve; } }
    public syvelinIGui3dEveRowRGBProController RGBLightGfx { get { return _rgbLightGfx; } }

    public syvelinIGui3dBaseController baseGfx { get { return _rgbLightGfx; } }
    public string referenceID { get { if (_rgbLightNode != null) return _rgbLightNode.reference; else return "-1"; } }
    public Base nodeBase { get { return _rgbLightNode; } }
    #endregion;

    #region initialisation
    public rgbLightMVController(RGBLight rgbLightNode, IEveClientController eve, syvelinIGui3dEveRowRGBProController rgbLightGfx,
                                syvelin.Unity.ResourcesManager m_resources, Icon iconPopUp, bool isListViewCmp = false)
    {
        _rgbLightNode = rgbLightNode;
        _eve = eve;
        _rgbLightGfx = rgbLightGfx;

        onChangeEditMode(msUtility.editMode);
        msUtility.onChangeEditMode += onChangeEditMode;

        if (_rgbLightNode != null && _rgbLightGfx != null)
        {
            _rgbLightGfx.baseItemRow.boldText = _rgbLightNode.boldText;
            // The row shows the colour opaque; the server holds it with no alpha.
            _rgbLightGfx.color = syvelinMathUtility.ColorFromUint32(_rgbLightNode.value | 0xFF000000);
            _rgbLightGfx.onColorChange += delegate (syvelinIGui3dEveRowRGBProController sender)
            {
                _rgbLightNode.SetValue(syvelinMathUtility.ColorUint32FromColor(sender.color) & 0x00FFFFFF);
            };
            _rgbLightGfx.onClickComponentCallback += onBuildOptions;

            _rgbLightNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            _rgbLightNode.onValueChangeCallback += onValueChangeCallback;
            _rgbLightNode.ComputeGuiBehaviour();
        }
    }
    #endregion;

    #region dispose
    public void Destroy()
    {
        msUtility.onChangeEditMode -= onChangeEditMode;
        if (_rgbLightNode != null)
        {
            _rgbLightNode.onValueChangeCallback -= onValueChangeCallback;
            _rgbLightNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }

        _eve = null;
        _rgbLightNode = null;
        _rgbLightGfx = null;
    }
    #endregion;

    public void UpdatePresentation()
    {
        if (_rgbLightGfx != null)
            _rgbLightGfx.Update();
    }

    private void onGuiBehaviourChangeCallback(Base sender)
    {
        _rgbLightGfx.IsHide = sender.isHide;
        _rgbLightGfx.IsDisable = sender.isDisable;
    }

    private void onValueChangeCallback(Base sender, EChanger eChanger)
    {
        if (!isValid())
            return;

        switch (eChanger)
        {
            case EChanger.Input:
                _rgbLightGfx.baseItemRow.isFeedbackBarVisible = sender.isWaitingResponse;
                _rgbLightGfx.color = syvelinMathUtility.ColorFromUint32(_rgbLightNode.value | 0xFF000000);
                break;
            case EChanger.Model:
                _eve.DispatchNodeValue(sender);
                _rgbLightGfx.baseItemRow.isFeedbackBarVisible = true;
                break;
        }
    }

    private void onChangeEditMode(EEditMode mode)
    {
        if (_rgbLightGfx == null)
            return;

        switch (mode)
        {
            case EEditMode.Normal:
            case EEditMode.Info:
            case EEditMode.Recording:
                _rgbLightGfx.isTimerMode = false;
                break;
            default:
                _rgbLightGfx.isTimerMode = true;
                break;
        }
    }

    private bool isValid()
    {
        return (_rgbLightGfx != null) && (_eve != null) && (_rgbLightNode != null);
    }

    private void onBuildOptions()
    {
        if (msUtility.editMode == EEditMode.EditUI)
        {
            editUIMVController editUIMVController = new editUIMVController(_rgbLightNode, _rgbLightGfx, true);
            editUIMVController.onRemoveClicked = (s) =>
            {
                _rgbLightNode.parent.RemoveChild(_rgbLightNode);
                _rgbLightGfx.IsHide = true;
            };
        }
    }
}
