/*
 * Binds one Pulse node to its row in both directions. The row's press and release write 1 and 0 to
 * the node. Every value change redraws the pressed state, and changes marked EChanger.Model are
 * also passed to _eve.DispatchNodeValue. From construction until Destroy the controller listens to
 * msUtility.onChangeEditMode, so the row's timer mode follows the app-wide edit mode.
 */
using syvelin.Eden;
using syvelin.Eden.SceneGraph;

// Shows a pulse in its row: 1 while its button is held down, 0 once it is let go.
public class pulseMVController : IBaseMVController
{
    #region member
    private Pulse _pulseNode;
    private IEveClientController _eve;
    private syvelinIGui3dEveRowPulseProController _pulseGfx;
    #endregion

    #region IBaseMVController implementation
    public syvelinIGui3dBaseController baseGfx { get { return _pulseGfx; } }
    public string referenceID { get { if (_pulseNode != null) return _pulseNode.reference; return "-1"; } }
    public Base nodeBase { get { return _pulseNode; } }
    #endregion

    public pulseMVController(Pulse pulseNode, IEveClientController eve, syvelinIGui3dEveRowPulseProController pulseGfx)
    {
        _pulseNode = pulseNode;
        _eve = eve;
        _pulseGfx = pulseGfx;

        // Applied before the null check; onChangeEditMode skips a null row itself, then runs again
        // on each mode change.
        onChangeEditMode(msUtility.editMode);

        if (_pulseNode != null && _pulseGfx != null)
        {
            _pulseGfx.baseItemRow.boldText = _pulseNode.boldText;
            // Draws the node's current state before any change event arrives.
            showValue();
            _pulseNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            _pulseNode.onValueChangeCallback += onValueChangeCallback;
            _pulseGfx.onClickComponentCallback += onBuildOptions;
            // A press writes 1 and a release writes 0, so the node holds 1 only for as long as the
            // button is held.
            _pulseGfx.onPulse = delegate(bool pressed) { _pulseNode.SetValue(pressed ? 1 : 0); };

            // Comes after the handler attachments so any hide or disable state it reports is
            // applied to the row.
            _pulseNode.ComputeGuiBehaviour();
        }
        // Attached even if the node or the row is null, which is why Destroy detaches it
        // unconditionally.
        msUtility.onChangeEditMode += onChangeEditMode;
    }

    #region IBaseMVController implementation
    public void Destroy()
    {
        msUtility.onChangeEditMode -= onChangeEditMode;
        if (_pulseNode != null)
        {
            // Removed before the fields are cleared, because the handlers dereference _pulseNode,
            // _pulseGfx and _eve unchecked.
            _pulseNode.onValueChangeCallback -= onValueChangeCallback;
            _pulseNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }

        _eve = null;
        _pulseNode = null;
        _pulseGfx = null;
    }

    public void UpdatePresentation()
    {
        if (_pulseGfx != null)
        {
            _pulseGfx.Update();
        }
    }
    #endregion

    private void onGuiBehaviourChangeCallback(Base sender)
    {
        _pulseGfx.IsHide = sender.isHide;
        _pulseGfx.IsDisable = sender.isDisable;
    }

    private void onValueChangeCallback(Base sender, EChanger eChanger)
    {
        // Only Model changes are dispatched; every changer, Input and Unknown included, still
        // redraws the row.
        if (eChanger == EChanger.Model)
        {
            _eve.DispatchNodeValue(sender);
        }
        showValue();
    }

    private void showValue()
    {
        // Any non-zero value shows as pressed, so a value of 2 draws the same as 1.
        _pulseGfx.isPressed = _pulseNode.value != 0;
        _pulseGfx.Update();
    }

    // The button gives way to the row's options in every mode but Normal, Info and Recording.
    private void onChangeEditMode(EEditMode mode)
    {
        if (_pulseGfx != null)
        {
            // For example, EditUI gives true, while Recording gives false.
            _pulseGfx.isTimerMode = mode != EEditMode.Normal && mode != EEditMode.Info && mode != EEditMode.Recording;
        }
    }

    private void onBuildOptions()
    {
        // Options open only in EditUI. Remove detaches the node from its parent and hides the row
        // without destroying this controller.
        switch (msUtility.editMode)
        {
            case EEditMode.EditUI:
                editUIMVController editControl = new editUIMVController(_pulseNode, _pulseGfx, true);
                editControl.onRemoveClicked = delegate(editUIMVController sender)
                {
                    _pulseNode.parent.RemoveChild(_pulseNode);
                    _pulseGfx.IsHide = true;
                };
                break;
        }
    }
}
