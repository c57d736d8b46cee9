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
    private IEveClientController _eve;
    private Base _currentNode;
    private List<IBaseMVController> _controllers = new List<IBaseMVController>();
    private List<GameObject> _rows = new List<GameObject>();
    #endregion

    #region Public Variables
    // Raised before the rows are rebuilt.
    public static event Action onReloadScene;

    public Base currentNode { get { return _currentNode; } }
    public List<IBaseMVController> controllers { get { return _controllers; } }

    // The node shown while the mode is Favorites: the one that collects the favourites.
    public Base currentFavoriteNode { get { return msUtility.editMode == EEditMode.Favorites ? _currentNode : null; } }
    #endregion

    public msSceneController(IEveClientController eve)
    {
        _eve = eve;
    }

    public void ShowNode(Base node)
    {
        if (onReloadScene != null)
        {
            onReloadScene();
        }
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
        _currentNode = node;

        Vector3 top = syvelin.Unity.Gui.System.mainCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0.0f))
                    + new Vector3(-msScreen.AppWidth * 0.5f, msScreen.AppHeight * 0.5f);
        // The rows lie at z 0, behind what is shown over them (the edit UI, the message box) near the camera.
        top.z = 0.0f;
        float height = msUtility.CalculateHeightRow();
        foreach (Base child in node.children)
        {
            syvelinIGui3dBaseController gfx = null;
            try
            {
                IBaseMVController controller = Create(child, ref gfx);
                if (controller == null)
                {
                    continue;
                }
                _controllers.Add(controller);
            }
            catch (Exception ex)
            {
                syvelin.Console.WriteLine("exception on ShowNode [" + child.eType + "]: " + ex.Message);
                if (gfx != null)
                {
                    UnityEngine.Object.Destroy(gfx.item.gameObject);
                }
                gfx = msFactory.CreateErrorRow();
            }
            gfx.item.mesh.color = _rows.Count % 2 == 0 ? syvelin.Unity.Gui.System.skin.eveBackgroundColorA : syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
            gfx.item.transform.position = top + new Vector3(0.0f, -height * _rows.Count, 0.0f);
            gfx.item.size = new Vector3(msScreen.AppWidth, height);
            gfx.Update();
            _rows.Add(gfx.item.gameObject);
        }
    }

    // Rebuilds the rows of the node shown.
    public void RefreshCurrentNode()
    {
        ShowNode(_currentNode);
    }

    public void AddFavoriteToCurrentNode(Base node)
    {
        Base favorites = currentFavoriteNode;
        if (favorites.favoriteList == null)
        {
            favorites.favoriteList = new List<Base>();
        }
        favorites.favoriteList.Add(node);
    }

    // The row of the node's kind and its controller; null for a kind that has none.
    private IBaseMVController Create(Base node, ref syvelinIGui3dBaseController gfx)
    {
        switch (node.eType)
        {
            case EType.Image:
                {
                    syvelinIGui3dEveImageProController image = msFactory.CreateImage(node.name);
                    gfx = image;
                    return new imageMVController(node as syvelin.Eden.SceneGraph.Image, _eve, image, msUtility.Resources(), this);
                }
            case EType.Shutter:
                {
                    syvelinIGui3dEveRowShutterProController shutter = msFactory.CreateShutter(node.name);
                    gfx = shutter;
                    return new shutterMVController(node as Shutter, _eve, shutter);
                }
            case EType.Slider:
                {
                    syvelinIGui3dEveRowSliderProController slider = msFactory.CreateSlider(node.name);
                    gfx = slider;
                    return new sliderMVController(node as Slider, _eve, slider, msUtility.Resources());
                }
            case EType.Switch:
                {
                    syvelinIGui3dEveRowSwitchProController switchRow = msFactory.CreateSwitch(node.name);
                    gfx = switchRow;
                    return new switchMVController(node as Switch, _eve, switchRow);
                }
            case EType.Thermostat:
                {
                    Thermostat th = node as Thermostat;
                    syvelinIGui3dEveRowTunerProController thermostat = msFactory.CreateTuner(node.name, th.min, th.max, th.step, 1, "°C");
                    gfx = thermostat;
                    return new thermostatMVController(th, _eve, thermostat);
                }
            case EType.Tuner:
                {
                    Tuner th = node as Tuner;
                    syvelinIGui3dEveRowTunerProController tuner = msFactory.CreateTuner(node.name, th.min, th.max, th.step, th.digits, th.suffix);
                    gfx = tuner;
                    return new tunerMVController(th, _eve, tuner);
                }
            case EType.RGBLight:
                {
                    syvelinIGui3dEveRowRGBProController rgb = msFactory.CreateRGBRow(node.name);
                    gfx = rgb;
                    return new rgbLightMVController(node as RGBLight, _eve, rgb, msUtility.Resources(), node.icons.Count > 0 ? node.icons[0] : null);
                }
            case EType.Dimmer when (node as Dimmer).power == null || (node as Dimmer).intensity == null:
                {
                    syvelinIGui3dEveRowProController row = msFactory.CreateRow(node.name);
                    gfx = row;
                    return new unknownMVController(node, _eve, row);
                }
            case EType.Dimmer:
                {
                    syvelinIGui3dEveRowWidgetDimmerProController dimmer = msFactory.CreateRowWidgetDimmer(node.name);
                    gfx = dimmer;
                    return new widgetDimmerMVController(node as Dimmer, _eve, dimmer);
                }
            case EType.TextEntry:
                {
                    syvelinIGui3dEveInputTextProController input = msFactory.CreateInputText(node.name);
                    gfx = input;
                    return new inputMVController(node as TextEntry, _eve, input, this);
                }
            case EType.DatePicker:
                {
                    syvelinIGui3dEveRowDatePickerProController datePicker = msFactory.CreateDatePicker(node.name);
                    gfx = datePicker;
                    return new datePickerMVController(node as DatePicker, _eve, datePicker, this);
                }
            case EType.CustomWidget:
                {
                    syvelinIGui3dEveImageProController image = msFactory.CreateImage(node.name);
                    gfx = image;
                    return new customWidgetMVController(node as CustomWidget, _eve, image, this);
                }
            case EType.Dynamic:
                {
                    syvelinIGui3dEveDynamicProController dynamicRow = msFactory.CreateDynamic(node.name);
                    gfx = dynamicRow;
                    return new dynamicMVController(node as Dynamic, _eve, dynamicRow, msUtility.Resources(), this);
                }
            case EType.Browser:
                {
                    syvelinIGui3dEveRowBrowserProController browser = msFactory.CreateBrowser(node.name);
                    gfx = browser;
                    return new browserMVController(node as Browser, _eve, browser, this);
                }
            case EType.BarGraph:
                {
                    syvelinIGui3dEveRowBarGraphProController barGraph = msFactory.CreateBarGraph(node.name);
                    gfx = barGraph;
                    return new barGraphMVController(node as BarGraph, _eve, barGraph, this);
                }
            case EType.DynamicWebPage:
                {
                    syvelinIGui3dEveRowProController row = msFactory.CreateRow(node.name);
                    gfx = row;
                    return new dynamicWebPageMVController(node as DynamicWebPage, _eve, row, this);
                }
            case EType.IPCameraImage:
                {
                    syvelinIGui3dEveIPCameraProController camera = msFactory.CreateIPCamera(node.name);
                    gfx = camera;
                    return new ipCameraImageMVController(node as IPCameraImage, _eve, camera, msUtility.Resources(), this);
                }
            case EType.Web:
                {
                    syvelinIGui3dEveRowBrowserProController web = msFactory.CreateBrowser(node.name);
                    gfx = web;
                    return new webMVController(node as Web, _eve, web, this, false);
                }
            case EType.Combo:
                {
                    syvelinIGui3dEveRowDropDownProController combo = msFactory.CreateDropDown(node.name);
                    gfx = combo;
                    return new comboMVController(node as syvelin.Eden.SceneGraph.Combo, _eve, combo, msUtility.Resources(), this);
                }
            case EType.Info:
                {
                    syvelinIGui3dEveRowInfoProController info = msFactory.CreateInfo(node.name);
                    gfx = info;
                    return new infoMVController(node as Info, _eve, info);
                }
            case EType.InfoColor:
                {
                    syvelinIGui3dEveRowInfoColorProController infoColor = msFactory.CreateInfoColor(node.name);
                    gfx = infoColor;
                    return new infoColorMVController(node as InfoColor, _eve, infoColor);
                }
            case EType.InfoText:
                {
                    syvelinIGui3dEveRowInfoColorTextProController infoText = msFactory.CreateInfoColorText(node.name);
                    gfx = infoText;
                    return new infoTextMVController(node as InfoText, _eve, infoText);
                }
            case EType.Lock:
                {
                    syvelinIGui3dEveRowLockProController lockRow = msFactory.CreateLock(node.name);
                    gfx = lockRow;
                    return new lockMVController(node as Lock, _eve, lockRow);
                }
            case EType.Pulse:
                {
                    syvelinIGui3dEveRowPulseProController pulse = msFactory.CreatePulse(node.name);
                    gfx = pulse;
                    return new pulseMVController(node as Pulse, _eve, pulse);
                }
            case EType.Scenario:
                {
                    syvelinIGui3dEveRowScenarioProController scenario = msFactory.CreateScenario(node.name);
                    gfx = scenario;
                    return new scenarioMVController(node as Scenario, _eve, scenario);
                }
            case EType.RemoteScenario:
                {
                    syvelinIGui3dEveRowRemoteScenarioProController remoteScenario = msFactory.CreateRemoteScenario(node.name);
                    gfx = remoteScenario;
                    return new remoteScenarioMVController(node as RemoteScenario, _eve, remoteScenario, msUtility.Resources());
                }
            case EType.Seeker:
                {
                    syvelinIGui3dEveRowSeekerProController seeker = msFactory.CreateSeeker(node.name);
                    gfx = seeker;
                    return new seekerMVController(node as Seeker, _eve, seeker);
                }
            case EType.HUELight:
                {
                    syvelinIGui3dEveRowHUEProController hue = msFactory.CreateHUE(node.name);
                    gfx = hue;
                    return new hueLightMVController(node as HUELight, _eve, hue, msUtility.Resources(), node.icons.Count > 0 ? node.icons[0] : null, false, this);
                }
            case EType.ListView:
                {
                    syvelinIGui3dEveRowListViewProController listView = msFactory.CreateRowListView(node.name);
                    gfx = listView;
                    return new listViewMVController(node as ListView, _eve, listView, msUtility.Resources(), node.icons[0], this);
                }
            default:
                return null;
        }
    }
}
