/*
 * Tests browser, web page and bar graph rows in two settings. Inside a running app, values travel
 * to and from the server. Outside it, rows are made by msFactory and tied to a node by
 * constructing their controller without a scene controller. Edit and favourites behaviour follows
 * the static msUtility.editMode, and every test that changes it puts it back to Normal in a
 * finally block, so later tests start in normal mode.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using syvelin.Eden;
using syvelin.Eden.SceneGraph;

[Collection("Engine")]
public class WebRowsTests
{
    public WebRowsTests() { TunerWeekTests.NewWorld(); }

    /// <summary>
    /// Finds a named child button of a row and returns the item to tap.
    /// </summary>
    static syvelinIGui3dItem Button(Component row, string name) { return TunerWeekTests.Child(row.transform, name).GetComponent<syvelinGui3dButton>().syvelinController.item; }

    // The edit UI covers the app's area: its name field is the top eighth (+1), its delete button the bottom one (-1).
    static void TapEditUI(float side)
    {
        Vector3 center = syvelin.Unity.Gui.System.mainCamera.camera.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0.0f));
        // Each eighth is 2/16 of the app height, so the middle of the top or bottom one lies 1/2 −
        // 1/16 = 7/16 from the centre.
        TunerWeekTests.Tap(center + new Vector3(0.0f, side * msScreen.AppHeight * 7.0f / 16.0f, 0.0f));
    }

    /// <summary>
    /// The text is fed for one frame; a trailing newline ends the entry, so " today" after the name
    /// Weather gives Weather today.
    /// </summary>
    static void Type(string text) { Input.inputString = text; EngineLoop.Frame(); }

    static syvelinGui3dEveRowBarGraphProController BarGraph(bool map, string fields, out BarGraph node)
    {
        // fields is spliced into the JSON as it stands, after bars, so it must be one or more
        // valid JSON members.
        Scene scene = Scene.Load("{\"isGuiMapStyle\":" + (map ? "true" : "false") + ",\"children\":[{\"type\":\"Page\",\"children\":[{\"type\":\"BarGraph\",\"reference\":\"b\",\"bars\":4," + fields + "}]}]}");
        syvelinGui3dEveRowBarGraphProController row = (syvelinGui3dEveRowBarGraphProController)msFactory.CreateBarGraph("b");
        node = (BarGraph)scene.GetComponentByReference("b");
        // Only constructing the controller is needed; it ties node and row together and is not
        // kept.
        new barGraphMVController(node, null, row);
        return row;
    }

    [Fact]
    public void BrowserRowOpensItsUrlAndSendsTheAppsValue()
    {
        using (RunningApp run = new RunningApp()) {
            IBaseMVController c = run.Show("browser_weather");
            TunerWeekTests.Tap(TunerWeekTests.Center(Button((Component)c.baseGfx, "_open")));
            Assert.Equal("https://example.com/weather", Application.openedURL);

            c.nodeBase.SetValue("visited");
            // The value set in the app must reach the server before the other client reads it,
            // hence the wait.
            run.Until(() => Equals(run.Served("browser_weather").GetValueForDispatch(), "visited"));
            Assert.Equal("visited", run.Served("browser_weather").GetValueForDispatch());
        }
    }

    [Fact]
    public void BarGraphRowShowsTheServersValueInItsFormat()
    {
        using (RunningApp run = new RunningApp()) {
            syvelinGui3dEveRowBarGraphProController row = (syvelinGui3dEveRowBarGraphProController)run.Show("bargraph_power").baseGfx;
            Assert.Equal("1250 W", row.valueText.text);

            run.FromServer("bargraph_power", 2400);
            run.Until(() => row.valueText.text == "2400 W");
            Assert.Equal("2400 W", row.valueText.text);
            Color[] colors = row.bars.mesh.colors;
            // The mesh has four vertices per bar, so colors[j * 4] is bar j: at 2400, bars 6 and 7
            // are full and bar 8 is faded to 0.2.
            Assert.Equal(new[] { 1f, 1f, .2f }, new[] { colors[6 * 4].a, colors[7 * 4].a, colors[8 * 4].a });
        }
    }

    [Fact]
    public void EditUIRenamesTheBrowserRowAndDeletesItsNode()
    {
        using (RunningApp run = new RunningApp()) {
            IBaseMVController c = run.Show("browser_weather");
            baseItemRow row = (baseItemRow)c.baseGfx;
            Base node = c.nodeBase, page = node.parent;
            try {
                msUtility.editMode = EEditMode.EditUI;
                TunerWeekTests.Tap(TunerWeekTests.Center(row.item));
                // Tapping the row opens the edit UI; this second tap hits its name field.
                TapEditUI(1);
                Type(" today\n");
                Assert.Equal("Weather today", node.name);
                Assert.Equal("Weather today", row.label);

                TapEditUI(-1);
                // The delete button removes the node from its page and its controller from the
                // scene controller.
                Assert.DoesNotContain(node, page.children);
                Assert.DoesNotContain(run.app.sceneController.controllers, x => x.referenceID == "browser_weather");
            } finally {
                msUtility.editMode = EEditMode.Normal;
            }
        }
    }

    [Fact]
    public void DynamicWebPageRowOpensTheEditUIOnlyInEditUIMode()
    {
        using (RunningApp run = new RunningApp()) {
            IBaseMVController c = run.Show("webpage_status");
            Base node = c.nodeBase, page = node.parent;
            Assert.Equal("Status page", ((baseItemRow)c.baseGfx).label);
            try {
                TunerWeekTests.Tap(TunerWeekTests.Center(c.baseGfx.item));
                // In normal mode the tap opens no edit UI, so a tap where its delete button would
                // be leaves the node.
                TapEditUI(-1);
                Assert.Contains(node, page.children);

                msUtility.editMode = EEditMode.EditUI;
                TunerWeekTests.Tap(TunerWeekTests.Center(c.baseGfx.item));
                TapEditUI(-1);
                Assert.DoesNotContain(node, page.children);
                Assert.DoesNotContain(run.app.sceneController.controllers, x => x.referenceID == "webpage_status");
            } finally {
                msUtility.editMode = EEditMode.Normal;
            }
        }
    }

    [Fact]
    public void BrowserRowInFavoritesModeJoinsThePagesFavorites()
    {
        using (RunningApp run = new RunningApp()) {
            IBaseMVController c = run.Show("browser_weather");
            baseItemRow row = (baseItemRow)c.baseGfx;
            try {
                msUtility.editMode = EEditMode.Favorites;
                Assert.False(row.isConfirmActionBarVisible);
                TunerWeekTests.Tap(TunerWeekTests.Center(row.item));
                Assert.True(row.isConfirmActionBarVisible);
                Assert.Equal(new[] { c.nodeBase }, c.nodeBase.parent.favoriteList);

                // The confirm bar follows the mode on its own, without another tap.
                msUtility.editMode = EEditMode.Normal;
                Assert.False(row.isConfirmActionBarVisible);
                msUtility.editMode = EEditMode.Favorites;
                Assert.True(row.isConfirmActionBarVisible);
            } finally {
                msUtility.editMode = EEditMode.Normal;
            }
        }
    }

    [Fact]
    public void RowsBuiltWithoutASceneControllerTakeAFavoritesClickWithoutAFavourite()
    {
        Scene scene = Scene.Load("{\"children\":[{\"type\":\"Page\",\"children\":[{\"type\":\"Browser\",\"reference\":\"b\"},{\"type\":\"Web\",\"reference\":\"w\"},"
            + "{\"type\":\"HUELight\",\"reference\":\"h\"},{\"type\":\"Combo\",\"reference\":\"c\"}]}]}");
        syvelinIGui3dEveRowBrowserProController browser = msFactory.CreateBrowser("b"), web = msFactory.CreateBrowser("w");
        syvelinIGui3dEveRowHUEProController hue = msFactory.CreateHUE("h");
        syvelinIGui3dEveRowDropDownProController combo = msFactory.CreateDropDown("c");
        // With no scene controller there is no page favourites list to join: the click below must
        // not show the confirm bar, and favoriteList stays null.
        new browserMVController((Browser)scene.GetComponentByReference("b"), null, browser);
        new webMVController((Web)scene.GetComponentByReference("w"), null, web);
        new hueLightMVController((HUELight)scene.GetComponentByReference("h"), null, hue, msUtility.Resources(), null);
        new comboMVController((Combo)scene.GetComponentByReference("c"), null, combo, msUtility.Resources());
        try {
            msUtility.editMode = EEditMode.Favorites;
            foreach (syvelinIGui3dEveRowProController row in new syvelinIGui3dEveRowProController[] { browser, web, hue, combo }) {
                // The click handler is called directly instead of through a touch.
                row.baseItemRow.onClickComponentCallback();
                Assert.False(row.baseItemRow.isConfirmActionBarVisible);
            }
            Assert.Null(scene.GetComponentByReference("b").parent.favoriteList);
        } finally {
            msUtility.editMode = EEditMode.Normal;
        }
    }

    /// <summary>
    /// Mode 0 to 4 picks the visual. Only a map scene with direction 1 is vertical, and only a map
    /// gets the widget corner radius.
    /// </summary>
    [Theory]
    [InlineData(0, 1, true, EBarGraphVisual.Square, EBarGraphOrientation.Vertical)]
    [InlineData(1, 0, true, EBarGraphVisual.Square, EBarGraphOrientation.Horizontal)]
    [InlineData(2, 1, true, EBarGraphVisual.SquareIncrease, EBarGraphOrientation.Vertical)]
    [InlineData(3, 7, true, EBarGraphVisual.SquareDecrease, EBarGraphOrientation.Horizontal)]
    [InlineData(4, 1, false, EBarGraphVisual.Circle, EBarGraphOrientation.Horizontal)]
    public void BarGraphVisualFollowsModeAndOrientationIsVerticalOnlyOnAMap(int mode, int direction, bool map, EBarGraphVisual visual, EBarGraphOrientation orientation)
    {
        syvelinGui3dEveRowBarGraphProController row = BarGraph(map, "\"mode\":" + mode + ",\"direction\":" + direction, out _);
        Assert.Equal(visual, row.bars.eMode);
        Assert.Equal(orientation, row.bars.eOrientation);
        Assert.Equal(4, row.bars.barsCount);
        Assert.Equal(map ? syvelinGui3dSystem.cornerRadiusWidget : 0.0f, row.item.mesh.cornerRadius);
    }

    [Fact]
    public void BarGraphTakesTheNodesColoursOrTheDefaultOnes()
    {
        Color[] colors = BarGraph(true, "\"color1\":{\"r\":255,\"g\":0,\"b\":255,\"a\":255},\"color3\":{\"r\":0,\"g\":0,\"b\":0,\"a\":255}", out _).bars.mesh.colors;
        // color1 and color3 come from the node, while colours 2 and 4 fall back to green and red;
        // each bar's first vertex shows them at alpha 0.2.
        Color[] expected = { new Color(1f, 0f, 1f), Color.green, Color.black, Color.red };
        Assert.Equal(expected.Select(e => new Color(e.r, e.g, e.b, .2f)), Enumerable.Range(0, 4).Select(j => colors[j * 4]));
    }

    [Fact]
    public void BarGraphWithoutServerOrFormatShowsThePlainValueAndIgnoresChanges()
    {
        BarGraph node;
        syvelinGui3dEveRowBarGraphProController row = BarGraph(false, "\"value\":2.5,\"max\":10", out node);
        Assert.Equal("2.5", row.valueText.text);
        // Built without a scene controller and without a format, the row prints 2.5 as it is and
        // is expected to ignore this server value.
        node.ApplyServerValue(7);
        Assert.Equal("2.5", row.valueText.text);
    }

    [Fact]
    public void ControllersWithoutNodeOrRowStayIdle()
    {
        // With a null node, scene controller and row, the reference reads -1, and updating and
        // destroying must not throw.
        IBaseMVController[] controllers = { new browserMVController(null, null, null), new barGraphMVController(null, null, null), new dynamicWebPageMVController(null, null, null) };
        foreach (IBaseMVController c in controllers) {
            Assert.Equal("-1", c.referenceID);
            c.UpdatePresentation();
            c.Destroy();
        }
    }
}
