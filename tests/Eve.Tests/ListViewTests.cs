/*
 * Shows the list_devices row, taps it, and reads the pop-up's list from the controller's private
 * _listView field, which stays null while no pop-up is open. One test checks that a switch inside
 * the pop-up reaches node 146 and that a server push shows in it. The other checks that in an edit
 * mode the tap opens nothing.
 */
using UnityEngine;
using Xunit;
using syvelin.Eden.SceneGraph;

[Collection("Engine")]
public class ListViewTests
{
    public ListViewTests() { TunerWeekTests.NewWorld(); }

    // The list in the pop-up that the row opened.
    static syvelinIGui3dEveListViewProController List(IBaseMVController listView)
    {
        return (syvelinIGui3dEveListViewProController)typeof(listViewMVController).GetField("_listView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(listView);
    }

    [Fact]
    public void ListViewRowOpensItsComponentsWhoseChangesReachTheServer()
    {
        using (RunningApp run = new RunningApp()) {
            IBaseMVController c = run.Show("list_devices");
            TunerWeekTests.Tap(TunerWeekTests.Center(c.baseGfx.item));
            Transform list = List(c).item.transform;
            Assert.NotNull(TunerWeekTests.Child(list, "Outside temperature"));
            Transform garden = TunerWeekTests.Child(list, "Garden light");
            TunerWeekTests.Tap(TunerWeekTests.Center(TunerWeekTests.Child(garden, "_switch").GetComponent<syvelinGui3dButton>().syvelinController.item));
            run.Until(() => ((Switch)run.Served("146")).value == 0);

            run.FromServer("146", 1);
            run.Until(() => garden.GetComponent<syvelinGui3dEveRowSwitchProController>().SwitchValue);
        }
    }

    [Fact]
    public void InEditModesTheRowOpensNoPopUp()
    {
        using (RunningApp run = new RunningApp()) {
            IBaseMVController c = run.Show("list_devices");
            // Timer is one of the edit modes, and the finally block restores Normal for the other
            // tests in the collection.
            msUtility.editMode = syvelin.Eden.EEditMode.Timer;
            try {
                TunerWeekTests.Tap(TunerWeekTests.Center(c.baseGfx.item));
                Assert.Null(List(c));
            }
            finally {
                msUtility.editMode = syvelin.Eden.EEditMode.Normal;
            }
        }
    }
}
