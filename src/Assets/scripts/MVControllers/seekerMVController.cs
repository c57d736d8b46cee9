/*
 * Binds a Seeker node to its row. The constructor copies the node's bold text and value into the
 * row and hooks node, row and edit-mode events, then asks the node to compute its hide and disable
 * state. A seek tap sets the node's value to the step. The node's value callback then sends
 * model-side changes to the eve controller and redraws the row. Destroy drops the node and
 * edit-mode handlers and clears the fields, so it should be called before the controller is
 * dropped.
 */
using syvelin.Eden;
using syvelin.Eden.SceneGraph;

// Shows a seeker in its row: a tap on its back or forward button seeks that way (value -1 or 1), which the row shows.
public class seekerMVController : IBaseMVController
{
    #region member
    private Seeker _seekerNode;
    private IEveClientController _eve;
    private syvelinIGui3dEveRowSeekerProController _seekerGfx;
    #endregion

    #region IBaseMVController implementation
    public syvelinIGui3dBaseController baseGfx { get { return _seekerGfx; } }
    /// <summary>
    /// Falls back to "-1" when no node was given or after Destroy cleared it.
    /// </summary>
    public string referenceID { get { if (_seekerNode != null) return _seekerNode.reference; return "-1"; } }
    public Base nodeBase { get { return _seekerNode; } }
    #endregion

    public seekerMVController(Seeker seekerNode, IEveClientController eve, syvelinIGui3dEveRowSeekerProController seekerGfx)
    {
        _seekerNode = seekerNode;
        _eve = eve;
        _seekerGfx = seekerGfx;

        // Runs before the null check, so the row's timer mode is set even when there is no node to
        // bind.
        onChangeEditMode(msUtility.editMode);

        if (_seekerNode != null && _seekerGfx != null)
        {
            _seekerGfx.baseItemRow.boldText = _seekerNode.boldText;
            showValue();
            _seekerNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            _seekerNode.onValueChangeCallback += onValueChangeCallback;
            _seekerGfx.onClickComponentCallback += onBuildOptions;
            // Assigned, not added, so this replaces any seek handler already on the row.
            _seekerGfx.onSeek = delegate(int step) { _seekerNode.SetValue(step); };

            // Called after the handlers above are attached, so any behaviour callback it raises
            // reaches this controller.
            _seekerNode.ComputeGuiBehaviour();
        }
        msUtility.onChangeEditMode += onChangeEditMode;
    }

    #region IBaseMVController implementation
    public void Destroy()
    {
        msUtility.onChangeEditMode -= onChangeEditMode;
        if (_seekerNode != null)
        {
            _seekerNode.onValueChangeCallback -= onValueChangeCallback;
            _seekerNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }

        _eve = null;
        _seekerNode = null;
        _seekerGfx = null;
    }

    public void UpdatePresentation()
    {
        if (_seekerGfx != null)
        {
            _seekerGfx.Update();
        }
    }
    #endregion

    private void onGuiBehaviourChangeCallback(Base sender)
    {
        _seekerGfx.IsHide = sender.isHide;
        _seekerGfx.IsDisable = sender.isDisable;
    }

    private void onValueChangeCallback(Base sender, EChanger eChanger)
    {
        // Only model-side changes go to the eve controller, but every change, whatever its source,
        // redraws the row.
        if (eChanger == EChanger.Model)
        {
            _eve.DispatchNodeValue(sender);
        }
        showValue();
    }

    private void showValue()
    {
        _seekerGfx.direction = _seekerNode.value;
        _seekerGfx.Update();
    }

    // The buttons give way to the row's options in every mode but Normal, Info and Recording.
    private void onChangeEditMode(EEditMode mode)
    {
        if (_seekerGfx != null)
        {
            _seekerGfx.isTimerMode = mode != EEditMode.Normal && mode != EEditMode.Info && mode != EEditMode.Recording;
        }
    }

    private void onBuildOptions()
    {
        switch (msUtility.editMode)
        {
            case EEditMode.EditUI:
                editUIMVController editControl = new editUIMVController(_seekerNode, _seekerGfx, true);
                editControl.onRemoveClicked = delegate(editUIMVController sender)
                {
                    _seekerNode.parent.RemoveChild(_seekerNode);
                    _seekerGfx.IsHide = true;
                };
                break;
        }
    }
}
