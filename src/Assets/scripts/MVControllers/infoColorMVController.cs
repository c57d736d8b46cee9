/*
 * Binds one InfoColor scene node to its row for display only. The constructor copies the node's
 * bold-text flag and paints the node's current colour. It then attaches handlers, so later value
 * changes repaint the row, hide and disable changes follow the node, and a click on the row can
 * open editing options. Destroy detaches the node handlers and drops both references, after which
 * UpdatePresentation does nothing.
 */
using syvelin.Eden;
using syvelin.Eden.SceneGraph;
using UnityEngine;

// Shows an information node's value in its row by the colour of the threshold that the value reaches.
public class infoColorMVController : IBaseMVController
{
    #region member
    private InfoColor _infoColorNode;
    private syvelinIGui3dEveRowInfoColorProController _infoColorGfx;
    #endregion

    #region IBaseMVController implementation
    public syvelinIGui3dBaseController baseGfx { get { return _infoColorGfx; } }
    /// <summary>
    /// Gives "-1" when no node is held, which is also the case after Destroy.
    /// </summary>
    public string referenceID { get { if (_infoColorNode != null) return _infoColorNode.reference; return "-1"; } }
    public Base nodeBase { get { return _infoColorNode; } }
    #endregion

    public infoColorMVController(InfoColor infoColorNode, IEveClientController eve, syvelinIGui3dEveRowInfoColorProController infoColorGfx)
    {
        _infoColorNode = infoColorNode;
        _infoColorGfx = infoColorGfx;

        if (_infoColorNode != null && _infoColorGfx != null)
        {
            _infoColorGfx.baseItemRow.boldText = _infoColorNode.boldText;
            // Called directly so the row shows the node's colour before any change event arrives;
            // the handler ignores both of its arguments.
            onValueChangeCallback(_infoColorNode, EChanger.Unknown);
            _infoColorNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            _infoColorNode.onValueChangeCallback += onValueChangeCallback;
            _infoColorGfx.onClickComponentCallback += onBuildOptions;

            // Runs last, after onGuiBehaviourChangeCallback is attached, so any hide or disable
            // state it reports reaches the row.
            _infoColorNode.ComputeGuiBehaviour();
        }
    }

    #region IBaseMVController implementation
    public void Destroy()
    {
        if (_infoColorNode != null)
        {
            // Detaching has to happen before the fields are nulled, because both handlers use
            // _infoColorNode and _infoColorGfx without null checks.
            _infoColorNode.onValueChangeCallback -= onValueChangeCallback;
            _infoColorNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }

        _infoColorNode = null;
        _infoColorGfx = null;
    }

    public void UpdatePresentation()
    {
        if (_infoColorGfx != null)
        {
            _infoColorGfx.Update();
        }
    }
    #endregion

    private void onGuiBehaviourChangeCallback(Base sender)
    {
        _infoColorGfx.IsHide = sender.isHide;
        _infoColorGfx.IsDisable = sender.isDisable;
    }

    private void onValueChangeCallback(Base sender, EChanger eChanger)
    {
        // All four channels are copied across; for example, a node colour of r 255, g 0, b 0, a
        // 128 becomes Color32(255, 0, 0, 128).
        ColorByte color = _infoColorNode.GetColor();
        _infoColorGfx.color = new Color32(color.r, color.g, color.b, color.a);
        _infoColorGfx.Update();
    }

    private void onBuildOptions()
    {
        // Only EditUI opens options, and a click in any other mode does nothing. Remove takes the
        // node out of its parent and hides the row, but it does not destroy this controller.
        switch (msUtility.editMode)
        {
            case EEditMode.EditUI:
                editUIMVController editControl = new editUIMVController(_infoColorNode, _infoColorGfx, true);
                editControl.onRemoveClicked = delegate(editUIMVController sender)
                {
                    _infoColorNode.parent.RemoveChild(_infoColorNode);
                    _infoColorGfx.IsHide = true;
                };
                break;
        }
    }
}
