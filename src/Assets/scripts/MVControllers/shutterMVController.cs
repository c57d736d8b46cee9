/*
 * Binds a Shutter node to a three-position row. The constructor shows the node's value as a left,
 * center or right state and subscribes to row, node and edit-mode events. A state the user picks
 * goes back to the node through value(). Node changes come in through onValueChangeCallback, which
 * redraws on Input and dispatches to the eve controller on Model. Edit-mode changes switch the
 * row's timer mode. Destroy removes the node and edit-mode handlers and clears the fields, after
 * which the isValid check makes late value callbacks do nothing.
 */
using syvelin.Eden;
using syvelin.Eden.SceneGraph;

public class shutterMVController : IBaseMVController
{
    #region member node
    private Shutter _shutterNode;
    private IEveClientController _eve;
    #endregion;

    #region member component
    private syvelinIGui3dEveRowShutterProController _shutterGfx;
    #endregion;

    #region property
    public Shutter ShutterNode { get { return _shutterNode; } }
    public IEveClientController Eve { get { return _eve; } }
    public syvelinIGui3dEveRowShutterProController ShutterGfx { get { return _shutterGfx; } }

    public syvelinIGui3dBaseController baseGfx { get { return _shutterGfx; } }
    public string referenceID { get { if (_shutterNode != null) return _shutterNode.reference; else return "-1"; } }
    public Base nodeBase { get { return _shutterNode; } }
    #endregion;

    #region initialisation
    public shutterMVController(Shutter shutterNode, IEveClientController eve, syvelinIGui3dEveRowShutterProController shutterGfx)
    {
        _shutterNode = shutterNode;
        _eve = eve;
        _shutterGfx = shutterGfx;

        // Applied before the node is bound, so the row gets its timer mode even if the node is
        // null.
        onChangeEditMode(msUtility.editMode);

        if (_shutterNode != null && _shutterGfx != null)
        {
            _shutterGfx.baseItemRow.boldText = _shutterNode.boldText;
            _shutterGfx.state = state(_shutterNode.value);
            _shutterGfx.onStateChange += delegate (syvelinIGui3dEveRowShutterProController sender)
            {
                // Maps the chosen state back to a value and writes it as an int; for example,
                // right gives Open.
                _shutterNode.SetValue((int)value(sender.state));
            };
            _shutterGfx.onClickComponentCallback += onBuildOptions;

            _shutterNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            _shutterNode.onValueChangeCallback += onValueChangeCallback;
            // Comes last, after both node handlers are attached, so any behaviour callback it
            // raises is seen here.
            _shutterNode.ComputeGuiBehaviour();
        }
        msUtility.onChangeEditMode += onChangeEditMode;
    }
    #endregion;

    #region dispose
    public void Destroy()
    {
        msUtility.onChangeEditMode -= onChangeEditMode;
        if (_shutterNode != null)
        {
            _shutterNode.onValueChangeCallback -= onValueChangeCallback;
            _shutterNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }

        _eve = null;
        _shutterNode = null;
        _shutterGfx = null;
    }
    #endregion;

    public void UpdatePresentation()
    {
        if (_shutterGfx != null)
            _shutterGfx.Update();
    }

    private void onGuiBehaviourChangeCallback(Base sender)
    {
        _shutterGfx.IsHide = sender.isHide;
        _shutterGfx.IsDisable = sender.isDisable;
    }

    private void onValueChangeCallback(Base sender, EChanger eChanger)
    {
        if (!isValid())
            return;

        switch (eChanger)
        {
            case EChanger.Input:
                // The feedback bar stays up while the node still waits for a response, and the row
                // state is then redrawn from the node's value.
                _shutterGfx.baseItemRow.isFeedbackBarVisible = sender.isWaitingResponse;
                _shutterGfx.state = state(_shutterNode.value);
                break;
            case EChanger.Model:
                // A model change is sent to the eve controller and the feedback bar is shown at
                // once; the row state is not redrawn here.
                _eve.DispatchNodeValue(sender);
                _shutterGfx.baseItemRow.isFeedbackBarVisible = true;
                break;
        }
    }

    private void onChangeEditMode(EEditMode mode)
    {
        if (_shutterGfx == null)
            return;

        switch (mode)
        {
            case EEditMode.Normal:
            case EEditMode.Info:
            case EEditMode.Recording:
                _shutterGfx.isTimerMode = false;
                break;
            default:
                _shutterGfx.isTimerMode = true;
                break;
        }
    }

    // Close is shown on the left button, Stop in the center and Open on the right.
    private static EShutterState state(EShutterValue value)
    {
        // Any value other than Close and Open, Stop included, falls to the center button.
        switch (value)
        {
            case EShutterValue.Close:
                return EShutterState.left;
            case EShutterValue.Open:
                return EShutterState.right;
            default:
                return EShutterState.center;
        }
    }

    private static EShutterValue value(EShutterState state)
    {
        // Inverse of state(): center and any other state give Stop, so Open maps to right and back
        // to Open.
        switch (state)
        {
            case EShutterState.left:
                return EShutterValue.Close;
            case EShutterState.right:
                return EShutterValue.Open;
            default:
                return EShutterValue.Stop;
        }
    }

    private bool isValid()
    {
        return (_shutterGfx != null) && (_eve != null) && (_shutterNode != null);
    }

    private void onBuildOptions()
    {
        if (msUtility.editMode == EEditMode.EditUI)
        {
            editUIMVController editUIMVController = new editUIMVController(_shutterNode, _shutterGfx, true);
            editUIMVController.onRemoveClicked = (s) =>
            {
                _shutterNode.parent.RemoveChild(_shutterNode);
                _shutterGfx.IsHide = true;
            };
        }
    }
}
