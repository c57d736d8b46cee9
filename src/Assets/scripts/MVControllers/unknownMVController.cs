/*
 * Binds any node to a plain row. It tracks only the hide and disable state and, in EditUI mode,
 * offers removal; it takes no part in value changes or edit-mode events. Destroy unhooks the
 * behaviour handler and clears both fields.
 */
using syvelin.Eden;
using syvelin.Eden.SceneGraph;

// Shows a node that no other row kind can show as a plain row with its name.
public class unknownMVController : IBaseMVController
{
    #region member
    private Base _node;
    private syvelinIGui3dEveRowProController _rowGfx;
    #endregion

    #region IBaseMVController implementation
    public syvelinIGui3dBaseController baseGfx { get { return _rowGfx; } }
    /// <summary>
    /// Falls back to "-1" when there is no node, as after Destroy.
    /// </summary>
    public string referenceID { get { if (_node != null) return _node.reference; return "-1"; } }
    public Base nodeBase { get { return _node; } }
    #endregion

    public unknownMVController(Base node, IEveClientController eve, syvelinIGui3dEveRowProController rowGfx)
    {
        _node = node;
        _rowGfx = rowGfx;

        if (_node != null && _rowGfx != null)
        {
            _rowGfx.baseItemRow.boldText = _node.boldText;
            _node.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            _rowGfx.onClickComponentCallback += onBuildOptions;

            // Called after the behaviour handler is attached, so any callback it raises updates
            // the row.
            _node.ComputeGuiBehaviour();
        }
    }

    #region IBaseMVController implementation
    public void Destroy()
    {
        if (_node != null)
        {
            _node.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }

        _node = null;
        _rowGfx = null;
    }

    public void UpdatePresentation()
    {
        if (_rowGfx != null)
        {
            _rowGfx.Update();
        }
    }
    #endregion

    private void onGuiBehaviourChangeCallback(Base sender)
    {
        // Copies the node's hide and disable flags straight onto the row.
        _rowGfx.IsHide = sender.isHide;
        _rowGfx.IsDisable = sender.isDisable;
    }

    private void onBuildOptions()
    {
        switch (msUtility.editMode)
        {
            case EEditMode.EditUI:
                // Only EditUI mode builds the edit controller; its remove action detaches the node
                // from its parent and hides the row.
                editUIMVController editControl = new editUIMVController(_node, _rowGfx, true);
                editControl.onRemoveClicked = delegate(editUIMVController sender)
                {
                    _node.parent.RemoveChild(_node);
                    _rowGfx.IsHide = true;
                };
                break;
        }
    }
}
