/*
 * Keeps the page being shown together with the controllers and row GameObjects built for it, and
 * replaces all of them on each ShowNode. Listeners of onReloadScene run first, then every old
 * controller is destroyed, then every old row. The new rows are laid out downward from the
 * top-left of the app area, one row height apart, with two skin background colours taking turns.
 * Controllers that receive this object use it to rebuild the page through RefreshCurrentNode or to
 * add favourites through AddFavoriteToCurrentNode. Adding a favourite works on the shown page only
 * while the edit mode is Favorites.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using syvelin.Eden;
using syvelin.Eden.SceneGraph;

// Shows the children of one node (a page) as a column of rows, from the top of the app's area: each row is made
// by msFactory and driven by the MV controller of the child's kind; a child whose row cannot be built shows an
// error row, and a kind that has no controller is skipped.
public class msSceneController
{
    #region Private Variables
    /// <summary>
    /// Passed on to every controller this class builds.
    /// </summary>
    private IEveClientController _eve;
    /// <summary>
    /// This is null until the first ShowNode, so RefreshCurrentNode needs ShowNode to have run
    /// first.
    /// </summary>
    private Base _currentNode;
    /// <summary>
    /// Error rows get no controller, so this list can be shorter than _rows.
    /// </summary>
    private List<IBaseMVController> _controllers = new List<IBaseMVController>();
    /// <summary>
    /// Its count is the index of the next row, which sets both that row's colour and its height
    /// offset.
    /// </summary>
    private List<GameObject> _rows = new List<GameObject>();
    #endregion

    #region Public Variables
    // Raised before the rows are rebuilt.
    public static event Action onReloadScene;

    public Base currentNode { get { return _currentNode; } }
    /// <summary>
    /// The live list, not a copy: it is cleared and refilled by each ShowNode.
    /// </summary>
    public List<IBaseMVController> controllers { get { return _controllers; } }

    // The node shown while the mode is Favorites: the one that collects the favourites.
    public Base currentFavoriteNode { get { return msUtility.editMode == EEditMode.Favorites ? _currentNode : null; } }
    #endregion

    /// <summary>
    /// Nothing is shown until ShowNode is called.
    /// </summary>
    public msSceneController(IEveClientController eve)
    {
        _eve = eve;
    }

    public void ShowNode(Base node)
    {
        // Listeners run while the old controllers and rows still exist.
        if (onReloadScene != null)
        {
            onReloadScene();
        }
        // Controllers are destroyed before their rows so they can drop their event subscriptions
        // first; Unity's Object.Destroy takes effect at the end of the frame, so old rows still
        // exist while new ones are made.
        foreach (IBaseMVController controller in _controllers)
        {
            controller.Destroy();
        }
        foreach (GameObject row in _rows)
        {
            UnityEngine.Object.Destroy(row);
        }
        _controllers.Clear();
        _rows.Clear();
        // The lists are already cleared here, so a null node fails below at node.children with
        // nothing left on screen.
        _currentNode = node;

        // The screen centre is taken to world space and moved left by half the app width and up by
        // half its height, giving the app area's top-left; for example, with width 10 and height
        // 16 it moves by (-5, +8).
        Vector3 top = syvelin.Unity.Gui.System.mainCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0.0f))
                    + new Vector3(-msScreen.AppWidth * 0.5f, msScreen.AppHeight * 0.5f);
        // The rows lie at z 0, behind what is shown over them (the edit UI, the message box) near the camera.
        top.z = 0.0f;
        // Every row shares this one height.
        float height = msUtility.CalculateHeightRow();
        foreach (Base child in node.children)
        {
            // This is declared outside the try so the catch can destroy a row that Row had already
            // taken before the controller or icons failed.
            syvelinIGui3dBaseController gfx = null;
            try
            {
                IBaseMVController controller = Create(child, ref gfx);
                if (controller == null)
                {
                    // A skipped kind takes no slot, so the next row moves up and the colours keep
                    // alternating without it.
                    continue;
                }
                _controllers.Add(controller);
            }
            catch (Exception ex)
            {
                // The error row then takes this child's slot, position and colour as any other row
                // would.
                syvelin.Console.WriteLine("exception on ShowNode [" + child.eType + "]: " + ex.Message);
                if (gfx != null)
                {
                    // gfx is still null when the failure came before Row, for example inside
                    // msFactory or while reading a thermostat's or tuner's settings, so there is
                    // nothing to destroy.
                    UnityEngine.Object.Destroy(gfx.item.gameObject);
                }
                gfx = msFactory.CreateErrorRow();
            }
            // Even indexes get colour A and odd ones colour B, so rows 0, 1, 2 get A, B, A.
            gfx.item.mesh.color = _rows.Count % 2 == 0 ? syvelin.Unity.Gui.System.skin.eveBackgroundColorA : syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
            // Row n sits n heights below the top: with height 2, index 3 lies 6 units down.
            gfx.item.transform.position = top + new Vector3(0.0f, -height * _rows.Count, 0.0f);
            gfx.item.size = new Vector3(msScreen.AppWidth, height);
            // This runs after size and position are set so the widget lays itself out at its final
            // size.
            gfx.Update();
            // It is added last, so _rows.Count above was this row's own index.
            _rows.Add(gfx.item.gameObject);
        }
    }

    // Rebuilds the rows of the node shown.
    public void RefreshCurrentNode()
    {
        // Everything is rebuilt, including the controller that called this, so the caller should
        // not rely on its row afterwards.
        ShowNode(_currentNode);
    }

    /// <summary>
    /// This must be called only in Favorites mode: otherwise currentFavoriteNode is null and
    /// reading favoriteList throws.
    /// </summary>
    public void AddFavoriteToCurrentNode(Base node)
    {
        Base favorites = currentFavoriteNode;
        // The list is created on first use; Contains below skips a node that is already listed.
        if (favorites.favoriteList == null)
        {
            favorites.favoriteList = new List<Base>();
        }
        if (!favorites.favoriteList.Contains(node))
            favorites.favoriteList.Add(node);
    }

    // The row of the node's kind and its controller; null for a kind that has none.
    private IBaseMVController Create(Base node, ref syvelinIGui3dBaseController gfx)
    {
        // Used as the selected colour of most icon models below.
        Color32 selection = syvelin.Unity.Gui.System.skin.selectionColor;
        // Each node is cast with as, so a node whose eType does not match its class hands null to
        // the controller or fails while its settings are read.
        switch (node.eType)
        {
            case EType.Image:
                return Row(ref gfx, msFactory.CreateImage(node.name), row => new imageMVController(node as syvelin.Eden.SceneGraph.Image, _eve, row, msUtility.Resources(), this));
            case EType.Shutter:
                // Shutters take up to three icons; a missing one comes through as null from
                // ShutterIcon.
                return Row(ref gfx, msFactory.CreateShutter(node.name), row => new shutterMVController(node as Shutter, _eve, row),
                    row => row.SetIcons(ShutterIcon(node, 0), ShutterIcon(node, 1), ShutterIcon(node, 2), row.state));
            case EType.Slider:
                return Row(ref gfx, msFactory.CreateSlider(node.name), row => new sliderMVController(node as Slider, _eve, row, msUtility.Resources()));
            case EType.Switch:
                // This needs at least two icons; with fewer, indexing throws inside Row after gfx
                // is set, so the row is destroyed and an error row is shown.
                return Row(ref gfx, msFactory.CreateSwitch(node.name), row => new switchMVController(node as Switch, _eve, row),
                    row => row.SetIcon(msUtility.CreateIconModel(node.icons[0], Color.white), msUtility.CreateIconModel(node.icons[1], selection)));
            case EType.Thermostat:
                // Min, max and step are read before Row is called, so a failure here leaves gfx
                // null; a thermostat always gets 1 digit and "°C".
                Thermostat thermostat = node as Thermostat;
                return Row(ref gfx, msFactory.CreateTuner(node.name, thermostat.min, thermostat.max, thermostat.step, 1, "°C"), row => new thermostatMVController(thermostat, _eve, row));
            case EType.Tuner:
                Tuner tuner = node as Tuner;
                return Row(ref gfx, msFactory.CreateTuner(node.name, tuner.min, tuner.max, tuner.step, tuner.digits, tuner.suffix), row => new tunerMVController(tuner, _eve, row));
            case EType.RGBLight:
                // This works with no icons: the icon step is skipped, and the second icon is
                // optional.
                return Row(ref gfx, msFactory.CreateRGBRow(node.name), row => new rgbLightMVController(node as RGBLight, _eve, row, msUtility.Resources(), node.icons.Count > 0 ? node.icons[0] : null),
                    row => { if (node.icons.Count > 0) row.SetIcon(msUtility.CreateIconModel(node.icons[0], Color.white, node.icons.Count > 1 ? node.icons[1] : null, selection)); });
            // A dimmer missing power or intensity is matched first and shown as a plain row under
            // the unknown controller.
            case EType.Dimmer when (node as Dimmer).power == null || (node as Dimmer).intensity == null:
                return Row(ref gfx, msFactory.CreateRow(node.name), row => new unknownMVController(node, _eve, row));
            case EType.Dimmer:
                // The power icons are read before Row, and the icon step needs at least two of
                // them.
                List<Icon> power = (node as Dimmer).power.icons;
                return Row(ref gfx, msFactory.CreateRowWidgetDimmer(node.name), row => new widgetDimmerMVController(node as Dimmer, _eve, row),
                    row => row.SetIcon(msUtility.CreateIconModel(power[0], Color.white, power[1], selection), msUtility.CreateIconModel(power[1], selection)));
            case EType.TextEntry:
                return Row(ref gfx, msFactory.CreateInputText(node.name), row => new inputMVController(node as TextEntry, _eve, row, this));
            case EType.DatePicker:
                return Row(ref gfx, msFactory.CreateDatePicker(node.name), row => new datePickerMVController(node as DatePicker, _eve, row, this));
            case EType.CustomWidget:
                return Row(ref gfx, msFactory.CreateImage(node.name), row => new customWidgetMVController(node as CustomWidget, _eve, row, this));
            case EType.Dynamic:
                return Row(ref gfx, msFactory.CreateDynamic(node.name), row => new dynamicMVController(node as Dynamic, _eve, row, msUtility.Resources(), this));
            case EType.Browser:
                return Row(ref gfx, msFactory.CreateBrowser(node.name), row => new browserMVController(node as Browser, _eve, row, this),
                    row => row.SetIcon(msUtility.CreateIconModel(node.icons[0], Color.white)));
            case EType.BarGraph:
                return Row(ref gfx, msFactory.CreateBarGraph(node.name), row => new barGraphMVController(node as BarGraph, _eve, row, this));
            case EType.DynamicWebPage:
                return Row(ref gfx, msFactory.CreateRow(node.name), row => new dynamicWebPageMVController(node as DynamicWebPage, _eve, row, this));
            case EType.IPCameraImage:
                return Row(ref gfx, msFactory.CreateIPCamera(node.name), row => new ipCameraImageMVController(node as IPCameraImage, _eve, row, msUtility.Resources(), this));
            case EType.Web:
                return Row(ref gfx, msFactory.CreateBrowser(node.name), row => new webMVController(node as Web, _eve, row, this, false),
                    row => row.SetIcon(msUtility.CreateIconModel(node.icons[0], Color.white)));
            case EType.Combo:
                return Row(ref gfx, msFactory.CreateDropDown(node.name), row => new comboMVController(node as syvelin.Eden.SceneGraph.Combo, _eve, row, msUtility.Resources(), this));
            case EType.Info:
                return Row(ref gfx, msFactory.CreateInfo(node.name), row => new infoMVController(node as Info, _eve, row));
            case EType.InfoColor:
                return Row(ref gfx, msFactory.CreateInfoColor(node.name), row => new infoColorMVController(node as InfoColor, _eve, row),
                    row => row.SetIcon(msUtility.CreateIconModel(node.icons[0], Color.white, node.icons[0], selection), 0.75f));
            case EType.InfoText:
                return Row(ref gfx, msFactory.CreateInfoColorText(node.name), row => new infoTextMVController(node as InfoText, _eve, row));
            case EType.Lock:
                return Row(ref gfx, msFactory.CreateLock(node.name), row => new lockMVController(node as Lock, _eve, row),
                    row => row.SetIcon(msUtility.CreateIconModel(node.icons[0], Color.white, node.icons[1], selection)));
            case EType.Pulse:
                return Row(ref gfx, msFactory.CreatePulse(node.name), row => new pulseMVController(node as Pulse, _eve, row),
                    row => row.SetIcon(msUtility.CreateIconModel(node.icons[0], Color.white, node.icons[1], selection)));
            case EType.Scenario:
                return Row(ref gfx, msFactory.CreateScenario(node.name), row => new scenarioMVController(node as Scenario, _eve, row),
                    row => row.SetIcon(msUtility.CreateIconModel(node.icons[0], Color.white, node.icons[0], selection)));
            case EType.RemoteScenario:
                return Row(ref gfx, msFactory.CreateRemoteScenario(node.name), row => new remoteScenarioMVController(node as RemoteScenario, _eve, row, msUtility.Resources()),
                    row => row.SetIcon(msUtility.CreateIconModel(node.icons[0], Color.white)));
            case EType.Seeker:
                return Row(ref gfx, msFactory.CreateSeeker(node.name), row => new seekerMVController(node as Seeker, _eve, row),
                    row => row.SetIcon(msUtility.CreateIconModel(node.icons[0], Color.white, node.icons[0], selection), msUtility.CreateIconModel(node.icons[1], Color.white, node.icons[1], selection)));
            case EType.HUELight:
                // The first icon is passed when there is one, and null otherwise.
                return Row(ref gfx, msFactory.CreateHUE(node.name), row => new hueLightMVController(node as HUELight, _eve, row, msUtility.Resources(), node.icons.Count > 0 ? node.icons[0] : null, false, this));
            case EType.ListView:
                // This needs at least one icon; with none, the index throws before the controller
                // is built, so the error row takes its place.
                return Row(ref gfx, msFactory.CreateRowListView(node.name), row => new listViewMVController(node as ListView, _eve, row, msUtility.Resources(), node.icons[0], this));
            default:
                // Returning null makes ShowNode skip the child.
                return null;
        }
    }

    // The row is gfx, so that it is destroyed if its controller cannot be built; it gets its icons, if any, before the controller.
    private static IBaseMVController Row<T>(ref syvelinIGui3dBaseController gfx, T row, Func<T, IBaseMVController> controller, Action<T> icons = null) where T : syvelinIGui3dBaseController
    {
        // The row is handed out before anything can throw, so a failure in the icons or the
        // controller still lets ShowNode destroy it.
        gfx = row;
        icons?.Invoke(row);
        return controller(row);
    }

    // A shutter's icon as the list view gives it: white, and when selected its "_selected" texture in its own colour or the skin's.
    private static IconModel ShutterIcon(Base node, int i)
    {
        // An index beyond the node's icons gives null, so shutters with fewer than three icons get
        // null slots.
        if (i >= node.icons.Count)
        {
            return null;
        }
        IconModel icon = msUtility.CreateIconModel(node.icons[i], Color.white, node.icons[i], syvelin.Unity.Gui.System.skin.eveSelectionColor, "_selected");
        // The texture colour is set to white after the model is built.
        icon.IconTextureColor = Color.white;
        return icon;
    }
}
