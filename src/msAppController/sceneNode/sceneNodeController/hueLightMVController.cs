/*
 * Binds one HUELight scene-graph node to its row widget and keeps the two in step in both
 * directions. The constructor copies the node's name, color and switch state into the row, wires
 * row events back to the node, and subscribes to the node's color, intensity, virtual power and
 * GUI-behaviour callbacks. Node callbacks marked EChanger.File refresh the widgets, while those
 * marked EChanger.Model dispatch the value to the eve controller and show the feedback bar.
 * Clicking the color opens a popup with an RGB picker and the scene's color presets; closing it, a
 * scene reload or Destroy clears the popup state. Destroy must be called to detach the static
 * msSceneController.onReloadScene and msUtility edit-mode handlers, which otherwise keep
 * referencing this controller.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using syvelin.Eden.SceneGraph;
using syvelin.Eden;
using syvelin.Unity;
using syvelin.Unity.Gui.Screens;

public class hueLightMVController : IBaseMVController
{
    #region member node
    private HUELight _hueLightNode;
    private syvelin.Eden.IEveClientController _eve;
	#endregion;
	
	#region member component
	private syvelinIGui3dEveRowHUEProController _hueLightGfx;
	private syvelinIGui3dEveRGBProController rgbPopUp;
	/// <summary>
	/// When true, the popup is placed at z -2 instead of -1, and closing it does not hide the popup
	/// layer.
	/// </summary>
	private bool _isListViewCmp;
	/// <summary>
	/// Stays false while the color popup is open, so brightness changes from the row are not
	/// written to the node's intensity.
	/// </summary>
	private bool popUpisClose = true;
	private syvelinIGui3dEvePopUpProController _popupGfx;
	private Icon _iconPopUp;
	/// <summary>
	/// Holds the exact delegate subscribed to onReloadScene, so that Destroy can remove the same
	/// instance.
	/// </summary>
	private Action _onReloadScene;
    #endregion;

    private msSceneController _msSceneController;

    #region property
    public HUELight HUELightNode { get { return _hueLightNode; } }
    public syvelin.Eden.IEveClientController Eve { get { return _eve; } }
	public syvelinIGui3dEveRowHUEProController HUELightGfx { get { return _hueLightGfx; } }
	
	public syvelinIGui3dBaseController baseGfx { get { return _hueLightGfx; }  }
    /// <summary>
    /// Returns "-1" when there is no node, including after Destroy.
    /// </summary>
    public string referenceID { get { if (_hueLightNode != null) return _hueLightNode.reference; else return "-1"; } }
    public Base nodeBase { get { return _hueLightNode; } }

    #endregion;

    #region initialisation
    public hueLightMVController(HUELight hueLightNode, syvelin.Eden.IEveClientController eve,
								syvelinIGui3dEveRowHUEProController hueLightGfx,
                                ResourcesManager m_resources,
								Icon iconPopUp,
								bool isListViewCmp = false,
                                msSceneController msSceneController = null)
    {
        _hueLightNode = hueLightNode;
        _eve = eve;
        _hueLightGfx = hueLightGfx;
		_iconPopUp = iconPopUp;
        _msSceneController = msSceneController;
		_isListViewCmp = isListViewCmp;
		
		// Applies the current edit mode once before subscribing, so the row starts in the right
		// timer and confirm-bar state.
		onChangeEditMode(msUtility.editMode);
		msUtility.onChangeEditMode += onChangeEditMode;
		
		// The assignment inside += stores the lambda in _onReloadScene. On a reload, the popup's
		// GameObject is destroyed and the reference is dropped.
		msSceneController.onReloadScene += _onReloadScene = ()=>
		{
			if(_popupGfx != null)
				GameObject.Destroy(_popupGfx.item.gameObject);
			
			_popupGfx = null;
		};

        // If the node, the row or the resources are missing, no events are wired at all; Destroy
        // copes with this through its null checks.
        if (_hueLightNode != null && _hueLightGfx != null && m_resources != null)
        {
			
			_hueLightGfx.baseItemRow.boldText 	= _hueLightNode.boldText;
            _hueLightGfx.text.text = _hueLightNode.name;
			if(_hueLightNode.color != null)
			{
				// The node stores its color as a packed uint32, which is unpacked to a Color
				// before being cast to Color32.
				_hueLightGfx.setColor((Color32)syvelinMathUtility.ColorFromUint32(_hueLightNode.color.value),true);
			}
			
			if(_hueLightNode.virtualPower != null)
			{
				_hueLightNode.virtualPower.onValueChangeCallback += onSwitchColorChange;
                // Any nonzero virtualPower counts as on.
                if (_hueLightNode.virtualPower.value == 0)
                {
                    _hueLightGfx.SetSwitchState(false);
                }
                else
                {
                    _hueLightGfx.SetSwitchState(true);
                }
			}

            this._hueLightGfx.onSwitchChangeValue += delegate(syvelinIGui3dEveRowHUEProController sender) 
            {
				// With color but no virtualPower, the switch is sent as an RGBLight request
				// addressed to color.reference, carrying the bool as "True" or "False". With
				// virtualPower, it is written as 1 or 0 instead. If both are null, nothing
				// happens.
				if(_hueLightNode.virtualPower == null && _hueLightNode.color != null)
				{
	                Dictionary<string, string> values = new System.Collections.Generic.Dictionary<string, string>();
	                values.Add("switchValue", sender.SwitchValue.ToString());
	                LogicDataTunnelProtocol ldp = new LogicDataTunnelProtocol(ELogicDataTunnelPluginType.RGBLight, ELogicDataTunnelCommandType.Request, msUtility.InstanceID(), LogicDataTunnelProtocol.EVELogicID, _hueLightNode.color.reference, values);
	                msUtility.logicDataTunnelManager().SendMessage(ldp);
				}
				else if(_hueLightNode.virtualPower != null)
				{
					if(sender.SwitchValue)
					{
						_hueLightNode.virtualPower.SetValue(1);
					}
					else
					{
						_hueLightNode.virtualPower.SetValue(0);
					}
				}
            };

            this._hueLightGfx.onColorPopUpClick += delegate(syvelinIGui3dEveRowHUEProController sender)
            {
				// Setting this marks the popup as open, which suspends the row's brightness
				// handler until the close handler resets it.
				popUpisClose = false;;
				
				_popupGfx = msFactory.CreatePopUp();
				
				if(_iconPopUp != null)
				{
					_popupGfx.iconTexture = m_resources.GetTexture2D(_iconPopUp.srcId);
					if(_iconPopUp.enableColors)
						_popupGfx.iconColor = new Color32(_iconPopUp.color.r,_iconPopUp.color.g,_iconPopUp.color.b,_iconPopUp.color.a);
					else
						_popupGfx.iconColor = Color.white;
					
					_popupGfx.iconTextureOffset	= new Vector2(_iconPopUp.textureTransform.offset[0],_iconPopUp.textureTransform.offset[1]);
					_popupGfx.iconTextureSize 	= new Vector2(_iconPopUp.textureTransform.size[0],_iconPopUp.textureTransform.size[1]);
				}
				
                _popupGfx.title = _hueLightNode.name;
				
				// Only the z coordinate changes: -2 in list view, otherwise -1.
				_popupGfx.item.transform.localPosition = new Vector3(_popupGfx.item.transform.localPosition.x,_popupGfx.item.transform.localPosition.y,(_isListViewCmp) ? -2 : -1);
				
				rgbPopUp = msFactory.CreateColor(_popupGfx.title);
				// The picker is made one row shorter than the popup and moved down by one row,
				// slightly nearer in z, so it sits below the title in front of the popup.
				rgbPopUp.item.size = new Vector3(_popupGfx.item.size.x, _popupGfx.item.size.y - msUtility.CalculateHeightRow());
                rgbPopUp.item.transform.localPosition = new Vector3(_popupGfx.item.transform.localPosition.x,
                                                           _popupGfx.item.transform.localPosition.y - msUtility.CalculateHeightRow(),
                                                           _popupGfx.item.transform.localPosition.z - 0.001f);
				
				_popupGfx.list.AddItem(rgbPopUp, null);


                // The brightness slider is offered only in map-style scenes, and it starts from
                // the row's current brightness.
                if (_hueLightNode.scene.isGuiMapStyle)
                {
                    rgbPopUp.SetBrightness(_hueLightGfx.Brightness());

                    rgbPopUp.withBrightness = true;
                }
                else
                {
                    rgbPopUp.withBrightness = false;
                }
                if (_hueLightNode.color != null)
                    rgbPopUp.SetColor(syvelinMathUtility.ColorFromUint32(_hueLightNode.color.value));
				
				// The list is captured by the closures below, and the close handler clears every
				// onValueChangeCallback on it.
				List<syvelin.Eden.SceneGraph.ColorPreset> presets = _hueLightNode.scene.colorPresets;
				
				_popupGfx.onClosePopUp = (s)=>{
					if(!_isListViewCmp)
						syvelin.Unity.Gui.System.HideLayerPopUp();
					
					foreach(ColorPreset preset in presets)
					{
						preset.onValueChangeCallback = null;
					}
					
					rgbPopUp = null;	
					popUpisClose =  true;
					
					_popupGfx = null;
				};
				
				// i matches each preset's position in the list, which is the id the picker later
				// reports back.
				int i = 0;
				foreach(ColorPreset preset in presets)
				{
					rgbPopUp.SetPresetColor(i,syvelinMathUtility.ColorFromUint32(preset.value));
					i++;
				}
				
				// When a preset is edited, the picked color's brightness is replaced by that
				// preset button's shadeAlpha before the packed value is stored.
				rgbPopUp.onColorPresetChangeCallback += (picker,id,color) => {
					
					HSBColor hsb = new HSBColor(color);
					hsb.b = picker.GetPresetButton(id).shadeAlpha;
					
					color = hsb.ToColor();
					
					presets[id].SetValue(syvelinMathUtility.ColorUint32FromColor( msUtility.colorToColor32(color) ));

				};
				
				// Releasing the mouse on the picker or clicking a preset both write the color with
				// alpha forced to 0. For example, a pick of (1, 0.5, 0, 1) is stored as (1, 0.5,
				// 0, 0).
				rgbPopUp.onMouseUpCallback += (picker,color) => {
					if(_hueLightNode.color != null)
					{
						_hueLightNode.color.SetValue(
							syvelinMathUtility.ColorUint32FromColor(msUtility.colorToColor32(new Color(color.r,color.g,color.b,0f)))
						);
					}
				};
				
				rgbPopUp.onColorPresetClickCallback += (picker,id,color) => {
					if(_hueLightNode.color != null)
					{
						_hueLightNode.color.SetValue(
							syvelinMathUtility.ColorUint32FromColor(msUtility.colorToColor32(new Color(color.r,color.g,color.b,0f)))
						);
					}
				};
				
				
				// Reads presets 0 to 11 by index, so the scene must hold at least 12 presets or
				// this throws.
				for(int j=0;j<12;j++)
				{
					ColorPreset preset = presets[j];
					preset.onValueChangeCallback += delegate(Base senders, EChanger eChanger) 
					{
						switch (eChanger)
						{
							case EChanger.File:
							{
								ColorPreset presetColor = senders as ColorPreset;
								if(presetColor != null)
								{ 
									// The index is looked up again in the scene's list rather than
									// taken from j, so the picker slot follows the preset's
									// current position.
									int presetId = senders.scene.colorPresets.IndexOf(presetColor);
									if(presetId >= 0) 
									{
										rgbPopUp.SetPresetColor(presetId, syvelinMathUtility.ColorFromUint32(presetColor.value));
									}
								}
								break;
							}
							case EChanger.Model:
							{
								_eve.DispatchNodeValue(senders);
								break;
							}
							
						}
				
				};
				}

                // Refreshes the picker before the layer is shown.
                rgbPopUp.Update();

                syvelin.Unity.Gui.System.ShowLayerPopUp(_popupGfx);
            };

            this._hueLightGfx.onBrightnessValueChange += delegate(syvelinIGui3dEveRowHUEProController senderBr)
            {
                // Zeroes alpha, converts to HSB and keeps only the brightness, so just b reaches
                // the node's intensity.
                if (popUpisClose)
                {
                    Color32 colorBrightness = senderBr.getBrightness();
                    colorBrightness.a = 0;
                    HSBColor colorHsb = new HSBColor(colorBrightness);
                    if (_hueLightNode.intensity != null)
                        _hueLightNode.intensity.SetValue(colorHsb.b);
                }
            };
            this._hueLightGfx.onClickComponentCallback += onBuildOptions;
			_hueLightGfx.baseItemRow.isTimed = _hueLightNode.isTimed;

			
			// Every node type other than White is shown as Colored.
			_hueLightGfx.lightType = (_hueLightNode.lightType == syvelin.Eden.SceneGraph.HUELightType.White)? HueLightType.White :HueLightType.Colored;
			
			_hueLightNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
			
			if(_hueLightNode.color != null)
			{
				_hueLightNode.color.onValueChangeCallback += onColorValueChangeCallback;
			}
            if (_hueLightNode.intensity != null)
            {
                _hueLightNode.intensity.onValueChangeCallback += onBrightnessChange;
            }
			
            // Called after the behaviour callback is attached, so any change it raises reaches the
            // row.
            _hueLightNode.ComputeGuiBehaviour();
        }
    }
    #endregion;

    #region dispose
    /// <summary>
    /// Undoes the constructor's subscriptions on the node. The preset callbacks are cleared by
    /// assignment, which removes every handler on them.
    /// </summary>
    public void Destroy()
    {
		msUtility.onChangeEditMode -= onChangeEditMode;
		msSceneController.onReloadScene -= _onReloadScene;
		
		if(_hueLightNode != null)
		{
			if (_hueLightNode.color != null)
	            _hueLightNode.color.onValueChangeCallback -= onColorValueChangeCallback;
			
			if (_hueLightNode.intensity != null)
            	_hueLightNode.intensity.onValueChangeCallback -= onBrightnessChange;
			
            _hueLightNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
	       
			if (_hueLightNode.virtualPower != null)
	            _hueLightNode.virtualPower.onValueChangeCallback -= onSwitchColorChange;
			
			if(_hueLightNode.scene != null && _hueLightNode.scene.colorPresets != null)
			{
				foreach(ColorPreset preset in _hueLightNode.scene.colorPresets)
				{
					preset.onValueChangeCallback = null;
				}
			}
		}
		
		if(_popupGfx != null)
		{
			// Detached first so the click-time close handler (layer hide, preset cleanup) cannot
			// run during this close. The cleanup it would do is repeated here.
			_popupGfx.onClosePopUp = null;
			
            _popupGfx.ClosePopUp(false);
			
            _popupGfx = null;
			
		}
		
		
		rgbPopUp = null;
		popUpisClose = true;
		
		
        // Nulling these makes isValid false, so callbacks that arrive late return early.
        _eve = null;
        _hueLightNode = null;
        _hueLightGfx = null;
    }
    #endregion;
	
	/// <summary>
	/// Forwards Update to whichever of the row, picker and popup still exist.
	/// </summary>
	public void UpdatePresentation()
    {   
        if (_hueLightGfx != null)
            _hueLightGfx.Update();
		if (rgbPopUp != null)
            rgbPopUp.Update();
        
		if(_popupGfx != null)
			_popupGfx.Update();
    }

	 /// <summary>
    /// on changing hue light behaviour
    /// </summary>
    /// <param name="sender"></param>
    private void onGuiBehaviourChangeCallback(Base sender)
    {
		_hueLightGfx.IsHide = sender.isHide;
		_hueLightGfx.IsDisable = sender.isDisable;
    }

	/// <summary>
    /// on changing hue light color
    /// </summary>
    /// <param name="sender"></param>
    private void onColorValueChangeCallback(Base sender, EChanger eChanger)
    {
		// Every node handler below starts with this check, because Destroy nulls the fields they
		// use.
		if(!isValid())
			return;

       // Assumes the sender is an RGBLight; any other type leaves this null and the File branch
       // then throws.
       RGBLight RGBLight = sender as RGBLight;
       switch (eChanger)
       {
           case EChanger.File:
              
               _hueLightGfx.isFeedbackBarVisible = (RGBLight.isWaitingResponse);
               // Keeps the color's hue and saturation but takes brightness from intensity when one
               // exists. For example, packed red with intensity 0.5 becomes HSB (0, 1, 0.5) and is
               // shown as dark red.
               HSBColor hsvc = new HSBColor(syvelinMathUtility.ColorFromUint32(RGBLight.value));
               if (_hueLightNode.intensity != null) hsvc.b = _hueLightNode.intensity.value;
                _hueLightGfx.setColor((Color32)hsvc.ToColor());
                if (rgbPopUp != null)
                {
                    rgbPopUp.SetColor(hsvc.ToColor());
                }
				
               break;
           case EChanger.Model:
               // Model changes come from this app, so the value is sent to eve and the feedback
               // bar shows until a File update reports the response state.
               _eve.DispatchNodeValue(sender);
               _hueLightGfx.isFeedbackBarVisible = true;
               break;
       }
    }
	
    private void onBuildOptions()
    {
      
		// Only EditUI and Favorites react. EditUI opens an edit controller whose remove action
		// detaches the node from its parent and refreshes the scene view. Favorites adds the node
		// to the current favorite and shows the confirm bar.
		switch (msUtility.editMode)
        {
            case EEditMode.EditUI:
                editUIMVController editUIMVController = new editUIMVController(_hueLightNode,_hueLightGfx, true);
                editUIMVController.onRemoveClicked = (s) =>{

                _hueLightNode.parent.RemoveChild(_hueLightNode);
                if (_msSceneController != null)
                    _msSceneController.RefreshCurrentNode();
                    };
                break;
            case EEditMode.Favorites:
                if (_msSceneController != null)
                {
                    _msSceneController.AddFavoriteToCurrentNode(_hueLightNode);
                    _hueLightGfx.baseItemRow.isConfirmActionBarVisible = true;
                }
                break;
        }
    }
	
	/// <summary>
    /// on switch change hue light behaviour
    /// </summary>
    /// <param name="sender"></param>
    private void onSwitchColorChange(Base sender, EChanger eChanger)
    {
		if(!isValid())
			return;
		
        // Assumes the sender is a Switch, as the File branch reads its isWaitingResponse.
        Switch hueSwitch = sender as Switch;
        switch (eChanger)
        {
            case EChanger.File:
               
               _hueLightGfx.isFeedbackBarVisible = hueSwitch.isWaitingResponse;
                if (_hueLightNode.virtualPower != null)
                {
                    if (_hueLightNode.virtualPower.value == 0)
                    {
                         _hueLightGfx.SetSwitchState(false);

                    }
                    else
                    {
                        _hueLightGfx.SetSwitchState(true);
                    }
                }

                break;
            case EChanger.Model:
                _eve.DispatchNodeValue(sender);
                _hueLightGfx.isFeedbackBarVisible = true;
                break;
        }
    }
	
	/// <summary>
    /// on changing hue light brightness
    /// </summary>
    /// <param name="sender"></param>
    private void onBrightnessChange(Base sender, EChanger eChanger)
    {
		if(!isValid())
			return;
		
        Slider slider = sender as Slider;
        switch (eChanger)
        {
            case EChanger.File:

               _hueLightGfx.isFeedbackBarVisible = (slider.isWaitingResponse);
               
				if (_hueLightNode.intensity != null)
                    {
                        // Takes the row's current color and swaps in the slider's value as
                        // brightness. For example, a row color with b 1.0 and a slider at 0.3
                        // keeps its hue but is shown at 0.3.
                        HSBColor hsvc = new HSBColor(_hueLightGfx.GetColor);
                        hsvc.b = slider.value;
                        _hueLightGfx.setColor((Color32)hsvc.ToColor(), true);
                    }

                break;
            case EChanger.Model:
                _eve.DispatchNodeValue(sender);
                _hueLightGfx.isFeedbackBarVisible = true;
                break;
        }
    }

	private void onChangeEditMode(EEditMode mode)
    {
		// The confirm bar is hidden on every mode change; only Favorites may show it again below.
		if (_hueLightGfx != null)
            _hueLightGfx.baseItemRow.isConfirmActionBarVisible = false;

        switch (mode)
        {
            // Info, Normal and Recording turn timer mode off. Timer, EditUI, ForceTimer,
            // TimerCalendar and Favorites turn it on. Zwave and any other mode leave it unchanged.
            case EEditMode.Info:
			if (_hueLightGfx != null)
                _hueLightGfx.isTimerMode = false;
                break;
            case EEditMode.Normal:
			if (_hueLightGfx != null)
                 _hueLightGfx.isTimerMode = false;
                break;
            case EEditMode.Recording:
					if (_hueLightGfx != null)
                _hueLightGfx.isTimerMode = false;
                break;
			case EEditMode.Timer:
			case EEditMode.EditUI:
            case EEditMode.ForceTimer:
            case EEditMode.TimerCalendar:
			if (_hueLightGfx != null)
                _hueLightGfx.isTimerMode = true;
                break;

            case EEditMode.Favorites:
                if (_hueLightGfx != null)
                {
                    this._hueLightGfx.isTimerMode = true;

                    // The confirm bar is shown only when this node's reference is already in the
                    // current favorite list.
                    if (_msSceneController != null && _msSceneController.currentFavoriteNode != null && _msSceneController.currentFavoriteNode.favoriteList != null)
                    {
                        // resolution #4759 verify not already in favorite
                        this._hueLightGfx.baseItemRow.isConfirmActionBarVisible = (_msSceneController.currentFavoriteNode.favoriteList.Where(x => x.reference == _hueLightNode.reference).Count() > 0);
                    }
                }
                break;
            case EEditMode.Zwave:
                break;
        }
    }
    private bool isValid()
    {
        return (_hueLightGfx !=null) && (_eve != null) && (_hueLightNode != null);
    }
}
