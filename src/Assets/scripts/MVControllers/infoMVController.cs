/*
 * Binds one Info node to its row for display only. The constructor copies the bold-text flag and
 * the current value, then attaches handlers so later value changes and hide/disable changes reach
 * the row. A click on the row can open editing options. Destroy detaches the node handlers and
 * drops both references, after which UpdatePresentation does nothing.
 */
using syvelin.Eden;
using syvelin.Eden.SceneGraph;

// Shows an information node's value in its row, as the server sends it.
public class infoMVController : IBaseMVController
{
    #region member
    private Info _infoNode;
    private syvelinIGui3dEveRowInfoProController _infoGfx;
    #endregion

    #region IBaseMVController implementation
    public syvelinIGui3dBaseController baseGfx { get { return _infoGfx; } }
    /// <summary>
    /// Gives "-1" when no node is held, for example after Destroy.
    /// </summary>
    public string referenceID { get { if (_infoNode != null) return _infoNode.reference; return "-1"; } }
    public Base nodeBase { get { return _infoNode; } }
    #endregion

    public infoMVController(Info infoNode, IEveClientController eve, syvelinIGui3dEveRowInfoProController infoGfx)
    {
        _infoNode = infoNode;
        _infoGfx = infoGfx;

        if (_infoNode != null && _infoGfx != null)
        {
            _infoGfx.baseItemRow.boldText = _infoNode.boldText;
            // Shows the current value at once; the handler reads _infoNode and ignores its
            // arguments.
            onValueChangeCallback(_infoNode, EChanger.Unknown);
            _infoNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            _infoNode.onValueChangeCallback += onValueChangeCallback;
            _infoGfx.onClickComponentCallback += onBuildOptions;

            // Called after the hide/disable handler is attached, so whatever it reports reaches
            // the row.
            _infoNode.ComputeGuiBehaviour();
        }
    }

    #region IBaseMVController implementation
    public void Destroy()
    {
        if (_infoNode != null)
        {
            // Must come before the fields are nulled, because the handlers dereference both fields
            // unchecked.
            _infoNode.onValueChangeCallback -= onValueChangeCallback;
            _infoNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }

        _infoNode = null;
        _infoGfx = null;
    }

    public void UpdatePresentation()
    {
        if (_infoGfx != null)
        {
            _infoGfx.Update();
        }
    }
    #endregion

    private void onGuiBehaviourChangeCallback(Base sender)
    {
        _infoGfx.IsHide = sender.isHide;
        _infoGfx.IsDisable = sender.isDisable;
    }

    private void onValueChangeCallback(Base sender, EChanger eChanger)
    {
        // The value is copied as the node holds it, with no formatting or conversion here.
        _infoGfx.value = _infoNode.value;
        _infoGfx.Update();
    }

    private void onBuildOptions()
    {
        // Options exist only in EditUI. Remove detaches the node from its parent and hides the
        // row, leaving this controller in place.
        switch (msUtility.editMode)
        {
            case EEditMode.EditUI:
                editUIMVController editControl = new editUIMVController(_infoNode, _infoGfx, true);
                editControl.onRemoveClicked = delegate(editUIMVController sender)
                {
                    _infoNode.parent.RemoveChild(_infoNode);
                    _infoGfx.IsHide = true;
                };
                break;
        }
    }
}
