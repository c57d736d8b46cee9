/*
 * Binds a Thermostat node to a tuner row. The row's Value mirrors the node's value, and a value
 * the user sets goes back through SetValue. The constructor binds only when both node and row are
 * given, while the edit-mode handler that sets the row's timer mode is always hooked. Node changes
 * redraw the row on Input and go to the eve controller on Model. Destroy unhooks the node and
 * edit-mode handlers and nulls the fields, so later callbacks return early through isValid.
 */
using syvelin.Eden;
using syvelin.Eden.SceneGraph;

public class thermostatMVController : IBaseMVController
{
    #region member node
    private Thermostat _thermostatNode;
    private IEveClientController _eve;
    #endregion;

    #region member component
    private syvelinIGui3dEveRowTunerProController _thermostatGfx;
    #endregion;

    #region property
    public Thermostat ThermostatNode { get { return _thermostatNode; } }
    public IEveClientController Eve { get { return _eve; } }
    public syvelinIGui3dEveRowTunerProController ThermostatGfx { get { return _thermostatGfx; } }

    public syvelinIGui3dBaseController baseGfx { get { return _thermostatGfx; } }
    /// <summary>
    /// Gives "-1" when there is no node, including after Destroy.
    /// </summary>
    public string referenceID { get { if (_thermostatNode != null) return _thermostatNode.reference; else return "-1"; } }
    public Base nodeBase { get { return _thermostatNode; } }
    #endregion;

    #region initialisation
    public thermostatMVController(Thermostat thermostatNode, IEveClientController eve, syvelinIGui3dEveRowTunerProController thermostatGfx)
    {
        _thermostatNode = thermostatNode;
        _eve = eve;
        _thermostatGfx = thermostatGfx;

        onChangeEditMode(msUtility.editMode);

        if (_thermostatNode != null && _thermostatGfx != null)
        {
            _thermostatGfx.baseItemRow.boldText = _thermostatNode.boldText;
            // The initial value is written before the row's value handler is added, so this first
            // value cannot go back to the node through it.
            _thermostatGfx.Value = _thermostatNode.value;
            _thermostatGfx.onValueChange += delegate (syvelinIGui3dEveRowTunerProController sender)
            {
                _thermostatNode.SetValue(sender.Value);
            };
            _thermostatGfx.onClickComponentCallback += onBuildOptions;

            _thermostatNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            _thermostatNode.onValueChangeCallback += onValueChangeCallback;
            // Called once both node handlers are attached, so any hide or disable result it raises
            // reaches the row.
            _thermostatNode.ComputeGuiBehaviour();
        }
        msUtility.onChangeEditMode += onChangeEditMode;
    }
    #endregion;

    #region dispose
    public void Destroy()
    {
        msUtility.onChangeEditMode -= onChangeEditMode;
        if (_thermostatNode != null)
        {
            _thermostatNode.onValueChangeCallback -= onValueChangeCallback;
            _thermostatNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }

        _eve = null;
        _thermostatNode = null;
        _thermostatGfx = null;
    }
    #endregion;

    public void UpdatePresentation()
    {
        if (_thermostatGfx != null)
            _thermostatGfx.Update();
    }

    private void onGuiBehaviourChangeCallback(Base sender)
    {
        _thermostatGfx.IsHide = sender.isHide;
        _thermostatGfx.IsDisable = sender.isDisable;
    }

    private void onValueChangeCallback(Base sender, EChanger eChanger)
    {
        if (!isValid())
            return;

        switch (eChanger)
        {
            case EChanger.Input:
                // The bar shows while the node still waits for a response; the row value is then
                // taken from the node.
                _thermostatGfx.baseItemRow.isFeedbackBarVisible = sender.isWaitingResponse;
                _thermostatGfx.Value = _thermostatNode.value;
                break;
            case EChanger.Model:
                // Model changes are sent on to the eve controller and the bar is shown, without
                // redrawing the value.
                _eve.DispatchNodeValue(sender);
                _thermostatGfx.baseItemRow.isFeedbackBarVisible = true;
                break;
        }
    }

    private void onChangeEditMode(EEditMode mode)
    {
        if (_thermostatGfx == null)
            return;

        switch (mode)
        {
            case EEditMode.Normal:
            case EEditMode.Info:
            case EEditMode.Recording:
                _thermostatGfx.isTimerMode = false;
                break;
            default:
                _thermostatGfx.isTimerMode = true;
                break;
        }
    }

    private bool isValid()
    {
        return (_thermostatGfx != null) && (_eve != null) && (_thermostatNode != null);
    }

    private void onBuildOptions()
    {
        if (msUtility.editMode == EEditMode.EditUI)
        {
            // Only in EditUI mode does a row click build the edit controller; other modes ignore
            // the click.
            editUIMVController editUIMVController = new editUIMVController(_thermostatNode, _thermostatGfx, true);
            editUIMVController.onRemoveClicked = (s) =>
            {
                _thermostatNode.parent.RemoveChild(_thermostatNode);
                // Removal detaches the node from its parent before hiding the row.
                _thermostatGfx.IsHide = true;
            };
        }
    }
}
