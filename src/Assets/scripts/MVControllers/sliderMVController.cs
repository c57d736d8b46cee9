/*
 * Binds a Slider node to a slider row and loads the node's first icon into the row. The
 * constructor binds only when the node, the row and the resources manager are all given. It then
 * pushes text, icon and value into the row and subscribes to row, node and edit-mode events.
 * Dragging writes the row's value to the node. Node changes redraw on Input and are dispatched to
 * the eve controller on Model. Destroy unhooks the node and edit-mode handlers and clears the
 * fields.
 */
using UnityEngine;
using syvelin.Eden;
using syvelin.Eden.SceneGraph;

public class sliderMVController : IBaseMVController
{
    #region member node
    private Slider _sliderNode;
    private IEveClientController _eve;
    #endregion;

    #region member component
    private syvelinIGui3dEveRowSliderProController _sliderGfx;
    #endregion;

    #region property
    public Slider SliderNode { get { return _sliderNode; } }
    public IEveClientController Eve { get { return _eve; } }
    public syvelinIGui3dEveRowSliderProController SliderGfx { get { return _sliderGfx; } }

    public syvelinIGui3dBaseController baseGfx { get { return _sliderGfx; } }
    public string referenceID { get { if (_sliderNode != null) return _sliderNode.reference; else return "-1"; } }
    public Base nodeBase { get { return _sliderNode; } }
    #endregion;

    #region initialisation
    public sliderMVController(Slider sliderNode, IEveClientController eve, syvelinIGui3dEveRowSliderProController sliderGfx, syvelin.Unity.ResourcesManager m_resources)
    {
        _sliderNode = sliderNode;
        _eve = eve;
        _sliderGfx = sliderGfx;

        onChangeEditMode(msUtility.editMode);

        // A missing resources manager skips the whole binding, including the value and callbacks,
        // not just the icon.
        if (_sliderNode != null && _sliderGfx != null && m_resources != null)
        {
            _sliderGfx.baseItemRow.boldText = _sliderNode.boldText;
            // Only the first icon is used; with an empty list SetIcon is not called.
            if (_sliderNode.icons.Count > 0)
            {
                Icon icon = _sliderNode.icons[0];
                IconModel iconModel = new IconModel();
                // Size and offset take the first two entries of the icon's transform arrays as x
                // and y. The tint is the icon's color only when enableColors is set, and white
                // otherwise.
                iconModel.Init(m_resources.GetTexture2D(icon.srcId),
                               new Vector3(icon.textureTransform.size[0], icon.textureTransform.size[1]),
                               new Vector3(icon.textureTransform.offset[0], icon.textureTransform.offset[1]),
                               icon.enableColors ? new Color32(icon.color.r, icon.color.g, icon.color.b, icon.color.a) : (Color32)Color.white,
                               null, Vector3.one, Vector3.zero, Color.clear);
                _sliderGfx.SetIcon(iconModel);
            }
            // Set before the row's onValueChange handler is added, so even if the setter raises
            // that event, the value is not written back to the node.
            _sliderGfx.Value = _sliderNode.value;
            _sliderGfx.onValueChange += delegate (syvelinIGui3dEveRowSliderProController sender)
            {
                _sliderNode.SetValue(sender.Value);
            };
            _sliderGfx.onClickComponentCallback += onBuildOptions;

            _sliderNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            _sliderNode.onValueChangeCallback += onValueChangeCallback;
            _sliderNode.ComputeGuiBehaviour();
        }
        msUtility.onChangeEditMode += onChangeEditMode;
    }
    #endregion;

    #region dispose
    public void Destroy()
    {
        msUtility.onChangeEditMode -= onChangeEditMode;
        if (_sliderNode != null)
        {
            _sliderNode.onValueChangeCallback -= onValueChangeCallback;
            _sliderNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }

        _eve = null;
        _sliderNode = null;
        _sliderGfx = null;
    }
    #endregion;

    public void UpdatePresentation()
    {
        if (_sliderGfx != null)
            _sliderGfx.Update();
    }

    private void onGuiBehaviourChangeCallback(Base sender)
    {
        _sliderGfx.IsHide = sender.isHide;
        _sliderGfx.IsDisable = sender.isDisable;
    }

    private void onValueChangeCallback(Base sender, EChanger eChanger)
    {
        if (!isValid())
            return;

        switch (eChanger)
        {
            case EChanger.Input:
                // The feedback bar follows the node's waiting state, then the slider is moved to
                // the node's value.
                _sliderGfx.baseItemRow.isFeedbackBarVisible = sender.isWaitingResponse;
                _sliderGfx.Value = _sliderNode.value;
                break;
            case EChanger.Model:
                // A model change goes to the eve controller and the feedback bar is shown at once,
                // without moving the slider.
                _eve.DispatchNodeValue(sender);
                _sliderGfx.baseItemRow.isFeedbackBarVisible = true;
                break;
        }
    }

    private void onChangeEditMode(EEditMode mode)
    {
        if (_sliderGfx == null)
            return;

        switch (mode)
        {
            case EEditMode.Normal:
            case EEditMode.Info:
            case EEditMode.Recording:
                _sliderGfx.isTimerMode = false;
                break;
            default:
                _sliderGfx.isTimerMode = true;
                break;
        }
    }

    private bool isValid()
    {
        // All three references must be set; Destroy nulls them, so value callbacks that arrive
        // after it return early.
        return (_sliderGfx != null) && (_eve != null) && (_sliderNode != null);
    }

    private void onBuildOptions()
    {
        if (msUtility.editMode == EEditMode.EditUI)
        {
            editUIMVController editUIMVController = new editUIMVController(_sliderNode, _sliderGfx, true);
            editUIMVController.onRemoveClicked = (s) =>
            {
                _sliderNode.parent.RemoveChild(_sliderNode);
                _sliderGfx.IsHide = true;
            };
        }
    }
}
