/*
 * Checks model classes without the engine loop. A time interval must survive its own JSON and
 * reject incomplete or mistyped JSON. Login data must convert into an account record with colours
 * as hex strings. A remote controller must keep the very icon and key objects it is given, a timer
 * must raise its callback after its interval, and UPnP folder items must parse from a JSON array.
 */
using System;
using System.Threading;
using Assets.ms.Models.EveTimer;
using UnityEngine;
using Xunit;

public class ModelTests
{
    [Fact]
    public void TimeIntervalRoundTrip()
    {
        TimeIntervalModel t = new TimeIntervalModel { Years = 1, Months = 2, Days = 3, Hours = 4, Minutes = 5, Seconds = 6 };
        TimeIntervalModel r = new TimeIntervalModel();
        // Feeding one model's ToJson into a fresh model must report success and give identical
        // JSON back, so all six fields are read and written.
        Assert.True(r.FromJson(t.ToJson()));
        Assert.Equal(t.ToJson(), r.ToJson());
    }

    /// <summary>
    /// The three cases are seconds missing, days given as a string, and JSON cut off after the
    /// first key; FromJson must return false for each rather than throw.
    /// </summary>
    [Theory]
    [InlineData("{\"years\":1,\"months\":2,\"days\":3,\"hours\":4,\"minutes\":5}")]
    [InlineData("{\"years\":1,\"months\":2,\"days\":\"x\",\"hours\":4,\"minutes\":5,\"seconds\":6}")]
    [InlineData("{\"years\":")]
    public void TimeIntervalRejectsBadJson(string json)
    {
        Assert.False(new TimeIntervalModel().FromJson(json));
    }

    [Fact]
    public void LoginDataToAccount()
    {
        Texture2D img = new Texture2D(1, 1);
        img.LoadImage(new byte[] { 1, 2, 3 });
        // Colours become RGBA hex with two digits per channel, so (255, 0, 16, 255) gives FF 00 10
        // FF and white gives FFFFFFFF; the booleans come out as the strings and flag asserted
        // below.
        LoginDataModel l = new LoginDataModel("Home", "10.0.0.2", "pw", "ann", new Color32(255, 0, 16, 255), Color.white, img, true, false, true, false);
        syvelin.syvelinAccount a = l.ConvertTo_syvelinAccount();
        Assert.Equal(new[] { "Home", "10.0.0.2", "pw", "ann", "FF0010FF", "FFFFFFFF", "false", "true" },
            new[] { a.name, a.host, a.password, a.user, a.color, a.colorName, a.notification, a.isEditable });
        Assert.True(a.isFavorite);
        Assert.Equal(new byte[] { 1, 2, 3 }, a.image);
    }

    [Fact]
    public void RemoteControllerHoldsKeyIcons()
    {
        Texture2D tex = new Texture2D(4, 4);
        KeyPadModel keys = new KeyPadModel(new IconModel());
        keys.AddKey(tex, Vector3.one, Vector3.zero, Color.white, null, Vector3.one, Vector3.zero, Color.white, "Vol+");
        keys.AddKey(tex, Vector3.one, Vector3.zero, Color.white, null, Vector3.one, Vector3.zero, Color.white, "Mute", true, true);
        IconModel ok = new IconModel();
        NavigationPadModel nav = new NavigationPadModel();
        // The Ok icon is the fifth of sixteen arguments; Assert.Same below checks that the very
        // same object comes back as Navigator.Ok.
        nav.Init(null, null, null, null, ok, null, null, null, null, null, null, null, null, null, null, null);
        RemoteControllerModel rc = new RemoteControllerModel();
        rc.Init();
        rc.AddMultimediaDevice(new MultimediaDeviceModel(nav, keys, "TV", new IconModel(), new BaseModel()));

        MultimediaDeviceModel tv = rc.multimediaDevices[0];
        Assert.Same(ok, tv.Navigator.Ok);
        Assert.Equal(2, tv.KeyPad.Keys.Count);
        Assert.Same(tex, tv.KeyPad.Keys[0].Icon);
        Assert.Equal("Vol+", tv.KeyPad.Keys[0].text);
        Assert.False(tv.KeyPad.Keys[0].isSwitch);
        Assert.True(tv.KeyPad.Keys[1].isSwitch && tv.KeyPad.Keys[1].switchValue);
    }

    [Fact]
    public void TimerCallsBack()
    {
        using (ManualResetEventSlim fired = new ManualResetEventSlim())
        {
            msTimer t = new msTimer(TimeSpan.FromMilliseconds(20));
            // The callback only sets the event; the test then waits up to two seconds for it
            // instead of sleeping, and Term stops the timer before the event is disposed.
            t.onTimerElapsed = () => fired.Set();
            t.Start();
            Assert.True(fired.Wait(2000));
            t.Term();
        }
    }

    [Fact]
    public void FolderItemsFromJson()
    {
        var items = UPnPFolderItem.GetFolderItems("[{\"id\":\"1$2\",\"title\":\"Music\",\"type\":\"folder\"},"
            + "{\"id\":\"1$3\",\"title\":\"Song\",\"artist\":\"Band\",\"itemURL\":\"http://h/s.mp3\",\"type\":\"objectItem\"}]");
        Assert.Equal(2, items.Count);
        Assert.Equal(EUPnPItemFolderType.Folder, items[0].Type);
        Assert.Equal("1$3", items[1].Id);
        Assert.Equal("http://h/s.mp3", items[1].ItemURL);
        // The song item has no genre in its JSON and is expected to read as an empty string, and
        // its type objectItem falls into Other.
        Assert.Equal("", items[1].Genre);
        Assert.Equal(EUPnPItemFolderType.Other, items[1].Type);
    }
}
