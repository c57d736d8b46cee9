/*
 * Builds each widget of the app on a new GameObject of its own, named after the given name, with a
 * BoxCollider added before the widget component. Row kinds go through Row, which also sets the
 * row's label to the same name; the others go through Create and get no label. A few creators add
 * a step. The tuner gets its value range, the pop-up is aligned to the screen and hidden, and the
 * zoomable button returns its syvelinController rather than the component.
 */
using UnityEngine;

// Makes the app's widgets: each on a GameObject of its own, with a collider for the selection.
public static class msFactory
{
    public static syvelinIGui3dEveEditUIProController CreateEditUI()
    {
        // The edit UI is not a row, so it gets no label.
        return Create<syvelinGui3dEveEditUIProController>("_editUI");
    }

    public static syvelinIGui3dEveRowProController CreateRow(string name)
    {
        // An ordinary row; most creators below differ from it only in the component type they add.
        return Row<syvelinGui3dEveRowProController>(name);
    }

    // A row that tells that its node could not be shown.
    public static syvelinIGui3dEveRowProController CreateErrorRow()
    {
        // Named and labelled with the fixed text Error, whatever node failed.
        return Row<syvelinGui3dEveRowProController>("Error");
    }

    public static syvelinIGui3dEveImageProController CreateImage(string name)
    {
        // The image is built as a row, so its name becomes its label.
        return Row<syvelinGui3dEveImageProController>(name);
    }

    public static syvelinIGui3dEveListViewProController CreateListView(string name)
    {
        // A plain list view is built through Create and is unlabelled; CreateRowListView makes the
        // labelled row kind.
        return Create<syvelinGui3dEveListViewProController>(name);
    }

    public static syvelinIGui3dEveRowListViewProController CreateRowListView(string name)
    {
        return Row<syvelinGui3dEveRowListViewProController>(name);
    }

    public static syvelinIGui3dEveRowShutterProController CreateShutter(string name)
    {
        return Row<syvelinGui3dEveRowShutterProController>(name);
    }

    public static syvelinIGui3dEveRowSliderProController CreateSlider(string name)
    {
        return Row<syvelinGui3dEveRowSliderProController>(name);
    }

    public static syvelinIGui3dEveRowSwitchProController CreateSwitch(string name)
    {
        return Row<syvelinGui3dEveRowSwitchProController>(name);
    }

    // The value steps by step within min and max, shown with digits decimals and the suffix.
    public static syvelinIGui3dEveRowTunerProController CreateTuner(string name, float min, float max, float step, int digits, string suffix)
    {
        syvelinGui3dEveRowTunerProController tuner = Row<syvelinGui3dEveRowTunerProController>(name);
        // For example, min 0, max 10, step 0.5, digits 1 and suffix °C give the values 0.0 to 10.0
        // °C in steps of 0.5.
        tuner.SetParameters(min, max, step, digits, suffix);
        return tuner;
    }

    public static syvelinIGui3dEveRowRGBProController CreateRGBRow(string name)
    {
        return Row<syvelinGui3dEveRowRGBProController>(name);
    }

    public static syvelinIGui3dEveRowWidgetDimmerProController CreateRowWidgetDimmer(string name)
    {
        return Row<syvelinGui3dEveRowWidgetDimmerProController>(name);
    }

    public static syvelinIGui3dEveInputTextProController CreateInputText(string name)
    {
        return Row<syvelinGui3dEveInputTextProController>(name);
    }

    public static syvelinIGui3dEveRowDatePickerProController CreateDatePicker(string name)
    {
        return Row<syvelinGui3dEveRowDatePickerProController>(name);
    }

    public static syvelinIGui3dEveDynamicProController CreateDynamic(string name)
    {
        return Row<syvelinGui3dEveDynamicProController>(name);
    }

    public static syvelinIGui3dEveRowBrowserProController CreateBrowser(string name)
    {
        return Row<syvelinGui3dEveRowBrowserProController>(name);
    }

    public static syvelinIGui3dEveRowBarGraphProController CreateBarGraph(string name)
    {
        return Row<syvelinGui3dEveRowBarGraphProController>(name);
    }

    public static syvelinIGui3dEveIPCameraProController CreateIPCamera(string name)
    {
        return Row<syvelinGui3dEveIPCameraProController>(name);
    }

    public static syvelinIGui3dEveZoomableButtonProController CreateZoomableButton()
    {
        // The component only holds the controller. Callers get its syvelinController, while the
        // component stays on the new GameObject.
        return Create<syvelinGui3dEveZoomableButtonPro>("_zoomableButton").syvelinController;
    }

    // Over the app's area, hidden until syvelin.Unity.Gui.System.ShowLayerPopUp shows it.
    public static syvelinIGui3dEvePopUpProController CreatePopUp()
    {
        syvelinIGui3dEvePopUpProController popUp = Create<syvelinGui3dEvePopUpProController>("_popUp");
        // Aligned to the screen first, then deactivated, so it is already in place when it is
        // later shown.
        popUp.item.AlignToScreen(msScreen.AlignmentMode);
        popUp.item.gameObject.SetActive(false);
        return popUp;
    }

    public static syvelinIGui3dEveRowInfoProController CreateInfo(string name)
    {
        return Row<syvelinGui3dEveRowInfoProController>(name);
    }

    public static syvelinIGui3dEveRowInfoColorProController CreateInfoColor(string name)
    {
        return Row<syvelinGui3dEveRowInfoColorProController>(name);
    }

    public static syvelinIGui3dEveRowInfoColorTextProController CreateInfoColorText(string name)
    {
        return Row<syvelinGui3dEveRowInfoColorTextProController>(name);
    }

    public static syvelinIGui3dEveRowLockProController CreateLock(string name)
    {
        return Row<syvelinGui3dEveRowLockProController>(name);
    }

    public static syvelinIGui3dEveRowPulseProController CreatePulse(string name)
    {
        return Row<syvelinGui3dEveRowPulseProController>(name);
    }

    public static syvelinIGui3dEveRowScenarioProController CreateScenario(string name)
    {
        return Row<syvelinGui3dEveRowScenarioProController>(name);
    }

    public static syvelinIGui3dEveRowRemoteScenarioProController CreateRemoteScenario(string name)
    {
        return Row<syvelinGui3dEveRowRemoteScenarioProController>(name);
    }

    public static syvelinIGui3dEveRowSeekerProController CreateSeeker(string name)
    {
        return Row<syvelinGui3dEveRowSeekerProController>(name);
    }

    public static syvelinIGui3dNotificationViewerProController CreateNotificationViewer(string name)
    {
        // The notification viewer is built through Create, so it is unlabelled.
        return Create<syvelinGui3dNotificationViewerProController>(name);
    }

    public static syvelinIGui3dEveRowDropDownProController CreateDropDown(string label)
    {
        // The label doubles as the GameObject's name.
        return Row<syvelinGui3dEveRowDropDownProController>(label);
    }

    public static syvelinIGui3dEveTimerProController CreateTimer(string name)
    {
        // Timers are built through Create, so they get no label.
        return Create<syvelinGui3dEveTimerProController>(name);
    }

    public static syvelinIGui3dEveForceTimerProController CreateForceTimer(string name)
    {
        return Create<syvelinGui3dEveForceTimerProController>(name);
    }

    public static syvelinIGui3dEveRowHUEProController CreateHUE(string name)
    {
        return Row<syvelinGui3dEveRowHUEProController>(name);
    }

    // The colour picker that a pop-up shows.
    public static syvelinIGui3dEveRGBProController CreateColor(string title)
    {
        // The title names the GameObject only; a colour picker is not a row and gets no label.
        return Create<syvelinGui3dEveRGBProController>(title);
    }

    private static T Create<T>(string name) where T : MonoBehaviour
    {
        GameObject oObj = new GameObject(name);
        // The collider is added before the component, so the component's Awake, which Unity runs
        // inside AddComponent, already finds it. The selection ray can only hit the object through
        // this collider.
        oObj.AddComponent<BoxCollider>();
        return oObj.AddComponent<T>();
    }

    // A row of that kind, named and labelled.
    private static T Row<T>(string name) where T : baseItemRow
    {
        T row = Create<T>(name);
        // The label copies the name, so a row's GameObject and its caption match when created.
        row.label = name;
        return row;
    }
}
