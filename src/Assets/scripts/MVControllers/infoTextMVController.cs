/*
 * Binds one InfoText node to a colour-text row for display only. The constructor copies the
 * bold-text flag and the node's current text, then attaches handlers so later text changes and
 * hide/disable changes reach the row. A click on the row can open editing options. Destroy
 * detaches the node handlers and clears both references, after which UpdatePresentation is a
 * no-op.
 */
using syvelin.Eden;
using syvelin.Eden.SceneGraph;

// Shows an information text in its row, as the server sends it.
public class infoTextMVController : IBaseMVController
{
    #region member
    private InfoText _infoTextNode;
    private syvelinIGui3dEveRowInfoColorTextProController _infoTextGfx;
    #endregion

    #region IBaseMVController implementation
    public syvelinIGui3dBaseController baseGfx { get { return _infoTextGfx; } }
    /// <summary>
    /// Falls back to "-1" when no node is held, as happens after Destroy.
    /// </summary>
    public string referenceID { get { if (_infoTextNode != null) return _infoTextNode.reference; return "-1"; } }
    public Base nodeBase { get { return _infoTextNode; } }
    #endregion

    public infoTextMVController(InfoText infoTextNode, IEveClientController eve, syvelinIGui3dEveRowInfoColorTextProController infoTextGfx)
    {
        _infoTextNode = infoTextNode;
        _infoTextGfx = infoTextGfx;

        if (_infoTextNode != null && _infoTextGfx != null)
        {
            _infoTextGfx.baseItemRow.boldText = _infoTextNode.boldText;
            // Fills the row before any change event fires; the handler reads the field and ignores
            // the sender and changer it is given.
            onValueChangeCallback(_infoTextNode, EChanger.Unknown);
            _infoTextNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            _infoTextNode.onValueChangeCallback += onValueChangeCallback;
            _infoTextGfx.onClickComponentCallback += onBuildOptions;

            // Placed after the handler attachments so any hide or disable state it reports is
            // applied to the row.
            _infoTextNode.ComputeGuiBehaviour();
        }
    }

    #region IBaseMVController implementation
    public void Destroy()
    {
        if (_infoTextNode != null)
        {
            // The handlers use _infoTextNode and _infoTextGfx without null checks, so they are
            // detached before those fields are cleared.
            _infoTextNode.onValueChangeCallback -= onValueChangeCallback;
            _infoTextNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }

        _infoTextNode = null;
        _infoTextGfx = null;
    }

    public void UpdatePresentation()
    {
        if (_infoTextGfx != null)
        {
            _infoTextGfx.Update();
        }
    }
    #endregion

    private void onGuiBehaviourChangeCallback(Base sender)
    {
        _infoTextGfx.IsHide = sender.isHide;
        _infoTextGfx.IsDisable = sender.isDisable;
    }

    private void onValueChangeCallback(Base sender, EChanger eChanger)
    {
        // The node's value is passed to the row unchanged, and Update redraws it.
        _infoTextGfx.value = _infoTextNode.value;
        _infoTextGfx.Update();
    }

    private void onBuildOptions()
    {
        // In any mode other than EditUI a click does nothing. Remove takes the node out of its
        // parent and only hides the row.
        switch (msUtility.editMode)
        {
            case EEditMode.EditUI:
                editUIMVController editControl = new editUIMVController(_infoTextNode, _infoTextGfx, true);
                editControl.onRemoveClicked = delegate(editUIMVController sender)
                {
                    _infoTextNode.parent.RemoveChild(_infoTextNode);
                    _infoTextGfx.IsHide = true;
                };
                break;
        }
    }
}
