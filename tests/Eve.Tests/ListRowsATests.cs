/*
 * Drives rows on a running app through simulated taps and server pushes, and checks both
 * directions. Each test opens a RunningApp and shows a row by its node reference. It finds the
 * row's buttons by child name and taps their centres, then reads the tapped value back from the
 * served node through Served. FromServer pushes a value, and Until is handed the condition that
 * the row shows it. xUnit builds a new instance for every test, so the constructor rebuilds the
 * world before each one, and the shared Engine collection keeps these tests from running alongside
 * the other engine tests.
 */
using syvelin.Eden;
using syvelin.Eden.SceneGraph;
using UnityEngine;
using Xunit;

// The info, info colour, info text, lock, pulse, scenario, remote scenario, seeker and plain rows on a page:
// a tap on a row reaches the server as its node's value, and the server's value shows in the row.
[Collection("Engine")]
public class ListRowsATests
{
    public ListRowsATests() { TunerWeekTests.NewWorld(); }

    /// <summary>
    /// Goes from the row's item down to the named child, then through its syvelinGui3dButton to the
    /// item whose centre can be tapped.
    /// </summary>
    static syvelinIGui3dItem Button(IBaseMVController c, string name)
    {
        return TunerWeekTests.Child(c.baseGfx.item.transform, name).GetComponent<syvelinGui3dButton>().syvelinController.item;
    }

    static void Tap(IBaseMVController c, string name) { TunerWeekTests.Tap(TunerWeekTests.Center(Button(c, name))); }

    /// <summary>
    /// The served value is converted to int so that whatever numeric type the node holds compares
    /// with plain int literals.
    /// </summary>
    static int Served(RunningApp run, string reference) { return System.Convert.ToInt32(run.Served(reference).GetValueForDispatch()); }

    // What the ray hits at a world point.
    static GameObject HitAt(Vector3 world)
    {
        RaycastHit hit = new RaycastHit();
        // The selection manager's callback copies each hit into the local, and the assignment
        // stays in place after this method returns.
        syvelinGui3dSystem.mainSelectionManager.onHitCallback = h => hit = h;
        TunerWeekTests.Tap(world);
        // hit.collider is only filled in when the tap lands on a collider, so callers must pass a
        // point that lands on one.
        return hit.collider.gameObject;
    }

    [Fact]
    public void InfoRowShowsTheServersValue()
    {
        using (RunningApp run = new RunningApp()) {
            syvelinGui3dEveRowInfoProController row = (syvelinGui3dEveRowInfoProController)run.Show("info_outside").baseGfx;
            // Before any push, the row already holds the scene's starting value for the node.
            Assert.Equal("18.5 °C", row.value);
            run.FromServer("info_outside", "19 °C");
            run.Until(() => row.value == "19 °C");
        }
    }

    [Fact]
    public void InfoTextRowShowsTheServersText()
    {
        using (RunningApp run = new RunningApp()) {
            syvelinGui3dEveRowInfoColorTextProController row = (syvelinGui3dEveRowInfoColorTextProController)run.Show("info_status").baseGfx;
            Assert.Equal("Disarmed", row.value);
            run.FromServer("info_status", "Armed");
            run.Until(() => row.value == "Armed");
        }
    }

    [Fact]
    public void InfoColorRowShowsTheColourOfTheServersValue()
    {
        using (RunningApp run = new RunningApp()) {
            syvelinGui3dEveRowInfoColorProController row = (syvelinGui3dEveRowInfoColorProController)run.Show("info_air").baseGfx;
            // The cast to Color32 turns the float colour into bytes so the comparison is exact; a
            // push of 120 is then expected to turn the colour red.
            Assert.Equal(new Color32(0, 200, 0, 255), (Color32)row.color);
            run.FromServer("info_air", 120);
            run.Until(() => new Color32(255, 0, 0, 255).Equals((Color32)row.color));
        }
    }

    [Fact]
    public void InfoColourIsThatOfTheHighestThresholdReachedAndWhiteBelowTheFirst()
    {
        // The thresholds set only red, so each threshold colour is told apart by its r byte. 9.5
        // is below 10 and gives white (255), 10 and 19.5 give the first threshold's 1, and 20
        // gives the second's 2.
        InfoColor node = (InfoColor)Scene.Load("{\"children\":[{\"type\":\"InfoColor\",\"thresholds\":[{\"value\":10,\"color\":{\"r\":1}},{\"value\":20,\"color\":{\"r\":2}}]}]}").pages[0];
        node.ApplyServerValue(9.5);
        Assert.Equal(255, node.GetColor().r);
        node.ApplyServerValue(10);
        Assert.Equal(1, node.GetColor().r);
        node.ApplyServerValue(19.5);
        Assert.Equal(1, node.GetColor().r);
        node.ApplyServerValue(20);
        Assert.Equal(2, node.GetColor().r);
    }

    [Fact]
    public void LockTapTurnsItTheOtherWayAndTheRowShowsTheServersState()
    {
        using (RunningApp run = new RunningApp()) {
            IBaseMVController c = run.Show("lock_door");
            syvelinGui3dEveRowLockProController row = (syvelinGui3dEveRowLockProController)c.baseGfx;
            // The lock starts open. Each tap sends the opposite state, 0 to close and 1 to open,
            // and the row follows the served value.
            Assert.True(row.isOpen);
            Tap(c, "_lock");
            run.Until(() => Served(run, "lock_door") == 0 && !row.isOpen);
            Tap(c, "_lock");
            run.Until(() => Served(run, "lock_door") == 1 && row.isOpen);
            run.FromServer("lock_door", 0);
            run.Until(() => !row.isOpen);
        }
    }

    [Fact]
    public void OpenLockDrawsItsSelectedIconAndAClosedOneItsPlainIcon()
    {
        using (RunningApp run = new RunningApp()) {
            syvelinGui3dEveRowLockProController row = (syvelinGui3dEveRowLockProController)run.Show("lock_door").baseGfx;
            Material icon = TunerWeekTests.Child(row.item.transform, "_icon").GetComponent<MeshRenderer>().material;
            // An open lock uses its selected texture tinted in the skin's selection colour; once
            // the server closes it, the row uses the plain texture in white.
            Assert.Equal("lock_open", icon.GetTexture("_MainTex").name);
            Assert.Equal(syvelinGui3dSystem.skin.selectionColor, icon.color);
            run.FromServer("lock_door", 0);
            run.Until(() => !row.isOpen);
            Assert.Equal("lock_closed", icon.GetTexture("_MainTex").name);
            Assert.Equal(Color.white, icon.color);
        }
    }

    [Fact]
    public void PulseIsOneWhilePressedAndZeroOnceLetGo()
    {
        using (RunningApp run = new RunningApp()) {
            IBaseMVController c = run.Show("pulse_gate");
            syvelinGui3dEveRowPulseProController row = (syvelinGui3dEveRowPulseProController)c.baseGfx;
            // Touch presses without releasing, so the node holds 1 for as long as the press lasts,
            // and Release sends 0.
            TunerWeekTests.Touch(TunerWeekTests.Center(Button(c, "_pulse")));
            run.Until(() => Served(run, "pulse_gate") == 1 && row.isPressed);
            TunerWeekTests.Release();
            run.Until(() => Served(run, "pulse_gate") == 0 && !row.isPressed);
            run.FromServer("pulse_gate", 1);
            run.Until(() => row.isPressed);
        }
    }

    [Fact]
    public void ScenarioTapRunsItAndTheRowShowsWhileItIsActive()
    {
        using (RunningApp run = new RunningApp()) {
            IBaseMVController c = run.Show("scenario_away");
            syvelinGui3dEveRowScenarioProController row = (syvelinGui3dEveRowScenarioProController)c.baseGfx;
            Tap(c, "_run");
            run.Until(() => Served(run, "scenario_away") == 1 && row.isActive);
            run.FromServer("scenario_away", 0);
            run.Until(() => !row.isActive);
        }
    }

    [Fact]
    public void RemoteScenarioTapRunsItAndTheRowShowsWhileItIsActive()
    {
        using (RunningApp run = new RunningApp()) {
            IBaseMVController c = run.Show("remote_cottage");
            syvelinGui3dEveRowRemoteScenarioProController row = (syvelinGui3dEveRowRemoteScenarioProController)c.baseGfx;
            Tap(c, "_run");
            run.Until(() => Served(run, "remote_cottage") == 1 && row.isActive);
            run.FromServer("remote_cottage", 0);
            run.Until(() => !row.isActive);
        }
    }

    [Fact]
    public void SeekerTapSeeksThatWayAndTheRowShowsTheServersDirection()
    {
        using (RunningApp run = new RunningApp()) {
            IBaseMVController c = run.Show("seeker_music");
            syvelinGui3dEveRowSeekerProController row = (syvelinGui3dEveRowSeekerProController)c.baseGfx;
            Tap(c, "_back");
            run.Until(() => Served(run, "seeker_music") == -1 && row.direction == -1);
            run.FromServer("seeker_music", 1);
            run.Until(() => row.direction == 1);
        }
    }

    [Fact]
    public void PlainRowOpensTheEditUIInEditUIModeWhoseDeleteRemovesItsNode()
    {
        using (RunningApp run = new RunningApp()) {
            IBaseMVController c = run.Show("dimmer_porch");
            // dimmer_porch has no row type of its own, so it is shown through unknownMVController.
            Assert.IsType<unknownMVController>(c);
            // Edit mode is global state shared across the Engine collection, so the finally block
            // puts it back to Normal even when an assertion fails.
            msUtility.editMode = EEditMode.EditUI;
            try {
                // In EditUI mode the lock row's own button is inactive.
                Assert.False(Button(run.app.sceneController.controllers.Find(l => l.referenceID == "lock_door"), "_lock").gameObject.activeSelf);
                TunerWeekTests.Tap(TunerWeekTests.Center(c.baseGfx.item));
                Camera camera = syvelin.Unity.Gui.System.mainCamera.camera;
                // The edit UI opens across the middle of the view, so the object hit at the
                // camera's screen centre is the editor.
                GameObject editor = HitAt(camera.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0.0f)));
                TunerWeekTests.Tap(TunerWeekTests.Center(TunerWeekTests.Child(editor.transform, "_delete").GetComponent<syvelinGui3dButton>().syvelinController.item));
            } finally {
                msUtility.editMode = EEditMode.Normal;
            }
            // After the delete, the node is gone from its parent list's children and its row is
            // hidden.
            Assert.DoesNotContain(c.nodeBase, run.app.eve.scene.GetComponentByReference("list_devices").children);
            Assert.False(c.baseGfx.item.gameObject.activeSelf);
        }
    }

    [Fact]
    public void ARowThatCannotBeBuiltShowsTheErrorRowInItsPlace()
    {
        using (RunningApp run = new RunningApp()) {
            // A text value on a lock node makes its row fail to build, so Show returns null.
            run.app.eve.scene.GetComponentByReference("lock_door").ApplyServerValue("jammed");
            Assert.Null(run.Show("lock_door"));
            syvelinIGui3dItem next = run.app.sceneController.controllers.Find(c => c.referenceID == "pulse_gate").baseGfx.item;
            // One row height above the pulse row's centre is the slot the lock row would take, and
            // the object there is named Error.
            Assert.Equal("Error", HitAt(TunerWeekTests.Center(next) + new Vector3(0.0f, next.size.y)).name);
        }
    }

    [Fact]
    public void ARowThatCouldNotBeBuiltLeavesNothingSubscribedSoItsRebuiltRowSendsOneValuePerTap()
    {
        using (RunningApp run = new RunningApp()) {
            Base node = run.app.eve.scene.GetComponentByReference("lock_door");
            node.ApplyServerValue("jammed");
            Assert.Null(run.Show("lock_door"));
            run.FromServer("lock_door", 0);
            // The value is compared with 0L because a boxed long never equals a boxed int. Waiting
            // for isWaitingResponse to clear means no dispatch is pending before the row is
            // rebuilt.
            run.Until(() => Equals(node.GetValueForDispatch(), 0L) && !run.Served("lock_door").isWaitingResponse);
            IBaseMVController c = run.Show("lock_door");
            syvelinGui3dEveRowLockProController row = (syvelinGui3dEveRowLockProController)c.baseGfx;
            Assert.False(row.isOpen);
            int sent = 0;
            // Counts the served node's value changes from here on, so only dispatches caused by
            // the tap below are seen.
            run.Served("lock_door").onValueChangeCallback += (n, e) => sent++;
            Tap(c, "_lock");
            // Tapping a second row and waiting for its value gives the lock's dispatches time to
            // arrive before the count is checked; a count of one shows that only the rebuilt row
            // sent a value.
            Tap(run.app.sceneController.controllers.Find(s => s.referenceID == "scenario_away"), "_run");
            run.Until(() => Served(run, "scenario_away") == 1 && row.isOpen);
            Assert.Equal(1, sent);
        }
    }
}
