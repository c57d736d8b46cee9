/*
 * Binds an IP camera scene node to its 3D camera widget and manages a popup that streams the same
 * camera at a larger size. A node that is not KeepOpened shows its first icon inline; a KeepOpened
 * node streams its URL straight into the inline widget. Clicking the camera builds a popup holding
 * a zoomable button that wraps a second streaming camera widget, and allows auto-rotation while it
 * is open. The popup fields are shared by the click handler, the close handler, Destroy and
 * UpdatePresentation. Both the close handler and Destroy reset these fields to null and restore
 * the portrait-then-Eve orientation unless orientation is forced.
 */
using syvelin.Common;
using syvelin.Eden;
using syvelin.Eden.SceneGraph;
using syvelin.Unity;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ipCameraImageMVController : IBaseMVController
{
    IPCameraImage _ipCameraImageNode;
    syvelin.Eden.IEveClientController _eve;
    syvelinIGui3dEveIPCameraProController _ipCameraImageGfx;
    syvelinIGui3dEvePopUpProController _popupGfx;

    /// <summary>
    /// The constructor reads icons[0] unconditionally, so the node needs at least one icon; the
    /// same icon styles the popup header.
    /// </summary>
    Icon _iconPopUp;
    syvelinIGui3dEveIPCameraProController _ipCameraPopUp;
    syvelinIGui3dEveZoomableButtonProController _zoomablePopUp;

    Texture2D _cameraTexture;
    msSceneController _msSceneController;
    /// <summary>
    /// Kept in a field so Destroy can remove exactly this delegate from the static reload event.
    /// </summary>
    Action _onReloadScene;

    public syvelin.Eden.SceneGraph.IPCameraImage IpCameraNode { get { return _ipCameraImageNode; } }
    public syvelin.Eden.IEveClientController Eve { get { return _eve; } }
    public syvelinIGui3dEveIPCameraProController IpCameraGfx { get { return _ipCameraImageGfx; } }
    public syvelinIGui3dBaseController baseGfx { get { return _ipCameraImageGfx; } }
    public string referenceID { get { if (_ipCameraImageNode != null) { return _ipCameraImageNode.reference; } return "-1"; } }

    public syvelin.Eden.SceneGraph.Base nodeBase { get { return _ipCameraImageNode; } }

    /// <summary>
    /// Set false when the popup opens and true on either close path.
    /// </summary>
    bool popUpisClose = true;

    public ipCameraImageMVController(syvelin.Eden.SceneGraph.IPCameraImage ipCameraImageNode, syvelin.Eden.IEveClientController eve, syvelinIGui3dEveIPCameraProController ipCameraImageGfx, ResourcesManager   m_resources, msSceneController msSceneController = null)
    {
        _ipCameraImageNode = ipCameraImageNode;
        _eve = eve;
        _ipCameraImageGfx = ipCameraImageGfx;
        _iconPopUp = ipCameraImageNode.icons[0];
        _msSceneController = msSceneController;

        onChangeEditMode(msUtility.editMode);
        msUtility.onChangeEditMode += onChangeEditMode;

        // On scene reload, restores the orientation used outside the popup unless forced, and
        // destroys any open popup's game object.
        _onReloadScene = delegate
        {
            if (!msScreen.IsForced)
            {
                msScreen.SetOrientation(EMsScreenOrientation.Portrait);
                msScreen.SetOrientation(EMsScreenOrientation.Eve);
            }

            if (_popupGfx != null)
            {
                GameObject.Destroy(_popupGfx.item.gameObject);
            }
        };
        // The event is static, so it holds this controller alive until Destroy unsubscribes.
        global::msSceneController.onReloadScene += _onReloadScene;

        if (_ipCameraImageNode != null && _ipCameraImageGfx != null)
        {
     
            _ipCameraImageNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            _ipCameraImageNode.onValueChangeCallback += onValueChangeCallback;

            // Builds the inline icon from icons[0]: its texture, size and offset. The tint is
            // white unless enableColors is set, in which case the icon's own RGBA is used. The
            // active tint comes from the skin's selection colour.
            if (_ipCameraImageNode.viewMode != EComponentGuiViewMode.KeepOpened)
            {
                IconModel iconModel = new IconModel();
                Texture2D tex = m_resources.GetTexture2D(_ipCameraImageNode.icons[0].srcId);
                Vector3 iconSize = new Vector3(_ipCameraImageNode.icons[0].textureTransform.size[0], _ipCameraImageNode.icons[0].textureTransform.size[1]);
                Vector3 iconOffset = new Vector3(_ipCameraImageNode.icons[0].textureTransform.offset[0], _ipCameraImageNode.icons[0].textureTransform.offset[1]);
                Color32 color = Color.white;
                Color32 activeColor = syvelin.Unity.Gui.System.skin.selectionColor;
                if (_ipCameraImageNode.icons[0].enableColors) { color = new Color32(_ipCameraImageNode.icons[0].color.r, _ipCameraImageNode.icons[0].color.g, _ipCameraImageNode.icons[0].color.b, _ipCameraImageNode.icons[0].color.a); }

                iconModel.Init(tex, iconSize, iconOffset, color, null, Vector2.zero, Vector2.zero, activeColor);
                _ipCameraImageGfx.setIcon(iconModel);
            }
            else
            {
                // KeepOpened cameras stream inline, with the mesh tinted black as its base colour.
                MediaStreamManager.AddStreaming(_ipCameraImageNode.url, "", _ipCameraImageGfx);
                _ipCameraImageGfx.item.mesh.color = Color.black;
            }

            // Each click creates a fresh popup, zoomable button and popup camera widget, stores
            // them in the shared fields, and starts a second stream for the popup.
            _ipCameraImageGfx.onClickCamera += delegate (syvelinIGui3dEveIPCameraProController sender)
            {
                if (!msScreen.IsForced)
                {
                    msScreen.SetOrientation(EMsScreenOrientation.AutoRotation);
                }

                popUpisClose = false;
                Color32 color = Color.white;
                _popupGfx = msFactory.CreatePopUp();
                _popupGfx.iconTexture = m_resources.GetTexture2D(_iconPopUp.srcId);
                _popupGfx.item.AlignToScreen(msScreen.AlignmentMode);
                // The depth offset is reapplied after every alignment because AlignToScreen sets
                // the position; the screen-changed handler below repeats both steps on each
                // resize.
                _popupGfx.item.transform.localPosition = new Vector3(_popupGfx.item.transform.localPosition.x, _popupGfx.item.transform.localPosition.y, -0.001f);
                _popupGfx.item.onScreenChangedCallback += delegate (float width, float height)
                {
                    _popupGfx.item.AlignToScreen(msScreen.AlignmentMode);
                    _popupGfx.item.transform.localPosition = new Vector3(_popupGfx.item.transform.localPosition.x, _popupGfx.item.transform.localPosition.y, -0.001f);
                };

                if (_iconPopUp.enableColors) { color = new Color32(_iconPopUp.color.r, _iconPopUp.color.g, _iconPopUp.color.b, _iconPopUp.color.a); }

                _popupGfx.iconColor = color;
                _popupGfx.iconTextureOffset = new Vector2(_iconPopUp.textureTransform.offset[0], _iconPopUp.textureTransform.offset[1]);
                _popupGfx.iconTextureSize = new Vector2(_iconPopUp.textureTransform.size[0], _iconPopUp.textureTransform.size[1]);
                _popupGfx.title = _ipCameraImageNode.name;

                _zoomablePopUp = msFactory.CreateZoomableButton();
                _zoomablePopUp.Update();

                // The button fills the popup minus one header row and sits that row lower and
                // 0.005 deeper in z. For a popup 10 tall with a row height of 1, the button is 9
                // tall and placed 1 unit down.
                _zoomablePopUp.item.size = new Vector3(_popupGfx.item.size.x, _popupGfx.item.size.y - msUtility.CalculateHeightRow(0));
                _zoomablePopUp.item.transform.localPosition = new Vector3(_popupGfx.item.transform.localPosition.x
                                                                         , _popupGfx.item.transform.localPosition.y - msUtility.CalculateHeightRow(0)
                                                                         , _popupGfx.item.transform.localPosition.z - 0.005f);

                _ipCameraPopUp = msFactory.CreateIPCamera(_ipCameraImageNode.name);

                // This is a separate stream from the inline one, feeding only the popup's camera
                // widget.
                MediaStreamManager.AddStreaming(_ipCameraImageNode.url, "", _ipCameraPopUp);
                _ipCameraPopUp.item.mesh.color = Color.black;

                _zoomablePopUp.addChildren(_ipCameraPopUp);
                _popupGfx.list.AddItem(_zoomablePopUp);
                // Closing restores orientation unless forced, hides the popup layer and nulls the
                // popup fields, so UpdatePresentation stops refreshing them.
                _popupGfx.onClosePopUp = delegate (syvelinIGui3dEvePopUpProController s)
                {
                    if (!msScreen.IsForced)
                    {
                        msScreen.SetOrientation(EMsScreenOrientation.Portrait);
                        msScreen.SetOrientation(EMsScreenOrientation.Eve);
                    }

                    syvelin.Unity.Gui.System.HideLayerPopUp();
                    _ipCameraPopUp = null;
                    popUpisClose = true;
                    _popupGfx = null;
                    _zoomablePopUp = null;
                };

                syvelin.Unity.Gui.System.ShowLayerPopUp(_popupGfx);
                _popupGfx.Update();
            };

            // In map-style scenes, a KeepOpened camera is made non-interactive.
            if (_ipCameraImageNode.scene.isGuiMapStyle && _ipCameraImageNode.viewMode == EComponentGuiViewMode.KeepOpened)
            { _ipCameraImageGfx.isInteractive = false; }

            _ipCameraImageGfx.Update();
            _ipCameraImageGfx.onClickComponentCallback += onBuildOptions;

            // Runs after the behaviour callback is attached, so any hide or disable change it
            // raises reaches the widget.
            _ipCameraImageNode.ComputeGuiBehaviour();
        }

    }

    /// <summary>
    /// Unsubscribes the static and node events and tears down an open popup. The close callback is
    /// cleared before ClosePopUp, so this teardown does not go through that handler; Destroy
    /// performs the same reset itself.
    /// </summary>
    public void Destroy()
    {
        msUtility.onChangeEditMode -= onChangeEditMode;
        global::msSceneController.onReloadScene -= _onReloadScene;

        if (_ipCameraImageNode != null)
        {
            _ipCameraImageNode.onValueChangeCallback -= onValueChangeCallback;
            _ipCameraImageNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }

        if (_popupGfx != null)
        {
            _popupGfx.onClosePopUp = null;

            if (!msScreen.IsForced)
            {
                msScreen.SetOrientation(EMsScreenOrientation.Portrait);
                msScreen.SetOrientation(EMsScreenOrientation.Eve);
            }

            _popupGfx.ClosePopUp(false);
            syvelin.Unity.Gui.System.HideLayerPopUp();
            _ipCameraPopUp = null;
            popUpisClose = true;
            _popupGfx = null;
            _zoomablePopUp = null;
        }

        _eve = null;
        _ipCameraImageNode = null;
        _ipCameraImageGfx = null;
    }



    #region public functions

    /// <summary>
    /// Refreshes the inline widget and whichever popup parts exist; those parts are null whenever
    /// no popup is open.
    /// </summary>
    public void UpdatePresentation()
    {
        if (_ipCameraImageGfx != null)
        {
            _ipCameraImageGfx.Update();
        }

         if (_popupGfx != null)
        {
            _popupGfx.Update();
        }

        if (_ipCameraPopUp != null)
        {
            _ipCameraPopUp.Update();
        }

        if( _zoomablePopUp != null)
        {
            _zoomablePopUp.Update();
        }
    }
    #endregion


    #region private controller
    private void onGuiBehaviourChangeCallback(Base sender)
    {
        _ipCameraImageGfx.IsHide = sender.isHide;
        _ipCameraImageGfx.IsDisable = sender.isDisable;
    }

    /// <summary>
    /// Only model-originated changes are forwarded to the client controller; view-side changes are
    /// ignored.
    /// </summary>
    private void onValueChangeCallback(syvelin.Eden.SceneGraph.Base sender, EChanger eChanger)
    {
        if (!isValid())
            return;

        switch (eChanger)
        {
            case EChanger.View:
                break;
            case EChanger.Model:
                _eve.DispatchNodeValue(sender);
                break;
        }
    }

    /// <summary>
    /// Timer, EditUI, ForceTimer, Favorites and TimerCalendar turn timer mode on, while Info,
    /// Normal and Recording turn it off. Other values leave it unchanged.
    /// </summary>
    private void onChangeEditMode(EEditMode mode)
    {
        switch (mode)
        {
            case syvelin.Eden.EEditMode.Timer:
            case syvelin.Eden.EEditMode.EditUI:
            case syvelin.Eden.EEditMode.ForceTimer:
            case syvelin.Eden.EEditMode.Favorites:
            case syvelin.Eden.EEditMode.TimerCalendar:
                if (_ipCameraImageGfx != null) _ipCameraImageGfx.isTimerMode = true;
                break;
            case syvelin.Eden.EEditMode.Info:
            case syvelin.Eden.EEditMode.Normal:
            case syvelin.Eden.EEditMode.Recording:
                if (_ipCameraImageGfx != null) _ipCameraImageGfx.isTimerMode = false;
                break;
        }
    }

    private Boolean isValid()
    {
        return (_ipCameraImageGfx != null && _eve != null && _ipCameraImageNode != null);
    }

    /// <summary>
    /// Only in EditUI mode does a click open an editor, whose remove action detaches the node and
    /// refreshes the current scene node when a scene controller was supplied.
    /// </summary>
    private void onBuildOptions()
    {
        switch (msUtility.editMode)
        {
            case EEditMode.EditUI:
                editUIMVController editorController = new editUIMVController(_ipCameraImageNode, _ipCameraImageGfx, true);
                editorController.onRemoveClicked = delegate (editUIMVController sender)
                {
                    _ipCameraImageNode.parent.RemoveChild(_ipCameraImageNode);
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

    #endregion

}
