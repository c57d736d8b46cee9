/*
 * Checks the vertices, triangles and colours that the bar graph, border and canvas meshes build
 * from their size, scale and settings. Shapes run from a top-left corner at the origin, with x to
 * the right and y down, so a 2 by 1 size ends at (2, -1). The bar graph helper calls Init, sets
 * the size, then calls Rebuild and Update in that order. Each bar takes four vertices, so bar j
 * starts at vertex j × 4.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MeshTests
{
	static syvelinGui3dMeshBarGraph BarGraph(int bars)
	{
		var graph = new syvelinGui3dMeshBarGraph();
		graph.Init();
		graph.size = new Vector3(2f, 1f);
		graph.Rebuild(bars);
		graph.Update();
		return graph;
	}

	static float[] Alphas(syvelinGui3dMeshBarGraph graph)
	{
		Color[] c = graph.mesh.colors;
		// Reads one alpha per bar from its first vertex: 1 for a lit bar, 0.2 for an unlit one.
		return Enumerable.Range(0, graph.barsCount).Select(j => c[j * 4].a).ToArray();
	}

	[Fact]
	public void BarGraphFillsItsSizeAndLightsBarsUpToThePosition()
	{
		var graph = BarGraph(10);
		Vector3[] v = graph.mesh.vertices;
		Assert.Equal(40, v.Length);
		Assert.Equal(new Vector3(0f, 0f), v[0]);
		Assert.Equal(new Vector3(2f, -1f), v[39]);
		Assert.True(v[1].x < v[4].x);
		// Each bar is two triangles, so 10 bars give 40 vertices and 60 indices.
		Assert.Equal(60, graph.mesh.triangles.Length);

		graph.SetPosition(0.5f);
		// Position 0.5 of 10 bars lights the first five, and 0.2 lights two.
		Assert.Equal(new[] { 1f, 1f, 1f, 1f, 1f, .2f, .2f, .2f, .2f, .2f }, Alphas(graph));
		graph.SetPosition(0.2f);
		Assert.Equal(new[] { 1f, 1f, .2f, .2f, .2f, .2f, .2f, .2f, .2f, .2f }, Alphas(graph));
	}

	[Fact]
	public void BarGraphColoursItsBarsByRange()
	{
		var graph = BarGraph(10);
		Color[] c = graph.mesh.colors;
		Assert.Equal(new Color(0f, 1f, 0f, .2f), c[0]);
		Assert.Equal(new Color(1f, 0f, 0f, .2f), c[39]);
		Color orange = new Color32(255, 165, 0, 255);
		// The default colours run from green at the first bar to red at the last, with bar 7's
		// green between orange and yellow.
		Assert.InRange(c[7 * 4].g, orange.g, Color.yellow.g);

		graph.SetColors(new[] { Color.blue, Color.red }, new[] { 0f, 1f }, false);
		graph.Rebuild(3);
		// Going from blue to red over three bars, the middle bar (vertices 4 to 7) is half of
		// each.
		Assert.Equal(new Color(.5f, 0f, .5f, .2f), graph.mesh.colors[4]);

		graph.SetPosition(0.7f);
		graph.SetBarColor(Color.blue, 0);
		// Position 0.7 of 3 bars is 2.1 and lights two, and recolouring keeps those alphas.
		Assert.Equal(new[] { 1f, 1f, .2f }, Alphas(graph));
		graph.SetColors(new[] { Color.blue, Color.red }, new[] { 0f, 1f }, false);
		Assert.Equal(new[] { 1f, 1f, .2f }, Alphas(graph));
	}

	[Fact]
	public void EmptiedBarGraphKeepsItsPositionAndShowsItAgain()
	{
		var graph = BarGraph(10);
		graph.isEmpty = true;
		// While empty the mesh has no vertices, but the position set then is kept and shown once
		// isEmpty is cleared, without another Update.
		graph.SetPosition(0.3f);
		Assert.Empty(graph.mesh.vertices);
		graph.isEmpty = false;
		Assert.Equal(new Vector3(2f, -1f), graph.mesh.vertices[39]);
		Assert.Equal(new[] { 1f, 1f, 1f, .2f, .2f, .2f, .2f, .2f, .2f, .2f }, Alphas(graph));
	}

	[Fact]
	public void ScaledCircleBarGraphIsCentredInItsSize()
	{
		var graph = new syvelinGui3dMeshBarGraph();
		graph.Init();
		graph.size = new Vector3(2f, 1f);
		graph.scale = new Vector3(0.8f, 1f);
		graph.Rebuild(10, EBarGraphVisual.Circle);
		graph.Update();
		float[] x = graph.mesh.vertices.Select(v => v.x).ToArray();
		// Scaled to 0.8 of the width, the circle stays centred at x 1 and reaches between 1.5 and
		// 1.8.
		Assert.Equal(1f, (x.Min() + x.Max()) * 0.5f, 3);
		Assert.InRange(x.Max(), 1.5f, 1.8f);
	}

	[Fact]
	public void BorderVerticesFollowSizeAndThickness()
	{
		var border = new syvelinGui3dMeshBorder();
		border.Init(new GameObject("border"));
		border.size = new Vector3(2f, 1f);
		border.thickness = 0.1f;
		border.Update();
		Vector3[] v = border.mesh.vertices;
		// Even vertices form the outer ring at the size, and odd ones the inner ring set in by the
		// thickness.
		Assert.Equal(new[] { new Vector3(0f, 0f), new Vector3(2f, 0f), new Vector3(2f, -1f), new Vector3(0f, -1f) }, v.Where((_, i) => i % 2 == 0));
		Assert.Equal(new[] { new Vector3(.1f, -.1f), new Vector3(1.9f, -.1f), new Vector3(1.9f, -.9f), new Vector3(.1f, -.9f) }, v.Where((_, i) => i % 2 == 1));

		border.isInner = false;
		border.Update();
		v = border.mesh.vertices;
		// With isInner false the ring grows outward: the outer corners move out by 0.1 and the
		// inner ones sit on the size.
		Assert.Equal(new Vector3(-.1f, .1f), v[0]);
		Assert.Equal(new Vector3(0f, 0f), v[1]);
		Assert.Equal(new Vector3(2.1f, -1.1f), v[4]);

		border.isInner = true;
		border.scale = new Vector3(0.5f, 0.5f, 1f);
		border.Update();
		v = border.mesh.vertices;
		// Scale 0.5 shrinks the border about the centre of the 2 by 1 size, to a 1 by 0.5
		// rectangle starting at (0.5, -0.25).
		Assert.Equal(new Vector3(.5f, -.25f), v[0]);
		Assert.Equal(new Vector3(1.5f, -.75f), v[4]);
	}

	[Fact]
	public void BorderRoundsOnlyTheMaskedCorners()
	{
		var border = new syvelinGui3dMeshBorder();
		border.Init(new GameObject("border"));
		border.size = new Vector3(2f, 1f);
		border.cornerRadius = 0.25f;
		border.cornerResolution = 4;
		border.cornerMask = 1;
		border.Update();
		Vector3[] v = border.mesh.vertices;
		// Mask 1 rounds only the top-left corner. Resolution 4 gives 5 arc points at radius 0.25
		// around (0.25, -0.25), the other corners one point each, with two vertices per point.
		Assert.Equal((5 + 3) * 2, v.Length);
		for (int i = 0; i < 5; i++)
			Assert.Equal(0.25f, (v[i * 2] - new Vector3(.25f, -.25f)).magnitude, 4);
		Assert.Equal(new Vector3(0f, -.25f), v[0]);
		Assert.Equal(new Vector3(.25f, 0f), v[8]);
		// The arc runs from (0, -0.25) to (0.25, 0), and the next outer point is the square
		// top-right corner.
		Assert.Equal(new Vector3(2f, 0f), v[10]);
	}

	[Fact]
	public void CanvasSetsUpItsRectTransform()
	{
		var canvas = new syvelinGui3dMeshCanvas();
		var obj = new GameObject("canvas");
		canvas.Init(obj);
		Assert.Same(obj.transform, canvas.rectTransform);
		// The canvas takes the object's own transform as its rect transform, pivoted at the
		// top-left.
		Assert.Equal(new Vector2(0f, 1f), canvas.rectTransform.pivot);
	}
}
