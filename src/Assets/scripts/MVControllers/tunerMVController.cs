/*
 * Binds a Tuner node to a tuner row. The constructor shows the node's bold text and value, wires
 * the row's value change to SetValue, and hooks the node's behaviour and value callbacks and the
 * edit-mode event. Node value changes redraw the row on Input and are dispatched to the eve
 * controller on Model. Edit-mode changes set the row's timer mode. Destroy unhooks the node and
 * edit-mode handlers and nulls the fields.
 */
using syvelin.Eden;
using syvelin.Eden.SceneGraph;

public class tunerMVController : IBaseMVController
{
    #region member node
    private Tuner _tunerNode;
    private IEveClientController _eve;
    #endregion;

    #region member component
    private syvelinIGui3dEveRowTunerProController _tunerGfx;
    #endregion;

    #region property
    public Tuner TunerNode { get { return _tunerNode; } }
    public IEveClientController Eve { get { return _eve; } }
    public syvelinIGui3dEveRowTunerProController TunerGfx { get { return _tunerGfx; } }

    public syvelinIGui3dBaseController baseGfx { get { return _tunerGfx; } }
    public string referenceID { get { if (_tunerNode != null) return _tunerNode.reference; else return "-1"; } }
    public Base nodeBase { get { return _tunerNode; } }
    #endregion;

    #region initialisation
    public tunerMVController(Tuner tunerNode, IEveClientController eve, syvelinIGui3dEveRowTunerProController tunerGfx)
    {
        _tunerNode = tunerNode;
        _eve = eve;
        _tunerGfx = tunerGfx;

        // Sets timer mode from the current edit mode before any binding, even when the node is
        // null.
        onChangeEditMode(msUtility.editMode);

        if (_tunerNode != null && _tunerGfx != null)
        {
            _tunerGfx.baseItemRow.boldText = _tunerNode.boldText;
            _tunerGfx.Value = _tunerNode.value;
            _tunerGfx.onValueChange += delegate (syvelinIGui3dEveRowTunerProController sender)
            {
                _tunerNode.SetValue(sender.Value);
            };
            _tunerGfx.onClickComponentCallback += onBuildOptions;

            _tunerNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            _tunerNode.onValueChangeCallback += onValueChangeCallback;
            // This is the last step, so any behaviour callback it raises finds the handler above
            // already in place.
            _tunerNode.ComputeGuiBehaviour();
        }
        msUtility.onChangeEditMode += onChangeEditMode;
    }
    #endregion;

    #region dispose
    public void Destroy()
    {
        msUtility.onChangeEditMode -= onChangeEditMode;
        if (_tunerNode != null)
        {
            _tunerNode.onValueChangeCallback -= onValueChangeCallback;
            _tunerNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }

        _eve = null;
        _tunerNode = null;
        _tunerGfx = null;
    }
    #endregion;

    public void UpdatePresentation()
    {
        if (_tunerGfx != null)
            _tunerGfx.Update();
    }

    private void onGuiBehaviourChangeCallback(Base sender)
    {
        _tunerGfx.IsHide = sender.isHide;
        _tunerGfx.IsDisable = sender.isDisable;
    }

    private void onValueChangeCallback(Base sender, EChanger eChanger)
    {
        // Returns early once Destroy has cleared any of the three references.
        if (!isValid())
            return;

        switch (eChanger)
        {
            case EChanger.Input:
                // Waiting for a response keeps the feedback bar up; the row then shows the node's
                // value.
                _tunerGfx.baseItemRow.isFeedbackBarVisible = sender.isWaitingResponse;
                _tunerGfx.Value = _tunerNode.value;
                break;
            case EChanger.Model:
                // On a model change the value is sent to the eve controller and the bar is shown;
                // the row value is left as is.
                _eve.DispatchNodeValue(sender);
                _tunerGfx.baseItemRow.isFeedbackBarVisible = true;
                break;
        }
    }

    private void onChangeEditMode(EEditMode mode)
    {
        if (_tunerGfx == null)
            return;

        // Timer mode is off only in Normal, Info and Recording.
        switch (mode)
        {
            case EEditMode.Normal:
            case EEditMode.Info:
            case EEditMode.Recording:
                _tunerGfx.isTimerMode = false;
                break;
            default:
                _tunerGfx.isTimerMode = true;
                break;
        }
    }

    private bool isValid()
    {
        return (_tunerGfx != null) && (_eve != null) && (_tunerNode != null);
    }

    private void onBuildOptions()
    {
        // In other edit modes a row click has no effect.
        if (msUtility.editMode == EEditMode.EditUI)
        {
            editUIMVController editUIMVController = new editUIMVController(_tunerNode, _tunerGfx, true);
            editUIMVController.onRemoveClicked = (s) =>
            {
                // Detaches the node from its parent, then hides the row.
                _tunerNode.parent.RemoveChild(_tunerNode);
                _tunerGfx.IsHide = true;
            };
        }
    }
}
