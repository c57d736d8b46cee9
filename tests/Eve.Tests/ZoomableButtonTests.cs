/*
 * Checks that a zoomable 3D button sizes and places its children and follows touch drags; each
 * test resets the world and feeds input through shared touch helpers.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in one xUnit collection never run in parallel, so their world resets don't overlap.
/// </summary>
[Collection("Engine")]
public class ZoomableButtonTests
{
	class Host : MonoBehaviour { }

	public ZoomableButtonTests() { TunerWeekTests.NewWorld(); }

	static syvelinGui3dEveZoomableButtonProController Zoomable()
	{
		var go = new GameObject("zoomable");
		go.AddComponent<BoxCollider>();
		var z = new syvelinGui3dEveZoomableButtonProController();
		z.onAwake(go.AddComponent<Host>());
		z.item.size = new Vector3(4f, 2f);
		return z;
	}

	static syvelinIGui3dButtonController Button() { return syvelinGui3dSystem.Create3dButton().syvelinController; }

	[Fact]
	public void ChildrenFillTheButtonOrFollowTheirMappedPlace()
	{
		var z = Zoomable();
		var fill = Button();
		z.addChildren(fill);
		Assert.Same(z.item.transform, fill.item.transform.parent);
		Assert.Equal(new Vector3(4f, 2f), fill.item.size);
		// An unmapped child takes the parent's full size and sits just in front of it, at z −0.01.
		Assert.Equal(new Vector3(0f, 0f, -0.01f), fill.item.transform.localPosition);

		var map = Zoomable();
		var mapped = Button();
		map.addChildren(mapped, new Vector3(0.25f, 0.5f, -0.02f), new Vector2(0.5f, 0.25f));
		// On a 4×2 button, place (0.25, 0.5) gives x 0.25·4 = 1 and y −0.5·2 = −1, and size (0.5,
		// 0.25) gives 2×0.5.
		Assert.Equal(new Vector3(1f, -1f, -0.02f), mapped.item.transform.localPosition);
		Assert.Equal(new Vector3(2f, 0.5f), mapped.item.size);
		map.item.size = new Vector3(8f, 4f);
		Assert.Equal(new Vector3(2f, -2f, -0.02f), mapped.item.transform.localPosition);
		Assert.Equal(new Vector3(4f, 1f), mapped.item.size);
	}

	[Fact]
	public void DragMovesTheButtonEvenOffItsFormerPlace()
	{
		var z = Zoomable();
		z.item.transform.position = new Vector3(-2f, 1f, 0.5f);
		TunerWeekTests.Touch(new Vector3(-1.5f, 0.5f));
		// Moving the touch by (3, −2) takes the button from (−2, 1) to (1, −1), with z unchanged.
		TunerWeekTests.Touch(new Vector3(1.5f, -1.5f));
		Assert.Equal(new Vector3(1f, -1f, 0.5f), z.item.transform.position);
		TunerWeekTests.Touch(new Vector3(2.5f, -2f));
		TunerWeekTests.Release();
		Assert.Equal(new Vector3(2f, -1.5f, 0.5f), z.item.transform.position);

		// With gestures off, the drag below leaves the position unchanged.
		z.isZoomableAreaGesturable = false;
		TunerWeekTests.Touch(new Vector3(3f, -2f));
		TunerWeekTests.Touch(new Vector3(0f, 0f));
		TunerWeekTests.Release();
		Assert.Equal(new Vector3(2f, -1.5f, 0.5f), z.item.transform.position);
	}
}
