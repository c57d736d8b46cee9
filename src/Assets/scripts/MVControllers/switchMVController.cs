/*
 * Binds a Switch node to an on/off row. The node's integer value is shown as on whenever it is not
 * zero, and a toggle writes 1 or 0 back to it. Node changes redraw the switch on Input and are
 * sent to the eve controller on Model. Edit-mode changes flip the row's timer mode. Destroy
 * unhooks the node and edit-mode handlers and clears the fields.
 */
using syvelin.Eden;
using syvelin.Eden.SceneGraph;

public class switchMVController : IBaseMVController
{
    #region member node
    private Switch _switchNode;
    private IEveClientController _eve;
    #endregion;

    #region member component
    private syvelinIGui3dEveRowSwitchProController _switchGfx;
    #endregion;

    #region property
    public Switch SwitchNode { get { return _switchNode; } }
    public IEveClientController Eve { get { return _eve; } }
    public syvelinIGui3dEveRowSwitchProController SwitchGfx { get { return _switchGfx; } }

    public syvelinIGui3dBaseController baseGfx { get { return _switchGfx; } }
    public string referenceID { get { if (_switchNode != null) return _switchNode.reference; else return "-1"; } }
    public Base nodeBase { get { return _switchNode; } }
    #endregion;

    #region initialisation
    public switchMVController(Switch switchNode, IEveClientController eve, syvelinIGui3dEveRowSwitchProController switchGfx)
    {
        _switchNode = switchNode;
        _eve = eve;
        _switchGfx = switchGfx;

        // Timer mode is applied first and does not depend on the node being present.
        onChangeEditMode(msUtility.editMode);

        if (_switchNode != null && _switchGfx != null)
        {
            _switchGfx.baseItemRow.boldText = _switchNode.boldText;
            // Any nonzero value shows as on; for example, 2 turns the switch on just like 1.
            _switchGfx.SetSwitchState(_switchNode.value != 0);
            _switchGfx.onSwitchChangeValue += delegate (syvelinIGui3dEveRowSwitchProController sender)
            {
                // Only 1 or 0 is written from the row, whatever nonzero value the node held.
                _switchNode.SetValue(sender.SwitchValue ? 1 : 0);
            };
            _switchGfx.onClickComponentCallback += onBuildOptions;

            _switchNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            _switchNode.onValueChangeCallback += onValueChangeCallback;
            // Runs after both node handlers are attached, so any behaviour callback it raises
            // reaches the row.
            _switchNode.ComputeGuiBehaviour();
        }
        msUtility.onChangeEditMode += onChangeEditMode;
    }
    #endregion;

    #region dispose
    public void Destroy()
    {
        msUtility.onChangeEditMode -= onChangeEditMode;
        if (_switchNode != null)
        {
            _switchNode.onValueChangeCallback -= onValueChangeCallback;
            _switchNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }

        _eve = null;
        _switchNode = null;
        _switchGfx = null;
    }
    #endregion;

    public void UpdatePresentation()
    {
        if (_switchGfx != null)
            _switchGfx.Update();
    }

    private void onGuiBehaviourChangeCallback(Base sender)
    {
        _switchGfx.IsHide = sender.isHide;
        _switchGfx.IsDisable = sender.isDisable;
    }

    private void onValueChangeCallback(Base sender, EChanger eChanger)
    {
        if (!isValid())
            return;

        switch (eChanger)
        {
            case EChanger.Input:
                // The bar stays visible while the node waits for a response; the switch is then
                // redrawn from the node's value.
                _switchGfx.baseItemRow.isFeedbackBarVisible = sender.isWaitingResponse;
                _switchGfx.SetSwitchState(_switchNode.value != 0);
                break;
            case EChanger.Model:
                // A model change goes to the eve controller and the feedback bar is shown, leaving
                // the switch as it is.
                _eve.DispatchNodeValue(sender);
                _switchGfx.baseItemRow.isFeedbackBarVisible = true;
                break;
        }
    }

    private void onChangeEditMode(EEditMode mode)
    {
        if (_switchGfx == null)
            return;

        // Normal, Info and Recording clear timer mode; every other mode sets it.
        switch (mode)
        {
            case EEditMode.Normal:
            case EEditMode.Info:
            case EEditMode.Recording:
                _switchGfx.isTimerMode = false;
                break;
            default:
                _switchGfx.isTimerMode = true;
                break;
        }
    }

    private bool isValid()
    {
        return (_switchGfx != null) && (_eve != null) && (_switchNode != null);
    }

    private void onBuildOptions()
    {
        if (msUtility.editMode == EEditMode.EditUI)
        {
            editUIMVController editUIMVController = new editUIMVController(_switchNode, _switchGfx, true);
            // Removal takes the node out of its parent and hides the row.
            editUIMVController.onRemoveClicked = (s) =>
            {
                _switchNode.parent.RemoveChild(_switchNode);
                _switchGfx.IsHide = true;
            };
        }
    }
}
