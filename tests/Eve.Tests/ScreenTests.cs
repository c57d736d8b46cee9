/*
 * Checks msScreen's conversions between its own orientations and Unity's, and what setting an
 * orientation does to Screen. It also checks that msScreenUpdater reports a changed screen.
 * Dispose puts back the static callbacks, the map style and a 1080 by 1920 portrait screen, since
 * these outlive each test.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ScreenTests : IDisposable
{
	public void Dispose()
	{
		msScreen.onAppHeigthChange = null;
		msScreen.onScreenOrientationChange = null;
		msScreen.IsMapStyle = false;
		Screen.width = 1080;
		Screen.height = 1920;
		Screen.orientation = ScreenOrientation.Portrait;
		EngineLoop.Reset();
	}

	[Fact]
	public void MapsAndSetsOrientations()
	{
		Assert.Equal(EMsScreenOrientation.LandscapeLeft, msScreen.ToEMsScreenOrientation(ScreenOrientation.LandscapeLeft));
		// Both a number in a string and a name are accepted.
		Assert.Equal(EMsScreenOrientation.LandscapeRight, msScreen.ToEMsScreenOrientation("2"));
		Assert.Equal(EMsScreenOrientation.PortraitUpsideDown, msScreen.ToEMsScreenOrientation("PortraitUpsideDown"));
		Assert.Equal(ScreenOrientation.Unknown, msScreen.ToUnityScreenOrientation(EMsScreenOrientation.Eve));

		msScreen.Init(EMsScreenOrientation.LandscapeRight, true);
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
		Assert.False(Screen.autorotateToPortrait);
		Assert.True(msScreen.IsForced);

		msScreen.SetOrientation(EMsScreenOrientation.Eve);
		Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
		Assert.False(Screen.autorotateToLandscapeLeft);

		// Map style allows landscape rotation even when portrait is asked for.
		msScreen.IsMapStyle = true;
		msScreen.SetOrientation(EMsScreenOrientation.Portrait);
		Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
		Assert.True(Screen.autorotateToLandscapeLeft);
	}

	[Fact]
	public void UpdaterGivesNoticeWhenTheScreenChanges()
	{
		float height = 0;
		EMsScreenOrientation orientation = EMsScreenOrientation.Unknown;
		int notices = 0;
		msScreen.onAppHeigthChange = h => { height = h; notices++; };
		msScreen.onScreenOrientationChange = o => orientation = o;
		new GameObject("screen").AddComponent<msScreenUpdater>();

		// The first frame gives no notice, as nothing has changed yet.
		EngineLoop.Frame();
		Assert.Equal(0, notices);

		Screen.width = 1920;
		Screen.height = 1080;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		EngineLoop.Frame();
		EngineLoop.Frame();
		Assert.Equal(1, notices);
		// The reported height is the camera's visible height, twice its orthographic size.
		Assert.Equal(2 * syvelin.Unity.Gui.System.mainCamera.camera.orthographicSize, height, 4);
		Assert.Equal(EMsScreenOrientation.LandscapeLeft, orientation);
	}
}
