/*
 * Loads scenes with Scene.Load and checks them without the engine. The sample scene must contain
 * every node class with a matching eType, plus shared objects and parsed timers and dates. Two
 * small inline scenes check that values and timers set by the app wait for the server's answer
 * before they count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using syvelin.Eden.SceneGraph;
using Xunit;

public class SceneGraphTests
{
    [Fact]
    public void LoaderReadsEveryNodeTypeOfTheSampleScene()
    {
        // The path climbs from the test output directory to the sample scene, so moving either one
        // breaks the load.
        Scene scene = Scene.Load(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/EveServer/scene.json")));
        List<Base> nodes = new List<Base>();
        Action<Base> walk = null;
        // walk is declared first so the lambda can call itself; it collects every node depth
        // first.
        walk = n => { nodes.Add(n); n.children.ForEach(walk); };
        scene.pages.ForEach(walk);

        foreach (Type t in new[] { typeof(Switch), typeof(Slider), typeof(Combo), typeof(Info), typeof(InfoColor), typeof(InfoText),
            typeof(TextEntry), typeof(DatePicker), typeof(Image), typeof(CustomWidget), typeof(Dynamic), typeof(DynamicWebPage),
            typeof(Browser), typeof(Web), typeof(BarGraph), typeof(HUELight), typeof(RGBLight), typeof(IPCameraImage),
            typeof(ListView), typeof(Lock), typeof(Pulse), typeof(Scenario), typeof(RemoteScenario), typeof(Seeker),
            typeof(Shutter), typeof(Thermostat), typeof(Tuner), typeof(Dimmer) })
            Assert.Contains(nodes, n => n.GetType() == t && n.eType.ToString() == t.Name);
        Assert.Contains(nodes, n => n.GetType() == typeof(Base) && n.eType == EType.Label);
        // Preset slots may be null; only filled ones are counted.
        Assert.Equal(12, scene.colorPresets.FindAll(p => p != null).Count);
        Assert.Equal("logic", scene.logicDataTunnel.reference);

        HUELight hue = (HUELight)scene.GetComponentByReference("hue_sofa");
        // The hue light's color and the node found by hue_sofa_color must be one object.
        Assert.Same(hue.color, scene.GetComponentByReference("hue_sofa_color"));
        Combo combo = (Combo)scene.GetComponentByReference("combo_mode");
        Assert.Equal(new[] { 0.25f, 0.25f }, combo.icons[1].textureTransform.size);
        Assert.Equal(new[] { 0.25f, 0.75f }, combo.icons[1].textureTransform.offset);
        Assert.Equal(new[] { "Week", "Holidays" }, combo.GetTimers().GetAllTimersWeekNames());
        Assert.Equal(new DateTime(2018, 8, 1), ((DatePicker)scene.GetComponentByReference("date_holiday")).value);
    }

    [Fact]
    public void AppChangesWaitForTheServerWhoseValuesArriveAsInputOnce()
    {
        Scene scene = Scene.Load("{\"children\":[{\"type\":\"Switch\",\"reference\":\"s\",\"value\":0}]}");
        Switch node = (Switch)scene.GetComponentByReference("s");
        List<EChanger> changes = new List<EChanger>();
        node.onValueChangeCallback += (sender, c) => changes.Add(c);

        node.SetValue(1);
        Assert.True(node.isWaitingResponse);
        // While waiting, the dispatch value is the app's 1, but the server's answer 0 replaces it
        // and ends the wait, giving one Model and then one Input change.
        Assert.Equal(1, node.GetValueForDispatch());
        node.ApplyServerValue(0L);
        Assert.False(node.isWaitingResponse);
        Assert.Equal(0, node.value);
        Assert.Equal(new[] { EChanger.Model, EChanger.Input }, changes);
    }

    [Fact]
    public void TimerWaitsUntilTheServerEchoesIt()
    {
        Scene scene = Scene.Load("{\"children\":[{\"type\":\"Combo\",\"reference\":\"c\",\"timers\":[{\"name\":\"Week\",\"events\":[]}]}]}");
        Base node = scene.GetComponentByReference("c");
        List<EChanger> changes = new List<EChanger>();
        node.onTimerChangeCallback += (sender, t, c) => changes.Add(c);

        SceneWeekTimer timer = new SceneWeekTimerCollection(node.GetTimers()).GetTimerWeekByIndex(0);
        // Days mask 0x81 contains bit 0x01, which is why GetEventsByDaysMask(0x01) finds the event
        // below.
        timer.AddEvent(7, 30, 0, 0x81, 0, "1");
        Assert.False(node.isTimed);
        node.SetTimer(timer);
        Assert.True(node.IsWaitingTimerResponse(timer));
        Assert.Same(node, timer.node);

        // The echo is the timer's own JSON, serialised and parsed back into syvelinJson as a reply
        // would arrive.
        node.ApplyServerTimer(syvelin.syvelinJson.Parse(System.Text.Json.JsonSerializer.Serialize(timer.ToJson())));
        Assert.False(node.IsWaitingTimerResponse(timer));
        Assert.Equal(new[] { EChanger.Model, EChanger.GUI }, changes);
        SceneWeekTimer.Event e = node.GetTimers().GetTimerWeekByIndex(0).GetEventsByDaysMask(0x01)[0];
        Assert.Equal(new object[] { (byte)7, (byte)30, (byte)0x81, "1" }, new object[] { e.hour, e.minutes, e.daysMask, e.value });
        Assert.True(node.isTimed);
    }
}
