using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using syvelin.Eden;
using syvelin.Eden.SceneGraph;
using static TunerWeekTests;

/// <summary>
/// Runs apart from other Engine tests, which share the world and the static edit mode.
/// </summary>
[Collection("Engine")]
public class ComboRowTests : IDisposable
{
    public ComboRowTests() { NewWorld(); }
    /// <summary>
    /// editMode is static; resetting it keeps later tests from starting in another mode.
    /// </summary>
    public void Dispose() { msUtility.editMode = EEditMode.Normal; }

    // The pane that the controller keeps in that field.
    static Transform Pane(comboMVController c, string field)
    {
        // Reads a private field by name, so renaming it makes GetField return null and this throw.
        return ((syvelinIGui3dBaseController)typeof(comboMVController).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c)).item.transform;
    }

    static comboMVController Show(RunningApp run) { return (comboMVController)run.Show("combo_mode"); }

    static syvelinIGui3dItem Item(Transform parent, string name)
    {
        Transform t = Child(parent, name);
        // A child is either a button or a row; anything else throws here.
        return t.GetComponent<syvelinGui3dButton>() != null ? t.GetComponent<syvelinGui3dButton>().syvelinController.item : t.GetComponent<baseItemRow>().item;
    }

    static void Tap(Transform parent, string name) { TunerWeekTests.Tap(Center(Item(parent, name))); }

    /// <summary>
    /// A child named just the prefix is not counted: with _event, _event0 and _event1 the count is
    /// 2.
    /// </summary>
    static int Count(Transform pane, string prefix) { return pane.Cast<Transform>().Count(t => t.name.StartsWith(prefix) && t.name != prefix); }

    [Fact]
    public void PickedItemReachesTheServer()
    {
        using (RunningApp run = new RunningApp())
        {
            var c = Show(run);
            // The drop-down must be opened before its items can be tapped.
            Tap(c.ComboGfx.item.transform, "_dropDown");
            Tap(c.ComboGfx.item.transform, "_item2");
            // Waits for the server to hold 2 and for the row to stop waiting, so selectedItem is
            // read after the round trip.
            run.Until(() => ((Combo)run.Served("combo_mode")).value == 2 && !c.ComboNode.isWaitingResponse);
            Assert.Equal(2, c.ComboGfx.selectedItem);
        }
    }

    [Fact]
    public void RowOnTheFirstPageDrawsItsIconsPartOfTheAtlas()
    {
        using (RunningApp run = new RunningApp())
        {
            var c = (comboMVController)run.app.sceneController.controllers.Find(r => r.referenceID == "combo_mode");
            Material icon = Child(c.ComboGfx.item.transform, "_icon").GetComponent<MeshRenderer>().material;
            Assert.Equal("icons_atlas", icon.GetTexture("_MainTex").name);
            // A scale of 0.25 each way shows a quarter of the atlas in width and height.
            Assert.Equal(new Vector2(0.25f, 0.25f), icon.GetTextureScale("_MainTex"));
            // The offset (0.25, 0.75) starts one quarter across and three quarters up.
            Assert.Equal(new Vector2(0.25f, 0.75f), icon.GetTextureOffset("_MainTex"));
            Assert.Equal(new Color32(255, 128, 0, 255), (Color32)icon.color);
        }
    }

    [Fact]
    public void ValueAfterADisabledItemShowsThatItem()
    {
        using (RunningApp run = new RunningApp())
        {
            Combo node = (Combo)run.app.eve.scene.GetComponentByReference("combo_mode");
            // With item 1 disabled, value 2 must still show the item at index 2, not the second
            // enabled one.
            node.descriptionsEnabled[1] = false;
            run.FromServer("combo_mode", 2);
            run.Until(() => node.value == 2);
            var c = Show(run);
            Assert.Equal("Eco v", Child(c.ComboGfx.item.transform, "_dropDown").GetComponent<syvelinGui3dButton>().syvelinController.text.text);
        }
    }

    [Fact]
    public void WeekTimerEditedInTimerModeIsSentAndReadBack()
    {
        using (RunningApp run = new RunningApp())
        {
            var c = Show(run);
            // In Timer mode a tap opens the week timer instead of changing the value.
            msUtility.editMode = EEditMode.Timer;
            TunerWeekTests.Tap(Center(c.ComboGfx.item));
            Transform pane = Pane(c, "_timerGfx");
            Tap(Child(pane, "_week"), "_monday");
            // The served scene gives Monday two events.
            Assert.Equal(2, Count(pane, "_event"));

            Tap(pane, "_add");
            Tap(Child(pane, "_event"), "_back");
            // Going back sends the week; the served week then has three events and the pane shows
            // the row's title again.
            run.Until(() => run.Served("combo_mode").GetTimers().GetTimerWeekByIndex(0).events.Count == 3 && pane.GetComponent<syvelinIGui3dEveTimerProController>().text.text == "Heating mode");
            Assert.Equal(3, Count(pane, "_event"));

            // Visiting the calendar and going back must leave Monday selected when the pane is
            // opened again.
            Tap(pane, "_calendar");
            Tap(pane, "_back");
            TunerWeekTests.Tap(Center(c.ComboGfx.item));
            var timer = Pane(c, "_timerGfx").GetComponent<syvelinIGui3dEveTimerProController>();
            run.Until(() => timer.selectedDateInCalendar.Length == 1);
            Assert.Equal(DayOfWeek.Monday, timer.selectedDateInCalendar[0].DayOfWeek);
        }
    }

    // The week timer pane of the combo row, opened in Timer mode on Monday.
    static Transform MondayInTimerMode(RunningApp run)
    {
        var c = Show(run);
        msUtility.editMode = EEditMode.Timer;
        TunerWeekTests.Tap(Center(c.ComboGfx.item));
        Transform pane = Pane(c, "_timerGfx");
        Tap(Child(pane, "_week"), "_monday");
        return pane;
    }

    [Fact]
    public void EventModeTappedInTimerModeReachesTheServer()
    {
        using (RunningApp run = new RunningApp())
        {
            Transform pane = MondayInTimerMode(run);
            Tap(Child(pane, "_event0"), "_mode");
            run.Until(() => run.Served("combo_mode").GetTimers().GetTimerWeekByIndex(0).events.Exists(e => e.hour == 7 && e.mode == 1));
        }
    }

    [Fact]
    public void SceneWithoutSunriseSunsetOffersNoEventMode()
    {
        // The scene's isSunriseSunsetPresent line is passed here; events must then offer no _mode
        // button.
        using (RunningApp run = new RunningApp("\"isSunriseSunsetPresent\": true,"))
        {
            Transform pane = MondayInTimerMode(run);
            Assert.Null(Child(Child(pane, "_event0"), "_mode"));
        }
    }

    [Fact]
    public void RowRebuiltWithTheWeekTimerOpenLeavesTheLogicsAnswersAlone()
    {
        using (RunningApp run = new RunningApp())
        {
            MondayInTimerMode(run);
            // Rebuilds the row while the week timer is open, then feeds a logic answer; the test
            // only needs no exception.
            run.app.sceneController.RefreshCurrentNode();
            run.app.eve.scene.logicDataTunnel.ApplyServerValue(new LogicDataTunnelProtocol(ELogicDataTunnelPluginType.Timer, ELogicDataTunnelCommandType.Response, "EVE_Logic",
                msUtility.InstanceID(), "combo_mode", new Dictionary<string, string> { { "days_get", "" } }).ToString());
        }
    }

    [Theory]
    [InlineData(EEditMode.ForceTimer)]
    [InlineData(EEditMode.TimerCalendar)]
    public void ForcedValueIsSetAndReadBack(EEditMode mode)
    {
        using (RunningApp run = new RunningApp())
        {
            var c = Show(run);
            msUtility.editMode = mode;
            TunerWeekTests.Tap(Center(c.ComboGfx.item));
            Transform pane = Pane(c, "_forceTimerGfx");
            // Waits for the logic's answer to the pane opening before a row is added.
            Answered(run);
            Tap(pane, "_add");
            Transform value = Child(Child(pane, "_row0"), "Heating mode");
            Tap(value, "_dropDown");
            Tap(value, "_item2");
            Tap(pane, "_back");

            TunerWeekTests.Tap(Center(c.ComboGfx.item));
            pane = Pane(c, "_forceTimerGfx");
            // The reopened pane gets its row only once the logic has answered.
            run.Until(() => Child(pane, "_row0") != null);
            Assert.Equal(2, Child(Child(pane, "_row0"), "Heating mode").GetComponent<syvelinGui3dEveRowDropDownProController>().selectedItem);
        }
    }

    // Frames until the logic has answered the app's last request.
    static void Answered(RunningApp run)
    {
        LogicDataTunnel tunnel = run.app.eve.scene.logicDataTunnel;
        // A ping answer does not count as the answer to the app's request.
        run.Until(() => tunnel.json != null && Equals(tunnel.json["receiver"], msUtility.InstanceID()) && !Equals(tunnel.json["plugin"], "logicping"));
    }

    [Fact]
    public void FavoritesModeAddsTheComboToTheFavouriteNode()
    {
        using (RunningApp run = new RunningApp())
        {
            var c = Show(run);
            msUtility.editMode = EEditMode.Favorites;
            TunerWeekTests.Tap(Center(c.ComboGfx.item));
            Assert.Equal(new Base[] { c.ComboNode }, run.app.sceneController.currentFavoriteNode.favoriteList);
            msUtility.editMode = EEditMode.Normal;
            // The confirm bar shows only while in Favorites mode.
            Assert.False(c.ComboGfx.baseItemRow.isConfirmActionBarVisible);
            msUtility.editMode = EEditMode.Favorites;
            Assert.True(c.ComboGfx.baseItemRow.isConfirmActionBarVisible);
        }
    }

    [Fact]
    public void SecondTapInFavoritesModeLeavesTheComboOnceInTheFavouriteNode()
    {
        using (RunningApp run = new RunningApp())
        {
            var c = Show(run);
            msUtility.editMode = EEditMode.Favorites;
            TunerWeekTests.Tap(Center(c.ComboGfx.item));
            // A second tap must neither add the combo twice nor remove it.
            TunerWeekTests.Tap(Center(c.ComboGfx.item));
            Assert.Equal(new Base[] { c.ComboNode }, run.app.sceneController.currentFavoriteNode.favoriteList);
        }
    }

    [Fact]
    public void ServerValueThatIsNoItemLeavesTheFeedbackBar()
    {
        using (RunningApp run = new RunningApp())
        {
            var c = Show(run);
            // "x" matches no item, so the row must show the feedback bar.
            run.FromServer("combo_mode", "x");
            run.Until(() => c.ComboGfx.baseItemRow.isFeedbackBarVisible);
        }
    }

    [Fact]
    public void LogicAnswerForAnotherComponentIsLeftAlone()
    {
        using (RunningApp run = new RunningApp())
        {
            var c = Show(run);
            msUtility.editMode = EEditMode.ForceTimer;
            TunerWeekTests.Tap(Center(c.ComboGfx.item));
            Transform pane = Pane(c, "_forceTimerGfx");
            Answered(run);
            foreach (var answer in new[] { ("combo_mode", 1), ("slider_blinds", 2) })
            {
                // One row for combo_mode and two for slider_blinds, so the row count tells which
                // answer the pane drew.
                var list = Enumerable.Repeat(new ForceTimerModel { ComponentID = answer.Item1, Value = "2" }, answer.Item2).ToList();
                run.FromServer("logic", new LogicDataTunnelProtocol(ELogicDataTunnelPluginType.ForceTimer, ELogicDataTunnelCommandType.Response, "EVE_Logic", msUtility.InstanceID(),
                    answer.Item1, new Dictionary<string, string> { { "get", ForceTimerModel.ToJSON(list) } }).ToString());
            }
            // The slider_blinds answer is sent last; once it is seen the pane should still show
            // combo_mode's single row.
            run.Until(() => Equals(run.app.eve.scene.logicDataTunnel.json["componentreference"], "slider_blinds"));
            Assert.Equal(1, Count(pane, "_row"));
        }
    }

    [Fact]
    public void ForceTimerModelRoundTrip()
    {
        var list = new List<ForceTimerModel> {
            new ForceTimerModel { ComponentID = "combo_mode", StartDate = new DateTime(2018, 6, 1, 8, 30, 0), EndDate = new DateTime(2018, 6, 3), Value = "2" },
            new ForceTimerModel { ComponentID = "combo \"a\\b\"", StartDate = new DateTime(2018, 6, 4), EndDate = new DateTime(2018, 6, 5), Value = "3" } };
        var back = ForceTimerModel.FromJSON(ForceTimerModel.ToJSON(list));
        // Writing the read-back list must give the same text as the first write.
        Assert.Equal(ForceTimerModel.ToJSON(list), ForceTimerModel.ToJSON(back));
        Assert.Equal(new DateTime(2018, 6, 1, 8, 30, 0), back[0].StartDate);
        Assert.Equal("combo \"a\\b\"", back[1].ComponentID);
    }

    [Theory]
    [InlineData("[{\"componentId\":\"c\",\"startDate\":\"2018-06-01T00:00:00\",\"value\":\"1\"}]")]
    [InlineData("[{\"componentId\":\"c\",\"startDate\":\"June\",\"endDate\":\"2018-06-01T00:00:00\",\"value\":\"1\"}]")]
    [InlineData("{\"componentId\":\"c\"}")]
    [InlineData("[{")]
    public void ForceTimerModelRejectsBadJson(string json)
    {
        Assert.Empty(ForceTimerModel.FromJSON(json));
    }
}
