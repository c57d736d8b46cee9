using System;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class StartTests : IDisposable
{
    public void Dispose()
    {
        EngineLoop.Reset();
    }

    [Fact]
    public void StartConnectsLoadsTheSceneAndPingsTheLogic()
    {
        using (EveServerProcess server = new EveServerProcess()) {
            string settings = Path.GetTempFileName();
            File.WriteAllText(settings, "{\"ip\":\"127.0.0.1\",\"port\":\"" + server.port + "\",\"user\":\"admin\",\"password\":\"admin\",\"displayOrientation\":\"Portrait\"}");
            GameObject go = new GameObject("msAppController");
            msAppController app = go.AddComponent<msAppController>();
            app.settingsFile = settings;

            EngineLoop.Frame();
            Assert.NotNull(app.eve.scene.GetComponentByReference("145"));
            Assert.NotNull(go.GetComponent<msScreenUpdater>());
            IBaseMVController first = app.sceneController.controllers[0];
            Assert.Equal("image_logo", first.referenceID);
            syvelinGui3dEveImageProController image = (syvelinGui3dEveImageProController)first.baseGfx;
            Assert.Equal("logo", image.image.name);
            Assert.Equal(1, image.image.width);
            Assert.Equal(new Color32(255, 140, 0, 255), (Color32)image.imageColor);
            Assert.Equal(msScreen.AppWidth, image.item.size.x);

            EveServerProcess.Until(() => app.logicPing.IsLogicActive, () => EngineLoop.Frame());
            Assert.Equal("2018.6.1", app.logicPing.LogicVersion);
            UnityEngine.Object.Destroy(go);
            EngineLoop.Frame();
            File.Delete(settings);
        }
    }

    [Fact]
    public void ResourcesGiveOneTexturePerIdUntilDestroyed()
    {
        syvelin.Unity.ResourcesManager resources = new syvelin.Unity.ResourcesManager();
        Texture2D icon = resources.GetTexture2D("light_on");
        Assert.Same(icon, resources.GetTexture2D("light_on"));
        Assert.Equal("light_on", icon.name);
        Assert.NotSame(icon, resources.GetTexture2D("light_off"));
        resources.DestoryTexture2D(resources.GetTexture2DKey(icon));
        Assert.NotSame(icon, resources.GetTexture2D("light_on"));
    }
}
