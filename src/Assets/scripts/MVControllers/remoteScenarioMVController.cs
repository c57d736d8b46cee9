/*
 * Binds one RemoteScenario node to its row in both directions. The row's run button writes 1 to
 * the node. Every value change redraws the active state, and changes marked EChanger.Model are
 * also handed to _eve.DispatchNodeValue. From construction until Destroy the controller follows
 * msUtility.onChangeEditMode, so the row's timer mode tracks the app-wide edit mode. Destroy
 * detaches every handler it added except the row callbacks and clears all three references.
 */
using syvelin.Eden;
using syvelin.Eden.SceneGraph;

// Shows a scenario of a remote server in its row, active while its value is not 0; a tap on the row's button runs it (value 1).
public class remoteScenarioMVController : IBaseMVController
{
    #region member
    private RemoteScenario _remoteScenarioNode;
    private IEveClientController _eve;
    private syvelinIGui3dEveRowRemoteScenarioProController _remoteScenarioGfx;
    #endregion

    #region IBaseMVController implementation
    public syvelinIGui3dBaseController baseGfx { get { return _remoteScenarioGfx; } }
    /// <summary>
    /// Returns "-1" when no node is held, for example after Destroy.
    /// </summary>
    public string referenceID { get { if (_remoteScenarioNode != null) return _remoteScenarioNode.reference; return "-1"; } }
    public Base nodeBase { get { return _remoteScenarioNode; } }
    #endregion

    public remoteScenarioMVController(RemoteScenario remoteScenarioNode, IEveClientController eve, syvelinIGui3dEveRowRemoteScenarioProController remoteScenarioGfx, syvelin.Unity.ResourcesManager m_resources)
    {
        _remoteScenarioNode = remoteScenarioNode;
        _eve = eve;
        _remoteScenarioGfx = remoteScenarioGfx;

        // Runs before the null check; onChangeEditMode skips a null row itself and is called again
        // on each mode change.
        onChangeEditMode(msUtility.editMode);

        if (_remoteScenarioNode != null && _remoteScenarioGfx != null)
        {
            _remoteScenarioGfx.baseItemRow.boldText = _remoteScenarioNode.boldText;
            // Draws the node's current state before any change event arrives.
            showValue();
            _remoteScenarioNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            _remoteScenarioNode.onValueChangeCallback += onValueChangeCallback;
            _remoteScenarioGfx.onClickComponentCallback += onBuildOptions;
            // Always writes 1 rather than toggling, so tapping a scenario that is already active
            // sets 1 again.
            _remoteScenarioGfx.onRunClick = delegate { _remoteScenarioNode.SetValue(1); };

            // Follows the handler attachments so any hide or disable state it reports reaches the
            // row.
            _remoteScenarioNode.ComputeGuiBehaviour();
        }
        // Subscribed even when the node or the row is null, so Destroy unsubscribes before its own
        // null check.
        msUtility.onChangeEditMode += onChangeEditMode;
    }

    #region IBaseMVController implementation
    public void Destroy()
    {
        msUtility.onChangeEditMode -= onChangeEditMode;
        if (_remoteScenarioNode != null)
        {
            // Must precede clearing the fields, because the handlers dereference
            // _remoteScenarioNode, _remoteScenarioGfx and _eve without checks.
            _remoteScenarioNode.onValueChangeCallback -= onValueChangeCallback;
            _remoteScenarioNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }

        _eve = null;
        _remoteScenarioNode = null;
        _remoteScenarioGfx = null;
    }

    public void UpdatePresentation()
    {
        if (_remoteScenarioGfx != null)
        {
            _remoteScenarioGfx.Update();
        }
    }
    #endregion

    private void onGuiBehaviourChangeCallback(Base sender)
    {
        _remoteScenarioGfx.IsHide = sender.isHide;
        _remoteScenarioGfx.IsDisable = sender.isDisable;
    }

    private void onValueChangeCallback(Base sender, EChanger eChanger)
    {
        // Only Model changes are passed to _eve; a change of any kind still refreshes the row.
        if (eChanger == EChanger.Model)
        {
            _eve.DispatchNodeValue(sender);
        }
        showValue();
    }

    private void showValue()
    {
        // Any non-zero value counts as active, for example 1 or 3, and only 0 shows as inactive.
        _remoteScenarioGfx.isActive = _remoteScenarioNode.value != 0;
        _remoteScenarioGfx.Update();
    }

    // The button gives way to the row's options in every mode but Normal, Info and Recording.
    private void onChangeEditMode(EEditMode mode)
    {
        if (_remoteScenarioGfx != null)
        {
            // For example, EditUI gives true and Normal gives false.
            _remoteScenarioGfx.isTimerMode = mode != EEditMode.Normal && mode != EEditMode.Info && mode != EEditMode.Recording;
        }
    }

    private void onBuildOptions()
    {
        // Only EditUI opens options. Remove takes the node out of its parent and hides the row,
        // leaving this controller in place.
        switch (msUtility.editMode)
        {
            case EEditMode.EditUI:
                editUIMVController editControl = new editUIMVController(_remoteScenarioNode, _remoteScenarioGfx, true);
                editControl.onRemoveClicked = delegate(editUIMVController sender)
                {
                    _remoteScenarioNode.parent.RemoveChild(_remoteScenarioNode);
                    _remoteScenarioGfx.IsHide = true;
                };
                break;
        }
    }
}
