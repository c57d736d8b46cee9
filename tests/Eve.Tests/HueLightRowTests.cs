using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using syvelin.Eden.SceneGraph;

[Collection("Engine")]
public class HueLightRowTests
{
    // A fresh world, with a new selection manager to take the taps.
    public HueLightRowTests() { TunerWeekTests.NewWorld(); }

    static Transform Control(Transform t, string name) { return TunerWeekTests.Child(t, name); }

    static void TapButton(Transform t) { TunerWeekTests.Tap(TunerWeekTests.Center(t.GetComponent<syvelinGui3dButton>().syvelinController.item)); }

    static void TapSlider(Transform t, float along)
    {
        syvelinIGui3dSliderController s = t.GetComponent<syvelinGui3dSlider>().syvelinController;
        TunerWeekTests.Tap(s.item.transform.position + new Vector3(along * s.item.size.x, -0.5f * s.item.size.y));
    }

    // What a ray through the middle of the screen hits, up to its top object: the pop-up, while one is shown.
    internal static Transform Shown()
    {
        RaycastHit hit;
        Assert.True(Physics.Raycast(syvelin.Unity.Gui.System.mainCamera.camera.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f)), out hit));
        Transform t = hit.collider.transform;
        while (t.parent != null) {
            t = t.parent;
        }
        return t;
    }

    static syvelinGui3dEveRowHUEProController Row(RunningApp run, string reference) { return (syvelinGui3dEveRowHUEProController)run.Show(reference).baseGfx; }

    [Fact]
    public void PowerIntensityAndColourReachTheServer()
    {
        using (RunningApp run = new RunningApp()) {
            syvelinGui3dEveRowHUEProController row = Row(run, "hue_sofa");
            Assert.True(row.SwitchValue);
            Assert.Equal(0.8f, row.Brightness(), 2);
            TapButton(Control(row.transform, "_switch"));
            run.Until(() => ((Switch)run.Served("hue_sofa_power")).value == 0);
            TapSlider(Control(row.transform, "_brightness"), 0.25f);
            run.Until(() => Math.Abs(((Slider)run.Served("hue_sofa_intensity")).value - 0.25f) < 0.01f);
            TapButton(Control(row.transform, "_color"));
            TapButton(Control(Control(Shown(), "Sofa lamp"), "_preset4"));
            run.Until(() => ((RGBLight)run.Served("hue_sofa_color")).value == 0x00FF00u);
        }
    }

    [Fact]
    public void AColourFromTheServerShowsAtTheLightsIntensity()
    {
        using (RunningApp run = new RunningApp()) {
            syvelinGui3dEveRowHUEProController row = Row(run, "hue_sofa");
            run.FromServer("hue_sofa_color", 0x0000FFu);
            run.Until(() => Equals(new Color32(0, 0, 204, 0), (Color32)row.GetColor));
            run.FromServer("hue_sofa_intensity", 0.5f);
            run.Until(() => Equals(new Color32(0, 0, 128, 0), (Color32)row.GetColor));
            Assert.Equal(0.5f, row.Brightness(), 2);
        }
    }

    [Fact]
    public void WithoutAPowerNodeTheSwitchAsksTheLogicAndAWhiteLightHasNoColour()
    {
        using (RunningApp run = new RunningApp()) {
            syvelinGui3dEveRowHUEProController row = Row(run, "hue_desk");
            Assert.False(Control(row.transform, "_color").gameObject.activeSelf);
            TapButton(Control(row.transform, "_switch"));
            Func<Dictionary<string, object>> request = () => ((LogicDataTunnel)run.Served("logic")).json;
            run.Until(() => request() != null && Equals(request()["plugin"], "rgblight"));
            Assert.Equal("hue_desk_color", request()["componentreference"]);
            Dictionary<string, object> parameter = (Dictionary<string, object>)((List<object>)request()["parameters"])[0];
            Assert.Equal("switchValue", parameter["key"]);
            Assert.Equal("True", LogicDataTunnelProtocol.DecodeBase64((string)parameter["value"]));
        }
    }

    [Fact]
    public void APresetHeldTakesThePickedColourAndClosingLetsThePresetsGo()
    {
        using (RunningApp run = new RunningApp()) {
            syvelinGui3dEveRowHUEProController row = Row(run, "hue_sofa");
            TapButton(Control(row.transform, "_color"));
            Transform popUp = Shown();
            Transform picker = Control(popUp, "Sofa lamp");
            TapSlider(Control(picker, "_hue"), 0.5f);
            Base color = run.app.eve.scene.GetComponentByReference("hue_sofa_color");
            run.Until(() => ((RGBLight)color).value == 0x00CCCCu && !color.isWaitingResponse);
            Transform preset = Control(picker, "_preset0");
            TunerWeekTests.Touch(TunerWeekTests.Center(preset.GetComponent<syvelinGui3dButton>().syvelinController.item));
            EngineLoop.Frame(1.0f);
            TunerWeekTests.Release();
            run.Until(() => ((ColorPreset)run.Served("preset1")).value == 0x00CCCCu);
            TapButton(Control(popUp, "_close"));
            Assert.True(run.app.eve.scene.colorPresets.TrueForAll(p => p.onValueChangeCallback == null));
        }
    }

    [Fact]
    public void PopUpListsItsItemsOneBelowTheOther()
    {
        syvelinIGui3dEvePopUpProController popUp = msFactory.CreatePopUp();
        syvelinIGui3dButtonController first = syvelinGui3dSystem.Create3dButton().syvelinController, second = syvelinGui3dSystem.Create3dButton().syvelinController;
        first.item.size = second.item.size = new Vector3(5f, 1f);
        popUp.list.AddItem(first);
        popUp.list.AddItem(second);
        Assert.Equal(-msUtility.CalculateHeightRow(), first.item.transform.localPosition.y, 4);
        Assert.Equal(-msUtility.CalculateHeightRow() - 1f, second.item.transform.localPosition.y, 4);
    }

    [Theory]
    [InlineData(1.0f, 0.6f, 0.2f, 30.0f, 0.8f)]
    [InlineData(1.0f, 0.2f, 0.6f, 330.0f, 0.8f)]
    [InlineData(0.2f, 1.0f, 0.6f, 150.0f, 0.8f)]
    [InlineData(0.6f, 0.2f, 1.0f, 270.0f, 0.8f)]
    [InlineData(0.5f, 0.5f, 0.5f, 0.0f, 0.0f)]
    public void HSBColorTakesHueSaturationBrightnessAndGivesTheColourBack(float r, float g, float b, float degrees, float saturation)
    {
        HSBColor hsb = new HSBColor(new Color(r, g, b, 0.25f));
        Assert.Equal(degrees / 360.0f, hsb.h, 4);
        Assert.Equal(saturation, hsb.s, 4);
        Assert.Equal(Mathf.Max(r, Mathf.Max(g, b)), hsb.b);
        Assert.Equal((Color32)new Color(r, g, b, 0.25f), (Color32)hsb.ToColor());
    }

    [Fact]
    public void HSBColorBrightnessScalesTheColourAndAFullTurnIsRed()
    {
        HSBColor hsb = new HSBColor(new Color(1.0f, 0.5f, 0.0f));
        hsb.b = 0.5f;
        Assert.Equal((Color32)new Color(0.5f, 0.25f, 0.0f), (Color32)hsb.ToColor());
        hsb.h = 1.0f;
        Assert.Equal((Color32)new Color(0.5f, 0.0f, 0.0f), (Color32)hsb.ToColor());
        HSBColor black = new HSBColor(new Color(0.0f, 0.0f, 0.0f, 0.5f));
        Assert.Equal(new Color(0.0f, 0.0f, 0.0f, 0.5f), black.ToColor());
    }
}
