/*
 * Pushes notifications into a running app through NotificationServices and reads the rows that the
 * notification manager puts into its viewer. Each notification becomes a title row and a body row,
 * in delivery order. The tests expect the referenced node's icon only when the users list names
 * the logged-in admin and a node is given. They also expect removal on tap, emptying and hiding by
 * the clear button, and no viewer at all for an empty notification.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using VoxelBusters.EssentialKit;
using Xunit;

/// <summary>
/// The Engine collection keeps these tests from running in parallel with the other classes that
/// drive the shared engine loop.
/// </summary>
[Collection("Engine")]
public class NotificationTests
{
    // A fresh world with a new selection manager.
    public NotificationTests() { TunerWeekTests.NewWorld(); }

    // A notification from the push service about the node, for the users (a JSON list).
    static void Deliver(string title, string body, string reference, string users)
    {
        Dictionary<string, string> userInfo = new Dictionary<string, string> { { "users", users } };
        // Without a reference the key is left out entirely, not set to null.
        if (reference != null) userInfo["reference_component"] = reference;
        NotificationServices.DeliverNotification(new Notification { Id = "1", Title = title, Body = body, UserInfo = userInfo });
    }

    // The rows of the app's notification viewer, or null when it has none.
    static List<baseItemRow> Listed(msAppController app)
    {
        // The viewer is a private field read by reflection; if it is renamed, GetField returns
        // null and this line throws.
        Component viewer = (Component)typeof(msNotificationManager).GetField("_notificationViewer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app.notificationManager);
        if (viewer == null) return null;
        List<baseItemRow> rows = new List<baseItemRow>();
        // Only children with a baseItemRow count, which skips the viewer's _clear button.
        foreach (Transform t in viewer.transform) if (t.GetComponent<baseItemRow>() != null) rows.Add(t.GetComponent<baseItemRow>());
        return rows;
    }

    [Fact]
    public void NotificationForTheUserShowsWithTheIconOfItsNode()
    {
        using (RunningApp run = new RunningApp()) {
            Assert.NotEmpty(run.app.notificationManager.RegistrationId);
            Deliver("Heating", "Mode changed to Eco", "combo_mode", "[\"admin\"]");
            List<baseItemRow> rows = Listed(run.app);
            Assert.Equal(new[] { "Heating", "Mode changed to Eco" }, rows.ConvertAll(r => r.label));
            Assert.Equal("icons_atlas", rows[0].icon.Icon.name);
            Assert.Equal(new Color32(160, 160, 160, 255), rows[0].icon.IconTextureColor);
        }
    }

    [Fact]
    public void NotificationForAnotherUserOrWithoutNodeShowsTheDefaultIcon()
    {
        using (RunningApp run = new RunningApp()) {
            Deliver("Heating", "Mode changed to Eco", "combo_mode", "[\"guest\"]");
            Deliver("Alarm", "Armed", null, "[\"admin\"]");
            List<baseItemRow> rows = Listed(run.app);
            Assert.Equal(new[] { "Heating", "Mode changed to Eco", "Alarm", "Armed" }, rows.ConvertAll(r => r.label));
            Assert.Null(rows[0].icon.Icon);
            Assert.Null(rows[2].icon.Icon);
        }
    }

    [Fact]
    public void TappedNotificationIsReadAndTheClearButtonReadsTheRest()
    {
        using (RunningApp run = new RunningApp()) {
            Deliver("Heating", "Mode changed to Eco", "combo_mode", "[\"admin\"]");
            Deliver("Alarm", "Armed", null, "[\"admin\"]");
            // The viewer is kept before tapping, because after the clear button every row is gone
            // and only the viewer itself is left to check.
            Transform viewer = Listed(run.app)[0].transform.parent;
            // Tapping the body row of the first notification removes both of its rows.
            TunerWeekTests.Tap(TunerWeekTests.Center(Listed(run.app)[1].item));
            Assert.Equal(new[] { "Alarm", "Armed" }, Listed(run.app).ConvertAll(r => r.label));
            TunerWeekTests.Tap(TunerWeekTests.Center(TunerWeekTests.Child(viewer, "_clear").GetComponent<syvelinGui3dButton>().syvelinController.item));
            Assert.Empty(Listed(run.app));
            Assert.False(viewer.gameObject.activeSelf);
            Deliver("Alarm", "Disarmed", null, "[\"admin\"]");
            Assert.True(viewer.gameObject.activeSelf);
        }
    }

    [Fact]
    public void NotificationWithoutTitleOrBodyShowsNothing()
    {
        using (RunningApp run = new RunningApp()) {
            Deliver("", null, "combo_mode", "[\"admin\"]");
            Assert.Null(Listed(run.app));
        }
    }
}
