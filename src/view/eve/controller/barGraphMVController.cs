/*
 * Binds one bar-graph scene node to its 3D row widget and keeps the two in step. The constructor
 * copies the node's style, range, value, text, mesh mode, orientation and four colours into the
 * widget. It then subscribes to the node's value and behaviour events, the widget's click event
 * and the edit-mode event. Value changes marked as coming from the model are forwarded to the
 * client controller, and changes marked as coming from the GUI are pushed back into the widget.
 * Destroy unhooks the node and edit-mode handlers and clears the references, so later callbacks
 * stop at isValid.
 */
using syvelin.Eden;
using syvelin.Eden.SceneGraph;
using System;
using UnityEngine;

public class barGraphMVController : IBaseMVController
{
    private BarGraph _barGraphNode;
    private IEveClientController _eve;
    private syvelinIGui3dEveRowBarGraphProController _barGraphGfx;
    private SceneWeekTimerCollection timers;
    /// <summary>
    /// Optional collaborator. When it is null, removing the node through the edit menu still
    /// detaches it but does not refresh the current scene view.
    /// </summary>
    private msSceneController _msSceneController;

    public BarGraph BarGraphNode
    {
        get { return _barGraphNode; }
    }

    public IEveClientController Eve
    {
        get { return _eve; }
    }

    public syvelinIGui3dEveRowBarGraphProController BarGraphGfx
    {
        get { return _barGraphGfx; }
    }

    /// <summary>
    /// Interface IBaseMVController implementation
    /// </summary>

    #region IBaseMVController implementation

    public syvelinIGui3dBaseController baseGfx
    {
        get { return _barGraphGfx; }
    }

    /// <summary>
    /// Falls back to "-1" whenever no node is bound, which includes any time after Destroy has
    /// cleared the node.
    /// </summary>
    public string referenceID
    {
        get
        {
            if (_barGraphNode != null)
            {
                return _barGraphNode.reference;
            }

            return "-1";
        }
    }

    public Base nodeBase
    {
        get { return _barGraphNode; }
    }

    #endregion

    public barGraphMVController(BarGraph barGraphNode, IEveClientController eve, syvelinIGui3dEveRowBarGraphProController barGraphGfx, msSceneController msSceneController = null)
    {
        _barGraphNode = barGraphNode;

        _eve = eve;

        _barGraphGfx = barGraphGfx;

        _msSceneController = msSceneController;

        // Applied once with the current mode so the widget starts in the right timer mode; the
        // subscription below only covers later switches.
        onChangeEditMode((msUtility.editMode));

        msUtility.onChangeEditMode += onChangeEditMode;

        // Everything below needs both node and widget. With either one null, the controller only
        // follows edit mode and never subscribes to node or widget events.
        if (_barGraphNode != null && _barGraphGfx != null)
        {
            if (_barGraphNode.scene.isGuiMapStyle == true)
            {
                _barGraphGfx.baseItemRow.withoutBackground = true;
            }

            barGraphGfx.hideText = _barGraphNode.HideText;

			barGraphGfx.baseItemRow.boldText = _barGraphNode.boldText;
			barGraphGfx.baseItemRow.item.eVisualStyle = (_barGraphNode.scene.isGuiMapStyle == true) ?
															syvelinGui3dItem.EVisualStyle.Map : syvelinGui3dItem.EVisualStyle.List;

			_barGraphNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;

			_barGraphGfx.baseItemRow.overflowScale = new Vector3(0.8f, 1.0f);

			this.onGuiBehaviourChangeCallback(_barGraphNode);

			_barGraphGfx.min = _barGraphNode.min;
            _barGraphGfx.max = _barGraphNode.max;
            _barGraphGfx.value = _barGraphNode.value;

            // With a text format on the node's data, the value string is passed through msUtility
            // formatting. Otherwise the plain ToString of the value is shown. The GUI branch of
            // onValueChangeCallback repeats the same rule.
            if (_barGraphNode.data != null && _barGraphNode.data.TextFormat != null)
            {               
                _barGraphGfx.SetTextValue(msUtility.AsTextFormatString(_barGraphNode.value.ToString(), msUtility.AsMSTextFormat(_barGraphNode.data.TextFormat)));
            }
            else
            {
                _barGraphGfx.SetTextValue(_barGraphNode.value.ToString());
            }
            
            // Maps the node's numeric mode: 1 gives Square, 2 SquareIncrease, 3 SquareDecrease and
            // 4 Circle. Any other value, including 0, keeps the Square default.
            EBarGraphVisual visualMode = EBarGraphVisual.Square;
            switch (_barGraphNode.mode)
            {
                case 1:
                    visualMode = EBarGraphVisual.Square;
                    break;
                case 2:
                    visualMode = EBarGraphVisual.SquareIncrease;
                    break;
                case 3:
                    visualMode = EBarGraphVisual.SquareDecrease;
                    break;
                case 4:
                    visualMode = EBarGraphVisual.Circle;
                    break;
                default:
                    break;
            }

            // Direction 0 means horizontal and 1 vertical; any other value stays horizontal.
            EBarGraphOrientation visualOrientation = EBarGraphOrientation.Horizontal;
            switch (_barGraphNode.direction)
            {
                case 0:
                    visualOrientation = EBarGraphOrientation.Horizontal;
                    break;
                case 1:
                    visualOrientation = EBarGraphOrientation.Vertical;
                    break;
                default:
                    break;
            }
            // List-style scenes always draw horizontally, even when the node asks for direction 1.
            if (_barGraphNode.scene.isGuiMapStyle == false)
            {
                visualOrientation = EBarGraphOrientation.Horizontal;
            }

            // Defaults used when a node colour is null or its conversion throws. Each colour is
            // tried on its own, so one failing colour does not discard the others.
            Color32 color1 = Color.blue;
            Color32 color2 = Color.green;
            Color32 color3 = Color.yellow;
            Color32 color4 = Color.red;

            if (_barGraphNode.color1 != null)
            {
                try
                {
                    color1 = new Color32(_barGraphNode.color1.r, _barGraphNode.color1.g, _barGraphNode.color1.b, _barGraphNode.color1.a);
                }
                catch { }
            }
            if (_barGraphNode.color2 != null)
            {
                try
                {
                    color2 = new Color32(_barGraphNode.color2.r, _barGraphNode.color2.g, _barGraphNode.color2.b, _barGraphNode.color2.a);
                }
                catch { }
            }
            if (_barGraphNode.color3 != null)
            {
                try
                {
                    color3 = new Color32(_barGraphNode.color3.r, _barGraphNode.color3.g, _barGraphNode.color3.b, _barGraphNode.color3.a);
                }
                catch { }
            }
            if (_barGraphNode.color4 != null)
            {
                try
                {
                    color4 = new Color32(_barGraphNode.color4.r, _barGraphNode.color4.g, _barGraphNode.color4.b, _barGraphNode.color4.a);
                }
                catch { }
            }

            // The mesh is built from the resolved mode, orientation, bar count and colours. Only
            // the four colours above can fall back to defaults.
            _barGraphGfx.SetMeshBarGraph(visualMode, visualOrientation, _barGraphNode.bars, color1, color2, color3, color4);
            _barGraphGfx.baseItemRow.isTimed = _barGraphNode.isTimed;
            // A click on the widget opens the edit options, depending on the edit mode at the
            // moment of the click.
            _barGraphGfx.onClickComponentCallback += onBuildOptions;

            // Hooked last, so value events only arrive once the widget is fully configured.
            _barGraphNode.onValueChangeCallback += onValueChangeCallback;
        }
    }

    /// <summary>
    /// Interface IBaseMVController implementation
    /// </summary>

    #region IBaseMVController implementation

    public void Destroy()
    {
        // Unhooks the edit-mode event even when no node was bound, because the constructor
        // subscribes to it in every case.
        msUtility.onChangeEditMode -= onChangeEditMode;
        if (_barGraphNode != null)
        {
            _barGraphNode.onValueChangeCallback -= onValueChangeCallback;
            _barGraphNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }

        // Clearing these makes isValid return false, so a value callback that still arrives later
        // returns early.
        _eve = null;
        _barGraphNode = null;
        _barGraphGfx = null;
    }

	public void UpdatePresentation()
	{
		if (_barGraphGfx != null)
		{
			_barGraphGfx.Update();
		}
	}

	/// <summary>
	/// Copies the node's hide and disable flags onto the widget. The constructor calls it once
	/// directly, and the node calls it on later behaviour changes.
	/// </summary>
	private void onGuiBehaviourChangeCallback(Base sender)
	{
		_barGraphGfx.isHide = sender.isHide;
		_barGraphGfx.isDisable = sender.isDisable;
	}

	/// <summary>
	/// Routes value changes by their origin. Model changes go to the client controller through
	/// DispatchNodeValue. GUI changes update the widget's value and text. Unknown and any other
	/// origin are ignored.
	/// </summary>
	private void onValueChangeCallback(Base sender, EChanger eChanger)
    {
        if (isValid() == false)
        {
            return;
        }

        BarGraph barGraphNode = sender as BarGraph;
        switch (eChanger)
        {
            case EChanger.Unknown:
                break;
            case EChanger.Model:
                _eve.DispatchNodeValue(sender);
                break;
            case EChanger.Gui:
                if (_barGraphGfx != null)
                {
                    // The value is read from the sender, while the text format is taken from the
                    // bound node.
                    _barGraphGfx.value = barGraphNode.value;
                    if (_barGraphNode.data != null && _barGraphNode.data.TextFormat != null)
                    {
                        _barGraphGfx.SetTextValue(msUtility.AsTextFormatString(barGraphNode.value.ToString(), msUtility.AsMSTextFormat(_barGraphNode.data.TextFormat)));
                    }
                    else
                    {
                        _barGraphGfx.SetTextValue(barGraphNode.value.ToString());
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Info, Normal and Recording turn timer mode off. Timer, EditUI, ForceTimer, Favorites and
    /// TimerCalendar turn it on. Any other mode leaves the widget as it is.
    /// </summary>
    private void onChangeEditMode(EEditMode mode)
    {
        switch (mode)
        {
            case EEditMode.Info:
                if (_barGraphGfx != null)
                {
                    _barGraphGfx.isTimerMode = false;
                }
                break;
            case EEditMode.Normal:
                if (_barGraphGfx != null)
                {
                    _barGraphGfx.isTimerMode = false;
                }
                break;
            case EEditMode.Recording:
                if (_barGraphGfx != null)
                {
                    _barGraphGfx.isTimerMode = false;
                }
                break;
            case EEditMode.Timer:
            case EEditMode.EditUI:
            case EEditMode.ForceTimer:
            case EEditMode.Favorites:
            case EEditMode.TimerCalendar:
                if (_barGraphGfx != null)
                {
                    _barGraphGfx.isTimerMode = true;
                }
                break;
            default:
                break;
        }
    }

    #endregion

    /// <summary>
    /// True only while node, client controller and widget are all set, which holds from
    /// construction until Destroy.
    /// </summary>
    private bool isValid()
    {
        return (_barGraphNode != null && _eve != null && _barGraphGfx != null);
    }

    /// <summary>
    /// Only EditUI mode does anything on click. It opens an edit controller for this node, and all
    /// other modes ignore the click.
    /// </summary>
    private void onBuildOptions()
    {
        EEditMode mode = msUtility.editMode;
        switch (mode)
        {
            case EEditMode.Info:
                break;
            case EEditMode.Normal:
                break;
            case EEditMode.EditUI:
                editUIMVController ct = new editUIMVController(_barGraphNode, _barGraphGfx, true);
                // On remove, the node is detached from its parent, then the scene controller (if
                // any) refreshes the current node so the view drops the row.
                ct.onRemoveClicked += (editUIMVController sender) =>
                {
                    _barGraphNode.parent.RemoveChild(_barGraphNode);
                    if (_msSceneController != null)
                    {
                        _msSceneController.RefreshCurrentNode();
                    }
                };
                break;
            default:
                break;
        }
    }
}
