/*
 * Binds a Dimmer node to a row that has both a switch and a level. The switch mirrors the power
 * child, with any nonzero value shown as on, and the level mirrors the intensity child. User
 * changes write 1 or 0 to power and the row's value to intensity. Both children share one value
 * handler, which redraws both controls on Input and sends the changed child to the eve controller
 * on Model. Destroy unhooks both children, the behaviour handler and the edit-mode handler, then
 * clears the fields.
 */
using syvelin.Eden;
using syvelin.Eden.SceneGraph;

public class widgetDimmerMVController : IBaseMVController
{
    #region member node
    private Dimmer _dimmerNode;
    private IEveClientController _eve;
    #endregion;

    #region member component
    private syvelinIGui3dEveRowWidgetDimmerProController _dimmerGfx;
    #endregion;

    #region property
    public Dimmer DimmerNode { get { return _dimmerNode; } }
    public IEveClientController Eve { get { return _eve; } }
    public syvelinIGui3dEveRowWidgetDimmerProController DimmerGfx { get { return _dimmerGfx; } }

    public syvelinIGui3dBaseController baseGfx { get { return _dimmerGfx; } }
    public string referenceID { get { if (_dimmerNode != null) return _dimmerNode.reference; else return "-1"; } }
    public Base nodeBase { get { return _dimmerNode; } }
    #endregion;

    #region initialisation
    public widgetDimmerMVController(Dimmer dimmerNode, IEveClientController eve, syvelinIGui3dEveRowWidgetDimmerProController dimmerGfx)
    {
        _dimmerNode = dimmerNode;
        _eve = eve;
        _dimmerGfx = dimmerGfx;

        onChangeEditMode(msUtility.editMode);

        if (_dimmerNode != null && _dimmerGfx != null)
        {
            _dimmerGfx.baseItemRow.boldText = _dimmerNode.boldText;
            // Power is shown as on for any nonzero value.
            _dimmerGfx.SetSwitchState(_dimmerNode.power.value != 0);
            _dimmerGfx.Value = _dimmerNode.intensity.value;
            // The switch event carries the switch row type as its sender; only its SwitchValue is
            // read.
            _dimmerGfx.onSwitchChangeValue += delegate (syvelinIGui3dEveRowSwitchProController sender)
            {
                _dimmerNode.power.SetValue(sender.SwitchValue ? 1 : 0);
            };
            _dimmerGfx.onValueChange += delegate (syvelinIGui3dEveRowWidgetDimmerProController sender)
            {
                _dimmerNode.intensity.SetValue(sender.Value);
            };
            _dimmerGfx.onClickComponentCallback += onBuildOptions;

            _dimmerNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            // Both children report to the same handler, so a change to either one redraws the
            // whole row.
            _dimmerNode.power.onValueChangeCallback += onValueChangeCallback;
            _dimmerNode.intensity.onValueChangeCallback += onValueChangeCallback;
            _dimmerNode.ComputeGuiBehaviour();
        }
        msUtility.onChangeEditMode += onChangeEditMode;
    }
    #endregion;

    #region dispose
    public void Destroy()
    {
        msUtility.onChangeEditMode -= onChangeEditMode;
        if (_dimmerNode != null)
        {
            _dimmerNode.power.onValueChangeCallback -= onValueChangeCallback;
            _dimmerNode.intensity.onValueChangeCallback -= onValueChangeCallback;
            _dimmerNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }

        _eve = null;
        _dimmerNode = null;
        _dimmerGfx = null;
    }
    #endregion;

    public void UpdatePresentation()
    {
        if (_dimmerGfx != null)
            _dimmerGfx.Update();
    }

    private void onGuiBehaviourChangeCallback(Base sender)
    {
        _dimmerGfx.IsHide = sender.isHide;
        _dimmerGfx.IsDisable = sender.isDisable;
    }

    // The power and the intensity both come here.
    private void onValueChangeCallback(Base sender, EChanger eChanger)
    {
        if (!isValid())
            return;

        switch (eChanger)
        {
            case EChanger.Input:
                // The bar stays up while either child waits for a response; for example, power
                // answered but intensity pending keeps it visible.
                _dimmerGfx.baseItemRow.isFeedbackBarVisible = _dimmerNode.power.isWaitingResponse || _dimmerNode.intensity.isWaitingResponse;
                // Both controls are redrawn, whichever child changed.
                _dimmerGfx.SetSwitchState(_dimmerNode.power.value != 0);
                _dimmerGfx.Value = _dimmerNode.intensity.value;
                break;
            case EChanger.Model:
                // The sender is the child that changed, power or intensity, so that child, not the
                // dimmer, is passed to the eve controller.
                _eve.DispatchNodeValue(sender);
                _dimmerGfx.baseItemRow.isFeedbackBarVisible = true;
                break;
        }
    }

    private void onChangeEditMode(EEditMode mode)
    {
        if (_dimmerGfx == null)
            return;

        switch (mode)
        {
            case EEditMode.Normal:
            case EEditMode.Info:
            case EEditMode.Recording:
                _dimmerGfx.isTimerMode = false;
                break;
            default:
                _dimmerGfx.isTimerMode = true;
                break;
        }
    }

    private bool isValid()
    {
        // Destroy nulls all three, so child callbacks arriving after it return early.
        return (_dimmerGfx != null) && (_eve != null) && (_dimmerNode != null);
    }

    private void onBuildOptions()
    {
        if (msUtility.editMode == EEditMode.EditUI)
        {
            editUIMVController editUIMVController = new editUIMVController(_dimmerNode, _dimmerGfx, true);
            editUIMVController.onRemoveClicked = (s) =>
            {
                // Removal detaches the whole dimmer from its parent and hides the row.
                _dimmerNode.parent.RemoveChild(_dimmerNode);
                _dimmerGfx.IsHide = true;
            };
        }
    }
}
