/*
 * Binds one RGBLight node to its colour row and, on demand, to a colour picker inside a pop-up.
 * The constructor paints the row with the node's value forced opaque and attaches handlers. A tap
 * on the row's colour opens the picker, and both picks and preset taps are written back to the
 * node as a colour with zero alpha. Node changes marked Input repaint the row and any open picker
 * and set the feedback bar from the node's waiting state. Changes marked Model go to
 * _eve.DispatchNodeValue and show the bar. The pop-up and picker fields hold values only while a
 * pop-up is open and are cleared when it closes or on Destroy.
 */
using UnityEngine;
using syvelin.Eden;
using syvelin.Eden.SceneGraph;
using syvelin.Unity;

public class rgbLightMVController : IBaseMVController
{
    #region member node
    private RGBLight _rgbLightNode;
    private IEveClientController _eve;
    #endregion;

    #region member component
    private syvelinIGui3dEveRowRGBProController _rgbLightGfx;
    /// <summary>
    /// Set together with _popupGfx when the pop-up opens and cleared by its close handler, so a
    /// non-null value means a picker is open and should follow node changes.
    /// </summary>
    private syvelinIGui3dEveRGBProController rgbPopUp;
    private syvelinIGui3dEvePopUpProController _popupGfx;
    private ResourcesManager _m_resources;
    private Icon _iconPopUp;
    /// <summary>
    /// Sets the pop-up's depth: true places it at z -2, false at z -1.
    /// </summary>
    private bool _isListViewCmp;
    #endregion;

    #region property
    public RGBLight RGBLightNode { get { return _rgbLightNode; } }
    public IEveClientController Eve { get { return _eve; } }
    public syvelinIGui3dEveRowRGBProController RGBLightGfx { get { return _rgbLightGfx; } }

    public syvelinIGui3dBaseController baseGfx { get { return _rgbLightGfx; } }
    public string referenceID { get { if (_rgbLightNode != null) return _rgbLightNode.reference; else return "-1"; } }
    public Base nodeBase { get { return _rgbLightNode; } }
    #endregion;

    #region initialisation
    public rgbLightMVController(RGBLight rgbLightNode, IEveClientController eve, syvelinIGui3dEveRowRGBProController rgbLightGfx,
                                ResourcesManager m_resources, Icon iconPopUp, bool isListViewCmp = false)
    {
        _rgbLightNode = rgbLightNode;
        _eve = eve;
        _rgbLightGfx = rgbLightGfx;
        _m_resources = m_resources;
        _iconPopUp = iconPopUp;
        _isListViewCmp = isListViewCmp;

        onChangeEditMode(msUtility.editMode);

        // Unlike the other row controllers, binding here also needs the resources, because the
        // pop-up icon texture is loaded from them. Without them only the edit-mode handling is set
        // up.
        if (_rgbLightNode != null && _rgbLightGfx != null && m_resources != null)
        {
            _rgbLightGfx.baseItemRow.boldText = _rgbLightNode.boldText;
            // Set directly rather than through the value handler, because that handler ignores
            // EChanger.Unknown and repaints only on Input.
            _rgbLightGfx.color = color(_rgbLightNode.value);
            _rgbLightGfx.onColorPopUpClick += onColorPopUpClick;
            _rgbLightGfx.onClickComponentCallback += onBuildOptions;

            _rgbLightNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            _rgbLightNode.onValueChangeCallback += onValueChangeCallback;
            _rgbLightNode.ComputeGuiBehaviour();
        }
        msUtility.onChangeEditMode += onChangeEditMode;
    }
    #endregion;

    #region dispose
    public void Destroy()
    {
        msUtility.onChangeEditMode -= onChangeEditMode;
        if (_rgbLightNode != null)
        {
            _rgbLightNode.onValueChangeCallback -= onValueChangeCallback;
            _rgbLightNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }
        if (_popupGfx != null)
        {
            // Detached first so that, if closing would call the handler, it no longer reaches this
            // controller; the fields that handler clears are nulled below anyway.
            _popupGfx.onClosePopUp = null;
            _popupGfx.ClosePopUp(false);
        }

        rgbPopUp = null;
        _popupGfx = null;
        _eve = null;
        _rgbLightNode = null;
        _rgbLightGfx = null;
    }
    #endregion;

    public void UpdatePresentation()
    {
        // Each of the three views is refreshed only if present; the picker and pop-up exist only
        // while open.
        if (_rgbLightGfx != null)
            _rgbLightGfx.Update();
        if (rgbPopUp != null)
            rgbPopUp.Update();
        if (_popupGfx != null)
            _popupGfx.Update();
    }

    // The colour picker in a pop-up: a colour picked or a preset tapped goes to the light.
    private void onColorPopUpClick(syvelinIGui3dEveRowRGBProController sender)
    {
        _popupGfx = msFactory.CreatePopUp();
        // Without a pop-up icon, the pop-up keeps whatever icon the factory gave it. With one, its
        // tint applies only when enableColors is set and is white otherwise, and offset and size
        // take the first two entries of its texture transform.
        if (_iconPopUp != null)
        {
            _popupGfx.iconTexture = _m_resources.GetTexture2D(_iconPopUp.srcId);
            _popupGfx.iconColor = _iconPopUp.enableColors ? new Color32(_iconPopUp.color.r, _iconPopUp.color.g, _iconPopUp.color.b, _iconPopUp.color.a) : (Color32)Color.white;
            _popupGfx.iconTextureOffset = new Vector2(_iconPopUp.textureTransform.offset[0], _iconPopUp.textureTransform.offset[1]);
            _popupGfx.iconTextureSize = new Vector2(_iconPopUp.textureTransform.size[0], _iconPopUp.textureTransform.size[1]);
        }
        _popupGfx.title = _rgbLightNode.name;
        // Only z changes; x and y keep the position the factory set.
        _popupGfx.item.transform.localPosition = new Vector3(_popupGfx.item.transform.localPosition.x, _popupGfx.item.transform.localPosition.y, (_isListViewCmp) ? -2 : -1);

        rgbPopUp = msFactory.CreateColor(_popupGfx.title);
        // The picker fills the pop-up minus one row height; for example, a pop-up 800 high with
        // rows 100 high leaves 700 for the picker.
        rgbPopUp.item.size = new Vector3(_popupGfx.item.size.x, _popupGfx.item.size.y - msUtility.CalculateHeightRow());
        _popupGfx.list.AddItem(rgbPopUp, null);
        rgbPopUp.withBrightness = false;
        rgbPopUp.SetColor(_rgbLightGfx.color);
        // Picker slot i takes the scene's i-th colour preset, starting at slot 0, so as many slots
        // are filled as the scene holds presets.
        for (int i = 0; i < _rgbLightNode.scene.colorPresets.Count; i++)
        {
            rgbPopUp.SetPresetColor(i, syvelinMathUtility.ColorFromUint32(_rgbLightNode.scene.colorPresets[i].value));
        }
        // Both releasing on the picker and tapping a preset write the chosen colour straight to
        // the node.
        rgbPopUp.onMouseUpCallback += (s, color) => setColor(color);
        rgbPopUp.onColorPresetClickCallback += (s, id, color) => setColor(color);
        // Clearing both fields here stops UpdatePresentation and the value handler from touching a
        // closed pop-up.
        _popupGfx.onClosePopUp = (s) =>
        {
            rgbPopUp = null;
            _popupGfx = null;
        };

        rgbPopUp.Update();
        syvelin.Unity.Gui.System.ShowLayerPopUp(_popupGfx);
    }

    // The server holds a colour with no alpha.
    private void setColor(Color color)
    {
        // Alpha is forced to 0 before conversion, so opaque red and half-transparent red store the
        // same value; color() makes it opaque again for display.
        _rgbLightNode.SetValue(syvelinMathUtility.ColorUint32FromColor(msUtility.colorToColor32(new Color(color.r, color.g, color.b, 0f))));
    }

    // The row shows the colour opaque.
    private static Color color(uint value)
    {
        // Sets the top eight bits, so 0x00112233 becomes 0xFF112233 before conversion.
        return syvelinMathUtility.ColorFromUint32(value | 0xFF000000);
    }

    private void onGuiBehaviourChangeCallback(Base sender)
    {
        _rgbLightGfx.IsHide = sender.isHide;
        _rgbLightGfx.IsDisable = sender.isDisable;
    }

    private void onValueChangeCallback(Base sender, EChanger eChanger)
    {
        // Guards against a null _eve, which the constructor accepts while still attaching this
        // handler.
        if (!isValid())
            return;

        switch (eChanger)
        {
            case EChanger.Input:
                // The bar stays visible while the node is still waiting for a response.
                _rgbLightGfx.baseItemRow.isFeedbackBarVisible = sender.isWaitingResponse;
                _rgbLightGfx.color = color(_rgbLightNode.value);
                if (rgbPopUp != null)
                    rgbPopUp.SetColor(_rgbLightGfx.color);
                break;
            case EChanger.Model:
                _eve.DispatchNodeValue(sender);
                // Only the bar changes here; the row's colour is repainted on an Input change, not
                // on this one.
                _rgbLightGfx.baseItemRow.isFeedbackBarVisible = true;
                break;
        }
    }

    private void onChangeEditMode(EEditMode mode)
    {
        if (_rgbLightGfx == null)
            return;

        // EditUI, for example, gives true, while Normal, Info and Recording give false.
        switch (mode)
        {
            case EEditMode.Normal:
            case EEditMode.Info:
            case EEditMode.Recording:
                _rgbLightGfx.isTimerMode = false;
                break;
            default:
                _rgbLightGfx.isTimerMode = true;
                break;
        }
    }

    private bool isValid()
    {
        return (_rgbLightGfx != null) && (_eve != null) && (_rgbLightNode != null);
    }

    private void onBuildOptions()
    {
        // Only EditUI opens options. Remove takes the node out of its parent and hides the row,
        // but any open pop-up stays until it is closed or Destroy runs.
        if (msUtility.editMode == EEditMode.EditUI)
        {
            editUIMVController editUIMVController = new editUIMVController(_rgbLightNode, _rgbLightGfx, true);
            editUIMVController.onRemoveClicked = (s) =>
            {
                _rgbLightNode.parent.RemoveChild(_rgbLightNode);
                _rgbLightGfx.IsHide = true;
            };
        }
    }
}
