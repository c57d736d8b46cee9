/*
 * Binds one browser scene node to its 3D row widget. The constructor copies the bold-text flag and
 * subscribes to the node's behaviour and value events, the widget's click and open events, and the
 * edit-mode event. Opening the browser hands the node's url to Application.OpenURL. In Favorites
 * mode a click adds the node to the scene controller's current favourite node. Entering Favorites
 * mode shows the confirm bar when the node is already listed there. Destroy unhooks the node and
 * edit-mode handlers and clears the references.
 */
using syvelin.Eden.SceneGraph;
using UnityEngine;
using System;
using syvelin.Eden;
using System.Linq;

public class browserMVController : IBaseMVController
{
    private Browser _browserNode;
    private IEveClientController _eve;
    private syvelinIGui3dEveRowBrowserProController _browserGfx;
    private msSceneController _msSceneController;

    public Browser BrowserNode
    {
        get { return _browserNode; }
    }

    public IEveClientController Eve
    {
        get { return _eve; }
    }

    public syvelinIGui3dEveRowBrowserProController BrowserGfx
    {
        get { return _browserGfx; }
    }

    /// <summary>
    /// Interface IBaseMVController implementation
    /// </summary>

    #region IBaseMVController implementation

    public syvelinIGui3dBaseController baseGfx
    {
        get { return _browserGfx; }
    }

    public string referenceID
    {
        get
        {
            if (_browserNode != null)
            {
                return _browserNode.reference;
            }

            return "-1";
        }
    }

    public Base nodeBase
    {
        get { return _browserNode; }
    }

    #endregion

    public browserMVController(Browser browserNode, IEveClientController eve, syvelinIGui3dEveRowBrowserProController browserGfx, msSceneController msSceneController = null)
    {
        _browserNode = browserNode;

        _eve = eve;

        _browserGfx = browserGfx;

        _msSceneController = msSceneController;

        // Applied once with the current mode before subscribing, so the timer mode and confirm bar
        // start correct.
        onChangeEditMode((msUtility.editMode));

        msUtility.onChangeEditMode += onChangeEditMode;

        // Without both node and widget, only the edit-mode handling is active.
        if (_browserNode != null && _browserGfx != null)
        {
            _browserGfx.baseItemRow.boldText = _browserNode.boldText;
			_browserNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
			_browserNode.onValueChangeCallback += onValueChangeCallback;
            _browserGfx.onClickComponentCallback += onBuildOptions;

            // The url is read from the field when the open event fires, so it reflects the node's
            // url at click time.
            _browserGfx.onOpenBrowserCallback += (syvelinIGui3dEveRowBrowserProController sender) =>
            {
                Application.OpenURL(_browserNode.url);
            };

            // The behaviour handler is hooked first, so any hide or disable state this computation
            // reports can reach the widget.
            _browserNode.ComputeGuiBehaviour();
        }
    }

    /// <summary>
    /// Interface IBaseMVController implementation
    /// </summary>

    #region IBaseMVController implementation

    public void Destroy()
    {
        // Unhooked unconditionally, because the constructor subscribes to it even without a node.
        msUtility.onChangeEditMode -= onChangeEditMode;
        if (_browserNode != null)
        {
            _browserNode.onValueChangeCallback -= onValueChangeCallback;
			_browserNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
		}

        // With these cleared, isValid fails and late value callbacks return early.
        _eve = null;
        _browserNode = null;
        _browserGfx = null;
    }

	public void UpdatePresentation()
	{
		if (_browserGfx != null)
		{
			_browserGfx.Update();
		}
	}

	/// <summary>
	/// Mirrors the node's hide and disable flags onto the widget.
	/// </summary>
	private void onGuiBehaviourChangeCallback(Base sender)
	{
		_browserGfx.IsHide = sender.isHide;
		_browserGfx.IsDisable = sender.isDisable;
	}

	/// <summary>
	/// Only model-originated changes are forwarded to the client controller. Unknown and all other
	/// origins, including GUI changes, are ignored.
	/// </summary>
	private void onValueChangeCallback(Base sender, EChanger eChanger)
    {
        if (isValid() == false)
        {
            return;
        }

        switch (eChanger)
        {
            case EChanger.Unknown:
                break;
            case EChanger.Model:
                _eve.DispatchNodeValue(sender);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The confirm bar is hidden on every mode change, and only the Favorites branch below may show
    /// it again.
    /// </summary>
    private void onChangeEditMode(EEditMode mode)
    {
        if (_browserGfx != null)
        {
            _browserGfx.baseItemRow.isConfirmActionBarVisible = false;
        }

        switch (mode)
        {
            case EEditMode.Info:
                if (_browserGfx != null)
                {
                    _browserGfx.isTimerMode = false;
                }
                break;
            case EEditMode.Normal:
                if (_browserGfx != null)
                {
                    _browserGfx.isTimerMode = false;
                }
                break;
            case EEditMode.Recording:
                if (_browserGfx != null)
                {
                    _browserGfx.isTimerMode = false;
                }
                break;
            case EEditMode.Timer:
            case EEditMode.EditUI:
            case EEditMode.ForceTimer:
            case EEditMode.TimerCalendar:
                if (_browserGfx != null)
                {
                    _browserGfx.isTimerMode = true;
                }
                break;
            // Favorites mode turns timer mode on. The confirm bar stays hidden unless the scene
            // controller, its current favourite node and that node's list all exist.
            case EEditMode.Favorites:
                if (_browserGfx != null)
                {
                    _browserGfx.isTimerMode = true;
                    if (_msSceneController != null)
                    {
                        if (_msSceneController.currentFavoriteNode != null)
                        {
                            if (_msSceneController.currentFavoriteNode.favoriteList != null)
                            {
                                // The bar becomes visible when at least one favourite has this
                                // node's reference. For example, a list holding references "7" and
                                // "12" shows the bar for a node whose reference is "12".
                                _browserGfx.baseItemRow.isConfirmActionBarVisible =
                                    (_msSceneController.currentFavoriteNode.favoriteList.Where(x => (x.reference == _browserNode.reference)).Count())
                                    > 0 ? true : false;
                            }
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    #endregion

    private bool isValid()
    {
        return (_browserNode != null && _eve != null && _browserGfx != null);
    }

    /// <summary>
    /// Click handling depends on the edit mode at click time. EditUI opens the edit controller with
    /// a remove action. Favorites adds the node to the current favourite node. Info, Normal and
    /// other modes do nothing.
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
                editUIMVController ct = new editUIMVController(_browserNode, _browserGfx, true);
                ct.onRemoveClicked += (editUIMVController sender) =>
                {
                    // Detaches the node from its parent, then refreshes the current scene node if
                    // a scene controller was given.
                    _browserNode.parent.RemoveChild(_browserNode);
                    if (_msSceneController != null)
                    {
                        _msSceneController.RefreshCurrentNode();
                    }
                };
                break;
            case EEditMode.Favorites:
                if (_msSceneController != null)
                {
                    _msSceneController.AddFavoriteToCurrentNode(_browserNode);
                    // The bar is shown at once after adding, without waiting for a mode change to
                    // recompute it. Without a scene controller, the click is ignored.
                    _browserGfx.baseItemRow.isConfirmActionBarVisible = true;
                }
                break;
            default:
                break;
        }
    }
}
