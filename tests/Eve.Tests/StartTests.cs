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

            EveServerProcess.Until(() => app.logicPing.IsLogicActive, () => EngineLoop.Frame());
            Assert.Equal("2018.6.1", app.logicPing.LogicVersion);
            UnityEngine.Object.Destroy(go);
            EngineLoop.Frame();
            File.Delete(settings);
        }
    }
}
