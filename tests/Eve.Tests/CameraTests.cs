using System;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class CameraTests : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter output = Console.Out, errors = Console.Error;

	// A fresh world hosting MediaStreamManager, with the app's log kept.
	public CameraTests()
	{
		TunerWeekTests.NewWorld();
		new GameObject("host").AddComponent<MediaStreamManager>();
		Console.SetOut(log);
		Console.SetError(log);
	}

	public void Dispose()
	{
		Console.SetOut(output);
		Console.SetError(errors);
		MediaStreamManager.Clean();
	}

	static syvelinGui3dEveIPCameraProController Camera()
	{
		return new GameObject("camera").AddComponent<syvelinGui3dEveIPCameraProController>();
	}

	[Fact]
	public void StreamWithNoItemsLeftIsDestroyed()
	{
		syvelinGui3dEveIPCameraProController a = Camera(), b = Camera();
		MediaStreamManager.AddStreaming("http://127.0.0.1:1/left.jpg", "", a);
		MediaStreamManager.AddStreaming("http://127.0.0.1:1/left.jpg", "", b);
		UnityEngine.Object.Destroy(a.gameObject);
		EngineLoop.Frame();
		EngineLoop.Frame();
		Assert.DoesNotContain("left.jpg stopped", log.ToString());
		UnityEngine.Object.Destroy(b.gameObject);
		EngineLoop.Frame();
		EngineLoop.Frame();
		Assert.Contains("left.jpg stopped", log.ToString());
	}

	[Fact]
	public void UnreachableUrlIsReported()
	{
		syvelinGui3dEveIPCameraProController a = Camera();
		MediaStreamManager.AddStreaming("http://127.0.0.1:1/garden.jpg", "", a);
		EveServerProcess.Until(() => log.ToString().Contains("Error: [VideoStreaming] http://127.0.0.1:1/garden.jpg: Connection refused"), () => EngineLoop.Frame());
		Assert.Null(a.item.mesh.texture);
	}
}
