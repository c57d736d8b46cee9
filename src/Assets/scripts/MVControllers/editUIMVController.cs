/*
 * Binds one scene-graph node to an on-screen edit overlay, and keeps the node, the overlay and the
 * node's already-built item graphic in step while the user edits. The constructor creates the
 * overlay through msFactory and sizes it to the app screen. Then, chosen by the node's eType, it
 * installs two handlers on the overlay: one copies a picked icon into node.icons and, for most
 * types, rebuilds the item graphic's icons; the other writes a new name into the item's label and
 * into the node. Most handlers end by passing SetEditUI a fresh EditUIModel that carries the node
 * name. Destroy removes the overlay and the scene-reload subscription, and runs on a delete click,
 * on a scene reload, or when called from outside.
 */
using System;
using System.Linq;
using syvelin.Unity.Gui;
using syvelin.Eden.SceneGraph;
using syvelin.Eden;
using UnityEngine;

/// <summary>
/// Owns the overlay it creates in the constructor and destroys it in Destroy. It holds the node and
/// the item graphic only as references: it mutates them but never creates or destroys them. One
/// instance serves one node. After Destroy the instance keeps its node reference but has no
/// overlay, so baseGfx returns null from then on.
/// </summary>
public class editUIMVController : IBaseMVController
{
    /// <summary>
    /// The overlay created by msFactory.CreateEditUI. It stays null when the constructor returns
    /// early on a null node or item graphic, and it is set back to null by Destroy. Destroy uses
    /// that null to tell whether there is still a game object to remove.
    /// </summary>
    private syvelinIGui3dEveEditUIProController _editUIGfx;
    /// <summary>
    /// Exposes the overlay through the base controller type so callers that only know the common
    /// interface can reach it. It returns null before a successful construction and after Destroy,
    /// so callers should check it before use.
    /// </summary>
    public syvelinIGui3dBaseController       baseGfx
    {
        get { return _editUIGfx;}
    }

    /// <summary>
    /// The graphic that already shows the node in the scene. Every icon and text handler below
    /// downcasts it with "as" to the row controller type it expects. When the cast gives null, that
    /// handler skips the visual refresh and still updates the node, so a node shown by an
    /// unexpected controller type still gets its data edited.
    /// </summary>
    private syvelinIGui3dBaseController _itemGfx;

    /// <summary>
    /// The scene-graph node being edited. The handlers write its name and its icons entries in
    /// place, so changes made here are seen by any other code that holds the same node object.
    /// </summary>
    private syvelin.Eden.SceneGraph.Base _node;
    /// <summary>
    /// Passes through the node's own reference string. It reads _node directly, so it needs the
    /// node given to the constructor to be non-null.
    /// </summary>
    public string referenceID {
        get { return _node.reference; }
    }

    private editorUIMVControllerTextEvent       _onTextChange;
    /// <summary>
    /// The setter stores the assigned delegate as the whole value, so assigning replaces whatever
    /// handler was stored before rather than adding another one.
    /// </summary>
    public editorUIMVControllerTextEvent        onTextChange
    {
        get { return _onTextChange; }
        set { _onTextChange = value; }
    }

    private editorUIMVControllerIconEvent       _onIconsChange;
    /// <summary>
    /// Holds a single delegate the same way as onTextChange: assignment replaces the previous
    /// value.
    /// </summary>
    public editorUIMVControllerIconEvent        onIconsChange
    {
        get { return _onIconsChange; }
        set { _onIconsChange = value; }
    }

    /// <summary>
    /// Called from the overlay's delete handler with this controller as its argument, just before
    /// the overlay is destroyed. When it is null, a delete click only destroys the overlay and no
    /// outside code is told.
    /// </summary>
    private editorUIMVControllerActionEvent     _onRemoveClicked;
    /// <summary>
    /// An owner that keeps a list of these controllers can assign this to learn which one was
    /// removed. The handler receives the controller itself, so the owner can read nodeBase or
    /// referenceID from it.
    /// </summary>
    public editorUIMVControllerActionEvent      onRemoveClicked
    {
        get { return _onRemoveClicked; }
        set { _onRemoveClicked = value; }
    }

    /// <summary>
    /// Returns the same node object that the handlers mutate, not a copy.
    /// </summary>
    public syvelin.Eden.SceneGraph.Base nodeBase { get { return _node; } }
    /// <summary>
    /// The order of steps is fixed: the overlay must exist before its item is sized and before its
    /// handlers are attached. For example, with isRemoveButtonActive left at its default of true,
    /// disableRemoveButton is set to false and the delete button stays usable. A null node or a
    /// null item graphic makes the constructor return early with nothing created and no reload
    /// subscription.
    /// </summary>
    public editUIMVController(syvelin.Eden.SceneGraph.Base node, syvelinIGui3dBaseController itemGfx, bool isRemoveButtonActive = true)
    {
        _node = node;
        _itemGfx = itemGfx;
        // Leaving here skips the reload subscription, so a controller built with null input never
        // reacts to scene reloads. Destroy still works on it: the unsubscribe removes nothing and
        // the null overlay check skips the object removal.
        if (_node == null || _itemGfx == null)
        {
            return;
        }
        // Subscribes before the overlay is built, so a scene reload tears this overlay down
        // through onSceneReload and Destroy. Destroy removes this same subscription, which keeps a
        // destroyed controller from being called again on a later reload.
        msSceneController.onReloadScene += onSceneReload;
        // The factory returns the overlay controller. Everything below in the constructor
        // configures this object, so it must be called before any access to _editUIGfx.item.
        _editUIGfx = msFactory.CreateEditUI();

        // Prefixes the node name so the overlay's game object can be told apart from the node's
        // own item in the hierarchy. A node named "Lamp", for example, gives "_editor_Lamp".
        _editUIGfx.item.name = "_editor_" + _node.name;
        // The two-argument Vector3 constructor leaves z at 0. An app screen of 1024 by 768
        // therefore gives a size of (1024, 768, 0), which makes the overlay cover the whole app
        // area.
        _editUIGfx.item.size = new UnityEngine.Vector3(msScreen.AppWidth, msScreen.AppHeight);
        // Alignment runs after the size is set, so it aligns the overlay at its final size.
        _editUIGfx.item.AlignToScreen(msScreen.AlignmentMode);
        // Runs after AlignToScreen so the x and y that alignment chose are kept and only z is
        // replaced, with the fixed value -9. If these two lines were swapped, alignment could
        // overwrite the depth.
        _editUIGfx.item.transform.localPosition = new UnityEngine.Vector3(_editUIGfx.item.transform.localPosition.x, _editUIGfx.item.transform.localPosition.y, -9);
        // Repeats the same size, align and depth steps whenever the screen changes, so the overlay
        // keeps covering the app area. The width and height passed in are ignored; the lambda
        // reads msScreen.AppWidth and AppHeight again instead. The lambda reads the _editUIGfx
        // field each time it runs, not a captured local.
        _editUIGfx.item.onScreenChangedCallback += (float w, float h) =>
        {
            _editUIGfx.item.size = new UnityEngine.Vector3(msScreen.AppWidth, msScreen.AppHeight);
            _editUIGfx.item.AlignToScreen(msScreen.AlignmentMode);
            _editUIGfx.item.transform.localPosition = new UnityEngine.Vector3(_editUIGfx.item.transform.localPosition.x, _editUIGfx.item.transform.localPosition.y, -9);
        };

        // Seeds the overlay's text with the node's current name. Later edits come back through the
        // onTextChange handler installed in the switch below.
        _editUIGfx.SetText(_node.name);
        // The overlay flag uses the opposite sense to the constructor parameter, so the value is
        // negated. Passing false here makes disableRemoveButton true.
        _editUIGfx.disableRemoveButton = !isRemoveButtonActive;
        // On a delete click the outside listener is told first, while the overlay still exists.
        // Destroy then removes the overlay and the reload subscription. Reversing the two steps
        // would give the listener a controller whose overlay is already gone.
        _editUIGfx.onDeleteClicked = delegate(syvelinIGui3dEveEditUIProController sender)
        {
            if (_onRemoveClicked != null)
            {
                _onRemoveClicked(this);
            }

            // Calls the same teardown as an outside call or a scene reload, so every removal path
            // cleans up in the same way.
            Destroy();
        };

        // Gives the overlay the node's icon list so it can show the icons being edited. The icon
        // handlers below receive an index into this same list as their id argument.
        _editUIGfx.SetIcons(_node.icons);
        // Switches on the node parameter's eType. The handlers capture both the parameter node and
        // the _node field, and both refer to the same object. Each branch pairs an overlay
        // callback with the row controller type that this kind of node is expected to be drawn
        // with.
        switch (node.eType)
        {
            // These types get no handlers from this controller, so icon picks and text edits on
            // the overlay are not written back to the node here. They still get the shared setup
            // done above, including the delete handling and the screen alignment.
            case EType.Image:
            case EType.BroadcastMessage:
            case EType.Label:
            case EType.TimeInterval:
            case EType.ColorPreset:
            case EType.Time:
            case EType.WeekTimer:
            case EType.WidgetDimmer:
            case EType.WidgetThermostat:
            case EType.Shell:
            case EType.KeyPad:
            case EType.NavigationPad:
            case EType.MultimediaDevice:
            case EType.TextEntry:
            case EType.LogicDataTunnel:
            case EType.MediaController:
            case EType.Form:
            case EType.TimerEditor:
            case EType.IPCameraImage:
            case EType.DynamicWebPage:
            case EType.IBeacon:
            case EType.PowerMeter:
                break;
            
            // A Combo row lists one entry per description. Changing an icon therefore rebuilds the
            // whole drop-down list rather than a single item.
            case EType.Combo:
                // The id is the index, in node.icons, of the icon slot the user changed. Only when
                // id is not greater than the icon count is anything written. For example, with
                // four icons an id of 2 passes the check and slot 2 is overwritten.
                _editUIGfx.onChangeIcon = delegate(syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        // Copies newIcon field by field into the existing entry in node.icons, so
                        // the node keeps its own Icon object and any code holding that entry sees
                        // the change.
                        node.icons[id].srcId = newIcon.srcId;
                        // A new SizePx is created and then filled in, so the node's icon does not
                        // share a size object with newIcon. A later change to newIcon's size
                        // therefore does not leak into the node. The same applies to position and
                        // canvasSize just below.
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        // Called after size, position and canvasSize are copied and before the
                        // presentation is rebuilt, because the rebuild reads textureTransform.size
                        // and offset from the icons.
                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowDropDownProController rowDropDownController = _itemGfx as syvelinIGui3dEveRowDropDownProController;
                        // The node is cast to Combo for its descriptions list. The loop below
                        // reads that list only when the item graphic really is a drop-down row.
                        syvelin.Eden.SceneGraph.Combo comboNode = node as syvelin.Eden.SceneGraph.Combo;
                        if (rowDropDownController != null)
                        {
                            // The selected index is saved before ClearAllItems and restored after
                            // the list is rebuilt, so changing an icon does not change which entry
                            // is selected. For example, if entry 1 was selected, entry 1 is
                            // selected again after the rebuild.
                            int selectedItemId = rowDropDownController.selectedItem;
                            // Empties the drop-down before the loop adds one item per description,
                            // so items are not duplicated on each icon change.
                            rowDropDownController.ClearAllItems();

                            // Iterates over descriptions and indexes icons with the same i, so
                            // description i is shown with icon i. For example, three descriptions
                            // produce three items that use icons 0, 1 and 2.
                            for (int i = 0; i < comboNode.descriptions.Count; i++)
                            {
                                // Looks up each item's texture by that icon's srcId, so a changed
                                // srcId from the copy above shows up here.
                                UnityEngine.Texture2D tex = msUtility.Resources().GetTexture2D(comboNode.icons[i].srcId);
                                UnityEngine.Color32 color;
                                // When enableColors is set, the icon's stored RGBA is used as a
                                // Color32; otherwise the item is tinted white. For example, a
                                // stored color of 255, 0, 0, 255 gives an opaque red tint.
                                if (node.icons[i].enableColors)
                                {
                                    color = new UnityEngine.Color32(comboNode.icons[i].color.r, comboNode.icons[i].color.g, comboNode.icons[i].color.b, comboNode.icons[i].color.a);
                                }
                                else
                                {
                                    color = UnityEngine.Color.white;
                                }

                                // In map style every item gets an empty label and the drop-down
                                // arrow is turned off, so only the icons are visible. Otherwise
                                // each item shows its description text next to its icon.
                                if (comboNode.scene.isGuiMapStyle)
                                {
                                    rowDropDownController.DisableDropDownArrow(true);
                                    // msUtility.textureTransform builds the texture transform from
                                    // the icon's size and offset, which ComputeTextureTransform
                                    // filled in for the changed slot.
                                    rowDropDownController.AddItem("", (UnityEngine.Color)color, tex, msUtility.textureTransform(comboNode.icons[i].textureTransform.size, comboNode.icons[i].textureTransform.offset));
                                }
                                else
                                {
                                    rowDropDownController.AddItem(comboNode.descriptions[i], (UnityEngine.Color)color, tex, msUtility.textureTransform(comboNode.icons[i].textureTransform.size, comboNode.icons[i].textureTransform.offset));
                                }
                            }

                            // Restores the selection saved before the clear. This has to happen
                            // after all AddItem calls, otherwise the index would point into an
                            // empty list.
                            rowDropDownController.selectedItem = selectedItemId;
                            // Asks the row to redraw once, after every item is added and the
                            // selection is set.
                            rowDropDownController.Update();
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };

                // A rename updates the visible row label only when the item graphic is a drop-down
                // row. The node's name is written and SetEditUI is called in both cases.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowDropDownProController rowDropDownController = _itemGfx as syvelinIGui3dEveRowDropDownProController;
                    if (rowDropDownController != null)
                    {
                        // The label is set on the row's base item and then Update is called so the
                        // new text is drawn. Without Update the label value would change but would
                        // not be shown.
                        rowDropDownController.baseItemRow.label = text;
                        rowDropDownController.baseItemRow.Update();
                    }

                    // Writes the name onto the node before SetEditUI is called, because the model
                    // passed there reads _node.name.
                    _node.name = text;
                    // Builds a new EditUIModel carrying the updated name and hands it to the node,
                    // so whatever the node does with its edit model sees the new name.
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // An InfoColor row shows a pair of icons: slot 0 as the left or normal state and slot
            // 1 as the right or second state. Any change rebuilds one IconModel from both slots.
            case EType.InfoColor:
                // After the common copy into node.icons, the handler rebuilds the pair from slots
                // 0 and 1 no matter which id changed. That way both halves always match the node.
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowInfoColorProController rowInfoColorController = _itemGfx as syvelinIGui3dEveRowInfoColorProController;
                        if (rowInfoColorController != null)
                        {
                            IconModel iconModel = new IconModel();

                            // Both textures are looked up fresh by srcId, so the slot that was
                            // just copied shows its new image while the other slot is reloaded
                            // unchanged.
                            UnityEngine.Texture2D textureLeft = msUtility.Resources().GetTexture2D(node.icons[0].srcId),
                                                  textureRight = msUtility.Resources().GetTexture2D(node.icons[1].srcId);

                            // Each icon's textureTransform size and offset become Vector3 values
                            // with z left at 0, the form that IconModel.Init takes.
                            UnityEngine.Vector3 sizeLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]),
                                                sizeRight = new UnityEngine.Vector3(node.icons[1].textureTransform.size[0], node.icons[1].textureTransform.size[1]),
                                                offsetRight = new UnityEngine.Vector3(node.icons[1].textureTransform.offset[0], node.icons[1].textureTransform.offset[1]);

                            // The defaults are white for the left icon and the skin's
                            // selectionColor for the right icon. Each one is replaced by its
                            // icon's stored RGBA only when that icon has enableColors set, so the
                            // two slots are tinted independently.
                            UnityEngine.Color32 colorLeft = UnityEngine.Color.white,
                                                colorRight = syvelin.Unity.Gui.System.skin.selectionColor;
                            if (node.icons[0].enableColors)
                            {
                                colorLeft = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }
                            if (node.icons[1].enableColors)
                            {
                                colorRight = new UnityEngine.Color32(node.icons[1].color.r, node.icons[1].color.g, node.icons[1].color.b, node.icons[1].color.a);
                            }

                            // Init takes the first texture, size, offset and color, then the same
                            // four for the second state, in that order. Swapping the groups would
                            // swap which icon appears in which state.
                            iconModel.Init(textureLeft, sizeLeft, offsetLeft, colorLeft, textureRight, sizeRight, offsetRight, colorRight);

                            // The InfoColor row's SetIcon takes an extra float, given here as
                            // 0.75, that the other row types' SetIcon calls do not take.
                            rowInfoColorController.SetIcon(iconModel, 0.75f);
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                // Renames the InfoColor row's label when the item graphic has that type, and
                // always renames the node.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowInfoColorProController rowInfoColorController = _itemGfx as syvelinIGui3dEveRowInfoColorProController;
                    if (rowInfoColorController != null)
                    {
                        rowInfoColorController.baseItemRow.label = text;
                        rowInfoColorController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };

                break;
            // For InfoText, changing an icon only updates the node data and calls SetEditUI; the
            // item graphic is not rebuilt here.
            case EType.InfoText:
                // Only the copy into node.icons and the transform recomputation happen here. Any
                // visual change to the item must come from whoever reacts to the node's edit model
                // or to the node's icons.
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                // The rename looks for an InfoColorText row controller. When it finds one it sets
                // and redraws the label, then renames the node.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowInfoColorTextProController rowInfoColorTextController = _itemGfx as syvelinIGui3dEveRowInfoColorTextProController;
                    if (rowInfoColorTextController != null)
                    {
                        rowInfoColorTextController.baseItemRow.label = text;
                        rowInfoColorTextController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // Info behaves like InfoText: a changed icon is written into the node without
            // rebuilding the item's icons, and a rename updates the Info row label.
            case EType.Info:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                // The cast is to the plain Info row controller type, so an Info node drawn with
                // another controller type only gets its node name changed.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowInfoProController rowInfoController = _itemGfx as syvelinIGui3dEveRowInfoProController;
                    if (rowInfoController != null)
                    {
                        rowInfoController.baseItemRow.label = text;
                        rowInfoController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // A Lock row takes one IconModel built from slots 0 and 1, with the same left and
            // right color defaults as InfoColor.
            case EType.Lock:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowLockProController rowLockController = _itemGfx as syvelinIGui3dEveRowLockProController;
                        // Here SetEditUI sits inside the controller check, so the edit model is
                        // refreshed only when the item graphic is a Lock row. The icon data in
                        // node.icons is still updated in every case.
                        if (rowLockController != null)
                        {
                            IconModel iconModel = new IconModel();

                            UnityEngine.Texture2D textureLeft = msUtility.Resources().GetTexture2D(node.icons[0].srcId),
                                                  textureRight = msUtility.Resources().GetTexture2D(node.icons[1].srcId);

                            UnityEngine.Vector3 sizeLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]),
                                                sizeRight = new UnityEngine.Vector3(node.icons[1].textureTransform.size[0], node.icons[1].textureTransform.size[1]),
                                                offsetRight = new UnityEngine.Vector3(node.icons[1].textureTransform.offset[0], node.icons[1].textureTransform.offset[1]);

                            UnityEngine.Color32 colorLeft = UnityEngine.Color.white,
                                                colorRight = syvelin.Unity.Gui.System.skin.selectionColor;
                            if (node.icons[0].enableColors)
                            {
                                colorLeft = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }
                            if (node.icons[1].enableColors)
                            {
                                colorRight = new UnityEngine.Color32(node.icons[1].color.r, node.icons[1].color.g, node.icons[1].color.b, node.icons[1].color.a);
                            }

                            iconModel.Init(textureLeft, sizeLeft, offsetLeft, colorLeft, textureRight, sizeRight, offsetRight, colorRight);

                            // This SetIcon takes only the model, with no extra float.
                            rowLockController.SetIcon(iconModel);

                            // Update Edit UI
                            _node.SetEditUI(new EditUIModel { Name = _node.name });
                        }
                    }
                };
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowLockProController rowLockController = _itemGfx as syvelinIGui3dEveRowLockProController;
                    if (rowLockController != null)
                    {
                        rowLockController.baseItemRow.label = text;
                        rowLockController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // Pulse follows the same path as Lock: slots 0 and 1 make one model, and the edit
            // model is refreshed only when the cast to a Pulse row succeeds.
            case EType.Pulse:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowPulseProController rowPulseController = _itemGfx as syvelinIGui3dEveRowPulseProController;
                        if (rowPulseController != null)
                        {
                            IconModel iconModel = new IconModel();

                            UnityEngine.Texture2D textureLeft = msUtility.Resources().GetTexture2D(node.icons[0].srcId),
                                                  textureRight = msUtility.Resources().GetTexture2D(node.icons[1].srcId);

                            UnityEngine.Vector3 sizeLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]),
                                                sizeRight = new UnityEngine.Vector3(node.icons[1].textureTransform.size[0], node.icons[1].textureTransform.size[1]),
                                                offsetRight = new UnityEngine.Vector3(node.icons[1].textureTransform.offset[0], node.icons[1].textureTransform.offset[1]);

                            UnityEngine.Color32 colorLeft = UnityEngine.Color.white,
                                                colorRight = syvelin.Unity.Gui.System.skin.selectionColor;
                            if (node.icons[0].enableColors)
                            {
                                colorLeft = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }
                            if (node.icons[1].enableColors)
                            {
                                colorRight = new UnityEngine.Color32(node.icons[1].color.r, node.icons[1].color.g, node.icons[1].color.b, node.icons[1].color.a);
                            }

                            iconModel.Init(textureLeft, sizeLeft, offsetLeft, colorLeft, textureRight, sizeRight, offsetRight, colorRight);

                            // The Pulse row receives the combined model built from both slots.
                            rowPulseController.SetIcon(iconModel);

                            // Update Edit UI
                            _node.SetEditUI(new EditUIModel { Name = _node.name });
                        }
                    }
                };
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowPulseProController rowPulseController = _itemGfx as syvelinIGui3dEveRowPulseProController;
                    if (rowPulseController != null)
                    {
                        rowPulseController.baseItemRow.label = text;
                        rowPulseController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // A Scenario node can be drawn either as a row or as a single icon. The icon handler
            // tries the row controller first and falls back to the plain icon controller. The text
            // handler chooses between them in the same order.
            case EType.Scenario:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowScenarioProController rowScenarioController = _itemGfx as syvelinIGui3dEveRowScenarioProController;
                        if (rowScenarioController != null)
                        {
                            IconModel iconModel = new IconModel();

                            // In the row case both states come from slot 0, with the same texture,
                            // size and offset. Slot 1 is not read here.
                            UnityEngine.Texture2D textureLeft = msUtility.Resources().GetTexture2D(node.icons[0].srcId),
                                                  textureRight = msUtility.Resources().GetTexture2D(node.icons[0].srcId);

                            UnityEngine.Vector3 sizeLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]),
                                                sizeRight = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetRight = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]);

                            UnityEngine.Color32 colorLeft = UnityEngine.Color.white,
                                                colorRight = syvelin.Unity.Gui.System.skin.selectionColor;
                            // With enableColors both states use slot 0's RGBA. Otherwise they stay
                            // white and the skin's selectionColor, so the two states differ only
                            // by tint.
                            if (node.icons[0].enableColors)
                            {
                                colorLeft = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                                colorRight = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }

                            iconModel.Init(textureLeft, sizeLeft, offsetLeft, colorLeft, textureRight, sizeRight, offsetRight, colorRight);

                            rowScenarioController.SetIcon(iconModel);

                            // Update Edit UI
                            _node.SetEditUI(new EditUIModel { Name = _node.name });
                        }
                        else
                        {
                            // The fallback for Scenario nodes shown as a standalone icon rather
                            // than a row. This path uses the changed slot id directly instead of
                            // slot 0.
                            syvelinIGui3dEveIconProController iconController = _itemGfx as syvelinIGui3dEveIconProController;
                            if (iconController != null)
                            {
                                UnityEngine.Texture2D tex = msUtility.Resources().GetTexture2D(node.icons[id].srcId);
                                // The selected-state texture is found by appending "_selected" to
                                // the srcId. For a srcId of "fan" the lookup is "fan_selected".
                                UnityEngine.Texture2D texSelected = msUtility.Resources().GetTexture2D(node.icons[id].srcId + "_selected");

                                UnityEngine.Color32 color;
                                if (node.icons[id].enableColors)
                                {
                                    color = new UnityEngine.Color32(node.icons[id].color.r, node.icons[id].color.g, node.icons[id].color.b, node.icons[id].color.a);
                                }
                                else
                                {
                                    color = UnityEngine.Color.white;
                                }
                                // This longer Init overload takes, after the two texture groups,
                                // an empty string, two false flags, -1 and EEditMode.Normal. The
                                // same color is used for both states, so only the texture differs
                                // between them.
                                IconModel icon = new IconModel();
                                icon.Init(tex,
                                          new Vector2(node.icons[id].textureTransform.size[0], node.icons[id].textureTransform.size[1]),
                                          new Vector2(node.icons[id].textureTransform.offset[0], node.icons[id].textureTransform.offset[1]),
                                          color,
                                          texSelected,
                                          new Vector2(node.icons[id].textureTransform.size[0], node.icons[id].textureTransform.size[1]),
                                          new Vector2(node.icons[id].textureTransform.offset[0], node.icons[id].textureTransform.offset[1]),
                                          color,
                                          "",
                                          false,
                                          false,
                                          -1f,
                                          EEditMode.Normal);
                                // Assigning the model replaces the icon on the controller in one
                                // step.
                                iconController.icon = icon;

                                // Update Edit UI
                                _node.SetEditUI(new EditUIModel { Name = _node.name });
                            }
                        }
                    }
                };
                // A Scenario rename sets the row label when the item is a row, and otherwise sets
                // the icon's caption text. Only one of the two is updated, never both, and the
                // node name is set in every case.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowScenarioProController rowScenarioController = _itemGfx as syvelinIGui3dEveRowScenarioProController;
                    if (rowScenarioController != null)
                    {
                        rowScenarioController.baseItemRow.label = text;
                        rowScenarioController.baseItemRow.Update();
                    }
                    else
                    {
                        syvelinIGui3dEveIconProController iconController = _itemGfx as syvelinIGui3dEveIconProController;
                        if (iconController != null)
                        {
                            // An icon controller has a text element instead of a baseItemRow.
                            // Update is called after the assignment so the caption redraws.
                            iconController.text.text = text;
                            iconController.text.Update();
                        }
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // A Seeker row takes two separate IconModels, one per icon slot. Each model uses its
            // slot for both of its states.
            case EType.Seeker:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowSeekerProController rowSeekerController = _itemGfx as syvelinIGui3dEveRowSeekerProController;
                        if (rowSeekerController != null)
                        {
                            // Two models are built in sequence, reusing the same local variables.
                            // The left model has to be initialised before the locals are
                            // overwritten for the right one.
                            IconModel iconModelLeft = new IconModel();
                            IconModel iconModelRight = new IconModel();

                            UnityEngine.Texture2D textureLeft = msUtility.Resources().GetTexture2D(node.icons[0].srcId),
                                                  textureRight = msUtility.Resources().GetTexture2D(node.icons[0].srcId);

                            UnityEngine.Vector3 sizeLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                OffsetLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]),
                                                sizeRight = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetRight = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]);

                            UnityEngine.Color32 colorLeft = UnityEngine.Color.white,
                                                colorRight = syvelin.Unity.Gui.System.skin.selectionColor;
                            if (node.icons[0].enableColors)
                            {
                                colorLeft = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                                colorRight = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }

                            // The left model is built entirely from slot 0, with the same texture,
                            // size and offset in both of its states.
                            iconModelLeft.Init(textureLeft, sizeLeft, OffsetLeft, colorLeft, textureRight, sizeRight, offsetRight, colorRight);

                            // Second icon
                            textureLeft = msUtility.Resources().GetTexture2D(node.icons[1].srcId);
                            // The locals now switch to slot 1. The texture and transform variables
                            // are reassigned rather than redeclared, so this has to follow the
                            // Init call for the left model.
                            textureRight = msUtility.Resources().GetTexture2D(node.icons[1].srcId);
                            sizeLeft = new UnityEngine.Vector3(node.icons[1].textureTransform.size[0], node.icons[1].textureTransform.size[1]);
                            OffsetLeft = new UnityEngine.Vector3(node.icons[1].textureTransform.offset[0], node.icons[1].textureTransform.offset[1]);
                            sizeRight = new UnityEngine.Vector3(node.icons[1].textureTransform.size[0], node.icons[1].textureTransform.size[1]);
                            offsetRight = new UnityEngine.Vector3(node.icons[1].textureTransform.offset[0], node.icons[1].textureTransform.offset[1]);

                            // The colors are reset to white and selectionColor before slot 1's
                            // enableColors is checked. Without this reset the right model would
                            // inherit slot 0's custom tint.
                            colorLeft = UnityEngine.Color.white;
                            colorRight = syvelin.Unity.Gui.System.skin.selectionColor;
                            if (node.icons[1].enableColors)
                            {
                                colorLeft = new UnityEngine.Color32(node.icons[1].color.r, node.icons[1].color.g, node.icons[1].color.b, node.icons[1].color.a);
                                colorRight = new UnityEngine.Color32(node.icons[1].color.r, node.icons[1].color.g, node.icons[1].color.b, node.icons[1].color.a);
                            }

                            // The right model is built entirely from slot 1, mirroring the left
                            // one.
                            iconModelRight.Init(textureLeft, sizeLeft, OffsetLeft, colorLeft, textureRight, sizeRight, offsetRight, colorRight);

                            // Set icons.
                            rowSeekerController.SetIcon(iconModelLeft, iconModelRight);
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowSeekerProController rowSeekerController = _itemGfx as syvelinIGui3dEveRowSeekerProController;
                    if (rowSeekerController != null)
                    {
                        rowSeekerController.baseItemRow.label = text;
                        rowSeekerController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // A Shutter row takes three icons, for center, right and left, plus which of the three
            // is active, taken from the node's current shutter value.
            case EType.Shutter:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowShutterProController rowShutterController = _itemGfx as syvelinIGui3dEveRowShutterProController;
                        if (rowShutterController != null)
                        {
                            // The three models start as null and are filled by index in the loop.
                            // A slot with no matching icon leaves its model null when it is passed
                            // to SetIcons.
                            IconModel iconModelCenter = null;
                            IconModel iconModelLeft = null;
                            IconModel iconModelRight = null;
                            // The node is cast to Shutter for its value, which is read after the
                            // loop to pick the active state.
                            syvelin.Eden.SceneGraph.Shutter shutterNode = node as syvelin.Eden.SceneGraph.Shutter;
                            // Maps icon indices to positions: 0 is center, 1 is right and 2 is
                            // left. Any index from 3 upward is ignored.
                            for (int i = 0; i < shutterNode.icons.Count; i++)
                            {
                                if (i == 0)
                                {
                                    iconModelCenter = new IconModel();
                                    // For this slot the first state is always white. enableColors
                                    // decides whether the second state uses the icon's stored RGBA
                                    // or the skin's eveSelectionColor. The second texture is the
                                    // srcId with "_selected" appended.
                                    if (shutterNode.icons[i].enableColors)
                                    {
                                        iconModelCenter.Init(msUtility.Resources().GetTexture2D(shutterNode.icons[i].srcId),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.size[0], shutterNode.icons[i].textureTransform.size[1]),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.offset[0], shutterNode.icons[i].textureTransform.offset[1]),
                                            UnityEngine.Color.white,
                                            msUtility.Resources().GetTexture2D(shutterNode.icons[i].srcId + "_selected"),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.size[0], shutterNode.icons[i].textureTransform.size[1]),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.offset[0], shutterNode.icons[i].textureTransform.offset[1]),
                                            new UnityEngine.Color32(shutterNode.icons[i].color.r, shutterNode.icons[i].color.g, shutterNode.icons[i].color.b, shutterNode.icons[i].color.a));
                                    }
                                    else
                                    {
                                        iconModelCenter.Init(msUtility.Resources().GetTexture2D(shutterNode.icons[i].srcId),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.size[0], shutterNode.icons[i].textureTransform.size[1]),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.offset[0], shutterNode.icons[i].textureTransform.offset[1]),
                                            UnityEngine.Color.white,
                                            msUtility.Resources().GetTexture2D(shutterNode.icons[i].srcId + "_selected"),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.size[0], shutterNode.icons[i].textureTransform.size[1]),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.offset[0], shutterNode.icons[i].textureTransform.offset[1]),
                                            syvelin.Unity.Gui.System.skin.eveSelectionColor);
                                    }
                                }
                                else if (i == 2)
                                {
                                    // Index 2 becomes the left model, built the same way as the
                                    // center one.
                                    iconModelLeft = new IconModel();
                                    if (shutterNode.icons[i].enableColors)
                                    {
                                        iconModelLeft.Init(msUtility.Resources().GetTexture2D(shutterNode.icons[i].srcId),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.size[0], shutterNode.icons[i].textureTransform.size[1]),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.offset[0], shutterNode.icons[i].textureTransform.offset[1]),
                                            UnityEngine.Color.white,
                                            msUtility.Resources().GetTexture2D(shutterNode.icons[i].srcId + "_selected"),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.size[0], shutterNode.icons[i].textureTransform.size[1]),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.offset[0], shutterNode.icons[i].textureTransform.offset[1]),
                                            new UnityEngine.Color32(shutterNode.icons[i].color.r, shutterNode.icons[i].color.g, shutterNode.icons[i].color.b, shutterNode.icons[i].color.a));
                                    }
                                    else
                                    {
                                        iconModelLeft.Init(msUtility.Resources().GetTexture2D(shutterNode.icons[i].srcId),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.size[0], shutterNode.icons[i].textureTransform.size[1]),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.offset[0], shutterNode.icons[i].textureTransform.offset[1]),
                                            UnityEngine.Color.white,
                                            msUtility.Resources().GetTexture2D(shutterNode.icons[i].srcId + "_selected"),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.size[0], shutterNode.icons[i].textureTransform.size[1]),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.offset[0], shutterNode.icons[i].textureTransform.offset[1]),
                                            syvelin.Unity.Gui.System.skin.eveSelectionColor);
                                    }
                                }
                                else if (i == 1)
                                {
                                    // Index 1 becomes the right model. The mapping is not in index
                                    // order, so index 1 is right and index 2 is left.
                                    iconModelRight = new IconModel();
                                    if (shutterNode.icons[i].enableColors)
                                    {
                                        iconModelRight.Init(msUtility.Resources().GetTexture2D(shutterNode.icons[i].srcId),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.size[0], shutterNode.icons[i].textureTransform.size[1]),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.offset[0], shutterNode.icons[i].textureTransform.offset[1]),
                                            UnityEngine.Color.white,
                                            msUtility.Resources().GetTexture2D(shutterNode.icons[i].srcId + "_selected"),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.size[0], shutterNode.icons[i].textureTransform.size[1]),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.offset[0], shutterNode.icons[i].textureTransform.offset[1]),
                                            new UnityEngine.Color32(shutterNode.icons[i].color.r, shutterNode.icons[i].color.g, shutterNode.icons[i].color.b, shutterNode.icons[i].color.a));
                                    }
                                    else
                                    {
                                        iconModelRight.Init(msUtility.Resources().GetTexture2D(shutterNode.icons[i].srcId),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.size[0], shutterNode.icons[i].textureTransform.size[1]),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.offset[0], shutterNode.icons[i].textureTransform.offset[1]),
                                            UnityEngine.Color.white,
                                            msUtility.Resources().GetTexture2D(shutterNode.icons[i].srcId + "_selected"),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.size[0], shutterNode.icons[i].textureTransform.size[1]),
                                            new UnityEngine.Vector3(shutterNode.icons[i].textureTransform.offset[0], shutterNode.icons[i].textureTransform.offset[1]),
                                            syvelin.Unity.Gui.System.skin.eveSelectionColor);
                                    }
                                }
                            }
                            // The node's value picks the active state: Stop gives center, Close
                            // gives left and Open gives right. For example, a shutter whose value
                            // is Close is drawn with its left icon active.
                            if (shutterNode.value == EShutterValue.Stop)
                            {
                                // The argument order is center, right, left, and the code keeps
                                // that order in all four calls.
                                rowShutterController.SetIcons(iconModelCenter, iconModelRight, iconModelLeft, EShutterState.center);
                            }
                            else if (shutterNode.value == EShutterValue.Close)
                            {
                                rowShutterController.SetIcons(iconModelCenter, iconModelRight, iconModelLeft, EShutterState.left);
                            }
                            else if (shutterNode.value == EShutterValue.Open)
                            {
                                rowShutterController.SetIcons(iconModelCenter, iconModelRight, iconModelLeft, EShutterState.right);
                            }
                            else
                            {
                                // Any other shutter value falls back to the center state, the same
                                // as Stop.
                                rowShutterController.SetIcons(iconModelCenter, iconModelRight, iconModelLeft, EShutterState.center);
                            }
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                // Renames the Shutter row's label when the item has that controller type, and
                // always renames the node.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowShutterProController rowShutterController = _itemGfx as syvelinIGui3dEveRowShutterProController;
                    if (rowShutterController != null)
                    {
                        rowShutterController.baseItemRow.label = text;
                        rowShutterController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // A Slider row takes one IconModel built from slot 0 only.
            case EType.Slider:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowSliderProController rowSliderController = _itemGfx as syvelinIGui3dEveRowSliderProController;
                        if (rowSliderController != null)
                        {
                            IconModel iconModel = new IconModel();

                            UnityEngine.Texture2D texture = msUtility.Resources().GetTexture2D(node.icons[0].srcId);
                            UnityEngine.Vector3 offset = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]);
                            UnityEngine.Vector3 size = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]);
                            // The color is taken from slot 0's stored RGBA without checking
                            // enableColors, unlike most other branches.
                            UnityEngine.Color32 color = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);

                            // The second state has no texture, a size of one, a zero offset and a
                            // clear color, so only the first state is visible. EEditMode.Normal is
                            // passed as an extra argument in this overload.
                            iconModel.Init(texture, size, offset, color, null, UnityEngine.Vector2.one, UnityEngine.Vector2.zero, UnityEngine.Color.clear, EEditMode.Normal);

                            rowSliderController.SetIcon(iconModel);
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowSliderProController rowSliderController = _itemGfx as syvelinIGui3dEveRowSliderProController;
                    if (rowSliderController != null)
                    {
                        rowSliderController.baseItemRow.label = text;
                        rowSliderController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // A Switch row takes two models: a normal one that holds both the off and on looks,
            // and a switch model that holds only the on look.
            case EType.Switch:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowSwitchProController rowSwitchController = _itemGfx as syvelinIGui3dEveRowSwitchProController;
                        if (rowSwitchController != null)
                        {
                            IconModel iconModelNormal = new IconModel();
                            IconModel iconModelSwitch = new IconModel();

                            // Slot 0 holds the off image and slot 1 the on image.
                            UnityEngine.Texture2D textureOff = msUtility.Resources().GetTexture2D(node.icons[0].srcId),
                                                  textureOn = msUtility.Resources().GetTexture2D(node.icons[1].srcId);

                            UnityEngine.Vector3 sizeOff = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetOff = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]),
                                                sizeOn = new UnityEngine.Vector3(node.icons[1].textureTransform.size[0], node.icons[1].textureTransform.size[1]),
                                                offsetOn = new UnityEngine.Vector3(node.icons[1].textureTransform.offset[0], node.icons[1].textureTransform.offset[1]);

                            // The off state defaults to white and the on state to the skin's
                            // selectionColor. Each is replaced by its slot's stored RGBA only when
                            // that slot has enableColors set.
                            UnityEngine.Color32 colorOff = UnityEngine.Color.white,
                                                colorOn = syvelin.Unity.Gui.System.skin.selectionColor;
                            if (node.icons[0].enableColors)
                            {
                                colorOff = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }
                            if (node.icons[1].enableColors)
                            {
                                colorOn = new UnityEngine.Color32(node.icons[1].color.r, node.icons[1].color.g, node.icons[1].color.b, node.icons[1].color.a);
                            }

                            // The normal model pairs off as its first state with on as its second.
                            iconModelNormal.Init(textureOff, sizeOff, offsetOff, colorOff, textureOn, sizeOn, offsetOn, colorOn);

                            // The switch model puts the on look in its first state and leaves the
                            // second empty, with a null texture, size one, zero offset and a clear
                            // color.
                            iconModelSwitch.Init(textureOn, sizeOn, offsetOn, colorOn, null, UnityEngine.Vector3.one, UnityEngine.Vector3.zero, UnityEngine.Color.clear);

                            // Both models are passed together so the row updates its two parts at
                            // once.
                            rowSwitchController.SetIcon(iconModelNormal, iconModelSwitch);
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowSwitchProController rowSwitchController = _itemGfx as syvelinIGui3dEveRowSwitchProController;
                    if (rowSwitchController != null)
                    {
                        rowSwitchController.baseItemRow.label = text;
                        rowSwitchController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // For RemoteScenario the icon handler casts to the RemoteControl row controller, while
            // the rename handler casts to the RemoteScenario row controller.
            case EType.RemoteScenario:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowRemoteControlProController rowRemoteScenarioController = _itemGfx as syvelinIGui3dEveRowRemoteControlProController;
                        // Only slot 0 is used, as a single state. The second state is left empty.
                        if (rowRemoteScenarioController != null)
                        {
                            IconModel iconModel = new IconModel();

                            UnityEngine.Texture2D textureLeft = msUtility.Resources().GetTexture2D(node.icons[0].srcId);

                            UnityEngine.Vector3 sizeLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]);

                            UnityEngine.Color32 colorLeft = UnityEngine.Color.white;
                            if (node.icons[0].enableColors)
                            {
                                colorLeft = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }

                            // The second state gets a null texture, zero size, zero offset and a
                            // color of all zeros, which is the same as Color.clear.
                            iconModel.Init(textureLeft, sizeLeft, offsetLeft, colorLeft, null, UnityEngine.Vector2.zero, UnityEngine.Vector2.zero, new UnityEngine.Color(0, 0, 0, 0));

                            rowRemoteScenarioController.SetIcon(iconModel);
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    // The rename updates the RemoteScenario row's label when the item has that
                    // type.
                    syvelinIGui3dEveRowRemoteScenarioProController rowRemoteScenarioController = _itemGfx as syvelinIGui3dEveRowRemoteScenarioProController;
                    if (rowRemoteScenarioController != null)
                    {
                        rowRemoteScenarioController.baseItemRow.label = text;
                        rowRemoteScenarioController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // A Browser row shows only slot 0. Its second state is empty, with a null texture,
            // zero vectors and a clear color.
            case EType.Browser:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowBrowserProController rowBrowserController = _itemGfx as syvelinIGui3dEveRowBrowserProController;
                        if (rowBrowserController != null)
                        {
                            IconModel iconModel = new IconModel();

                            UnityEngine.Texture2D textureLeft = msUtility.Resources().GetTexture2D(node.icons[0].srcId);

                            UnityEngine.Vector3 sizeLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]);

                            UnityEngine.Color32 colorLeft = UnityEngine.Color.white;
                            if (node.icons[0].enableColors)
                            {
                                colorLeft = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }

                            // The white default stays unless slot 0 has enableColors set.
                            iconModel.Init(textureLeft, sizeLeft, offsetLeft, colorLeft, null, UnityEngine.Vector2.zero, UnityEngine.Vector2.zero, UnityEngine.Color.clear);

                            rowBrowserController.SetIcon(iconModel);
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowBrowserProController rowBrowserController = _itemGfx as syvelinIGui3dEveRowBrowserProController;
                    if (rowBrowserController != null)
                    {
                        rowBrowserController.baseItemRow.label = text;
                        rowBrowserController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // Web nodes use the Browser row controller type for both the icon rebuild and the
            // rename, so they follow the same drawing path as Browser nodes.
            case EType.Web:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowBrowserProController rowWebController = _itemGfx as syvelinIGui3dEveRowBrowserProController;
                        // The single-icon model is built exactly as in the Browser branch.
                        if (rowWebController != null)
                        {
                            IconModel iconModel = new IconModel();

                            UnityEngine.Texture2D textureLeft = msUtility.Resources().GetTexture2D(node.icons[0].srcId);

                            UnityEngine.Vector3 sizeLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]);

                            UnityEngine.Color32 colorLeft = UnityEngine.Color.white;
                            if (node.icons[0].enableColors)
                            {
                                colorLeft = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }

                            iconModel.Init(textureLeft, sizeLeft, offsetLeft, colorLeft, null, UnityEngine.Vector2.zero, UnityEngine.Vector2.zero, UnityEngine.Color.clear);

                            rowWebController.SetIcon(iconModel);
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowBrowserProController rowWebController = _itemGfx as syvelinIGui3dEveRowBrowserProController;
                    if (rowWebController != null)
                    {
                        rowWebController.baseItemRow.label = text;
                        rowWebController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // A Thermostat is drawn by a Tuner row, which takes three models: minus from slot 0,
            // the row icon from slot 3 and plus from slot 1. Slot 2 is not read when the
            // presentation is rebuilt.
            case EType.Thermostat:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowTunerProController rowTunerController = _itemGfx as syvelinIGui3dEveRowTunerProController;
                        if (rowTunerController != null)
                        {
                            // The minus model comes from slot 0. Its first color is always white,
                            // and enableColors on slot 0 changes only its second color, which
                            // otherwise stays the skin's selectionColor.
                            IconModel minusIcon = new IconModel();

                            UnityEngine.Texture2D textureRight = msUtility.Resources().GetTexture2D(node.icons[0].srcId);

                            UnityEngine.Vector3 sizeRight = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetRight = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]);

                            UnityEngine.Color32 colorLeft = UnityEngine.Color.white,
                                                colorRight = syvelin.Unity.Gui.System.skin.selectionColor;

                            if (node.icons[0].enableColors)
                            {
                                colorRight = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }

                            // Icon2
                            minusIcon.Init(textureRight, sizeRight, offsetRight, colorLeft, null, Vector2.zero, Vector2.zero, colorRight);
                            // The plus model comes from slot 1. Here enableColors changes the
                            // first color, and the second color stays selectionColor.
                            IconModel plusIcon = new IconModel();

                            UnityEngine.Texture2D textureLeft1 = msUtility.Resources().GetTexture2D(node.icons[1].srcId);

                            UnityEngine.Vector3 sizeLeft1 = new UnityEngine.Vector3(node.icons[1].textureTransform.size[0], node.icons[1].textureTransform.size[1]),
                                                offsetLeft1 = new UnityEngine.Vector3(node.icons[1].textureTransform.offset[0], node.icons[1].textureTransform.offset[1]);

                            UnityEngine.Color32 colorLeft1 = UnityEngine.Color.white,
                                                colorRight1 = syvelin.Unity.Gui.System.skin.selectionColor;

                            if (node.icons[1].enableColors)
                            {
                                colorLeft1 = new UnityEngine.Color32(node.icons[1].color.r, node.icons[1].color.g, node.icons[1].color.b, node.icons[1].color.a);
                            }

                            plusIcon.Init(textureLeft1, sizeLeft1, offsetLeft1, colorLeft1, null, Vector2.zero, Vector2.zero, colorRight1);

                            // Icon 4
                            IconModel rowIcon = new IconModel();

                            // The row icon comes from slot 3, so a Thermostat node needs at least
                            // four icon entries for this rebuild to run.
                            UnityEngine.Texture2D textureRight1 = msUtility.Resources().GetTexture2D(node.icons[3].srcId);

                            UnityEngine.Vector3 sizeRight1 = new UnityEngine.Vector3(node.icons[3].textureTransform.size[0], node.icons[3].textureTransform.size[1]),
                                                offsetRight1 = new UnityEngine.Vector3(node.icons[3].textureTransform.offset[0], node.icons[3].textureTransform.offset[1]);

                            UnityEngine.Color32 colorLeft2 = UnityEngine.Color.white,
                                                colorRight2 = syvelin.Unity.Gui.System.skin.selectionColor;

                            // As for plus, enableColors on slot 3 replaces the first color only.
                            if (node.icons[3].enableColors)
                            {
                                colorLeft2 = new UnityEngine.Color32(node.icons[3].color.r, node.icons[3].color.g, node.icons[3].color.b, node.icons[3].color.a);
                            }

                            rowIcon.Init(textureRight1, sizeRight1, offsetRight1, colorLeft2, null, Vector2.zero, Vector2.zero, colorRight2);

                            // Note the order: minus, then the row icon, then plus, which differs
                            // from the order the models were built in.
                            rowTunerController.setIcons(minusIcon, rowIcon, plusIcon);
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                // Renames the Tuner row's label when the item has that type.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowTunerProController rowTunerController = _itemGfx as syvelinIGui3dEveRowTunerProController;
                    if (rowTunerController != null)
                    {
                        rowTunerController.baseItemRow.label = text;
                        rowTunerController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // Tuner nodes are rebuilt exactly like Thermostat: slot 0 is minus, slot 3 is the row
            // icon and slot 1 is plus, passed to setIcons in the order minus, row, plus.
            case EType.Tuner:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowTunerProController rowTunerController = _itemGfx as syvelinIGui3dEveRowTunerProController;
                        if (rowTunerController != null)
                        {
                            // The minus model is built from slot 0 with a white first color and a
                            // second color from slot 0's RGBA or from selectionColor.
                            IconModel minusIcon = new IconModel();

                            UnityEngine.Texture2D textureRight = msUtility.Resources().GetTexture2D(node.icons[0].srcId);

                            UnityEngine.Vector3 sizeRight = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetRight = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]);

                            UnityEngine.Color32 colorLeft = UnityEngine.Color.white,
                                                colorRight = syvelin.Unity.Gui.System.skin.selectionColor;

                            if (node.icons[0].enableColors)
                            {
                                colorRight = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }

                            // Icon2
                            minusIcon.Init(textureRight, sizeRight, offsetRight, colorLeft, null, Vector2.zero, Vector2.zero, colorRight);
                            IconModel plusIcon = new IconModel();

                            UnityEngine.Texture2D textureLeft1 = msUtility.Resources().GetTexture2D(node.icons[1].srcId);

                            UnityEngine.Vector3 sizeLeft1 = new UnityEngine.Vector3(node.icons[1].textureTransform.size[0], node.icons[1].textureTransform.size[1]),
                                                offsetLeft1 = new UnityEngine.Vector3(node.icons[1].textureTransform.offset[0], node.icons[1].textureTransform.offset[1]);

                            UnityEngine.Color32 colorLeft1 = UnityEngine.Color.white,
                                                colorRight1 = syvelin.Unity.Gui.System.skin.selectionColor;

                            if (node.icons[1].enableColors)
                            {
                                colorLeft1 = new UnityEngine.Color32(node.icons[1].color.r, node.icons[1].color.g, node.icons[1].color.b, node.icons[1].color.a);
                            }

                            plusIcon.Init(textureLeft1, sizeLeft1, offsetLeft1, colorLeft1, null, Vector2.zero, Vector2.zero, colorRight1);

                            // Icon 4
                            IconModel rowIcon = new IconModel();

                            // Slot 3 again supplies the row icon, so four icon entries are needed
                            // here too.
                            UnityEngine.Texture2D textureRight1 = msUtility.Resources().GetTexture2D(node.icons[3].srcId);

                            UnityEngine.Vector3 sizeRight1 = new UnityEngine.Vector3(node.icons[3].textureTransform.size[0], node.icons[3].textureTransform.size[1]),
                                                offsetRight1 = new UnityEngine.Vector3(node.icons[3].textureTransform.offset[0], node.icons[3].textureTransform.offset[1]);

                            UnityEngine.Color32 colorLeft2 = UnityEngine.Color.white,
                                                colorRight2 = syvelin.Unity.Gui.System.skin.selectionColor;

                            if (node.icons[3].enableColors)
                            {
                                colorLeft2 = new UnityEngine.Color32(node.icons[3].color.r, node.icons[3].color.g, node.icons[3].color.b, node.icons[3].color.a);
                            }

                            rowIcon.Init(textureRight1, sizeRight1, offsetRight1, colorLeft2, null, Vector2.zero, Vector2.zero, colorRight2);


                            // Passes the three models in the order minus, row icon, plus.
                            rowTunerController.setIcons(minusIcon, rowIcon, plusIcon);
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowTunerProController rowTunerController = _itemGfx as syvelinIGui3dEveRowTunerProController;
                    if (rowTunerController != null)
                    {
                        rowTunerController.baseItemRow.label = text;
                        rowTunerController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // A TimedThermostat is drawn by a Chronothermostat row. It builds one model from slots
            // 0 and 1 with the same per-slot color rules as InfoColor.
            case EType.TimedThermostat:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowChronothermostatProController rowChronothermostatController = _itemGfx as syvelinIGui3dEveRowChronothermostatProController;
                        if (rowChronothermostatController != null)
                        {
                            IconModel iconModel = new IconModel();

                            UnityEngine.Texture2D textureLeft = msUtility.Resources().GetTexture2D(node.icons[0].srcId),
                                                  textureRight = msUtility.Resources().GetTexture2D(node.icons[1].srcId);

                            UnityEngine.Vector3 sizeLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]),
                                                sizeRight = new UnityEngine.Vector3(node.icons[1].textureTransform.size[0], node.icons[1].textureTransform.size[1]),
                                                offsetRight = new UnityEngine.Vector3(node.icons[1].textureTransform.offset[0], node.icons[1].textureTransform.offset[1]);

                            UnityEngine.Color32 colorLeft = UnityEngine.Color.white,
                                                colorRight = syvelin.Unity.Gui.System.skin.selectionColor;
                            if (node.icons[0].enableColors)
                            {
                                colorLeft = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }
                            if (node.icons[1].enableColors)
                            {
                                colorRight = new UnityEngine.Color32(node.icons[1].color.r, node.icons[1].color.g, node.icons[1].color.b, node.icons[1].color.a);
                            }

                            // Slot 0 gives the first state and slot 1 the second.
                            iconModel.Init(textureLeft, sizeLeft, offsetLeft, colorLeft, textureRight, sizeRight, offsetRight, colorRight);

                            rowChronothermostatController.SetIcon(iconModel);
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                // Renames the Chronothermostat row's label when the item has that type.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowChronothermostatProController rowChronothermostatController = _itemGfx as syvelinIGui3dEveRowChronothermostatProController;
                    if (rowChronothermostatController != null)
                    {
                        rowChronothermostatController.baseItemRow.label = text;
                        rowChronothermostatController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // An RGBLight row also takes one model from slots 0 and 1: white and selectionColor by
            // default, each replaced by its slot's RGBA when that slot's enableColors is set.
            case EType.RGBLight:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowRGBProController rowRGBController = _itemGfx as syvelinIGui3dEveRowRGBProController;
                        if (rowRGBController != null)
                        {
                            IconModel iconModel = new IconModel();

                            UnityEngine.Texture2D textureLeft = msUtility.Resources().GetTexture2D(node.icons[0].srcId),
                                                  textureRight = msUtility.Resources().GetTexture2D(node.icons[1].srcId);

                            UnityEngine.Vector3 sizeLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]),
                                                sizeRight = new UnityEngine.Vector3(node.icons[1].textureTransform.size[0], node.icons[1].textureTransform.size[1]),
                                                offsetRight = new UnityEngine.Vector3(node.icons[1].textureTransform.offset[0], node.icons[1].textureTransform.offset[1]);

                            UnityEngine.Color32 colorLeft = UnityEngine.Color.white,
                                                colorRight = syvelin.Unity.Gui.System.skin.selectionColor;
                            if (node.icons[0].enableColors)
                            {
                                colorLeft = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }
                            if (node.icons[1].enableColors)
                            {
                                colorRight = new UnityEngine.Color32(node.icons[1].color.r, node.icons[1].color.g, node.icons[1].color.b, node.icons[1].color.a);
                            }

                            iconModel.Init(textureLeft, sizeLeft, offsetLeft, colorLeft, textureRight, sizeRight, offsetRight, colorRight);

                            rowRGBController.SetIcon(iconModel);
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                // Renames the RGB row's label when the item has that type.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowRGBProController rowRGBController = _itemGfx as syvelinIGui3dEveRowRGBProController;
                    if (rowRGBController != null)
                    {
                        rowRGBController.baseItemRow.label = text;
                        rowRGBController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // A RemoteControl row takes one model built only from slot 0, with slot 0 used in both
            // states.
            case EType.RemoteControl:

                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowRemoteControlProController rowRemoteController = _itemGfx as syvelinIGui3dEveRowRemoteControlProController;
                        if (rowRemoteController != null)
                        {
                            IconModel iconModel = new IconModel();

                            // Texture, size and offset are the same for both states, so only the
                            // tint can tell them apart.
                            UnityEngine.Texture2D textureLeft = msUtility.Resources().GetTexture2D(node.icons[0].srcId),
                                                  textureRight = msUtility.Resources().GetTexture2D(node.icons[0].srcId);

                            UnityEngine.Vector3 sizeLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]),
                                                sizeRight = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetRight = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]);

                            UnityEngine.Color32 colorLeft = UnityEngine.Color.white,
                                                colorRight = syvelin.Unity.Gui.System.skin.selectionColor;
                            // With enableColors both states get slot 0's RGBA. Otherwise they stay
                            // white and selectionColor.
                            if (node.icons[0].enableColors)
                            {
                                colorLeft = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                                colorRight = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }

                            iconModel.Init(textureLeft, sizeLeft, offsetLeft, colorLeft, textureRight, sizeRight, offsetRight, colorRight);

                            rowRemoteController.SetIcon(iconModel);
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowRemoteControlProController rowRemoteController = _itemGfx as syvelinIGui3dEveRowRemoteControlProController;
                    if (rowRemoteController != null)
                    {
                        rowRemoteController.baseItemRow.label = text;
                        rowRemoteController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // A Chart row shows slot 0 as a single state. The color is white unless slot 0 has
            // enableColors set, and the second state is empty.
            case EType.Chart:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowChartProController rowChartController = _itemGfx as syvelinIGui3dEveRowChartProController;
                        if (rowChartController != null)
                        {
                            IconModel iconModel = new IconModel();

                            UnityEngine.Texture2D texture = msUtility.Resources().GetTexture2D(node.icons[0].srcId);
                            UnityEngine.Vector3 offset = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]);
                            UnityEngine.Vector3 size = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]);
                            UnityEngine.Color32 color = UnityEngine.Color.white;
                            if (node.icons[0].enableColors)
                            {
                                color = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }

                            iconModel.Init(texture, size, offset, color, null, UnityEngine.Vector2.zero, UnityEngine.Vector2.zero, UnityEngine.Color.clear);

                            rowChartController.SetIcon(iconModel);
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                // Renames the Chart row's label when the item has that type.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowChartProController rowChartController = _itemGfx as syvelinIGui3dEveRowChartProController;
                    if (rowChartController != null)
                    {
                        rowChartController.baseItemRow.label = text;
                        rowChartController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // A WeekTimerCalendar row shows slot 0 the same way as Chart: one state with an
            // optional custom tint and an empty second state.
            case EType.WeekTimerCalendar:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowWeekTimerCalendarProController rowWeekTimeController = _itemGfx as syvelinIGui3dEveRowWeekTimerCalendarProController;
                        if (rowWeekTimeController != null)
                        {
                            IconModel iconModel = new IconModel();

                            UnityEngine.Texture2D texture = msUtility.Resources().GetTexture2D(node.icons[0].srcId);
                            UnityEngine.Vector3 offset = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]);
                            UnityEngine.Vector3 size = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]);
                            UnityEngine.Color32 color = UnityEngine.Color.white;
                            if (node.icons[0].enableColors)
                            {
                                color = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }

                            iconModel.Init(texture, size, offset, color, null, UnityEngine.Vector2.zero, UnityEngine.Vector2.zero, UnityEngine.Color.clear);

                            rowWeekTimeController.SetIcon(iconModel);
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                // Renames the WeekTimerCalendar row's label when the item has that type.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowWeekTimerCalendarProController rowWeekTimeController = _itemGfx as syvelinIGui3dEveRowWeekTimerCalendarProController;
                    if (rowWeekTimeController != null)
                    {
                        rowWeekTimeController.baseItemRow.label = text;
                        rowWeekTimeController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // An IPCamera item gets a rebuilt icon only when it has the IPCamera controller type
            // and its viewMode is not VIF_NONE. In the other cases the node data is still updated
            // and SetEditUI is still called.
            case EType.IPCamera:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveIPCameraProController rowIPCameraController = _itemGfx as syvelinIGui3dEveIPCameraProController;
                        // Both conditions are needed: the cast decides whether the controller can
                        // take an icon, and the view-mode check skips the rebuild when viewMode is
                        // VIF_NONE.
                        if (rowIPCameraController != null && node.viewMode != syvelin.Eden.SceneGraph.EIPCameraViewMode.VIF_NONE)
                        {
                            IconModel iconModel = new IconModel();

                            UnityEngine.Texture2D texture = msUtility.Resources().GetTexture2D(node.icons[0].srcId);
                            UnityEngine.Vector3 offset = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]);
                            UnityEngine.Vector3 size = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]);
                            UnityEngine.Color32 color = UnityEngine.Color.white;
                            UnityEngine.Color32 colorSelected = syvelin.Unity.Gui.System.skin.selectionColor;

                            if (node.icons[0].enableColors)
                            {
                                color = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }

                            // The second state has no texture, but its color is the skin's
                            // selectionColor instead of clear, unlike the Chart and Browser
                            // branches.
                            iconModel.Init(texture, size, offset, color, null, UnityEngine.Vector2.zero, UnityEngine.Vector2.zero, colorSelected);

                            rowIPCameraController.setIcon(iconModel);
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                // For IPCamera a rename only changes the node and its edit model. The item
                // graphic's text is not touched here.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // TabBar items are plain icon controllers. The rebuild uses the changed slot id, not
            // slot 0, so each tab slot updates its own icon.
            case EType.TabBar:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveIconProController iconController = _itemGfx as syvelinIGui3dEveIconProController;
                        if (iconController != null)
                        {
                            UnityEngine.Texture2D tex = msUtility.Resources().GetTexture2D(node.icons[id].srcId);
                            // The selected texture is srcId plus "_selected", as in the Scenario
                            // fallback.
                            UnityEngine.Texture2D texSelected = msUtility.Resources().GetTexture2D(node.icons[id].srcId + "_selected");
                            UnityEngine.Color32 color;
                            if (node.icons[id].enableColors)
                            {
                                color = new UnityEngine.Color32(node.icons[id].color.r, node.icons[id].color.g, node.icons[id].color.b, node.icons[id].color.a);
                            }
                            else
                            {
                                color = UnityEngine.Color.white;
                            }
                            IconModel icon = new IconModel();
                            // Both states share one color and differ only in texture, which is the
                            // normal image against the "_selected" image.
                            icon.Init(tex,
                                      new Vector2(node.icons[id].textureTransform.size[0], node.icons[id].textureTransform.size[1]),
                                      new Vector2(node.icons[id].textureTransform.offset[0], node.icons[id].textureTransform.offset[1]),
                                      color,
                                      texSelected,
                                      new Vector2(node.icons[id].textureTransform.size[0], node.icons[id].textureTransform.size[1]),
                                      new Vector2(node.icons[id].textureTransform.offset[0], node.icons[id].textureTransform.offset[1]),
                                      color,
                                      "",
                                      false,
                                      false,
                                      -1f,
                                      EEditMode.Normal);
                            // Replaces the controller's icon with the freshly built model.
                            iconController.icon = icon;
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                // A TabBar rename writes the icon's caption text and redraws it, then renames the
                // node.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveIconProController iconController = _itemGfx as syvelinIGui3dEveIconProController;
                    if (iconController != null)
                    {
                        iconController.text.text = text;
                        iconController.text.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // MainBar entries are handled exactly like TabBar: a plain icon controller, rebuilt
            // from the changed slot id, with the caption used as the name.
            case EType.MainBar:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveIconProController iconController = _itemGfx as syvelinIGui3dEveIconProController;
                        if (iconController != null)
                        {
                            UnityEngine.Texture2D tex = msUtility.Resources().GetTexture2D(node.icons[id].srcId);
                            UnityEngine.Texture2D texSelected = msUtility.Resources().GetTexture2D(node.icons[id].srcId + "_selected");
                            UnityEngine.Color32 color;
                            if (node.icons[id].enableColors)
                            {
                                color = new UnityEngine.Color32(node.icons[id].color.r, node.icons[id].color.g, node.icons[id].color.b, node.icons[id].color.a);
                            }
                            else
                            {
                                color = UnityEngine.Color.white;
                            }
                            IconModel icon = new IconModel();
                            icon.Init(tex,
                                      new Vector2(node.icons[id].textureTransform.size[0], node.icons[id].textureTransform.size[1]),
                                      new Vector2(node.icons[id].textureTransform.offset[0], node.icons[id].textureTransform.offset[1]),
                                      color,
                                      texSelected,
                                      new Vector2(node.icons[id].textureTransform.size[0], node.icons[id].textureTransform.size[1]),
                                      new Vector2(node.icons[id].textureTransform.offset[0], node.icons[id].textureTransform.offset[1]),
                                      color,
                                      "",
                                      false,
                                      false,
                                      -1f,
                                      EEditMode.Normal);
                            // The new model replaces the icon on the controller.
                            iconController.icon = icon;
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                // The caption is set and redrawn, then the node is renamed.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveIconProController iconController = _itemGfx as syvelinIGui3dEveIconProController;
                    if (iconController != null)
                    {
                        iconController.text.text = text;
                        iconController.text.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // GoTo items also use the plain icon controller path, rebuilding from the changed slot
            // and its "_selected" counterpart.
            case EType.GoTo:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveIconProController iconController = _itemGfx as syvelinIGui3dEveIconProController;
                        if (iconController != null)
                        {
                            UnityEngine.Texture2D tex = msUtility.Resources().GetTexture2D(node.icons[id].srcId);
                            UnityEngine.Texture2D texSelected = msUtility.Resources().GetTexture2D(node.icons[id].srcId + "_selected");
                            UnityEngine.Color32 color;
                            if (node.icons[id].enableColors)
                            {
                                color = new UnityEngine.Color32(node.icons[id].color.r, node.icons[id].color.g, node.icons[id].color.b, node.icons[id].color.a);
                            }
                            else
                            {
                                color = UnityEngine.Color.white;
                            }
                            IconModel icon = new IconModel();
                            icon.Init(tex,
                                      new Vector2(node.icons[id].textureTransform.size[0], node.icons[id].textureTransform.size[1]),
                                      new Vector2(node.icons[id].textureTransform.offset[0], node.icons[id].textureTransform.offset[1]),
                                      color,
                                      texSelected,
                                      new Vector2(node.icons[id].textureTransform.size[0], node.icons[id].textureTransform.size[1]),
                                      new Vector2(node.icons[id].textureTransform.offset[0], node.icons[id].textureTransform.offset[1]),
                                      color,
                                      "",
                                      false,
                                      false,
                                      -1f,
                                      EEditMode.Normal);
                            iconController.icon = icon;
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                // Renames the icon caption when the item is an icon controller, and always renames
                // the node.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveIconProController iconController = _itemGfx as syvelinIGui3dEveIconProController;
                    if (iconController != null)
                    {
                        iconController.text.text = text;
                        iconController.text.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // A ListView row takes one model built only from slot 0, with both states sharing its
            // texture and transform.
            case EType.ListView:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowListViewProController rowListViewController = _itemGfx as syvelinIGui3dEveRowListViewProController;
                        if (rowListViewController != null)
                        {
                            IconModel iconModel = new IconModel();

                            UnityEngine.Texture2D textureLeft = msUtility.Resources().GetTexture2D(node.icons[0].srcId),
                                                  textureRight = msUtility.Resources().GetTexture2D(node.icons[0].srcId);

                            UnityEngine.Vector3 sizeLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]),
                                                sizeRight = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetRight = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]);

                            UnityEngine.Color32 colorLeft = UnityEngine.Color.white,
                                                colorRight = syvelin.Unity.Gui.System.skin.selectionColor;
                            // With enableColors both states take slot 0's RGBA. Otherwise they
                            // stay white and selectionColor.
                            if (node.icons[0].enableColors)
                            {
                                colorLeft = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                                colorRight = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }

                            iconModel.Init(textureLeft, sizeLeft, offsetLeft, colorLeft, textureRight, sizeRight, offsetRight, colorRight);

                            rowListViewController.SetIcon(iconModel);
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                // Renames the ListView row's label when the item has that type.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowListViewProController rowListViewController = _itemGfx as syvelinIGui3dEveRowListViewProController;
                    if (rowListViewController != null)
                    {
                        rowListViewController.baseItemRow.label = text;
                        rowListViewController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // A DatePicker row shows slot 0 as a single state with an empty second state, like
            // Browser.
            case EType.DatePicker:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowDatePickerProController rowDatePickerController = _itemGfx as syvelinIGui3dEveRowDatePickerProController;
                        if (rowDatePickerController != null)
                        {
                            IconModel iconModel = new IconModel();

                            UnityEngine.Texture2D textureLeft = msUtility.Resources().GetTexture2D(node.icons[0].srcId);

                            UnityEngine.Vector3 sizeLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]);

                            UnityEngine.Color32 colorLeft = UnityEngine.Color.white;
                            if (node.icons[0].enableColors)
                            {
                                colorLeft = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }

                            iconModel.Init(textureLeft, sizeLeft, offsetLeft, colorLeft, null, UnityEngine.Vector2.zero, UnityEngine.Vector2.zero, UnityEngine.Color.clear);

                            rowDatePickerController.SetIcon(iconModel);
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                // Renames the DatePicker row's label when the item has that type.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowDatePickerProController rowDatePickerController = _itemGfx as syvelinIGui3dEveRowDatePickerProController;
                    if (rowDatePickerController != null)
                    {
                        rowDatePickerController.baseItemRow.label = text;
                        rowDatePickerController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // A Clima row takes one model built from slot 0 only, in both states, with the same
            // color rule as ListView.
            case EType.Clima:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowClimaProController rowClimaController = _itemGfx as syvelinIGui3dEveRowClimaProController;
                        if (rowClimaController != null)
                        {
                            IconModel iconModel = new IconModel();

                            UnityEngine.Texture2D textureLeft = msUtility.Resources().GetTexture2D(node.icons[0].srcId),
                                                  textureRight = msUtility.Resources().GetTexture2D(node.icons[0].srcId);

                            UnityEngine.Vector3 sizeLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]),
                                                sizeRight = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetRight = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]);

                            UnityEngine.Color32 colorLeft = UnityEngine.Color.white,
                                                colorRight = syvelin.Unity.Gui.System.skin.selectionColor;
                            if (node.icons[0].enableColors)
                            {
                                colorLeft = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                                colorRight = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }

                            iconModel.Init(textureLeft, sizeLeft, offsetLeft, colorLeft, textureRight, sizeRight, offsetRight, colorRight);

                            rowClimaController.SetIcon(iconModel);
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                // Renames the Clima row's label when the item has that type.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowClimaProController rowClimaController = _itemGfx as syvelinIGui3dEveRowClimaProController;
                    if (rowClimaController != null)
                    {
                        rowClimaController.baseItemRow.label = text;
                        rowClimaController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // A CheckIn row is rebuilt like Clima: slot 0 in both states, and both tinted with
            // slot 0's RGBA when enableColors is set.
            case EType.CheckIn:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Change current presentation.
                        syvelinIGui3dEveRowCheckInProController rowCheckInController = _itemGfx as syvelinIGui3dEveRowCheckInProController;
                        if (rowCheckInController != null)
                        {
                            IconModel iconModel = new IconModel();

                            UnityEngine.Texture2D textureLeft = msUtility.Resources().GetTexture2D(node.icons[0].srcId),
                                                  textureRight = msUtility.Resources().GetTexture2D(node.icons[0].srcId);

                            UnityEngine.Vector3 sizeLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetLeft = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]),
                                                sizeRight = new UnityEngine.Vector3(node.icons[0].textureTransform.size[0], node.icons[0].textureTransform.size[1]),
                                                offsetRight = new UnityEngine.Vector3(node.icons[0].textureTransform.offset[0], node.icons[0].textureTransform.offset[1]);

                            UnityEngine.Color32 colorLeft = UnityEngine.Color.white,
                                                colorRight = syvelin.Unity.Gui.System.skin.selectionColor;
                            if (node.icons[0].enableColors)
                            {
                                colorLeft = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                                colorRight = new UnityEngine.Color32(node.icons[0].color.r, node.icons[0].color.g, node.icons[0].color.b, node.icons[0].color.a);
                            }

                            iconModel.Init(textureLeft, sizeLeft, offsetLeft, colorLeft, textureRight, sizeRight, offsetRight, colorRight);

                            rowCheckInController.SetIcon(iconModel);
                        }

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                // Renames the CheckIn row's label when the item has that type.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowCheckInProController rowCheckInController = _itemGfx as syvelinIGui3dEveRowCheckInProController;
                    if (rowCheckInController != null)
                    {
                        rowCheckInController.baseItemRow.label = text;
                        rowCheckInController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // For BarGraph, a changed icon only updates the node data and calls SetEditUI; the
            // row's icons are not rebuilt here.
            case EType.BarGraph:
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    // Save node to description.
                    if (id <= node.icons.Count)
                    {
                        node.icons[id].srcId = newIcon.srcId;
                        node.icons[id].size = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].size.w = newIcon.size.w;
                        node.icons[id].size.h = newIcon.size.h;
                        node.icons[id].position = new syvelin.Eden.SceneGraph.PositionPx();
                        node.icons[id].position.x = newIcon.position.x;
                        node.icons[id].position.y = newIcon.position.y;
                        node.icons[id].canvasSize = new syvelin.Eden.SceneGraph.SizePx();
                        node.icons[id].canvasSize.w = newIcon.canvasSize.w;
                        node.icons[id].canvasSize.h = newIcon.canvasSize.h;

                        syvelin.Eden.SceneGraph.Icon.ComputeTextureTransform(node.icons[id]);

                        // Update Edit UI
                        _node.SetEditUI(new EditUIModel { Name = _node.name });
                    }
                };
                // Renames the BarGraph row's label when the item has that type.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowBarGraphProController rowBarGraphController = _itemGfx as syvelinIGui3dEveRowBarGraphProController;
                    if (rowBarGraphController != null)
                    {
                        rowBarGraphController.baseItemRow.label = text;
                        rowBarGraphController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            case EType.Dynamic:
                // Set callback actions.
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {
                    
                };
                // A Dynamic node gets its label through the Dynamic controller's baseItemRow. When
                // the item has another type, only the node name and edit model change.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    // Change name of the Icon depending on the presentation mode.
                    syvelinIGui3dEveDynamicProController rowDynamicController = _itemGfx as syvelinIGui3dEveDynamicProController;
                    if (rowDynamicController != null)
                    {
                        rowDynamicController.baseItemRow.label = text;
                        rowDynamicController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            case EType.Seat:
                // Set callback actions.
                _editUIGfx.onChangeIcon = delegate (syvelinIGui3dEveEditUIProController sender, syvelin.Eden.SceneGraph.Icon newIcon, int id)
                {

                };
                // A Seat node renames through the Seat controller's baseItemRow in the same way.
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    // Change name of the Icon depending on the presentation mode.
                    syvelinIGui3dEveSeatProController rowSeatController = _itemGfx as syvelinIGui3dEveSeatProController;
                    if (rowSeatController != null)
                    {
                        rowSeatController.baseItemRow.label = text;
                        rowSeatController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // A Dimmer node gets only a rename handler, which casts to the WidgetDimmer row
            // controller. No icon handler is assigned for this type here.
            case EType.Dimmer:
                _editUIGfx.onTextChange = delegate (syvelinIGui3dEveEditUIProController sender, string text)
                {
                    syvelinIGui3dEveRowWidgetDimmerProController rowWidgetDimmerController = _itemGfx as syvelinIGui3dEveRowWidgetDimmerProController;
                    if (rowWidgetDimmerController != null)
                    {
                        rowWidgetDimmerController.baseItemRow.label = text;
                        rowWidgetDimmerController.baseItemRow.Update();
                    }

                    _node.name = text;
                    _node.SetEditUI(new EditUIModel { Name = _node.name });
                };
                break;
            // Any eType not listed above gets no handlers from this controller, the same as the
            // explicit no-op list at the top of the switch.
            default:
                break;
        }
    }

    /// <summary>
    /// Can be called more than once. A second call removes a subscription that is already gone and
    /// finds a null overlay, so it does nothing more. It does not call onRemoveClicked; only the
    /// delete button path does.
    /// </summary>
    public void Destroy()
    {
        // The reload subscription is removed first, so a reload during or after teardown cannot
        // call back into this instance.
        msSceneController.onReloadScene -= onSceneReload;
        // The null check covers both a constructor that returned early and an earlier Destroy
        // call.
        if (_editUIGfx != null)
        {
            // Destroys the overlay's whole game object through Unity, not just the controller
            // object.
            UnityEngine.Object.Destroy(_editUIGfx.item.gameObject);
            // Clearing the field makes baseGfx return null and stops a later call from destroying
            // the same game object twice.
            _editUIGfx = null;
        }
    }

    public void UpdatePresentation()
    {

    }

    /// <summary>
    /// A scene reload removes this overlay through the same teardown as a delete click, but without
    /// telling the onRemoveClicked listener.
    /// </summary>
    private void onSceneReload()
    {
        Destroy();
    }
}
