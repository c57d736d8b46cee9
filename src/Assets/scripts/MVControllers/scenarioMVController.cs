/*
 * Binds one Scenario node to its row in both directions. The row's run button writes 1 to the
 * node. Every value change redraws the active state, and changes marked EChanger.Model are also
 * passed to _eve.DispatchNodeValue. From construction until Destroy the controller listens to
 * msUtility.onChangeEditMode, so the row's timer mode follows the app-wide edit mode.
 */
using syvelin.Eden;
using syvelin.Eden.SceneGraph;

// Shows a scenario in its row, active while its value is not 0; a tap on the row's button runs it (value 1).
public class scenarioMVController : IBaseMVController
{
    #region member
    private Scenario _scenarioNode;
    private IEveClientController _eve;
    private syvelinIGui3dEveRowScenarioProController _scenarioGfx;
    #endregion

    #region IBaseMVController implementation
    public syvelinIGui3dBaseController baseGfx { get { return _scenarioGfx; } }
    /// <summary>
    /// Gives "-1" when no node is held, which is also true after Destroy.
    /// </summary>
    public string referenceID { get { if (_scenarioNode != null) return _scenarioNode.reference; return "-1"; } }
    public Base nodeBase { get { return _scenarioNode; } }
    #endregion

    public scenarioMVController(Scenario scenarioNode, IEveClientController eve, syvelinIGui3dEveRowScenarioProController scenarioGfx)
    {
        _scenarioNode = scenarioNode;
        _eve = eve;
        _scenarioGfx = scenarioGfx;

        // Runs before the null check because onChangeEditMode tests the row itself; it then runs
        // again on every mode change.
        onChangeEditMode(msUtility.editMode);

        if (_scenarioNode != null && _scenarioGfx != null)
        {
            _scenarioGfx.baseItemRow.boldText = _scenarioNode.boldText;
            // Draws the node's current active state before any change event fires.
            showValue();
            _scenarioNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            _scenarioNode.onValueChangeCallback += onValueChangeCallback;
            _scenarioGfx.onClickComponentCallback += onBuildOptions;
            // Writes 1 on every tap instead of toggling, so a running scenario cannot be stopped
            // from this button.
            _scenarioGfx.onRunClick = delegate { _scenarioNode.SetValue(1); };

            // Called after the hide/disable handler is attached, so whatever it reports reaches
            // the row.
            _scenarioNode.ComputeGuiBehaviour();
        }
        // Attached even when the node or the row is null, which is why Destroy detaches it before
        // checking the node.
        msUtility.onChangeEditMode += onChangeEditMode;
    }

    #region IBaseMVController implementation
    public void Destroy()
    {
        msUtility.onChangeEditMode -= onChangeEditMode;
        if (_scenarioNode != null)
        {
            // Detached before the fields are nulled, because the handlers use _scenarioNode,
            // _scenarioGfx and _eve unchecked.
            _scenarioNode.onValueChangeCallback -= onValueChangeCallback;
            _scenarioNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }

        _eve = null;
        _scenarioNode = null;
        _scenarioGfx = null;
    }

    public void UpdatePresentation()
    {
        if (_scenarioGfx != null)
        {
            _scenarioGfx.Update();
        }
    }
    #endregion

    private void onGuiBehaviourChangeCallback(Base sender)
    {
        _scenarioGfx.IsHide = sender.isHide;
        _scenarioGfx.IsDisable = sender.isDisable;
    }

    private void onValueChangeCallback(Base sender, EChanger eChanger)
    {
        // Only Model changes are dispatched through _eve; every changer still redraws the row.
        if (eChanger == EChanger.Model)
        {
            _eve.DispatchNodeValue(sender);
        }
        showValue();
    }

    private void showValue()
    {
        // Any non-zero value shows as active, so 1 and 5 look the same and only 0 shows as
        // inactive.
        _scenarioGfx.isActive = _scenarioNode.value != 0;
        _scenarioGfx.Update();
    }

    // The button gives way to the row's options in every mode but Normal, Info and Recording.
    private void onChangeEditMode(EEditMode mode)
    {
        if (_scenarioGfx != null)
        {
            // For example, EditUI gives true and Info gives false.
            _scenarioGfx.isTimerMode = mode != EEditMode.Normal && mode != EEditMode.Info && mode != EEditMode.Recording;
        }
    }

    private void onBuildOptions()
    {
        // Options exist only in EditUI. Remove takes the node out of its parent and hides the row
        // while this controller stays alive.
        switch (msUtility.editMode)
        {
            case EEditMode.EditUI:
                editUIMVController editControl = new editUIMVController(_scenarioNode, _scenarioGfx, true);
                editControl.onRemoveClicked = delegate(editUIMVController sender)
                {
                    _scenarioNode.parent.RemoveChild(_scenarioNode);
                    _scenarioGfx.IsHide = true;
                };
                break;
        }
    }
}
