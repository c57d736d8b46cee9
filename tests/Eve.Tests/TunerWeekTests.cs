/*
 * Drives the week tuner with touches made up in Input: tapping days and hour sliders, edit mode
 * that gives hours to several days, and copy and paste through the message box. The 168 values are
 * seven days of 24 hours, stored in slot day × 24 + hour. Setting week[i] = i × 0.5 makes every
 * slot distinct. The touch helpers here are also used by the other engine tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class TunerWeekTests
{
	static readonly float[] week = Enumerable.Range(0, 168).Select(i => i * 0.5f).ToArray();

	// A fresh world with a new selection manager.
	public TunerWeekTests() { NewWorld(); }

	internal static void NewWorld()
	{
		// The frame lets the destroy take effect before the engine loop is reset.
		Object.Destroy(syvelinGui3dSystem.mainSelectionManager.gameObject);
		EngineLoop.Frame();
		EngineLoop.Reset();
	}

	// One frame with the finger at a world point, through the main camera.
	internal static void Touch(Vector3 world)
	{
		Camera c = syvelin.Unity.Gui.System.mainCamera.camera;
		// World units become pixels at Screen.height / (2 × orthographicSize), e.g. 1920 / (2 × 5)
		// = 192 per unit for a size of 5; half the screen is added because touch positions start
		// at the bottom left.
		Vector3 p = (world - c.transform.position) * (Screen.height / (2f * c.orthographicSize));
		Input.touches = new[] { new UnityEngine.Touch { position = new Vector2(p.x + Screen.width * 0.5f, p.y + Screen.height * 0.5f) } };
		EngineLoop.Frame();
	}

	internal static void Release() { Input.touches = new UnityEngine.Touch[0]; EngineLoop.Frame(); }
	internal static void Tap(Vector3 world) { Touch(world); Release(); }
	/// <summary>
	/// An item's position is its top left corner, so the centre is half its size right and half
	/// down.
	/// </summary>
	internal static Vector3 Center(syvelinIGui3dItem item) { return item.transform.position + new Vector3(item.size.x, -item.size.y) * 0.5f; }

	internal static Transform Child(Transform t, string name) { return t.Cast<Transform>().FirstOrDefault(c => c.name == name); }

	static syvelinIGui3dItem Day(syvelinGui3dTunerWeekController t, string name) { return Child(t.item.transform, name).GetComponent<syvelinGui3dButton>().syvelinController.item; }

	static syvelinIGui3dSliderController Hour(syvelinGui3dTunerWeekController t, string name) { return Child(t.item.transform, name).GetComponent<syvelinGui3dSlider>().syvelinController; }

	// Taps a point along a (turned) hour slider.
	static void TapHour(syvelinIGui3dSliderController h, float along)
	{
		// The point is taken in the slider's own axes and then turned, so it hits a rotated
		// slider; along 0.75 is expected to give 75.
		Tap(h.item.transform.position + h.item.transform.rotation * new Vector3(along * h.item.size.x, -0.5f * h.item.size.y));
	}

	static void Answer(string button)
	{
		Transform box = Child(syvelin.Unity.Gui.System.mainCamera.camera.transform, "_messageBox");
		Tap(Center(Child(box, button).GetComponent<syvelinGui3dButton>().syvelinController.item));
	}

	static syvelinGui3dTunerWeekController Tuner(float y)
	{
		var go = new GameObject("tuner" + y);
		go.AddComponent<BoxCollider>();
		var t = new syvelinGui3dTunerWeekController();
		t.onAwake(go);
		go.transform.position = new Vector3(-2.5f, y);
		// At x -2.5 with width 5 the tuner is centred on x 0; Monday is selected first.
		t.item.size = new Vector3(5f, 4f);
		t.SetData(week);
		t.SelectDay(0);
		return t;
	}

	[Fact]
	public void TappedDayShowsItsHoursAndATappedSliderSetsItsHour()
	{
		var t = Tuner(2f);
		Tap(Center(Day(t, "_tuesday")));
		Assert.Equal(syvelinGui3dSystem.skin.selectionColor, Day(t, "_tuesday").mesh.color);
		Assert.Equal(syvelinGui3dSystem.backgroundColor, Day(t, "_monday").mesh.color);
		var h5 = Hour(t, "05");
		Assert.Equal(week[24 + 5], h5.value);

		TapHour(h5, 0.75f);
		Assert.Equal(75f, h5.value);
		Assert.Equal(75f, t.hoursWeekValues[24 + 5]);
		// Only Tuesday's slot 29 changes; Monday's slot 5 keeps 2.5.
		Assert.Equal(week[5], t.hoursWeekValues[5]);
	}

	[Fact]
	public void EditModeGivesTheHoursToEverySelectedDay()
	{
		var t = Tuner(2f);
		Tap(Center(t.btnEdit.item));
		Tap(Center(Day(t, "_wednesday")));
		TapHour(Hour(t, "05"), 0.25f);
		Tap(Center(t.btnEdit.item));

		Assert.False(t.edit);
		Assert.Equal(25f, t.hoursWeekValues[5]);
		// Monday, selected from the start, and Wednesday both get 25 at hour 5, in slots 5 and 53.
		Assert.Equal(25f, t.hoursWeekValues[48 + 5]);
		Assert.Equal(week[0], t.hoursWeekValues[48]);
		Assert.Equal(week[24 + 5], t.hoursWeekValues[24 + 5]);
	}

	[Fact]
	public void HoursGoToTheShownDayOnlyAndADayLeftOutOfEditingKeepsItsOwn()
	{
		var t = Tuner(2f);
		// GetDay(3) leaves Monday shown: the tap below lands in slot 5, and Thursday's slot 77
		// keeps its value.
		t.GetDay(3);
		TapHour(Hour(t, "05"), 0.75f);
		Assert.Equal(75f, t.hoursWeekValues[5]);
		Assert.Equal(week[72 + 5], t.hoursWeekValues[72 + 5]);

		Tap(Center(t.btnEdit.item));
		Tap(Center(Day(t, "_wednesday")));
		// The second tap takes Wednesday out of the selection again.
		Tap(Center(Day(t, "_wednesday")));
		TapHour(Hour(t, "05"), 0.25f);
		Tap(Center(t.btnEdit.item));
		Assert.Equal(25f, t.hoursWeekValues[5]);
		Assert.Equal(week[48 + 5], t.hoursWeekValues[48 + 5]);
		Assert.Equal(syvelinGui3dSystem.skin.selectionColor, Day(t, "_monday").mesh.color);
	}

	[Fact]
	public void CopiedTunerIsPastedThroughTheMessageBox()
	{
		var a = Tuner(2f);
		var b = Tuner(-2.5f);
		b.SetData(new float[168]);
		Tap(Center(a.btnCopy.item));
		Answer("_button0");
		Tap(Center(b.btnPaste.item));
		Answer("_button0");

		Assert.Equal(week, b.hoursWeekValues);
		Assert.Equal(week[5], Hour(b, "05").value);
		Assert.Null(Child(syvelin.Unity.Gui.System.mainCamera.camera.transform, "_messageBox"));
	}

	[Fact]
	public void CancelledCopyLeavesNothingToPaste()
	{
		var a = Tuner(2f);
		var b = Tuner(-2.5f);
		Tap(Center(a.btnCopy.item));
		Answer("_button2");
		Tap(Center(b.btnPaste.item));

		// Cancelling leaves sourceCopy null, so the paste opens no message box.
		Assert.Null(syvelinGui3dTunerWeekController.sourceCopy);
		Assert.Null(Child(syvelin.Unity.Gui.System.mainCamera.camera.transform, "_messageBox"));
	}
}
