/*
 * Checks the control rows in two ways. Through a RunningApp, taps on a row's named buttons or
 * along its slider reach the served node, and values pushed from the server show in the row. On
 * rows built alone by msFactory, the row's own limits, steps, texts, icons and events are checked
 * without a server. Helpers find a row's children by name and tap at points worked out from an
 * item's position and size; the position is the item's top-left corner, with y running down. Each
 * test that sets edit mode resets it in a finally block, since the mode is shared across the
 * Engine collection.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using syvelin.Eden.SceneGraph;

// Switch, slider, dimmer, shutter, thermostat, tuner, RGB light and web rows: taps reach the server, its values show.
[Collection("Engine")]
public class ListRowsBTests
{
    public ListRowsBTests() { TunerWeekTests.NewWorld(); }

    static syvelinIGui3dItem Button(syvelinIGui3dBaseController row, string name) { return TunerWeekTests.Child(row.item.transform, name).GetComponent<syvelinGui3dButton>().syvelinController.item; }

    static syvelinIGui3dSliderController Slider(syvelinIGui3dBaseController row, string name) { return TunerWeekTests.Child(row.item.transform, name).GetComponent<syvelinGui3dSlider>().syvelinController; }

    /// <summary>
    /// Taps at a fraction of the item's width, half its height down. With along 0.75 on an item 4
    /// wide and 1 high at (0, 0), the tap lands at (3, -0.5).
    /// </summary>
    static void TapAlong(syvelinIGui3dItem item, float along) { TunerWeekTests.Tap(item.transform.position + new Vector3(along * item.size.x, -0.5f * item.size.y)); }

    /// <summary>
    /// Casts the shown controller's view to the row type the test needs.
    /// </summary>
    static T Row<T>(RunningApp run, string reference) { return (T)run.Show(reference).baseGfx; }

    static string Text(syvelinIGui3dBaseController row, string name) { return TunerWeekTests.Child(row.item.transform, name).GetComponent<syvelinGui3dButton>().syvelinController.text.text; }

    // The edit UI covers the app's area, its delete button the bottom eighth.
    static void TapEditUIDelete()
    {
        // The bottom eighth spans from half the app height below the centre up to three eighths
        // below it, so its middle is seven sixteenths below. With an app height of 8, the tap
        // lands 3.5 below the centre.
        Vector3 center = syvelin.Unity.Gui.System.mainCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0.0f));
        TunerWeekTests.Tap(center - new Vector3(0.0f, msScreen.AppHeight * 7.0f / 16.0f, 0.0f));
    }

    // A row alone, across the middle of the view.
    static T Alone<T>(T row) where T : syvelinIGui3dBaseController
    {
        // With a size of 5 by 1 and the top-left corner at (-2.5, 0.5), the row runs from x -2.5
        // to 2.5 and from y 0.5 to -0.5, centred on the origin so that centre taps land on it.
        row.item.transform.position = new Vector3(-2.5f, 0.5f);
        row.item.size = new Vector3(5f, 1f);
        return row;
    }

    static IconModel Icon(string srcId)
    {
        IconModel icon = new IconModel();
        // Each texture is named after srcId, with _selected added to the selected one, so tests
        // can tell plain and selected icons apart by reference or by name.
        icon.Init(new Texture2D(1, 1) { name = srcId }, Vector3.one, Vector3.zero, Color.white, new Texture2D(1, 1) { name = srcId + "_selected" }, Vector3.one, Vector3.zero, Color.white);
        return icon;
    }

    [Fact]
    public void SwitchTurnsOnAndShowsOffFromTheServer()
    {
        using (RunningApp run = new RunningApp()) {
            var row = Row<syvelinIGui3dEveRowSwitchProController>(run, "145");
            TunerWeekTests.Tap(TunerWeekTests.Center(Button(row, "_switch")));
            run.Until(() => ((Switch)run.Served("145")).value == 1);
            // SwitchValue is asserted straight after the served value, so the row keeps the state
            // it sent.
            Assert.True(row.SwitchValue);
            run.FromServer("145", 0);
            run.Until(() => !row.SwitchValue);
        }
    }

    [Fact]
    public void SwitchRowShowsItsOffIconAndWhenOnItsOnIconInTheSelectionColour()
    {
        using (RunningApp run = new RunningApp()) {
            var row = Row<syvelinGui3dEveRowSwitchProController>(run, "145");
            Assert.Equal("light_off", row.icon.Icon.name);
            TunerWeekTests.Tap(TunerWeekTests.Center(Button(row, "_switch")));
            // The icon changes on the tap itself, with no wait for the server.
            Assert.Equal("light_on", row.icon.Icon.name);
            Assert.Equal((Color32)syvelinGui3dSystem.skin.selectionColor, row.icon.IconTextureColor);
        }
    }

    [Fact]
    public void SliderSendsTheTappedLevelAndShowsTheServers()
    {
        using (RunningApp run = new RunningApp()) {
            var row = Row<syvelinIGui3dEveRowSliderProController>(run, "slider_blinds");
            // The scene starts the slider at 0.4, and a tap three quarters along sends 0.75.
            Assert.Equal(0.4f, row.Value);
            TapAlong(Slider(row, "_slider").item, 0.75f);
            run.Until(() => ((Slider)run.Served("slider_blinds")).value == 0.75f);
            run.FromServer("slider_blinds", 0.2);
            run.Until(() => row.Value == 0.2f);
        }
    }

    [Fact]
    public void DimmerSendsPowerAndLevelAndShowsTheServers()
    {
        using (RunningApp run = new RunningApp()) {
            var row = Row<syvelinIGui3dEveRowWidgetDimmerProController>(run, "dimmer_hall");
            // Power and level go to two nodes, the _power switch and the _intensity slider. The
            // level pushed from the server later moves the slider but leaves the switch off.
            Assert.True(row.SwitchValue);
            TunerWeekTests.Tap(TunerWeekTests.Center(Button(row, "_switch")));
            TapAlong(Slider(row, "_slider").item, 0.25f);
            run.Until(() => ((Switch)run.Served("dimmer_hall_power")).value == 0 && ((Slider)run.Served("dimmer_hall_intensity")).value == 0.25f);
            run.FromServer("dimmer_hall_intensity", 0.9);
            run.Until(() => row.Value == 0.9f);
            Assert.False(row.SwitchValue);
        }
    }

    [Fact]
    public void ShutterSendsTheTappedCommandAndShowsTheServers()
    {
        using (RunningApp run = new RunningApp()) {
            var row = Row<syvelinIGui3dEveRowShutterProController>(run, "shutter_window");
            // The row's states follow the commands, and the server's Open is shown as right.
            Assert.Equal(EShutterState.center, row.state);
            TunerWeekTests.Tap(TunerWeekTests.Center(Button(row, "_close")));
            run.Until(() => ((Shutter)run.Served("shutter_window")).value == EShutterValue.Close);
            run.FromServer("shutter_window", (int)EShutterValue.Open);
            run.Until(() => row.state == EShutterState.right);
        }
    }

    [Fact]
    public void ThermostatShowsTheServersValueWithinItsLimitsAndStepsFromThere()
    {
        using (RunningApp run = new RunningApp()) {
            var row = Row<syvelinGui3dEveRowTunerProController>(run, "thermostat_living");
            run.FromServer("thermostat_living", 35);
            // A pushed 35 shows as 30, the row's upper limit, so stepping starts from 30.
            run.Until(() => row.Value == 30f);
            TunerWeekTests.Tap(TunerWeekTests.Center(Button(row, "_plus")));
            // At the limit a plus tap changes nothing, so no request is left waiting.
            Assert.False(run.app.eve.scene.GetComponentByReference("thermostat_living").isWaitingResponse);
            TunerWeekTests.Tap(TunerWeekTests.Center(Button(row, "_minus")));
            // A minus tap from 30 sends 29.5, one step of 0.5 down.
            run.Until(() => ((Thermostat)run.Served("thermostat_living")).value == 29.5f);
        }
    }

    [Fact]
    public void TunerStepsUpAndShowsTheServersValue()
    {
        using (RunningApp run = new RunningApp()) {
            var row = Row<syvelinGui3dEveRowTunerProController>(run, "tuner_volume");
            TunerWeekTests.Tap(TunerWeekTests.Center(Button(row, "_plus")));
            run.Until(() => ((Tuner)run.Served("tuner_volume")).value == 13f);
            run.FromServer("tuner_volume", 20);
            // The pushed value is written with the row's suffix.
            run.Until(() => Text(row, "_value") == "20 dB");
        }
    }

    [Fact]
    public void RGBLightSendsThePickedPresetAndShowsTheServersColour()
    {
        using (RunningApp run = new RunningApp()) {
            var row = Row<syvelinIGui3dEveRowRGBProController>(run, "rgb_strip");
            Assert.Equal(Color.green, row.color);
            TunerWeekTests.Tap(TunerWeekTests.Center(Button(row, "_color")));
            // The colour button opens a picker, and its preset 0 sends the packed value 0xFF0000.
            Transform picker = TunerWeekTests.Child(HueLightRowTests.Shown(), "LED strip");
            TunerWeekTests.Tap(TunerWeekTests.Center(picker.GetComponent<syvelinGui3dEveRGBProController>().GetPresetButton(0).button.item));
            run.Until(() => ((RGBLight)run.Served("rgb_strip")).value == 0xFF0000);
            run.FromServer("rgb_strip", 0x0000FF);
            // A packed 0x0000FF is expected to show as Color.blue.
            run.Until(() => row.color == Color.blue);
        }
    }

    [Fact]
    public void WebRowOpensItsUrl()
    {
        using (RunningApp run = new RunningApp()) {
            var row = Row<syvelinIGui3dEveRowBrowserProController>(run, "web_manual");
            TunerWeekTests.Tap(TunerWeekTests.Center(Button(row, "_open")));
            // Application.openedURL records the address the row asked to open.
            Assert.Equal("https://example.com/manual", Application.openedURL);
        }
    }

    [Fact]
    public void InEditModeTheSwitchHidesAndTheRowOpensTheEditUIWhoseDeleteRemovesIt()
    {
        using (RunningApp run = new RunningApp()) {
            var row = Row<syvelinIGui3dEveRowSwitchProController>(run, "145");
            Base node = run.app.eve.scene.GetComponentByReference("145"), page = node.parent;
            msUtility.editMode = syvelin.Eden.EEditMode.EditUI;
            try {
                TunerWeekTests.Tap(TunerWeekTests.Center(Button(row, "_switch")));
                // In EditUI mode the switch tap changes nothing, and the node keeps 0.
                Assert.Equal(0, ((Switch)node).value);
                TapEditUIDelete();
                Assert.DoesNotContain(node, page.children);
                Assert.False(row.item.gameObject.activeSelf);
            } finally {
                msUtility.editMode = syvelin.Eden.EEditMode.Normal;
            }
        }
    }

    [Fact]
    public void EditUIGivesTheSwitchsChosenSlotTheChosenIcon()
    {
        using (RunningApp run = new RunningApp()) {
            var row = Row<syvelinGui3dEveRowSwitchProController>(run, "145");
            Icon icon = run.app.eve.scene.GetComponentByReference("145").icons[0];
            msUtility.editMode = syvelin.Eden.EEditMode.EditUI;
            try {
                // Tapping the row in EditUI mode opens the edit UI. _icon0 chooses the first icon
                // slot, and the _choice button labelled icons_atlas gives that slot its texture.
                TunerWeekTests.Tap(TunerWeekTests.Center(row.item));
                Transform editor = HueLightRowTests.Shown();
                TunerWeekTests.Tap(TunerWeekTests.Center(Button(editor.GetComponent<syvelinGui3dEveEditUIProController>(), "_icon0")));
                // Searches the editor's direct children for the button whose name starts with
                // _choice and whose label is icons_atlas.
                TunerWeekTests.Tap(TunerWeekTests.Center(editor.Cast<Transform>().Select(t => t.GetComponent<syvelinGui3dButton>()).First(b => b != null && b.syvelinController.text.text == "icons_atlas" && b.name.StartsWith("_choice")).syvelinController.item));
            } finally {
                msUtility.editMode = syvelin.Eden.EEditMode.Normal;
            }
            Assert.Equal("icons_atlas", icon.srcId);
            // The texture transform is checked as its size followed by its offset: a size of 0.25
            // by 0.25 and an offset of (0, 0.75).
            Assert.Equal(new[] { 0.25f, 0.25f, 0f, 0.75f }, icon.textureTransform.size.Concat(icon.textureTransform.offset));
            Assert.Equal("icons_atlas", row.icon.Icon.name);
            // The row shows the new texture at the same size.
            Assert.Equal(new Vector3(0.25f, 0.25f), row.icon.IconTextureSize);
        }
    }

    [Fact]
    public void EditUIGivenFewerIconsThanTheChosenSlotChoosesTheFirst()
    {
        using (RunningApp run = new RunningApp()) {
            var row = Row<syvelinGui3dEveRowSwitchProController>(run, "145");
            msUtility.editMode = syvelin.Eden.EEditMode.EditUI;
            try {
                TunerWeekTests.Tap(TunerWeekTests.Center(row.item));
                var editor = HueLightRowTests.Shown().GetComponent<syvelinGui3dEveEditUIProController>();
                // Slot 1 is chosen first, then the editor is given only one icon. After a frame,
                // slot 0 carries the selection colour, so the choice falls back to the first slot.
                TunerWeekTests.Tap(TunerWeekTests.Center(Button(editor, "_icon1")));
                editor.SetIcons(run.app.eve.scene.GetComponentByReference("145").icons.Take(1).ToList());
                EngineLoop.Frame();
                Assert.Equal(syvelinGui3dSystem.skin.selectionColor, Button(editor, "_icon0").mesh.color);
            } finally {
                msUtility.editMode = syvelin.Eden.EEditMode.Normal;
            }
        }
    }

    [Fact]
    public void ShutterShowsTheTappedButtonSelectedWithItsSelectedIcon()
    {
        var row = Alone(msFactory.CreateShutter("Shutter"));
        IconModel close = Icon("close"), stop = Icon("stop"), open = Icon("open");
        // SetIcons gives close, stop and open their icons and starts in the left state, which
        // shows close with its selected icon.
        row.SetIcons(close, stop, open, EShutterState.left);
        Assert.Same(close.IconSelected, Button(row, "_close").mesh.texture);
        int changes = 0;
        row.onStateChange += s => changes++;
        TunerWeekTests.Tap(TunerWeekTests.Center(Button(row, "_open")));
        Assert.Equal(EShutterState.right, row.state);
        // The tap changes the state once: open becomes selected in the selection colour, close
        // goes back to its plain icon, and stop keeps the background colour.
        Assert.Equal(1, changes);
        Assert.Same(open.IconSelected, Button(row, "_open").mesh.texture);
        Assert.Same(close.Icon, Button(row, "_close").mesh.texture);
        Assert.Equal(syvelinGui3dSystem.skin.selectionColor, Button(row, "_open").mesh.color);
        Assert.Equal(syvelinGui3dSystem.backgroundColor, Button(row, "_stop").mesh.color);
    }

    [Fact]
    public void SliderGoesFromZeroToOneByHundredthsShownInPercent()
    {
        var row = Alone(msFactory.CreateSlider("Slider"));
        syvelinIGui3dSliderController slider = Slider(row, "_slider");
        TapAlong(slider.item, 0.334f);
        // A tap at 0.334 is kept to hundredths as 0.33 and shown as 33%, while a value set above 1
        // is held at 1.
        Assert.Equal(0.33f, row.Value, 4);
        Assert.Equal("33%", slider.text.text);
        row.Value = 1.5f;
        Assert.Equal(1f, row.Value);
    }

    [Fact]
    public void TunerStepsWithinItsRangeAndShowsItsDigitsAndSuffix()
    {
        // The range is 0 to 1 in steps of 0.25, shown with 2 digits and the suffix x.
        var row = Alone(msFactory.CreateTuner("Tuner", 0f, 1f, 0.25f, 2, " x"));
        int changes = 0;
        row.onValueChange += s => changes++;
        row.Value = 0.9f;
        TunerWeekTests.Tap(TunerWeekTests.Center(Button(row, "_plus")));
        TunerWeekTests.Tap(TunerWeekTests.Center(Button(row, "_plus")));
        Assert.Equal(1f, row.Value);
        // From 0.9 a step up would pass 1, so it is held at 1, and the second plus at the limit
        // leaves it there; onValueChange fired once over the direct set and both taps.
        Assert.Equal(1, changes);
        TunerWeekTests.Tap(TunerWeekTests.Center(Button(row, "_minus")));
        // One step down from 1 is 0.75, written with two digits and the suffix.
        Assert.Equal("0.75 x", Text(row, "_value"));
        row.Value = -1f;
        // A value below the range is held at 0 and written as 0.00.
        Assert.Equal("0.00 x", Text(row, "_value"));
    }
}
