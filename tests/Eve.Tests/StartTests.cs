/*
 * Starts the app against the server process and checks the loaded scene, the screen updater, the
 * first row as the logo image and the logic ping. It also checks that ResourcesManager caches one
 * texture per id.
 */
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class StartTests
{
    [Fact]
    public void StartConnectsLoadsTheSceneAndPingsTheLogic()
    {
        using (RunningApp run = new RunningApp()) {
            msAppController app = run.app;
            Assert.NotNull(app.eve.scene.GetComponentByReference("145"));
            Assert.NotNull(app.GetComponent<msScreenUpdater>());
            IBaseMVController first = app.sceneController.controllers[0];
            Assert.Equal("image_logo", first.referenceID);
            syvelinGui3dEveImageProController image = (syvelinGui3dEveImageProController)first.baseGfx;
            Assert.Equal("logo", image.image.name);
            Assert.Equal(1, image.image.width);
            Assert.Equal(new Color32(255, 140, 0, 255), (Color32)image.imageColor);
            // The logo row spans the whole app width.
            Assert.Equal(msScreen.AppWidth, image.item.size.x);

            // The logic ping answers later, so frames run until it reports the logic active.
            run.Until(() => app.logicPing.IsLogicActive);
            Assert.Equal("2018.6.1", app.logicPing.LogicVersion);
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
        // After DestoryTexture2D the same id yields a new texture.
        Assert.NotSame(icon, resources.GetTexture2D("light_on"));
    }
}
