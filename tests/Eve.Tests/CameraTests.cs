/*
 * Checks the app's IP camera streams from end to end: a scene row whose frames advance, a second
 * view and a zoomable pop-up that share the row's texture, a stream that stops only when no item
 * shows it any more, a refused connection that gets logged, and two streams on separate ports. The
 * app's console output goes into a StringWriter, so tests can wait for a log line or rule one out.
 * Dispose puts the console back and calls MediaStreamManager.Clean, so streams do not carry over
 * into the next test.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The xUnit "Engine" collection keeps this class from running in parallel with other classes in
/// it, since Console, Time and Screen are process-wide statics.
/// </summary>
[Collection("Engine")]
public class CameraTests : IDisposable
{
	/// <summary>
	/// Everything written to Console.Out and Console.Error during a test; tests search it for
	/// stream messages.
	/// </summary>
	readonly StringWriter log = new StringWriter();
	readonly TextWriter output = Console.Out, errors = Console.Error;

	// A fresh world, with the app's log kept.
	public CameraTests()
	{
		TunerWeekTests.NewWorld();
		Console.SetOut(log);
		Console.SetError(log);
	}

	public void Dispose()
	{
		Console.SetOut(output);
		Console.SetError(errors);
		MediaStreamManager.Clean();
	}

	// The number of the stand-in's frame that the camera shows, 0 before the first.
	static int Frame(syvelinIGui3dBaseController camera)
	{
		Texture2D frame = camera.item.mesh.texture;
		// Texture2D keeps the bytes it was loaded with and EncodeToPNG returns them, so the served
		// frame's bytes are read as ASCII and searched for their label: bytes holding "frame 12"
		// give 12, and no texture or no label gives 0.
		Match m = Regex.Match(frame == null ? "" : Encoding.ASCII.GetString(frame.EncodeToPNG()), "frame ([0-9]+)");
		return m.Success ? int.Parse(m.Groups[1].Value) : 0;
	}

	// The live camera row of the sample scene's first page, as a scene controller shows it.
	static syvelinIGui3dEveIPCameraProController Row(msSceneController scene)
	{
		// List.Find gives null when no controller has that reference, and the cast throws when the
		// controller is of another type, so either way the test stops with an exception here.
		return ((ipCameraImageMVController)scene.controllers.Find(c => c.referenceID == "camera_garden_live")).IpCameraGfx;
	}

	// Taps the row and returns the camera of the pop-up that opens, at the middle of the screen.
	static syvelinGui3dEveIPCameraProController OpenPopUp(syvelinIGui3dEveIPCameraProController row)
	{
		TunerWeekTests.Tap(TunerWeekTests.Center(row.item));
		RaycastHit hit;
		// The pop-up is expected in front at the middle of the screen; Raycast's result is
		// ignored, so a miss leaves hit.collider null and the next line throws.
		Physics.Raycast(syvelin.Unity.Gui.System.mainCamera.camera.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f)), out hit);
		return hit.collider.GetComponent<syvelinGui3dEveIPCameraProController>();
	}

	[Fact]
	public void CameraRowShowsFramesAndASecondRowSharesItsStream()
	{
		using (RunningApp run = new RunningApp()) {
			syvelinIGui3dEveIPCameraProController row = Row(run.app.sceneController);
			run.Until(() => Frame(row) > 0);
			int first = Frame(row);
			// Waiting for a different frame number shows that the stream keeps loading new frames
			// rather than holding a single one.
			run.Until(() => Frame(row) != first);
			// 320 is the width LoadImage read from the header of the served image.
			Assert.Equal(320, row.item.mesh.texture.width);
			syvelin.Eden.SceneGraph.Base node = run.app.eve.scene.GetComponentByReference("camera_garden_live");
			node.SetValue("on");
			// Waits until the node no longer awaits a response and the server's copy of the node
			// reports "on".
			run.Until(() => !node.isWaitingResponse && "on".Equals(run.Served("camera_garden_live").GetValueForDispatch()));

			// A second scene controller on the same page builds its own row for the same URL.
			msSceneController second = new msSceneController(run.app.eve);
			second.ShowNode(run.app.sceneController.currentNode);
			syvelinIGui3dEveIPCameraProController other = Row(second);
			run.Until(() => Frame(other) > 0);
			// Assert.Same needs the very same texture object, so both rows are fed by one stream.
			Assert.Same(row.item.mesh.texture, other.item.mesh.texture);
		}
	}

	[Fact]
	public void ZoomablePopUpOpensAndShowsTheSameStream()
	{
		using (RunningApp run = new RunningApp()) {
			syvelinIGui3dEveIPCameraProController row = Row(run.app.sceneController);
			syvelinGui3dEveIPCameraProController shown = OpenPopUp(row);
			// The tapped row and the pop-up's camera are different controllers; the pop-up
			// controller sits two transforms above the camera's item and carries the node's title.
			Assert.NotSame(row, shown);
			Assert.Equal("Garden camera live", shown.item.transform.parent.parent.GetComponent<syvelinGui3dEvePopUpProController>().title);
			run.Until(() => Frame(shown) > 0);
			Assert.Same(row.item.mesh.texture, shown.item.mesh.texture);
		}
	}

	[Fact]
	public void StreamWithNoItemsLeftIsDestroyed()
	{
		using (RunningApp run = new RunningApp()) {
			syvelinIGui3dEveIPCameraProController row = Row(run.app.sceneController);
			syvelinGui3dEveIPCameraProController shown = OpenPopUp(row);
			run.Until(() => Frame(shown) > 0);
			// Closing the pop-up still leaves the row on the stream, so once a newer frame reaches
			// the row the log must not hold the stop message.
			shown.item.transform.parent.parent.GetComponent<syvelinGui3dEvePopUpProController>().ClosePopUp(true);
			int seen = Frame(row);
			run.Until(() => Frame(row) != seen);
			Assert.DoesNotContain("garden.mjpg stopped", log.ToString());

			// Showing the second page removes the last item on the garden stream, which must then
			// be stopped and logged.
			run.app.sceneController.ShowNode(run.app.eve.scene.pages[1]);
			run.Until(() => log.ToString().Contains("garden.mjpg stopped"));
		}
	}

	[Fact]
	public void UnreachableUrlIsReported()
	{
		// No RunningApp here: a bare host object carries the manager, and engine frames are pumped
		// by hand until the error line appears.
		new GameObject("host").AddComponent<MediaStreamManager>();
		syvelinIGui3dEveIPCameraProController camera = msFactory.CreateIPCamera("Camera");
		// Port 1 on the loopback address is expected to have no listener, so the connection is
		// refused.
		MediaStreamManager.AddStreaming("http://127.0.0.1:1/garden.mjpg", "", camera);
		EveServerProcess.Until(() => log.ToString().Contains("Error: [VideoStreaming] http://127.0.0.1:1/garden.mjpg: Connection refused"), () => EngineLoop.Frame());
		// No frame ever arrived, so the camera still has no texture.
		Assert.Null(camera.item.mesh.texture);
	}

	[Fact]
	public void TwoCamerasOnTwoPortsOfOneSceneBothGetFrames()
	{
		// Binding to port 0 lets the OS pick two free ports; the listeners are stopped again so
		// the server process can take those ports for the two camera URLs.
		TcpListener[] free = { new TcpListener(IPAddress.Loopback, 0), new TcpListener(IPAddress.Loopback, 0) };
		string[] urls = new string[2];
		for (int i = 0; i < 2; i++) {
			free[i].Start();
			urls[i] = "http://127.0.0.1:" + ((IPEndPoint)free[i].LocalEndpoint).Port + "/camera" + i + ".mjpg";
		}
		free[0].Stop();
		free[1].Stop();
		string scene = Path.GetTempFileName();
		// A minimal scene: one page with two IPCameraImage nodes, one per URL, for the server
		// process started below.
		File.WriteAllText(scene, "{\"pages\":[{\"type\":\"Page\",\"reference\":\"page\",\"children\":[{\"type\":\"IPCameraImage\",\"reference\":\"a\",\"url\":\"" + urls[0]
			+ "\"},{\"type\":\"IPCameraImage\",\"reference\":\"b\",\"url\":\"" + urls[1] + "\"}]}]}");
		using (new EveServerProcess(scene)) {
			new GameObject("host").AddComponent<MediaStreamManager>();
			syvelinIGui3dEveIPCameraProController a = msFactory.CreateIPCamera("A"), b = msFactory.CreateIPCamera("B");
			MediaStreamManager.AddStreaming(urls[0], "", a);
			MediaStreamManager.AddStreaming(urls[1], "", b);
			// Both cameras must show a frame, so two streams of one scene on different ports run
			// side by side.
			EveServerProcess.Until(() => Frame(a) > 0 && Frame(b) > 0, () => EngineLoop.Frame());
		}
		// Deleted only after the server process is disposed, which is when it stops using the
		// scene file.
		File.Delete(scene);
	}
}
