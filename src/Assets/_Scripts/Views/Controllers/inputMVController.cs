/*
 * Keeps a text-entry scene node and its 3D input widget in step, in both directions. The
 * constructor copies the node's display settings onto the widget and subscribes to node,
 * info-value and global edit-mode events. It also hooks the widget's value change so typed text
 * flows back into the node's info value, hashed with MD5 when the entry is a password. Model-side
 * changes go to the client controller through DispatchNodeValue, while view-side info changes
 * redraw the widget. Destroy removes the node and edit-mode subscriptions; afterwards isValid is
 * false and the value callbacks return early.
 */
using syvelin.Eden;
using syvelin.Eden.SceneGraph;
using System;
using UnityEngine;

internal class inputMVController : IBaseMVController
{
    syvelin.Eden.SceneGraph.TextEntry _inputNode;
    syvelin.Eden.IEveClientController _eve;
    syvelinIGui3dEveInputTextProController _inputGfx;
    msSceneController _msSceneController;


    public syvelin.Eden.SceneGraph.TextEntry InputNode { get { return _inputNode; } }
    public syvelin.Eden.IEveClientController Eve { get { return _eve; } }
    public syvelinIGui3dEveInputTextProController InputGfx { get { return _inputGfx; } }
    public syvelinIGui3dBaseController baseGfx { get { return _inputGfx; } }
    /// <summary>
    /// Returns "-1" when no node is bound, which includes after Destroy has cleared it.
    /// </summary>
    public string referenceID { get { if (_inputNode != null) { return _inputNode.reference; } return "-1"; } }
    public syvelin.Eden.SceneGraph.Base nodeBase { get { return _inputNode; } }


    public inputMVController(syvelin.Eden.SceneGraph.TextEntry inputNode, syvelin.Eden.IEveClientController eve, syvelinIGui3dEveInputTextProController inputGfx, msSceneController msSceneController = null)
    {
        _inputNode = inputNode;
        _eve = eve;
        _inputGfx = inputGfx;
        _msSceneController = msSceneController;

        // Applies the current edit mode once before subscribing, so the widget starts in the right
        // timer state instead of waiting for the next mode change.
        onChangeEditMode(msUtility.editMode);
        msUtility.onChangeEditMode += onChangeEditMode;

        if (_inputNode != null && _inputGfx != null)
        {

            _inputGfx.baseItemRow.boldText = _inputNode.boldText;

            _inputNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            _inputNode.onValueChangeCallback += onValueChangeCallback;

            // Only the KeepOpened view mode keeps the widget permanently expanded; every other
            // mode leaves it collapsible.
            _inputGfx.isAlwaysOpen = (_inputNode.viewMode == EComponentGuiViewMode.KeepOpened) ? true : false;
            _inputGfx.isPassword = _inputNode.isMd5Entry;

            if (_inputNode.infoValue != null)
            {
                _inputNode.infoValue.onValueChangeCallback += onInfoValueChangeCallback;
                // For MD5 entries the stored value is a hash, so the widget is cleared instead of
                // showing the digest as text.
                if (!_inputNode.isMd5Entry)
                    _inputGfx.SetValue(_inputNode.infoValue.value);
                else
                    _inputGfx.SetValue("");
            }

            // Typed text is written into the info value; for an MD5 entry only the hash of the
            // text is stored, so the plain password never reaches the model.
            _inputGfx.onValueChange += delegate (syvelinIGui3dEveInputTextProController sender)
            {
                if (_inputNode.infoValue != null)
                {
                    if (!_inputNode.isMd5Entry)
                        _inputNode.infoValue.SetValue(_inputGfx.GetValue());
                    else
                        _inputNode.infoValue.SetValue(msUtility.CalculateMD5Hash(_inputGfx.GetValue()));
                }
            };


            // Runs after the behaviour callback is attached, so any hide or disable change it
            // raises is applied to the widget.
            _inputNode.ComputeGuiBehaviour();
            _inputGfx.onClickComponentCallback += onBuildOptions;

            _inputGfx.Update();
        }
    }

    public void Destroy()
    {
        msUtility.onChangeEditMode -= onChangeEditMode;


        if (_inputNode != null)
        {
            _inputNode.onValueChangeCallback -= onValueChangeCallback;
            _inputNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
            if (_inputNode.infoValue != null)
                _inputNode.infoValue.onValueChangeCallback -= onInfoValueChangeCallback;
        }

        _eve = null;
        _inputNode = null;
        _inputGfx = null;
    }



    #region public functions

    public void UpdatePresentation()
    {
        if (_inputGfx != null)
        {
            _inputGfx.Update();
        }
    }
    #endregion


    #region private controller
    private void onGuiBehaviourChangeCallback(Base sender)
    {
        _inputGfx.IsHide = sender.isHide;
        _inputGfx.IsDisable = sender.isDisable;
    }

    /// <summary>
    /// Only model-originated changes are dispatched to the client controller; a change reported
    /// from the view side is not sent.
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
    /// A view change sets the feedback bar from isWaitingResponse and refreshes the text. A model
    /// change dispatches the value and shows the bar until a later view change sets it again.
    /// </summary>
    private void onInfoValueChangeCallback(syvelin.Eden.SceneGraph.Base sender, EChanger eChanger)
    {
        if (!isValid())
            return;

        // Assumes the sender is an Info; any other type gives null here.
        Info infoValue = (sender as syvelin.Eden.SceneGraph.Info);

        switch (eChanger)
        {
            case EChanger.View:

                _inputGfx.isFeedbackBarVisible = infoValue.isWaitingResponse;

                if (_inputNode.infoValue != null)
                {
                    if (!_inputNode.isMd5Entry)
                        _inputGfx.SetValue(_inputNode.infoValue.value);
                    else
                        _inputGfx.SetValue("");
                }

                break;
            case EChanger.Model:

                _eve.DispatchNodeValue(sender);
                _inputGfx.isFeedbackBarVisible = true;

                break;
        }
    }

    /// <summary>
    /// Timer, EditUI, ForceTimer, Favorites and TimerCalendar switch the widget into timer mode,
    /// while Info, Normal and Recording switch it out. Any other value leaves it unchanged.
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
                if (_inputGfx != null) _inputGfx.isTimerMode = true;
                break;
            case syvelin.Eden.EEditMode.Info:
            case syvelin.Eden.EEditMode.Normal:
            case syvelin.Eden.EEditMode.Recording:
                if (_inputGfx != null) _inputGfx.isTimerMode = false;
                break;
        }
    }

    private Boolean isValid()
    {
        return (_inputGfx != null && _eve != null && _inputNode != null);
    }

    /// <summary>
    /// A click opens an editor only in EditUI mode. Removing detaches the node from its parent and,
    /// when a scene controller was supplied, refreshes the current node so the view drops it.
    /// </summary>
    private void onBuildOptions()
    {
        switch (msUtility.editMode)
        {
            case EEditMode.EditUI:
                editUIMVController editorController = new editUIMVController(_inputNode, _inputGfx, true);
                editorController.onRemoveClicked = delegate (editUIMVController sender)
                {
                    _inputNode.parent.RemoveChild(_inputNode);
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
