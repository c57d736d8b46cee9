/*
 * Binds one Web scene node to a browser row widget. The row's open button opens the node's url. A
 * click on the row opens an edit controller in EditUI mode, or adds the node to the page's
 * favourites in Favorites mode. The widget follows the global edit mode through
 * msUtility.onChangeEditMode and the node's hide and disable state through its gui behaviour
 * callback. Destroy is what takes both subscriptions away again.
 */
using System.Linq;
using UnityEngine;
using syvelin.Eden;
using syvelin.Eden.SceneGraph;

public class webMVController : IBaseMVController
{
    #region member node
    private Web _webNode;
    private IEveClientController _eve;
    #endregion;

    private msSceneController _msSceneController;

    #region member component
    private syvelinIGui3dEveRowBrowserProController _webGfx;
    #endregion;

    #region property
    public Web WebNode { get { return _webNode; } }
    public IEveClientController Eve { get { return _eve; } }
    public syvelinIGui3dEveRowBrowserProController WebGfx { get { return _webGfx; } }

    public syvelinIGui3dBaseController baseGfx { get { return _webGfx; } }
    /// <summary>
    /// When there is no node, for example after Destroy, "-1" is returned in place of a reference.
    /// </summary>
    public string referenceID { get { if (_webNode != null) return _webNode.reference; else return "-1"; } }
    public Base nodeBase { get { return _webNode; } }
    #endregion;

    #region initialisation
    public webMVController(Web webNode, IEveClientController eve, syvelinIGui3dEveRowBrowserProController webGfx, msSceneController msSceneController = null, bool isInListView = false)
    {
        _webNode = webNode;
        _eve = eve;
        _webGfx = webGfx;
        _msSceneController = msSceneController;

        // The current mode is applied before subscribing so the row starts in the right state;
        // with a null widget this call returns at once.
        onChangeEditMode(msUtility.editMode);
        msUtility.onChangeEditMode += onChangeEditMode;

        // Without both a node and a widget no callbacks are wired, and the controller only reacts
        // to mode changes, which also return early.
        if (_webNode != null && _webGfx != null)
        {
            _webGfx.baseItemRow.boldText = _webNode.boldText;
            _webGfx.onOpenBrowserCallback += (syvelinIGui3dEveRowBrowserProController sender) =>
            {
                Application.OpenURL(_webNode.url);
            };
            _webGfx.onClickComponentCallback += onBuildOptions;

            _webNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            // This is called after the subscription above, so any behaviour change it reports
            // already reaches onGuiBehaviourChangeCallback.
            _webNode.ComputeGuiBehaviour();
        }
    }
    #endregion;

    #region dispose
    /// <summary>
    /// This undoes the two subscriptions made in the constructor and drops the references, so a
    /// later UpdatePresentation or mode change does nothing.
    /// </summary>
    public void Destroy()
    {
        msUtility.onChangeEditMode -= onChangeEditMode;
        if (_webNode != null)
        {
            _webNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
        }

        _eve = null;
        _webNode = null;
        _webGfx = null;
    }
    #endregion;

    public void UpdatePresentation()
    {
        if (_webGfx != null)
            _webGfx.Update();
    }

    private void onGuiBehaviourChangeCallback(Base sender)
    {
        // The widget is not checked for null here because this handler is only subscribed when the
        // widget existed.
        _webGfx.IsHide = sender.isHide;
        _webGfx.IsDisable = sender.isDisable;
    }

    private void onChangeEditMode(EEditMode mode)
    {
        if (_webGfx == null)
            return;

        // The bar is hidden first so every mode but Favorites leaves it hidden; Favorites shows it
        // again only when a favourite has the same reference string as this node.
        _webGfx.baseItemRow.isConfirmActionBarVisible = false;
        switch (mode)
        {
            case EEditMode.Normal:
            case EEditMode.Info:
            case EEditMode.Recording:
                _webGfx.isTimerMode = false;
                break;
            case EEditMode.Favorites:
                _webGfx.isTimerMode = true;
                if (_msSceneController != null && _msSceneController.currentFavoriteNode != null && _msSceneController.currentFavoriteNode.favoriteList != null)
                {
                    _webGfx.baseItemRow.isConfirmActionBarVisible = _msSceneController.currentFavoriteNode.favoriteList.Any(x => x.reference == _webNode.reference);
                }
                break;
            // Any mode not listed above, such as EditUI, also puts the widget in timer mode.
            default:
                _webGfx.isTimerMode = true;
                break;
        }
    }

    private void onBuildOptions()
    {
        switch (msUtility.editMode)
        {
            case EEditMode.EditUI:
                // The edit controller is not kept in a field. Its remove action takes the node out
                // of its parent and rebuilds the page, which destroys this controller as well.
                editUIMVController editUIMVController = new editUIMVController(_webNode, _webGfx, true);
                editUIMVController.onRemoveClicked = (s) =>
                {
                    _webNode.parent.RemoveChild(_webNode);
                    if (_msSceneController != null)
                        _msSceneController.RefreshCurrentNode();
                };
                break;
            case EEditMode.Favorites:
                // With no scene controller nothing happens; otherwise AddFavoriteToCurrentNode
                // ignores a node already listed, and the bar confirms the choice.
                if (_msSceneController != null)
                {
                    _msSceneController.AddFavoriteToCurrentNode(_webNode);
                    _webGfx.baseItemRow.isConfirmActionBarVisible = true;
                }
                break;
        }
    }
}
