/*
 * Links one scene-graph ListView node to a row widget in a parent list. It keeps that row's
 * hidden, disabled and timer-mode state in step with the node and with the global edit mode. When
 * the row's popup button is clicked it opens a popup whose inner list holds one row widget per
 * child component. CreateGfxComponent picks the factory widget and child controller for each
 * component from its EType, and records every child controller in mvcList. Clean destroys those
 * controllers when the popup closes, when a filtered component change rebuilds the list, or when
 * Destroy runs. Destroy must run before the instance is dropped, because it removes the handlers
 * the constructor added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using syvelin.Unity.Gui;
using syvelin.Eden.SceneGraph;
using syvelin.Eden;

/// <summary>
/// One instance exists per ListView node. Besides the row it was given, it owns the popup, the
/// inner list and every child controller created while the popup is open.
/// </summary>
public class listViewMVController : IBaseMVController
{
    #region properties
    /// <summary>
    /// Assigned once in the constructor and set back to null by Destroy, so referenceID and
    /// nodeBase both change after teardown.
    /// </summary>
    private syvelin.Eden.SceneGraph.ListView _listViewNode = null;
    /// <summary>
    /// Returns the raw field, so it reads null once Destroy has run.
    /// </summary>
    public syvelin.Eden.SceneGraph.ListView ListViewNode { get { return _listViewNode; } }

    private syvelin.Eden.IEveClientController _eve = null;
    public syvelin.Eden.IEveClientController Eve { get { return _eve; } }

    /// <summary>
    /// The row that stands for this list view in the parent list. It receives IsHide, IsDisable and
    /// isTimerMode from the handlers below, and its popup-click and component-click events drive
    /// everything else here.
    /// </summary>
    private syvelinIGui3dEveRowListViewProController _listViewGfx = null;
    public syvelinIGui3dEveRowListViewProController ListViewGfx { get { return _listViewGfx; } }

    /// <summary>
    /// Texture source for the popup rows. CreateGfxComponent receives this field as its argument,
    /// while the popup-click lambda uses the captured constructor parameter for the header icon and
    /// popup icon.
    /// </summary>
    private syvelin.Unity.ResourcesManager _m_resources = null;
    /// <summary>
    /// Returns the same object as ListViewGfx, typed as the base controller so callers through
    /// IBaseMVController can reach it.
    /// </summary>
    public syvelinIGui3dBaseController baseGfx { get { return _listViewGfx; } }

    /// <summary>
    /// Falls back to the string "-1" while the node is null, which is the state after Destroy.
    /// </summary>
    public String referenceID { get { if (_listViewNode != null) return _listViewNode.reference; return "-1"; } }
    public syvelin.Eden.SceneGraph.Base nodeBase { get { return _listViewNode; } }
    #endregion

    private syvelin.Eden.SceneGraph.Base _baseNode = null;

    /// <summary>
    /// First icon of the node, read once at construction. It is later handed to every
    /// rgbLightMVController built for an RGBLight child.
    /// </summary>
    private syvelin.Eden.SceneGraph.Icon listViewIcon = null;
    /// <summary>
    /// Per-row alternation flag that CreateGfxComponent toggles inside each type branch. A
    /// map-style row forces background B and resets the flag to true, so the next non-map row
    /// starts again from A.
    /// </summary>
    private bool rowBkgColorA = true;
    private List<syvelin.Eden.SceneGraph.Base> callbackList = new List<Base>();
    /// <summary>
    /// Inner list inside the popup. It is non-null only between a popup click and the popup's close
    /// callback, and onComponentsChangeCallback uses that to decide whether a rebuild is needed.
    /// </summary>
    private syvelinIGui3dEveListViewProController _listView = null;
    /// <summary>
    /// Popup created on each click and set back to null in its own close callback. It is always
    /// assigned together with _listView, which the rebuild path relies on when it calls Update on
    /// both.
    /// </summary>
    private syvelinIGui3dEvePopUpProController _popupGfx = null;

    /// <summary>
    /// Optional popup title icon. When it is null the popup keeps whatever icon
    /// msFactory.CreatePopUp gave it.
    /// </summary>
    private syvelin.Eden.SceneGraph.Icon _iconPopUp = null;
    /// <summary>
    /// Alternation flag for the final background pass at the end of CreateGfxComponent, flipped
    /// once per returned row. Every full build sets it back to true first, so the first row always
    /// gets color A.
    /// </summary>
    private bool bkgColorA = true;

    /// <summary>
    /// Child controllers for the rows currently in the popup. Clean destroys each one and then
    /// swaps in a fresh empty list.
    /// </summary>
    private List<IBaseMVController> mvcList = new List<IBaseMVController>();
    /// <summary>
    /// Destroyed and reset together with mvcList in Clean.
    /// </summary>
    private List<IBaseMVController> mvcListMainBar = new List<IBaseMVController>();

    /// <summary>
    /// Set to false once a popup has been opened and back to true by the popup's close callback.
    /// </summary>
    private bool popUpisClose = true;

    #region Constructors
    /// <summary>
    /// The node must not be null and must have at least one icon, because icons[0] is read here
    /// before the null guard further down. The scene controller may be null; it is only forwarded
    /// to the Combo and Web child controllers and used after a removal in edit mode.
    /// </summary>
    public listViewMVController(syvelin.Eden.SceneGraph.ListView listViewNode, syvelin.Eden.IEveClientController eve, syvelinIGui3dEveRowListViewProController listViewGfx, syvelin.Unity.ResourcesManager m_resources, syvelin.Eden.SceneGraph.Icon iconPopUp, msSceneController msSceneController = null)
    {
        this._listViewNode = listViewNode;
        this._eve = eve;
        this._listViewGfx = listViewGfx;
        this._m_resources = m_resources;
        listViewIcon = listViewNode.icons[0];
        this._msSceneController = msSceneController;
        this._iconPopUp = iconPopUp;
        // Applies the current global edit mode before subscribing, so isTimerMode is correct from
        // the start rather than only after the next mode change. Destroy removes this
        // subscription.
        onChangeEditMode(msUtility.editMode);
        msUtility.onChangeEditMode += onChangeEditMode;
        
        #region Assingment & event
        #region Assingment
        // Everything below needs both the node and the row. If either is null, no events are wired
        // and the row never opens a popup.
        if (_listViewNode != null && _listViewGfx != null)
        {
            // The bold flag is copied once. A later change on the node is not mirrored here.
            _listViewGfx.baseItemRow.boldText = _listViewNode.boldText;

            // Both node events stay subscribed until Destroy. onGuiBehaviourChangeCallback handles
            // hide and disable, and onComponentsChangeCallback handles filtered rebuilds.
            _listViewNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            _listViewNode.onComponentsChangeCallback += onComponentsChangeCallback;

            // Each click builds everything from scratch: a header model, a new inner list with
            // fresh child controllers, and a new popup. Nothing is reused from an earlier popup,
            // because the close callback destroys the list and forgets both objects.
            _listViewGfx.onListViewPopUpClick += delegate(syvelinIGui3dEveRowListViewProController sender)
            {
                // A node with no components does not open a popup. The click does nothing at all
                // in that case.
                if (_listViewNode.totalComponents > 0)
                {
                    // Header model built from the node's first icon and name. The icon tint is the
                    // icon's own RGBA only when enableColors is set; otherwise it is white.
                    IconModel icon = new IconModel();
                    icon.Icon = m_resources.GetTexture2D(_listViewNode.icons[0].srcId);
                    icon.IconTextureSize = new Vector3(_listViewNode.icons[0].textureTransform.size[0], _listViewNode.icons[0].textureTransform.size[1]);
                    icon.IconTextureOffset = new Vector3(_listViewNode.icons[0].textureTransform.offset[0], _listViewNode.icons[0].textureTransform.offset[1]);
                    if (_listViewNode.icons[0].enableColors) icon.IconTextureColor = new Color32(_listViewNode.icons[0].color.r, _listViewNode.icons[0].color.g, _listViewNode.icons[0].color.b, _listViewNode.icons[0].color.a);
                    else icon.IconTextureColor = Color.white;
                    icon.text = _listViewNode.name;

                    // Holds one entry per child, including placeholder entries, in the same order
                    // as the node's components.
                    ListViewModel list = new ListViewModel(icon);
                                        
                    // First pass: one model entry per component. EType.None children are skipped
                    // entirely, so they get no entry in the model.
                    foreach (syvelin.Eden.SceneGraph.Base child in _listViewNode.components)
                    {
                        // EType.None is skipped before any icon access. In the second pass,
                        // CreateGfxComponent has no case for None either, so such children appear
                        // in neither place.
                        if (child.eType == EType.None) continue;
                       
                        Texture2D iconTexture;
                        Texture2D iconTextureSelected;
                        Vector3 iconTexture_size;
                        Vector3 iconTextureSelected_size;
                        Vector3 iconTexture_offset;
                        Vector3 iconTextureSelected_offset;
                        Color32 iconTexture_color;
                        Color32 iconTextureSelected_color;

                        String childName = "";
                        bool isSwitch = false;
                        bool isStatus = false;

                        // Both branches call AddComponentSceneGraph and AddComponent once each, so
                        // the two sequences always grow in step and the same index refers to the
                        // same child.
                        if (child != null)
                        {
                            // With two or more icons, icons[0] is the normal state and icons[1]
                            // the selected state. Only this branch copies the child's name, so a
                            // child with a single icon is added with an empty name.
                            if (child.icons.Count > 1)
                            {
                                iconTexture = m_resources.GetTexture2D(child.icons[0].srcId);
                                iconTextureSelected = m_resources.GetTexture2D(child.icons[1].srcId);

                                iconTexture_size = new Vector3(child.icons[0].textureTransform.size[0], child.icons[0].textureTransform.size[1]);
                                iconTextureSelected_size = new Vector3(child.icons[1].textureTransform.size[0], child.icons[1].textureTransform.size[1]);
                                iconTexture_offset = new Vector3(child.icons[0].textureTransform.offset[0], child.icons[0].textureTransform.offset[1]);
                                iconTextureSelected_offset = new Vector3(child.icons[1].textureTransform.offset[0], child.icons[1].textureTransform.offset[1]);
                                if (child.icons[0].enableColors)
                                {
                                    iconTexture_color = new Color32(child.icons[0].color.r, child.icons[0].color.g, child.icons[0].color.b, child.icons[0].color.a);
                                }
                                else iconTexture_color = Color.white;
                                if (child.icons[1].enableColors)
                                {
                                    iconTextureSelected_color = new Color32(child.icons[1].color.r, child.icons[1].color.g, child.icons[1].color.b, child.icons[1].color.a);
                                }
                                else iconTextureSelected_color = Color.white;

                                childName = child.name;
                            }
                            else
                            {
                                // With one icon there is no selected state: the selected texture
                                // is null, the selected size and offset are zero vectors and the
                                // selected color is fully transparent. For example, a one-icon
                                // child gives (tex0, size0, offset0, tint0, null, 0, 0, clear,
                                // "").
                                iconTexture = m_resources.GetTexture2D(child.icons[0].srcId);
                                iconTextureSelected = null;

                                iconTexture_size = new Vector3(child.icons[0].textureTransform.size[0], child.icons[0].textureTransform.size[1]);
                                iconTextureSelected_size = Vector3.zero;
                                iconTexture_offset = new Vector3(child.icons[0].textureTransform.offset[0], child.icons[0].textureTransform.offset[1]);
                                iconTextureSelected_offset = Vector3.zero;
                                if (child.icons[0].enableColors) iconTexture_color = new Color32(child.icons[0].color.r, child.icons[0].color.g, child.icons[0].color.b, child.icons[0].color.a);
                                else iconTexture_color = Color.white;
                                iconTextureSelected_color = new Color32(0, 0, 0, 0);
                            }

                            // Only Switch children carry a status, which is true for any nonzero
                            // value. A value of 0 gives false; 1 or 255 both give true. Every
                            // other type is passed as not a switch with status false.
                            if (child is syvelin.Eden.SceneGraph.Switch)
                            {
                                isSwitch = true;
                                if ((child as syvelin.Eden.SceneGraph.Switch).value == 0) isStatus = false;
                                else isStatus = true;
                            }
                            else isSwitch = false;
                            
                            // The scene-graph node is stored alongside its visual data so that
                            // model entries can be mapped back to their components.
                            list.AddComponentSceneGraph(child);
                            list.AddComponent(iconTexture, iconTexture_size, iconTexture_offset, iconTexture_color, iconTextureSelected, iconTextureSelected_size, iconTextureSelected_offset, iconTextureSelected_color, childName, isSwitch, isStatus);
                        }
                        else
                        {
                            // Placeholder entry with every field empty or zero, keeping the
                            // model's length equal to the number of non-None components it walked.
                            list.AddComponentSceneGraph(null);
                            list.AddComponent(null, Vector3.zero, Vector3.zero, new Color32(0,0,0,0), null, Vector3.zero, Vector3.zero, new Color32(0, 0, 0, 0), "", false, false);
                        }
                    }
                    // Second pass: the actual inner list, titled with the node's name. Its rows
                    // come from CreateGfxComponent, not from the model built above.
                    _listView = msFactory.CreateListView(_listViewNode.name);                   
                    


                    // The inner list is sized to the full application width and height reported by
                    // msScreen.
                    _listView.item.size = new Vector3(msScreen.AppWidth, msScreen.AppHeight);
                    // Resets the final-pass alternation so the first row is always color A,
                    // whatever the previous popup ended on.
                    bkgColorA = true;
                    foreach (Base component in _listViewNode.components)
                    {
                        var child = CreateGfxComponent(component, _m_resources);
                        // A null result, such as an EType.None child or an unhandled type, adds no
                        // row and does not flip bkgColorA. Rows after a skipped child therefore
                        // still alternate without a gap.
                        if (child != null)
                        {
                            _listView.addItemToList(child);
                        }
                    }

                    // Set before the popup is shown. The close callback turns it back to true.
                    popUpisClose = false;

                    _popupGfx = msFactory.CreatePopUp();

                    // The popup icon follows the same rule as the row icons: the icon's own color
                    // when enableColors is set, white otherwise, with texture offset and size
                    // copied from its transform.
                    if (_iconPopUp != null)
                    {
                        _popupGfx.iconTexture = m_resources.GetTexture2D(_iconPopUp.srcId);
                        if (_iconPopUp.enableColors)
                            _popupGfx.iconColor = new Color32(_iconPopUp.color.r, _iconPopUp.color.g, _iconPopUp.color.b, _iconPopUp.color.a);
                        else
                            _popupGfx.iconColor = Color.white;

                        _popupGfx.iconTextureOffset = new Vector2(_iconPopUp.textureTransform.offset[0],_iconPopUp.textureTransform.offset[1]);
                        _popupGfx.iconTextureSize = new Vector2(_iconPopUp.textureTransform.size[0], _iconPopUp.textureTransform.size[1]);
                    }

                    _popupGfx.title = _listViewNode.name;


                    // Keeps the popup's local x and y and only sets its local z to -1.
                    _popupGfx.item.transform.localPosition = new Vector3(_popupGfx.item.transform.localPosition.x, _popupGfx.item.transform.localPosition.y, -1);
                    // The inner list becomes the popup's single content item, so the popup's
                    // Update below also lays out the list it holds.
                    _popupGfx.list.AddItem(_listView);

                    // Order matters here. Clean destroys the child controllers while their row
                    // widgets still exist, and only then is the list's GameObject destroyed.
                    // Nulling _listView afterwards stops onComponentsChangeCallback from
                    // rebuilding into a list that no longer exists.
                    _popupGfx.onClosePopUp = delegate(syvelinIGui3dEvePopUpProController s)
                    {
                        this.Clean();
                        GameObject.Destroy(_listView.item.gameObject);
                        _listView = null;

                        this.popUpisClose = true;
                        _popupGfx = null;
                    };

                    // The popup is shown on its layer first, then the popup and then the list are
                    // updated, so the list lays out inside a popup that is already placed.
                    syvelin.Unity.Gui.System.ShowLayerPopUp(_popupGfx);
                    _popupGfx.Update();
                    _listView.Update();
                }
            };

            // Clicks on the row's component area go to onBuildOptions, which only acts in EditUI
            // mode.
            _listViewGfx.onClickComponentCallback += onBuildOptions;
            #endregion
            

            // Runs after both node handlers are attached. If it raises the behaviour change event,
            // onGuiBehaviourChangeCallback is already in place to receive it.
            _listViewNode.ComputeGuiBehaviour();
            // When hideIcon equals the node's own reference, visibility depends on whether there
            // are children. For example, 0 components hides the row and 3 components shows it. In
            // any other case the constructor leaves IsHide untouched.
            if (_listViewNode.hideIcon == _listViewNode.reference)
            {
                _listViewGfx.IsHide = _listViewNode.components.Count == 0;
            }
        }
        #endregion
    }
    #endregion

    #region IBaseMVController
    /// <summary>
    /// Removes the static edit-mode handler first, because that event is global and would otherwise
    /// keep calling into this instance. It then removes the node handlers, destroys all child
    /// controllers, and finally drops the node, row and client references, so referenceID reads
    /// "-1" from then on.
    /// </summary>
    public void Destroy()
    {
        msUtility.onChangeEditMode -= onChangeEditMode;
        if (_listViewNode != null)
        {
            _listViewNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
            _listViewNode.onComponentsChangeCallback -= onComponentsChangeCallback;
        }
        this.Clean();

        this._eve = null;
        this._listViewNode = null;
        this._listViewGfx = null;
    }


    /// <summary>
    /// Refreshes only the list-view row itself. The popup rows are updated by their own controllers
    /// or by the popup's Update calls.
    /// </summary>
    public void UpdatePresentation()
    {
        if (_listViewGfx != null)
        {
            _listViewGfx.Update();
        }        
    }
    #endregion

    #region EventCallback
    /// <summary>
    /// Uses the same hideIcon rule as the constructor. When hideIcon equals the reference, the row
    /// is hidden only when this controller's own node has zero components. Otherwise the sender's
    /// isHide is copied directly. The disabled state is always copied, whichever branch ran.
    /// </summary>
    private void onGuiBehaviourChangeCallback(Base sender)
    {
        if (sender.hideIcon == sender.reference)
        {
            _listViewGfx.IsHide = ListViewNode.components.Count == 0;
        }
        else _listViewGfx.IsHide = sender.isHide;
        _listViewGfx.IsDisable = sender.isDisable;
    }

    /// <summary>
    /// Optional; may be null. It is forwarded to the Combo and Web child controllers and used by
    /// the remove handler in onBuildOptions to refresh the current node.
    /// </summary>
    private msSceneController _msSceneController = null;
    #endregion

    #region private
    private int iconIDMainList = 0;
    private int iconIDTabList = 0;

    /// <summary>
    /// Builds one popup row for a component and registers its controller in mvcList. Each case
    /// follows the same steps: create the widget, mark options ignored, set icons, pick colors for
    /// list or map style, set the label, create the matching child controller, then return the
    /// widget. If a case throws, its catch destroys the half-built widget and returns an error row
    /// instead. An EType with no case returns null. Any returned row gets a final background pass
    /// that flips bkgColorA.
    /// </summary>
    private syvelinIGui3dBaseController CreateGfxComponent(syvelin.Eden.SceneGraph.Base node,syvelin.Unity.ResourcesManager m_resources)
    {
        syvelinIGui3dBaseController gfx = null;
        try
        {
            #region Build row gfx
            // The cast to each concrete node type inside a case assumes eType matches the node's
            // class. A mismatch gives a null cast, and the exception that follows sends the case
            // to its catch, which builds an error row.
            switch (node.eType)
            {
                // Combo rows get the scene controller and an extra true flag in their controller.
                // In map style they also take withoutBackground from the node's disableCircle.
                case EType.Combo:
                    syvelinIGui3dEveRowDropDownProController dropDownRow = null;
                    try
                    {
                        dropDownRow = msFactory.CreateDropDown(node.name);
                        // Every row type built here sets ignoreOptions, except Dimmer rows and the
                        // generic fallback row.
                        dropDownRow.baseItemRow.ignoreOptions = true;
                        syvelin.Eden.SceneGraph.Combo combo = node as syvelin.Eden.SceneGraph.Combo;
                        // In list style, rows alternate between colors A and B through
                        // rowBkgColorA. In map style a row always gets B and restarts the
                        // alternation. The final pass at the end of the method then sets the mesh
                        // color again from bkgColorA, replacing whichever color was chosen here.
                        if (!node.scene.isGuiMapStyle)
                        {
                            //changeColor item?
                            if (rowBkgColorA)
                            {
                                dropDownRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                                rowBkgColorA = false;
                            }
                            else
                            {
                                dropDownRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                rowBkgColorA = true;
                            }
                            dropDownRow.baseItemRow.isMapStyle = false;
                        }
                        else
                        {
                            dropDownRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                            dropDownRow.baseItemRow.isMapStyle = true;
                            dropDownRow.baseItemRow.withoutBackground = node.disableCircle;
                        }                        
                        dropDownRow.text.text = node.name;
                        dropDownRow.text.Update();
                        gfx = dropDownRow;
                        // The controller is created only after the widget is fully configured, and
                        // it is stored so Clean can destroy it later. If the constructor throws,
                        // the catch below destroys the row, and no controller is added for it.
                        comboMVController comboController = new comboMVController(combo, _eve, dropDownRow, m_resources, _msSceneController, true);
                        this.mvcList.Add(comboController);
                    }
                    catch (Exception ex)
                    {
                        // The shape shared by every catch: destroy the partly built widget's
                        // GameObject if one exists, log the type name with the message, then
                        // return a factory error row. The error row still takes part in the
                        // per-row alternation and in the final background pass.
                        if (dropDownRow != null)
                        {
                            GameObject.Destroy(dropDownRow.item.gameObject);
                            dropDownRow = null;
                        }
                        syvelin.Console.WriteLine("exception on CreateGfxComponent [Combo]: " + ex.Message);
                        //Build view with label error
                        gfx = msFactory.CreateErrorRow();
                        //changeColor item?
                        if (rowBkgColorA)
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                            rowBkgColorA = false;
                        }
                        else
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                        }
                    }
                break;                
	            // A single icon provides both states. The selected color defaults to the skin's
	            // selectionColor, but enableColors sets both the normal and the selected tint to
	            // the icon's color. Unlike most types, withoutBackground is set here only in list
	            // style, not in map style.
	            case EType.InfoColor:
                    {
                        syvelinIGui3dEveRowInfoColorProController info = null;
                        try
                        {
                            info = msFactory.CreateInfoColor(node.name);
                            syvelin.Eden.SceneGraph.InfoColor n = node as syvelin.Eden.SceneGraph.InfoColor;
                            info.baseItemRow.ignoreOptions = true;

                            IconModel icon = new IconModel();

                            Texture2D iconTexture = m_resources.GetTexture2D(n.icons[0].srcId);
                            // Same source id as the normal texture, so the normal and selected
                            // states show the same image.
                            Texture2D iconTextureSelected = m_resources.GetTexture2D(n.icons[0].srcId);

                            Vector3 iconTexture_size = new Vector3(n.icons[0].textureTransform.size[0], n.icons[0].textureTransform.size[1]);
                            Vector3 iconTexture_offset = new Vector3(n.icons[0].textureTransform.offset[0], n.icons[0].textureTransform.offset[1]);
                            Vector3 iconTextureSelected_size = new Vector3(n.icons[0].textureTransform.size[0], n.icons[0].textureTransform.size[1]);
                            Vector3 iconTextureSelected_offset = new Vector3(n.icons[0].textureTransform.offset[0], n.icons[0].textureTransform.offset[1]);
                            Color32 iconTexture_color = Color.white;
                            Color32 iconTextureSelected_color = syvelin.Unity.Gui.System.skin.selectionColor;
                            if (n.icons[0].enableColors)
                            {
                                iconTexture_color = new Color32(n.icons[0].color.r, n.icons[0].color.g, n.icons[0].color.b, n.icons[0].color.a);
                                iconTextureSelected_color = new Color32(n.icons[0].color.r, n.icons[0].color.g, n.icons[0].color.b, n.icons[0].color.a);
                            }

                            icon.Init(  iconTexture,
                                        iconTexture_size,
                                        iconTexture_offset,
                                        iconTexture_color,
                                        iconTextureSelected,
                                        iconTextureSelected_size,
                                        iconTextureSelected_offset,
                                        iconTextureSelected_color,
                                        "", false,false,-1,EEditMode.Normal);
                            // The IconModel is assigned to the row before its colors and label are
                            // set.
                            info.SetIcon(icon,0.75f);
                            
                            if (!node.scene.isGuiMapStyle)
                            {
                                //changeColor item?
                                if (rowBkgColorA)
                                {
                                    info.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                                    rowBkgColorA = false;
                                }
                                else
                                {
                                    info.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                    rowBkgColorA = true;
                                }
                                info.baseItemRow.isMapStyle = false;
                                info.baseItemRow.withoutBackground = node.disableCircle;
                            }
                            else
                            {
                                info.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                rowBkgColorA = true;
                                info.baseItemRow.isMapStyle = true;                                
                              }

                            info.text.text = node.name;
                            info.text.Update();

                            infoColorMVController controller = new infoColorMVController(n, _eve, info);
                            this.mvcList.Add(controller);

                            gfx = info;
                        }
                        catch (Exception ex)
                        {
                            if (info != null)
                            {
                                GameObject.Destroy(info.item.gameObject);
                                info = null;
                            }
                            syvelin.Console.WriteLine("exception on CreateGfxComponent [InfoColor]: " + ex.Message);
                            //Build view with label error
                            gfx =  msFactory.CreateErrorRow();
                            //changeColor item?
                            if (rowBkgColorA)
                            {
                                gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                                rowBkgColorA = false;
                            }
                            else
                            {
                                gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                rowBkgColorA = true;
                            }
                        }
                    }
                break;
                // Text info rows carry no icon. Colors, style and label follow the shared steps,
                // and the InfoText node is handed to its own controller.
                case EType.InfoText:
                    syvelinIGui3dEveRowInfoColorTextProController infoText = null;
                    try
                    {
                        infoText = msFactory.CreateInfoColorText(node.name);
                        syvelin.Eden.SceneGraph.InfoText child = node as syvelin.Eden.SceneGraph.InfoText;
                        infoText.baseItemRow.ignoreOptions = true;
                        if (!node.scene.isGuiMapStyle)
                        {
                            //changeColor item?
                            if (rowBkgColorA)
                            {
                                infoText.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                                rowBkgColorA = false;
                            }
                            else
                            {
                                infoText.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                rowBkgColorA = true;
                            }
                            infoText.baseItemRow.isMapStyle = false;
                        }
                        else
                        {
                            infoText.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                            infoText.baseItemRow.isMapStyle = true;
                            infoText.baseItemRow.withoutBackground = node.disableCircle;
                        }
                        infoText.text.text = node.name;
                        infoText.text.Update();

                        infoTextMVController controller = new infoTextMVController(child, _eve, infoText);
                        this.mvcList.Add(controller);

                        gfx = infoText;
                    }
                    catch (Exception ex)
                    {
                        if (infoText != null)
                        {
                            GameObject.Destroy(infoText.item.gameObject);
                            infoText = null;
                        }
                        syvelin.Console.WriteLine("exception on CreateGfxComponent [InfoText]: " + ex.Message);
                        //Build view with label error
                        gfx = msFactory.CreateErrorRow();
                        //changeColor item?
                        if (rowBkgColorA)
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                            rowBkgColorA = false;
                        }
                        else
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                        }
                    }
                break;
                // Same steps as InfoText, with an Info node and infoMVController.
                case EType.Info:
                    syvelinIGui3dEveRowInfoProController infoRow = null;
                    try
                    {
                        infoRow = msFactory.CreateInfo(node.name);
                        syvelin.Eden.SceneGraph.Info info = node as syvelin.Eden.SceneGraph.Info;
                        infoRow.baseItemRow.ignoreOptions = true;
                        if (!node.scene.isGuiMapStyle)
                        {
                            //changeColor item?
                            if (rowBkgColorA)
                            {
                                infoRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                                rowBkgColorA = false;
                            }
                            else
                            {
                                infoRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                rowBkgColorA = true;
                            }
                            infoRow.baseItemRow.isMapStyle = false;
                        }
                        else
                        {
                            infoRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                            infoRow.baseItemRow.isMapStyle = true;
                            infoRow.baseItemRow.withoutBackground = node.disableCircle;
                        }
                        infoRow.text.text = node.name;
                        infoRow.text.Update();

                        infoMVController controller = new infoMVController(info, _eve, infoRow);
                        this.mvcList.Add(controller);

                        gfx = infoRow;
                    }
                    catch (Exception ex)
                    {
                        if (infoRow != null)
                        {
                            GameObject.Destroy(infoRow.item.gameObject);
                            infoRow = null;
                        }
                        syvelin.Console.WriteLine("exception on CreateGfxComponent [Info]: " + ex.Message);
                        //Build view with label error
                        gfx = msFactory.CreateErrorRow();
                        //changeColor item?
                        if (rowBkgColorA)
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                            rowBkgColorA = false;
                        }
                        else
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                        }
                    }
                break;                
                // Requires at least two icons: icons[0] is the normal state and icons[1] the
                // selected state. A node with one icon makes icons[1] throw, and the catch turns
                // it into an error row. Each selected tint falls back to the skin's selectionColor
                // when that icon's enableColors is false.
                case EType.Lock:
                    syvelinIGui3dEveRowLockProController lockRow = null;
                    try
                    {
                        lockRow = msFactory.CreateLock(node.name);
                        syvelin.Eden.SceneGraph.Lock child = node as syvelin.Eden.SceneGraph.Lock;
                        lockRow.baseItemRow.ignoreOptions = true;
                        IconModel icon = new IconModel();
                        Texture2D iconTexture = m_resources.GetTexture2D(child.icons[0].srcId);
                        Texture2D iconTextureSelected = m_resources.GetTexture2D(child.icons[1].srcId);

                        Vector3 iconTexture_size = new Vector3(child.icons[0].textureTransform.size[0], child.icons[0].textureTransform.size[1]);
                        Vector3 iconTexture_offset = new Vector3(child.icons[0].textureTransform.offset[0], child.icons[0].textureTransform.offset[1]);

                        Vector3 iconTextureSelected_size = new Vector3(child.icons[1].textureTransform.size[0], child.icons[1].textureTransform.size[1]);
                        Vector3 iconTextureSelected_offset = new Vector3(child.icons[1].textureTransform.offset[0], child.icons[1].textureTransform.offset[1]);

                        Color32 iconTexture_color = Color.white;
                        Color32 iconTextureSelected_color = syvelin.Unity.Gui.System.skin.selectionColor;
                        if (child.icons[0].enableColors)
                        {
                            iconTexture_color = new Color32(child.icons[0].color.r, child.icons[0].color.g, child.icons[0].color.b, child.icons[0].color.a);
                        }
                        if (child.icons[1].enableColors)
                        {
                            iconTextureSelected_color = new Color32(child.icons[1].color.r, child.icons[1].color.g, child.icons[1].color.b, child.icons[1].color.a);
                        }
                        icon.Init(iconTexture,
                                    iconTexture_size,
                                    iconTexture_offset,
                                    iconTexture_color,
                                    iconTextureSelected,
                                    iconTextureSelected_size,
                                    iconTextureSelected_offset,
                                    iconTextureSelected_color,
                                    "", false, false, -1, EEditMode.Normal);
                        
                        lockRow.SetIcon(icon);
                        if (!node.scene.isGuiMapStyle)
                        {
                            //changeColor item?
                            if (rowBkgColorA)
                            {
                                lockRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                                rowBkgColorA = false;
                            }
                            else
                            {
                                lockRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                rowBkgColorA = true;
                            }
                            lockRow.baseItemRow.isMapStyle = false;
                        }
                        else
                        {
                            lockRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                            lockRow.baseItemRow.isMapStyle = true;
                            lockRow.baseItemRow.withoutBackground = node.disableCircle;
                        }

                        
                        // The label is refreshed without assigning text.text in this branch.
                        lockRow.text.Update();

                        lockMVController controller = new lockMVController(child, _eve, lockRow);
                        this.mvcList.Add(controller);

                        gfx = lockRow;
                    }
                    catch (Exception ex)
                    {
                        if (lockRow != null)
                        {
                            GameObject.Destroy(lockRow.item.gameObject);
                            lockRow = null;
                        }
                        syvelin.Console.WriteLine("exception on CreateGfxComponent [Lock]: " + ex.Message);
                        //Build view with label error
                        gfx = msFactory.CreateErrorRow();
                        //changeColor item?
                        if (rowBkgColorA)
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                            rowBkgColorA = false;
                        }
                        else
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                        }
                    }
                break;
                // Same two-icon layout as Lock: icons[0] normal, icons[1] selected. Fewer than two
                // icons ends in the catch and an error row.
                case EType.Pulse:
                    syvelinIGui3dEveRowPulseProController pulseRow = null;
                    try
                    {
                        pulseRow = msFactory.CreatePulse(node.name);
                        pulseRow.baseItemRow.ignoreOptions = true;
                        syvelin.Eden.SceneGraph.Pulse child = node as syvelin.Eden.SceneGraph.Pulse;
                        IconModel icon = new IconModel();
                        Texture2D iconTexture = m_resources.GetTexture2D(child.icons[0].srcId);
                        Texture2D iconTextureSelected = m_resources.GetTexture2D(child.icons[1].srcId);

                        Vector3 iconTexture_size = new Vector3(child.icons[0].textureTransform.size[0], child.icons[0].textureTransform.size[1]);
                        Vector3 iconTexture_offset = new Vector3(child.icons[0].textureTransform.offset[0], child.icons[0].textureTransform.offset[1]);

                        Vector3 iconTextureSelected_size = new Vector3(child.icons[1].textureTransform.size[0], child.icons[1].textureTransform.size[1]);
                        Vector3 iconTextureSelected_offset = new Vector3(child.icons[1].textureTransform.offset[0], child.icons[1].textureTransform.offset[1]);

                        Color32 iconTexture_color = Color.white;
                        Color32 iconTextureSelected_color = syvelin.Unity.Gui.System.skin.selectionColor;
                        if (child.icons[0].enableColors)
                        {
                            iconTexture_color = new Color32(child.icons[0].color.r, child.icons[0].color.g, child.icons[0].color.b, child.icons[0].color.a);
                        }
                        if (child.icons[1].enableColors)
                        {
                            iconTextureSelected_color = new Color32(child.icons[1].color.r, child.icons[1].color.g, child.icons[1].color.b, child.icons[1].color.a);
                        }
                        icon.Init(iconTexture,
                                    iconTexture_size,
                                    iconTexture_offset,
                                    iconTexture_color,
                                    iconTextureSelected,
                                    iconTextureSelected_size,
                                    iconTextureSelected_offset,
                                    iconTextureSelected_color,
                                    "", false, false, -1, EEditMode.Normal);

                        pulseRow.SetIcon(icon);

                        if (!node.scene.isGuiMapStyle)
                        {
                            //changeColor item?
                            if (rowBkgColorA)
                            {
                                pulseRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                                rowBkgColorA = false;
                            }
                            else
                            {
                                pulseRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                rowBkgColorA = true;
                            }
                            pulseRow.baseItemRow.isMapStyle = false;
                        }
                        else
                        {
                            pulseRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                            pulseRow.baseItemRow.isMapStyle = true;
                            pulseRow.baseItemRow.withoutBackground = node.disableCircle;
                        }

                        pulseRow.text.text = node.name;
                        pulseRow.text.Update();

                        pulseMVController controller = new pulseMVController(child, _eve, pulseRow);
                        this.mvcList.Add(controller);
                       
                        gfx = pulseRow;
                    }
                    catch (Exception ex)
                    {
                        if (pulseRow != null)
                        {
                            GameObject.Destroy(pulseRow.item.gameObject);
                            pulseRow = null;
                        }
                        syvelin.Console.WriteLine("exception on CreateGfxComponent [Pulse]: " + ex.Message);
                        //Build view with label error
                        gfx = msFactory.CreateErrorRow();
                        //changeColor item?
                        if (rowBkgColorA)
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                            rowBkgColorA = false;
                        }
                        else
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                        }
                    }
                break;
                // A single icon drives both states. With enableColors both tints become the icon
                // color; otherwise the normal tint is white and the selected tint is
                // selectionColor.
                case EType.Scenario:
                    syvelinIGui3dEveRowScenarioProController scenarioRow = null;
                    try
                    {
                        scenarioRow = msFactory.CreateScenario(node.name);
                        scenarioRow.baseItemRow.ignoreOptions = true;
                        syvelin.Eden.SceneGraph.Scenario child = node as syvelin.Eden.SceneGraph.Scenario;
                        IconModel icon = new IconModel();
                        Texture2D iconTexture = m_resources.GetTexture2D(child.icons[0].srcId);
                        Texture2D iconTextureSelected = m_resources.GetTexture2D(child.icons[0].srcId);

                        Vector3 iconTexture_size = new Vector3(child.icons[0].textureTransform.size[0], child.icons[0].textureTransform.size[1]);
                        Vector3 iconTexture_offset = new Vector3(child.icons[0].textureTransform.offset[0], child.icons[0].textureTransform.offset[1]);

                        Vector3 iconTextureSelected_size = new Vector3(child.icons[0].textureTransform.size[0], child.icons[0].textureTransform.size[1]);
                        Vector3 iconTextureSelected_offset = new Vector3(child.icons[0].textureTransform.offset[0], child.icons[0].textureTransform.offset[1]);

                        Color32 iconTexture_color = Color.white;
                        Color32 iconTextureSelected_color = syvelin.Unity.Gui.System.skin.selectionColor;
                        if (child.icons[0].enableColors)
                        {
                            iconTexture_color = new Color32(child.icons[0].color.r, child.icons[0].color.g, child.icons[0].color.b, child.icons[0].color.a);
                            iconTextureSelected_color = new Color32(child.icons[0].color.r, child.icons[0].color.g, child.icons[0].color.b, child.icons[0].color.a);
                        }
                        
                        icon.Init(iconTexture,
                                    iconTexture_size,
                                    iconTexture_offset,
                                    iconTexture_color,
                                    iconTextureSelected,
                                    iconTextureSelected_size,
                                    iconTextureSelected_offset,
                                    iconTextureSelected_color,
                                    "", false, false, -1, EEditMode.Normal);

                        scenarioRow.SetIcon(icon);

                        if (!node.scene.isGuiMapStyle)
                        {
                            //changeColor item?
                            if (rowBkgColorA)
                            {
                                scenarioRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                                rowBkgColorA = false;
                            }
                            else
                            {
                                scenarioRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                rowBkgColorA = true;
                            }
                            scenarioRow.baseItemRow.isMapStyle = false;
                        }
                        else
                        {
                            scenarioRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                            scenarioRow.baseItemRow.isMapStyle = true;
                            scenarioRow.baseItemRow.withoutBackground = node.disableCircle;
                        }

                        scenarioRow.text.text = node.name;
                        scenarioRow.text.Update();

                        scenarioMVController controller = new scenarioMVController(child, _eve, scenarioRow);
                        this.mvcList.Add(controller);
                        
                        gfx = scenarioRow;
                    }
                    catch (Exception ex)
                    {
                        if (scenarioRow != null)
                        {
                            GameObject.Destroy(scenarioRow.item.gameObject);
                            scenarioRow = null;
                        }
                        syvelin.Console.WriteLine("exception on CreateGfxComponent [Scenario]: " + ex.Message);
                        //Build view with label error
                        gfx = msFactory.CreateErrorRow();
                        //changeColor item?
                        if (rowBkgColorA)
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                            rowBkgColorA = false;
                        }
                        else
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                        }
                    }
                break;
                // Builds two separate IconModels, one from icons[0] and one from icons[1]. Each
                // uses the same texture for its normal and selected state, so at least two icons
                // are required.
                case EType.Seeker:
                    syvelinIGui3dEveRowSeekerProController seekerRow = null;
                    try
                    {
                        seekerRow = msFactory.CreateSeeker(node.name);
                        seekerRow.baseItemRow.ignoreOptions = true;
                        syvelin.Eden.SceneGraph.Seeker child = node as syvelin.Eden.SceneGraph.Seeker;
                        IconModel icon = new IconModel();
                        IconModel iconS = new IconModel();
                        Texture2D iconTexture = m_resources.GetTexture2D(child.icons[0].srcId);
                        Texture2D iconTextureSelected = m_resources.GetTexture2D(child.icons[0].srcId);

                        Vector3 iconTexture_size = new Vector3(child.icons[0].textureTransform.size[0], child.icons[0].textureTransform.size[1]);
                        Vector3 iconTexture_offset = new Vector3(child.icons[0].textureTransform.offset[0], child.icons[0].textureTransform.offset[1]);

                        Vector3 iconTextureSelected_size = new Vector3(child.icons[0].textureTransform.size[0], child.icons[0].textureTransform.size[1]);
                        Vector3 iconTextureSelected_offset = new Vector3(child.icons[0].textureTransform.offset[0], child.icons[0].textureTransform.offset[1]);

                        Color32 iconTexture_color = Color.white;
                        Color32 iconTextureSelected_color = syvelin.Unity.Gui.System.skin.selectionColor;
                        if (child.icons[0].enableColors)
                        {
                            iconTexture_color = new Color32(child.icons[0].color.r, child.icons[0].color.g, child.icons[0].color.b, child.icons[0].color.a);
                            iconTextureSelected_color = new Color32(child.icons[0].color.r, child.icons[0].color.g, child.icons[0].color.b, child.icons[0].color.a);
                        }

                        icon.Init(iconTexture,
                                    iconTexture_size,
                                    iconTexture_offset,
                                    iconTexture_color,
                                    iconTextureSelected,
                                    iconTextureSelected_size,
                                    iconTextureSelected_offset,
                                    iconTextureSelected_color,
                                    "", false, false, -1, EEditMode.Normal);

                        Texture2D iconTextureS = m_resources.GetTexture2D(child.icons[1].srcId);
                        Texture2D iconTextureSelectedS = m_resources.GetTexture2D(child.icons[1].srcId);

                        Vector3 iconTexture_sizeS = new Vector3(child.icons[1].textureTransform.size[0], child.icons[1].textureTransform.size[1]);
                        Vector3 iconTexture_offsetS = new Vector3(child.icons[1].textureTransform.offset[0], child.icons[1].textureTransform.offset[1]);

                        Vector3 iconTextureSelected_sizeS = new Vector3(child.icons[1].textureTransform.size[0], child.icons[1].textureTransform.size[1]);
                        Vector3 iconTextureSelected_offsetS = new Vector3(child.icons[1].textureTransform.offset[0], child.icons[1].textureTransform.offset[1]);

                        // The color locals are reset before the second model is built. Without
                        // this, colors taken from icons[0] would carry over whenever icons[1] has
                        // enableColors off.
                        iconTexture_color = Color.white;
                        iconTextureSelected_color = syvelin.Unity.Gui.System.skin.selectionColor;
                        if (child.icons[1].enableColors)
                        {
                            iconTexture_color = new Color32(child.icons[1].color.r, child.icons[1].color.g, child.icons[1].color.b, child.icons[1].color.a);
                            iconTextureSelected_color = new Color32(child.icons[1].color.r, child.icons[1].color.g, child.icons[1].color.b, child.icons[1].color.a);
                        }

                        iconS.Init(iconTextureS,
                                    iconTexture_sizeS,
                                    iconTexture_offsetS,
                                    iconTexture_color,
                                    iconTextureSelectedS,
                                    iconTextureSelected_sizeS,
                                    iconTextureSelected_offsetS,
                                    iconTextureSelected_color,
                                    "", false, false, -1, EEditMode.Normal);

                        // The icons[0] model and the icons[1] model are passed to SetIcon in that
                        // order.
                        seekerRow.SetIcon(icon, iconS);

                        if (!node.scene.isGuiMapStyle)
                        {
                            //changeColor item?
                            if (rowBkgColorA)
                            {
                                seekerRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                                rowBkgColorA = false;
                            }
                            else
                            {
                                seekerRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                rowBkgColorA = true;
                            }
                            seekerRow.baseItemRow.isMapStyle = false;
                        }
                        else
                        {
                            seekerRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                            seekerRow.baseItemRow.isMapStyle = true;
                            seekerRow.baseItemRow.withoutBackground = node.disableCircle;
                        }

                        seekerRow.text.text = node.name;
                        seekerRow.text.Update();

                        seekerMVController seekerController = new seekerMVController(child, _eve, seekerRow);
                        this.mvcList.Add(seekerController);

                        gfx = seekerRow;
                    }
                    catch (Exception ex)
                    {
                        if (seekerRow != null)
                        {
                            GameObject.Destroy(seekerRow.item.gameObject);
                            seekerRow = null;
                        }
                        syvelin.Console.WriteLine("exception on CreateGfxComponent [Seeker]: " + ex.Message);
                        //Build view with label error
                        gfx = msFactory.CreateErrorRow();
                        //changeColor item?
                        if (rowBkgColorA)
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                            rowBkgColorA = false;
                        }
                        else
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                        }
                    }
                break;
                // Icons are read by position: index 0 becomes closeIcon, 1 stopIcon and 2
                // openIcon. Any icons past index 2 are ignored, and a missing index leaves its
                // model null.
                case EType.Shutter:
                    syvelinIGui3dEveRowShutterProController shutterRow = null;
                    try
                    {
                        shutterRow = msFactory.CreateShutter(node.name);
                        shutterRow.baseItemRow.ignoreOptions = true;
                        IconModel closeIcon = null;
                        IconModel openIcon = null;
                        IconModel stopIcon = null;
                        syvelin.Eden.SceneGraph.Shutter shutter = node as syvelin.Eden.SceneGraph.Shutter;
                        List<syvelin.Eden.SceneGraph.Icon> icons = shutter.icons;
                        for (int i = 0; i < icons.Count; i++)
	                    {
                            if (i == 0) //left
                            {
                                closeIcon = new IconModel();
                                if (icons[i].enableColors)
                                {
                                    // Selected textures are looked up by appending "_selected" to
                                    // the icon's srcId. The normal tint is always white;
                                    // enableColors only decides whether the selected tint is the
                                    // icon color or the skin's eveSelectionColor.
                                    closeIcon.Init( m_resources.GetTexture2D(icons[i].srcId),
                                                    new Vector3(icons[i].textureTransform.size[0], icons[i].textureTransform.size[1]),
                                                    new Vector3(icons[i].textureTransform.offset[0], icons[i].textureTransform.offset[1]),
                                                    Color.white,

                                                    m_resources.GetTexture2D(icons[i].srcId + "_selected"),
                                                    new Vector3(icons[i].textureTransform.size[0], icons[i].textureTransform.size[1]),
                                                    new Vector3(icons[i].textureTransform.offset[0], icons[i].textureTransform.offset[1]),
                                                    new Color32(icons[i].color.r, icons[i].color.g, icons[i].color.b, icons[i].color.a), "", false,false,-1,EEditMode.Normal);
                                }
                                else
                                    closeIcon.Init(m_resources.GetTexture2D(icons[i].srcId),
                                                   new Vector3(icons[i].textureTransform.size[0], icons[i].textureTransform.size[1]),
                                                   new Vector3(icons[i].textureTransform.offset[0], icons[i].textureTransform.offset[1]),
                                                   Color.white,

                                                   m_resources.GetTexture2D(icons[i].srcId + "_selected"),
                                                   new Vector3(icons[i].textureTransform.size[0], icons[i].textureTransform.size[1]),
                                                   new Vector3(icons[i].textureTransform.offset[0], icons[i].textureTransform.offset[1]),
                                                   syvelin.Unity.Gui.System.skin.eveSelectionColor, "", false, false, -1, EEditMode.Normal);
                            }
                            else if (i == 2) //right
                            {
                                openIcon = new IconModel();
                                if (icons[i].enableColors)
                                {
                                    openIcon.Init(  m_resources.GetTexture2D(icons[i].srcId),
                                                    new Vector3(icons[i].textureTransform.size[0], icons[i].textureTransform.size[1]),
                                                    new Vector3(icons[i].textureTransform.offset[0], icons[i].textureTransform.offset[1]),
                                                    Color.white,

                                                    m_resources.GetTexture2D(icons[i].srcId + "_selected"),
                                                    new Vector3(icons[i].textureTransform.size[0], icons[i].textureTransform.size[1]),
                                                    new Vector3(icons[i].textureTransform.offset[0], icons[i].textureTransform.offset[1]),
                                                    new Color32(icons[i].color.r, icons[i].color.g, icons[i].color.b, icons[i].color.a), "", false, false, -1, EEditMode.Normal);
                                }
                                else
                                    openIcon.Init(  m_resources.GetTexture2D(icons[i].srcId),
                                                    new Vector3(icons[i].textureTransform.size[0], icons[i].textureTransform.size[1]),
                                                    new Vector3(icons[i].textureTransform.offset[0], icons[i].textureTransform.offset[1]),
                                                    Color.white,

                                                    m_resources.GetTexture2D(icons[i].srcId + "_selected"),
                                                    new Vector3(icons[i].textureTransform.size[0], icons[i].textureTransform.size[1]),
                                                    new Vector3(icons[i].textureTransform.offset[0], icons[i].textureTransform.offset[1]),
                                                    syvelin.Unity.Gui.System.skin.eveSelectionColor, "", false, false, -1, EEditMode.Normal);

                            }
                            else if (i == 1)//stop
                            {
                                stopIcon = new IconModel();
                                if (icons[i].enableColors)
                                {
                                    stopIcon.Init(  m_resources.GetTexture2D(icons[i].srcId),
                                                    new Vector3(icons[i].textureTransform.size[0], icons[i].textureTransform.size[1]),
                                                    new Vector3(icons[i].textureTransform.offset[0], icons[i].textureTransform.offset[1]),
                                                    Color.white,

                                                    m_resources.GetTexture2D(icons[i].srcId + "_selected"),
                                                    new Vector3(icons[i].textureTransform.size[0], icons[i].textureTransform.size[1]),
                                                    new Vector3(icons[i].textureTransform.offset[0], icons[i].textureTransform.offset[1]),
                                                    new Color32(icons[i].color.r, icons[i].color.g, icons[i].color.b, icons[i].color.a), "", false, false, -1, EEditMode.Normal);
                                }
                                else
                                    stopIcon.Init(  m_resources.GetTexture2D(icons[i].srcId),
                                                    new Vector3(icons[i].textureTransform.size[0], icons[i].textureTransform.size[1]),
                                                    new Vector3(icons[i].textureTransform.offset[0], icons[i].textureTransform.offset[1]),
                                                    Color.white,

                                                    m_resources.GetTexture2D(icons[i].srcId + "_selected"),
                                                    new Vector3(icons[i].textureTransform.size[0], icons[i].textureTransform.size[1]),
                                                    new Vector3(icons[i].textureTransform.offset[0], icons[i].textureTransform.offset[1]),
                                                    syvelin.Unity.Gui.System.skin.eveSelectionColor, "", false, false, -1, EEditMode.Normal);
                            }
	                    }
                        // The shutter value chooses the starting highlight: Stop gives center,
                        // Close gives left, Open gives right, and any other value falls back to
                        // center.
                        if (shutter.value == syvelin.Eden.SceneGraph.EShutterValue.Stop)
                        {
                            shutterRow.SetIcons(closeIcon, stopIcon, openIcon, EShutterState.center);
                        }
                        else if (shutter.value == syvelin.Eden.SceneGraph.EShutterValue.Close)
                        {
                            shutterRow.SetIcons(closeIcon, stopIcon, openIcon, EShutterState.left );
                        }
                        else if (shutter.value == syvelin.Eden.SceneGraph.EShutterValue.Open)
                        {
                            shutterRow.SetIcons(closeIcon, stopIcon, openIcon, EShutterState.right);
                        }
                        else
                        {
                            shutterRow.SetIcons(closeIcon, stopIcon, openIcon, EShutterState.center);                            
                        }                        
                        if (!node.scene.isGuiMapStyle)
                        {
                            //changeColor item?
                            if (rowBkgColorA)
                            {
                                shutterRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                                rowBkgColorA = false;
                            }
                            else
                            {
                                shutterRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                rowBkgColorA = true;
                            }
                            shutterRow.baseItemRow.isMapStyle = false;
                        }
                        else
                        {
                            shutterRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                            shutterRow.baseItemRow.isMapStyle = true;
                            shutterRow.baseItemRow.withoutBackground = node.disableCircle;
                        }

                        shutterRow.text.text = node.name;
                        shutterRow.text.Update();

                        shutterMVController shutterController = new shutterMVController(shutter, _eve, shutterRow);
                        this.mvcList.Add(shutterController);

                        gfx = shutterRow;
                    }
                    catch (Exception ex)
                    {
                        if (shutterRow != null)
                        {
                            GameObject.Destroy(shutterRow.item.gameObject);
                            shutterRow = null;
                        }
                        syvelin.Console.WriteLine("exception on CreateGfxComponent [Shutter]: " + ex.Message);
                        //Build view with label error
                        gfx = msFactory.CreateErrorRow();
                        //changeColor item?
                        if (rowBkgColorA)
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                            rowBkgColorA = false;
                        }
                        else
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                        }
                    }
                break;
                // Slider rows take the numeric pad height and pass the shared resources manager to
                // their controller.
                case EType.Slider:
                    syvelinIGui3dEveRowSliderProController sliderRow = null;
                    try
                    {
                        sliderRow = msFactory.CreateSlider(node.name);
                        syvelin.Eden.SceneGraph.Slider child = node as syvelin.Eden.SceneGraph.Slider;
                        sliderRow.baseItemRow.ignoreOptions = true;
                        // The same value is assigned to the Thermostat and Tuner rows further
                        // down.
                        sliderRow.zHeigthNumericPad = -1.5f;
                        if (!node.scene.isGuiMapStyle)
                        {
                            //changeColor item?
                            if (rowBkgColorA)
                            {
                                sliderRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                                rowBkgColorA = false;
                            }
                            else
                            {
                                sliderRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                rowBkgColorA = true;
                            }
                            sliderRow.baseItemRow.isMapStyle = false;
                        }
                        else
                        {
                            sliderRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                            sliderRow.baseItemRow.isMapStyle = true;
                            sliderRow.baseItemRow.withoutBackground = node.disableCircle;
                        }

                        sliderRow.text.text = node.name;
                        sliderRow.text.Update();

                        sliderMVController controller = new sliderMVController(child, _eve, sliderRow,_m_resources);
                        this.mvcList.Add(controller);

                        gfx = sliderRow;
                    }
                    catch (Exception ex)
                    {
                        if (sliderRow != null)
                        {
                            GameObject.Destroy(sliderRow.item.gameObject);
                            sliderRow = null;
                        }
                        syvelin.Console.WriteLine("exception on CreateGfxComponent [Slider]: " + ex.Message);
                        //Build view with label error
                        gfx = msFactory.CreateErrorRow();
                        //changeColor item?
                        if (rowBkgColorA)
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                            rowBkgColorA = false;
                        }
                        else
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                        }
                    }
                break;
                // icons[0] is the off image and icons[1] the on image. Each model has a null
                // selected texture, a unit size, a zero offset and a clear color. The on tint
                // defaults to selectionColor unless icons[1] has enableColors set.
                case EType.Switch:
                    syvelinIGui3dEveRowSwitchProController switchRow = null;
                    try
                    {
                        switchRow = msFactory.CreateSwitch(node.name);
                        switchRow.baseItemRow.ignoreOptions = true;
                        syvelin.Eden.SceneGraph.Switch child = node as syvelin.Eden.SceneGraph.Switch;

                        IconModel iconModelOff = new IconModel();
                        IconModel iconModelOn = new IconModel();

                        Texture2D iconTextureOff = m_resources.GetTexture2D(child.icons[0].srcId);
                        Texture2D iconTextureOn = m_resources.GetTexture2D(child.icons[1].srcId);

                        Vector3 iconTexture_sizeOff = new Vector3(child.icons[0].textureTransform.size[0], child.icons[0].textureTransform.size[1]);
                        Vector3 iconTexture_offsetOff = new Vector3(child.icons[0].textureTransform.offset[0], child.icons[0].textureTransform.offset[1]);

                        Vector3 iconTexture_sizeOn = new Vector3(child.icons[1].textureTransform.size[0], child.icons[1].textureTransform.size[1]);
                        Vector3 iconTexture_offsetOn = new Vector3(child.icons[1].textureTransform.offset[0], child.icons[1].textureTransform.offset[1]);

                        Color32 iconTexture_colorOff = Color.white;
                        Color32 iconTexture_colorOn = syvelin.Unity.Gui.System.skin.selectionColor;

                        if (child.icons[0].enableColors)
                        {
                            iconTexture_colorOff = new Color32(child.icons[0].color.r, child.icons[0].color.g, child.icons[0].color.b, child.icons[0].color.a);
                        }

                        if (child.icons[1].enableColors)
                        {
                            iconTexture_colorOn = new Color32(child.icons[1].color.r, child.icons[1].color.g, child.icons[1].color.b, child.icons[1].color.a);
                        }
                        iconModelOff.Init(  iconTextureOff,
                                            iconTexture_sizeOff,
                                            iconTexture_offsetOff,
                                            iconTexture_colorOff,
                                            null ,
                                            Vector3.one,
                                            Vector3.zero,
                                            Color.clear,
                                            "", false, false, -1, EEditMode.Normal);

                        iconModelOn.Init(   iconTextureOn,
                                            iconTexture_sizeOn,
                                            iconTexture_offsetOn,
                                            iconTexture_colorOn,
                                            null,
                                            Vector3.one,
                                            Vector3.zero,
                                            Color.clear,
                                            "", false, false, -1, EEditMode.Normal);

                        switchRow.SetIcon(iconModelOff, iconModelOn);

                        if (!node.scene.isGuiMapStyle)
                        {
                            //changeColor item?
                            if (rowBkgColorA)
                            {
                                switchRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                                rowBkgColorA = false;
                            }
                            else
                            {
                                switchRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                rowBkgColorA = true;
                            }
                            switchRow.baseItemRow.isMapStyle = false;
                        }
                        else
                        {
                            switchRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                            switchRow.baseItemRow.isMapStyle = true;
                            switchRow.baseItemRow.withoutBackground = node.disableCircle;
                        }

                        switchRow.text.text = node.name;
                        switchRow.text.Update();

                        switchMVController controller = new switchMVController(child, _eve, switchRow);
                        this.mvcList.Add(controller);

                        gfx = switchRow;
                    }
                    catch (Exception ex)
                    {
                        if (switchRow != null)
                        {
                            GameObject.Destroy(switchRow.item.gameObject);
                            switchRow = null;
                        }
                        syvelin.Console.WriteLine("exception on CreateGfxComponent [Switch]: " + ex.Message);
                        //Build view with label error
                        gfx = msFactory.CreateErrorRow();
                        //changeColor item?
                        if (rowBkgColorA)
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                            rowBkgColorA = false;
                        }
                        else
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                        }
                    }
                break;
                // One icon with no selected state: null texture, zero size and offset, and a
                // transparent color. The resources manager is also passed to the controller.
                case EType.RemoteScenario:
                    syvelinIGui3dEveRowRemoteScenarioProController remoteScenarioRow = null;
                    try
                    {
                        remoteScenarioRow = msFactory.CreateRemoteScenario(node.name);
                        remoteScenarioRow.baseItemRow.ignoreOptions = true;
                        syvelin.Eden.SceneGraph.RemoteScenario child = node as syvelin.Eden.SceneGraph.RemoteScenario;
                        IconModel icon = new IconModel();
                        Texture2D iconTexture = m_resources.GetTexture2D(child.icons[0].srcId);

                        Vector3 iconTexture_size = new Vector3(child.icons[0].textureTransform.size[0], child.icons[0].textureTransform.size[1]);
                        Vector3 iconTexture_offset = new Vector3(child.icons[0].textureTransform.offset[0], child.icons[0].textureTransform.offset[1]);

                        Color32 iconTexture_color = Color.white;
                        if (child.icons[0].enableColors)
                        {
                            iconTexture_color = new Color32(child.icons[0].color.r, child.icons[0].color.g, child.icons[0].color.b, child.icons[0].color.a);
                        }

                        icon.Init(  iconTexture,
                                    iconTexture_size,
                                    iconTexture_offset,
                                    iconTexture_color,
                                    null,
                                    Vector2.zero,
                                    Vector2.zero,
                                    new Color(0, 0, 0, 0), "", false, false, -1, EEditMode.Normal);
                        
                        remoteScenarioRow.SetIcon(icon);

                        if (!node.scene.isGuiMapStyle)
                        {
                            //changeColor item?
                            if (rowBkgColorA)
                            {
                                remoteScenarioRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                                rowBkgColorA = false;
                            }
                            else
                            {
                                remoteScenarioRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                rowBkgColorA = true;
                            }
                            remoteScenarioRow.baseItemRow.isMapStyle = false;
                        }
                        else
                        {
                            remoteScenarioRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                            remoteScenarioRow.baseItemRow.isMapStyle = true;
                            remoteScenarioRow.baseItemRow.withoutBackground = node.disableCircle;
                        }

                        remoteScenarioRow.text.text = node.name;
                        remoteScenarioRow.text.Update();

                        remoteScenarioMVController remoteScenarioController = new remoteScenarioMVController(child, _eve, remoteScenarioRow,_m_resources);
                        this.mvcList.Add(remoteScenarioController);

                        gfx = remoteScenarioRow;
                    }
                    catch (Exception ex)
                    {
                        if (remoteScenarioRow != null)
                        {
                            GameObject.Destroy(remoteScenarioRow.item.gameObject);
                            remoteScenarioRow = null;
                        }
                        syvelin.Console.WriteLine("exception on CreateGfxComponent [RemoteScenario]: " + ex.Message);
                        //Build view with label error
                        gfx = msFactory.CreateErrorRow();
                        //changeColor item?
                        if (rowBkgColorA)
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                            rowBkgColorA = false;
                        }
                        else
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                        }
                    }
                break;
                // One icon with no selected state, the same way as RemoteScenario, but using
                // Color.clear as the empty selected color.
                case EType.Browser:
                    syvelinIGui3dEveRowBrowserProController browserRow = null;
                    try
                    {
                        browserRow = msFactory.CreateBrowser(node.name);
                        browserRow.baseItemRow.ignoreOptions = true;
                        syvelin.Eden.SceneGraph.Browser child = node as syvelin.Eden.SceneGraph.Browser;
                        IconModel icon = new IconModel();
                        Texture2D iconTexture = m_resources.GetTexture2D(child.icons[0].srcId);

                        Vector3 iconTexture_size = new Vector3(child.icons[0].textureTransform.size[0], child.icons[0].textureTransform.size[1]);
                        Vector3 iconTexture_offset = new Vector3(child.icons[0].textureTransform.offset[0], child.icons[0].textureTransform.offset[1]);

                        Color32 iconTexture_color = Color.white;
                        if (child.icons[0].enableColors)
                        {
                            iconTexture_color = new Color32(child.icons[0].color.r, child.icons[0].color.g, child.icons[0].color.b, child.icons[0].color.a);
                        }

                        icon.Init(iconTexture,
                                    iconTexture_size,
                                    iconTexture_offset,
                                    iconTexture_color,
                                    null,
                                    Vector2.zero,
                                    Vector2.zero,
                                    Color.clear, "", false, false, -1, EEditMode.Normal);

                        browserRow.SetIcon(icon);

                        if (!node.scene.isGuiMapStyle)
                        {
                            //changeColor item?
                            if (rowBkgColorA)
                            {
                                browserRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                                rowBkgColorA = false;
                            }
                            else
                            {
                                browserRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                rowBkgColorA = true;
                            }
                            browserRow.baseItemRow.isMapStyle = false;
                        }
                        else
                        {
                            browserRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                            browserRow.baseItemRow.isMapStyle = true;
                            browserRow.baseItemRow.withoutBackground = node.disableCircle;
                        }

                        browserRow.text.text = node.name;
                        browserRow.text.Update();

                        browserMVController browserController = new browserMVController(child, _eve, browserRow);
                        this.mvcList.Add(browserController);

                        gfx = browserRow;
                    }
                    catch (Exception ex)
                    {
                        if (browserRow != null)
                        {
                            GameObject.Destroy(browserRow.item.gameObject);
                            browserRow = null;
                        }
                        syvelin.Console.WriteLine("exception on CreateGfxComponent [Browser]: " + ex.Message);
                        //Build view with label error
                        gfx = msFactory.CreateErrorRow();
                        //changeColor item?
                        if (rowBkgColorA)
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                            rowBkgColorA = false;
                        }
                        else
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                        }
                    }
                break;
                // Web nodes reuse the browser row widget from CreateBrowser. Their controller
                // differs from Browser's: it gets the scene controller and a true flag.
                case EType.Web:
                    syvelinIGui3dEveRowBrowserProController webRow = null;
                    try
                    {
                        webRow = msFactory.CreateBrowser(node.name);
                        webRow.baseItemRow.ignoreOptions = true;
                        syvelin.Eden.SceneGraph.Web child = node as syvelin.Eden.SceneGraph.Web;
                        IconModel icon = new IconModel();
                        Texture2D iconTexture = m_resources.GetTexture2D(child.icons[0].srcId);

                        Vector3 iconTexture_size = new Vector3(child.icons[0].textureTransform.size[0], child.icons[0].textureTransform.size[1]);
                        Vector3 iconTexture_offset = new Vector3(child.icons[0].textureTransform.offset[0], child.icons[0].textureTransform.offset[1]);

                        Color32 iconTexture_color = Color.white;
                        if (child.icons[0].enableColors)
                        {
                            iconTexture_color = new Color32(child.icons[0].color.r, child.icons[0].color.g, child.icons[0].color.b, child.icons[0].color.a);
                        }

                        icon.Init(  iconTexture,
                                    iconTexture_size,
                                    iconTexture_offset,
                                    iconTexture_color,
                                    null,
                                    Vector2.zero,
                                    Vector2.zero,
                                    Color.clear, "", false, false, -1, EEditMode.Normal);

                        webRow.SetIcon(icon);
                        if (!node.scene.isGuiMapStyle)
                        {
                            //changeColor item?
                            if (rowBkgColorA)
                            {
                                webRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                                rowBkgColorA = false;
                            }
                            else
                            {
                                webRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                rowBkgColorA = true;
                            }
                            webRow.baseItemRow.isMapStyle = false;
                        }
                        else
                        {
                            webRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                            webRow.baseItemRow.isMapStyle = true;
                            webRow.baseItemRow.withoutBackground = node.disableCircle;
                        }

                        webRow.text.text = node.name;
                        webRow.text.Update();

                        webMVController controller = new webMVController(child, _eve, webRow,_msSceneController, true);
                        this.mvcList.Add(controller);

                        gfx = webRow;
                    }
                    catch (Exception ex)
                    {
                        if (webRow != null)
                        {
                            GameObject.Destroy(webRow.item.gameObject);
                            webRow = null;
                        }
                        syvelin.Console.WriteLine("exception on CreateGfxComponent [Web]: " + ex.Message);
                        //Build view with label error
                        gfx = msFactory.CreateErrorRow();
                        //changeColor item?
                        if (rowBkgColorA)
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                            rowBkgColorA = false;
                        }
                        else
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                        }
                    }
                break;
                // Range and step come from the thermostat node. The fixed 1 sits in the argument
                // slot where the Tuner case passes tuner.digits, and the suffix is "°C". There is
                // no map-style branch here, so the row always alternates colors and always has
                // isMapStyle false.
                case EType.Thermostat:
                    syvelinIGui3dEveRowTunerProController thermostatRow = null;
                    try
                    {
                        syvelin.Eden.SceneGraph.Thermostat th = node as syvelin.Eden.SceneGraph.Thermostat;
                        thermostatRow = msFactory.CreateTuner(node.name, th.min, th.max, th.step, 1, "°C");
                        thermostatRow.zHeigthNumericPad = -1.5f;
                        thermostatRow.baseItemRow.ignoreOptions = true;
                        //changeColor item?
                        if (rowBkgColorA)
                        {
                            thermostatRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                            rowBkgColorA = false;
                        }
                        else
                        {
                            thermostatRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                        }
                        thermostatRow.baseItemRow.isMapStyle = false;
                        thermostatRow.text.text = node.name;
                        thermostatRow.text.Update();

                        thermostatMVController controller = new thermostatMVController(th, _eve, thermostatRow);
                        this.mvcList.Add(controller);

                        gfx = thermostatRow;
                    }
                    catch (Exception ex)
                    {
                        if (thermostatRow != null)
                        {
                            GameObject.Destroy(thermostatRow.item.gameObject);
                            thermostatRow = null;
                        }
                        syvelin.Console.WriteLine("exception on CreateGfxComponent [Thermostat]: " + ex.Message);
                        //Build view with label error
                        gfx = msFactory.CreateErrorRow();
                        //changeColor item?
                        if (rowBkgColorA)
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                            rowBkgColorA = false;
                        }
                        else
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                        }
                    }
                break;
                // Like Thermostat, but digits and suffix come from the node. It also has no
                // map-style branch.
                case EType.Tuner:
                    syvelinIGui3dEveRowTunerProController tunerRow = null;
                    try
                    {
                        syvelin.Eden.SceneGraph.Tuner tuner = node as syvelin.Eden.SceneGraph.Tuner;
                        tunerRow = msFactory.CreateTuner(node.name, tuner.min, tuner.max, tuner.step, tuner.digits, tuner.suffix);
                        tunerRow.baseItemRow.ignoreOptions = true;
                        tunerRow.zHeigthNumericPad = -1.5f;
                        //changeColor item?
                        if (rowBkgColorA)
                        {
                            tunerRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                            rowBkgColorA = false;
                        }
                        else
                        {
                            tunerRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                        }
                        tunerRow.baseItemRow.isMapStyle = false;
                        tunerRow.text.text = node.name;
                        tunerRow.text.Update();

                        tunerMVController controller = new tunerMVController(tuner, _eve, tunerRow);
                        this.mvcList.Add(controller);

                        gfx = tunerRow;
                    }
                    catch (Exception ex)
                    {
                        if (tunerRow != null)
                        {
                            GameObject.Destroy(tunerRow.item.gameObject);
                            tunerRow = null;
                        }
                        syvelin.Console.WriteLine("exception on CreateGfxComponent [Tuner]: " + ex.Message);
                        //Build view with label error
                        gfx = msFactory.CreateErrorRow();
                        //changeColor item?
                        if (rowBkgColorA)
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                            rowBkgColorA = false;
                        }
                        else
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                        }
                    }
                break;
                // Two icons, normal and selected, as in Lock. The controller also receives the
                // list view's own first icon and a true flag.
                case EType.RGBLight:
                    syvelinIGui3dEveRowRGBProController rgbRow = null;
                    try
                    {
                        rgbRow = msFactory.CreateRGBRow(node.name);
                        rgbRow.baseItemRow.ignoreOptions = true;
                        syvelin.Eden.SceneGraph.RGBLight child = node as syvelin.Eden.SceneGraph.RGBLight;
                        IconModel icon = new IconModel();
                        Texture2D iconTexture = m_resources.GetTexture2D(child.icons[0].srcId);
                        Texture2D iconTextureSelected = m_resources.GetTexture2D(child.icons[1].srcId);

                        Vector3 iconTexture_size = new Vector3(child.icons[0].textureTransform.size[0], child.icons[0].textureTransform.size[1]);
                        Vector3 iconTexture_offset = new Vector3(child.icons[0].textureTransform.offset[0], child.icons[0].textureTransform.offset[1]);

                        Vector3 iconTextureSelected_size = new Vector3(child.icons[1].textureTransform.size[0], child.icons[1].textureTransform.size[1]);
                        Vector3 iconTextureSelected_offset = new Vector3(child.icons[1].textureTransform.offset[0], child.icons[1].textureTransform.offset[1]);

                        Color32 iconTexture_color = Color.white;
                        Color32 iconTextureSelected_color = syvelin.Unity.Gui.System.skin.selectionColor;
                        if (child.icons[0].enableColors)
                        {
                            iconTexture_color = new Color32(child.icons[0].color.r, child.icons[0].color.g, child.icons[0].color.b, child.icons[0].color.a);
                        }
                        if (child.icons[1].enableColors)
                        {
                            iconTextureSelected_color = new Color32(child.icons[1].color.r, child.icons[1].color.g, child.icons[1].color.b, child.icons[1].color.a);
                        }
                        icon.Init(  iconTexture,
                                    iconTexture_size,
                                    iconTexture_offset,
                                    iconTexture_color,
                                    iconTextureSelected,
                                    iconTextureSelected_size,
                                    iconTextureSelected_offset,
                                    iconTextureSelected_color,
                                    "", false, false, -1, EEditMode.Normal);
                        
                        rgbRow.SetIcon(icon);

                        if (!node.scene.isGuiMapStyle)
                        {
                            //changeColor item?
                            if (rowBkgColorA)
                            {
                                rgbRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                                rowBkgColorA = false;
                            }
                            else
                            {
                                rgbRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                rowBkgColorA = true;
                            }
                            rgbRow.baseItemRow.isMapStyle = false;
                        }
                        else
                        {
                            rgbRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                            rgbRow.baseItemRow.isMapStyle = true;
                            rgbRow.baseItemRow.withoutBackground = node.disableCircle;
                        }                        

                        rgbLightMVController controller = new rgbLightMVController(child, _eve, rgbRow, m_resources, listViewIcon, true);
                        this.mvcList.Add(controller);

                        gfx = rgbRow;
                    }
                    catch (Exception ex)
                    {
                        if (rgbRow != null)
                        {
                            GameObject.Destroy(rgbRow.item.gameObject);
                            rgbRow = null;
                        }
                        syvelin.Console.WriteLine("exception on CreateGfxComponent [RGBLight]: " + ex.Message);
                        //Build view with label error
                        gfx = msFactory.CreateErrorRow();
                        //changeColor item?
                        if (rowBkgColorA)
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                            rowBkgColorA = false;
                        }
                        else
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                        }
                    }
                break;
                // A full dimmer row is built only when the node casts to Dimmer and has both power
                // and intensity. Its images come from the power sub-node, which needs two icons.
                // Any other Dimmer-typed node falls back to a generic row driven by
                // unknownMVController.
                case EType.Dimmer:
                    #region Dimmer
                    syvelinIGui3dEveRowWidgetDimmerProController dimmerRow = null;
                    try
                    {
                        syvelin.Eden.SceneGraph.Dimmer child = node as syvelin.Eden.SceneGraph.Dimmer;
                        if (child != null && child.power != null && child.intensity != null)
                        {
                            dimmerRow = msFactory.CreateRowWidgetDimmer(node.name);

                            IconModel iconModelOff = new IconModel();
                            IconModel iconModelOn = new IconModel();

                            Texture2D iconTextureOff = m_resources.GetTexture2D(child.power.icons[0].srcId);
                            Texture2D iconTextureOn = m_resources.GetTexture2D(child.power.icons[1].srcId);

                            Vector3 iconTexture_sizeOff = new Vector3(child.power.icons[0].textureTransform.size[0], child.power.icons[0].textureTransform.size[1]);
                            Vector3 iconTexture_offsetOff = new Vector3(child.power.icons[0].textureTransform.offset[0], child.power.icons[0].textureTransform.offset[1]);

                            Vector3 iconTexture_sizeOn = new Vector3(child.power.icons[1].textureTransform.size[0], child.power.icons[1].textureTransform.size[1]);
                            Vector3 iconTexture_offsetOn = new Vector3(child.power.icons[1].textureTransform.offset[0], child.power.icons[1].textureTransform.offset[1]);

                            Color32 iconTexture_colorOff = Color.white;
                            Color32 iconTexture_colorOn = syvelin.Unity.Gui.System.skin.selectionColor;

                            if (child.power.icons[0].enableColors)
                            {
                                iconTexture_colorOff = new Color32(child.power.icons[0].color.r, child.power.icons[0].color.g, child.power.icons[0].color.b, child.power.icons[0].color.a);
                            }

                            if (child.power.icons[1].enableColors)
                            {
                                iconTexture_colorOn = new Color32(child.power.icons[1].color.r, child.power.icons[1].color.g, child.power.icons[1].color.b, child.power.icons[1].color.a);
                            }
                            
                            // The off model carries the on image as its selected state. The on
                            // model has no selected state at all.
                            iconModelOff.Init(  iconTextureOff,
                                                iconTexture_sizeOff,
                                                iconTexture_offsetOff,
                                                iconTexture_colorOff,
                                                iconTextureOn,
                                                iconTexture_sizeOn,
                                                iconTexture_offsetOn,
                                                iconTexture_colorOn,
                                                "", false, false, -1, EEditMode.Normal);

                            iconModelOn.Init(   iconTextureOn,
                                                iconTexture_sizeOn,
                                                iconTexture_offsetOn,
                                                iconTexture_colorOn,
                                                null,
                                                Vector3.one,
                                                Vector3.zero,
                                                Color.clear,
                                                "", false, false, -1, EEditMode.Normal);

                            dimmerRow.SetIcon(iconModelOff, iconModelOn);
                            if (!node.scene.isGuiMapStyle)
                            {
                                //changeColor item?
                                if (rowBkgColorA)
                                {
                                    dimmerRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                                    rowBkgColorA = false;
                                }
                                else
                                {
                                    dimmerRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                    rowBkgColorA = true;
                                }
                                dimmerRow.baseItemRow.isMapStyle = false;
                            }
                            else
                            {
                                dimmerRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                rowBkgColorA = true;
                                dimmerRow.baseItemRow.isMapStyle = true;
                                dimmerRow.baseItemRow.withoutBackground = node.disableCircle;
                            }

                            dimmerRow.text.text = node.name;
                            dimmerRow.text.Update();

                            widgetDimmerMVController dimmerController = new widgetDimmerMVController(child, _eve, dimmerRow);
                            this.mvcList.Add(dimmerController);

                            gfx = dimmerRow;
                        }
                        else
                        {
                            // The generic fallback sets isMapStyle and withoutBackground on the
                            // row itself rather than on baseItemRow, and it never sets
                            // ignoreOptions.
                            syvelinIGui3dEveRowProController unkonwRow = msFactory.CreateRow(node.name);
                            //changeColor item?
                            if (!node.scene.isGuiMapStyle)
                            {
                                if (rowBkgColorA)
                                {
                                    unkonwRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                                    rowBkgColorA = false;
                                }
                                else
                                {
                                    unkonwRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                    rowBkgColorA = true;
                                }
                                unkonwRow.isMapStyle = false;
                            }
                            else
                            {
                                unkonwRow.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                                rowBkgColorA = true;
                                unkonwRow.isMapStyle = true;
                                unkonwRow.withoutBackground = node.disableCircle;
                            }

                            unkonwRow.text.text = node.name;
                            unkonwRow.text.Update();

                            unknownMVController controller = new unknownMVController(node, _eve, unkonwRow);
                            this.mvcList.Add(controller);

                            gfx = unkonwRow;
                        }
                        
                    }
                    catch (Exception ex)
                    {
                        // This catch can only destroy dimmerRow. A failure while building the
                        // fallback row leaves that row in place, though the error row still
                        // replaces it as the return value. The log uses the label WidgetDimmer.
                        if (dimmerRow != null)
                        {
                            GameObject.Destroy(dimmerRow.item.gameObject);
                            dimmerRow = null;
                        }
                        syvelin.Console.WriteLine("exception on CreateGfxComponent [WidgetDimmer]: " + ex.Message);
                        //Build view with label error
                        gfx = msFactory.CreateErrorRow();
                        //changeColor item?
                        if (rowBkgColorA)
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
                            rowBkgColorA = false;
                        }
                        else
                        {
                            gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
                            rowBkgColorA = true;
                        }
                    }
                #endregion
                break;
            }
            #endregion
        

        }
        catch (Exception ex)
        {
            // Catches whatever escapes the per-type handlers, such as a null node or a failure
            // inside a catch block while the error row is being built. gfx keeps whatever it held
            // at that point, so the method can still return null.
            Debug.Log(ex);
        }
        // Every returned row, including error rows and map-style rows, gets the skin background
        // texture and a color from bkgColorA, replacing the per-type color. For example, three
        // returned rows get A, B and A. A null result leaves the flag unchanged.
        if (gfx != null)
        {
            //asigan el bkg color
            gfx.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveBackgroundTexture;
            if (bkgColorA)
            {
                gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorA;
            }
            else
            {
                gfx.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
            }
            bkgColorA = !bkgColorA;

        }
        return gfx;
    }

    /// <summary>
    /// Destroys the controllers in both lists, then swaps in new empty lists rather than clearing
    /// them. This keeps a second call from destroying the same controllers twice, since Destroy,
    /// the close callback and the filtered rebuild can all reach this method.
    /// </summary>
    private void Clean()
    {
        if (this.mvcList != null)
        {
            foreach (IBaseMVController mvc in this.mvcList)
            {
                mvc.Destroy();
            }
        }
        
        
        if (this.mvcListMainBar != null)
        {
            foreach (IBaseMVController mvc in this.mvcListMainBar)
            {
                mvc.Destroy();
            }
        }

        this.mvcListMainBar = new List<IBaseMVController>();

        this.mvcList = new List<IBaseMVController>();
    }

    /// <summary>
    /// Info, Normal and Recording turn timer mode off. Timer, EditUI, ForceTimer, Favorites and
    /// TimerCalendar turn it on. Any other mode leaves isTimerMode as it was. The null checks cover
    /// a row that was never given, because the constructor calls this before it checks its
    /// arguments.
    /// </summary>
    private void onChangeEditMode(syvelin.Eden.EEditMode mode)
    {
        switch (mode)
        {
            case EEditMode.Info:
                if (_listViewGfx != null)
                {
                    _listViewGfx.isTimerMode = false;
                }
                break;
            case EEditMode.Normal:
                if (_listViewGfx != null)
                {
                    _listViewGfx.isTimerMode = false;
                }
                break;
            case EEditMode.Recording:
                if (_listViewGfx != null)
                {
                    _listViewGfx.isTimerMode = false;
                }
                break;
            case EEditMode.Timer:
            case EEditMode.EditUI:
            case EEditMode.ForceTimer:
            case EEditMode.Favorites:
            case EEditMode.TimerCalendar:
                if (_listViewGfx != null)
                {
                    _listViewGfx.isTimerMode = true;
                }
                break;
        }
    }

    /// <summary>
    /// The popup is rebuilt only while it is open and the node has a non-empty filterValue.
    /// Otherwise the open list keeps its rows even if the component set changed. The old
    /// controllers are destroyed before the old rows are removed, and the alternation is reset so
    /// the rebuilt list starts at color A.
    /// </summary>
    private void onComponentsChangeCallback(ListView sender)
    {
        if (_listView != null && !String.IsNullOrEmpty(sender.filterValue))
        {
            bkgColorA = true;
            Clean();
            _listView.removeAllItemToList();
            bkgColorA = true;
            //check filter
            foreach (syvelin.Eden.SceneGraph.Base child in sender.components)
            {
                var item = CreateGfxComponent(child, _m_resources);
                if (item != null)
                {
                    _listView.addItemToList(item);
                }
            }
            // Safe to call whenever _listView is non-null, because both fields are set in the
            // click handler and cleared together in the close callback.
            _popupGfx.Update();
            _listView.Update();
        }
        // Runs whether or not the popup is open. It applies the same empty-means-hidden rule as
        // the constructor, using the sender's component count.
        if (sender.hideIcon == sender.reference)
        {
            _listViewGfx.IsHide = sender.components.Count == 0;
        }
    }

    /// <summary>
    /// Acts only in EditUI mode; other modes ignore the click. The edit controller is not stored,
    /// so this method keeps no reference to it after wiring its remove handler.
    /// </summary>
    void onBuildOptions()
    {
        switch (msUtility.editMode)
        {
            case syvelin.Eden.EEditMode.EditUI:
                editUIMVController editControl = new editUIMVController(_listViewNode, _listViewGfx, true);
                editControl.onRemoveClicked = delegate(editUIMVController sender)
                {
                    // Removing the node detaches it from its parent. The scene controller, when
                    // one was supplied, then refreshes its current node.
                    _listViewNode.parent.RemoveChild(_listViewNode);
                    if (_msSceneController != null)
                    {
                        _msSceneController.RefreshCurrentNode();
                    }
                };
                break;
        }
    }
    #endregion

}
