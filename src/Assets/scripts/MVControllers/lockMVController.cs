/*
 * Binds one Lock node to its row in both directions. The row's lock button writes a new value to
 * the node. Every value change, whatever its source, redraws the open state, and changes marked
 * EChanger.Model are also handed to _eve.DispatchNodeValue. From construction until Destroy the
 * controller follows msUtility.onChangeEditMode, so the row's timer mode tracks the app-wide edit
 * mode.
 */
using syvelin.Eden;
using syvelin.Eden.SceneGraph;

// Shows a lock in its row, open (value 1) or closed (0); a tap on the row's button turns it the other way.
public class lockMVController : IBaseMVController
{
    #region member
    private Lock _lockNode;
    private IEveClientController _eve;
    private syvelinIGui3dEveRowLockProController _lockGfx;
    #endregion

    #region IBaseMVController implementation
    public syvelinIGui3dBaseController baseGfx { get { return _lockGfx; } }
    public string referenceID { get { if (_lockNode != null) return _lockNode.reference; return "-1"; } }
    public Base nodeBase { get { return _lockNode; } }
    #endregion

    public lockMVController(Lock lockNode, IEveClientController eve, syvelinIGui3dEveRowLockProController lockGfx)
    {
        _lockNode = lockNode;
        _eve = eve;
        _lockGfx = lockGfx;

        // Applied once before the null check, then again on every mode change; onChangeEditMode
        // itself skips a null row.
        onChangeEditMode(msUtility.editMode);

        if (_lockNode != null && _lockGfx != null)
        {
            _lockGfx.baseItemRow.boldText = _lockNode.boldText;
            showValue();
            _lockNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            _lockNode.onValueChangeCallback += onValueChangeCallback;
            _lockGfx.onClickComponentCallback += onBuildOptions;
            // Toggles the value: 0 becomes 1, and any other value, such as 1 or 2, becomes 0. This
            // matches showValue, which treats every non-zero value as open.
            _lockGfx.onLockClick = delegate { _lockNode.SetValue(_lockNode.value == 0 ? 1 : 0); };

            // Runs after the handlers are attached so any hide or disable state it reports reaches
            // the row.
            _lockNode.ComputeGuiBehaviour();
        }
        // Subscribed even when the node or the row is null, which is why Destroy unsubscribes
        // before its own null check.
        msUtility.onChangeEditMode += onChangeEditMode;
    }

    #region IBaseMVController implementation
    public void Destroy()
    {
        msUtility.onChangeEditMode -= onChangeEditMode;
        if (_lockNode != null)
        {
            // Detached before the fields are nulled, because the handlers use _lockNode, _lockGfx
            // and _eve unchecked.
            _lockNode.onValueChangeCallback -= onValueChangeCallback;
            _lockNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }

        _eve = null;
        _lockNode = null;
        _lockGfx = null;
    }

    public void UpdatePresentation()
    {
        if (_lockGfx != null)
        {
            _lockGfx.Update();
        }
    }
    #endregion

    private void onGuiBehaviourChangeCallback(Base sender)
    {
        _lockGfx.IsHide = sender.isHide;
        _lockGfx.IsDisable = sender.isDisable;
    }

    private void onValueChangeCallback(Base sender, EChanger eChanger)
    {
        // Only changes marked Model go out through _eve; a change from any source still redraws
        // the row.
        if (eChanger == EChanger.Model)
        {
            _eve.DispatchNodeValue(sender);
        }
        showValue();
    }

    private void showValue()
    {
        _lockGfx.isOpen = _lockNode.value != 0;
        _lockGfx.Update();
    }

    // The button gives way to the row's options in every mode but Normal, Info and Recording.
    private void onChangeEditMode(EEditMode mode)
    {
        if (_lockGfx != null)
        {
            // For example, EditUI gives true and Info gives false.
            _lockGfx.isTimerMode = mode != EEditMode.Normal && mode != EEditMode.Info && mode != EEditMode.Recording;
        }
    }

    private void onBuildOptions()
    {
        switch (msUtility.editMode)
        {
            case EEditMode.EditUI:
                // Only EditUI opens options. Remove takes the node out of its parent and hides the
                // row, but leaves this controller alive.
                editUIMVController editControl = new editUIMVController(_lockNode, _lockGfx, true);
                editControl.onRemoveClicked = delegate(editUIMVController sender)
                {
                    _lockNode.parent.RemoveChild(_lockNode);
                    _lockGfx.IsHide = true;
                };
                break;
        }
    }
}
