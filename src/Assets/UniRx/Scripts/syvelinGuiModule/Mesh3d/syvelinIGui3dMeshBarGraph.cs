using UnityEngine;

public interface syvelinIGui3dMeshBarGraph
{
	GameObject				gameObject			{ get; }
	Transform				transform			{ get; }
	Vector3					size				{ get; set; }
	Vector3					scale				{ get; set; }
	bool					isTrasparent		{ get; set; }
	bool					isEmpty				{ get; set; }
	Color					color				{ get; set; }
	Color					alphaColor			{ get; set; }
	Color					maskColor			{ get; set; }
	float					maskColorWeight		{ get; set; }
	float					transparency		{ get; set; }
	Vector2[]				uv					{ get; set; }
	Vector2[]				uv1					{ get; set; }
	Texture2D				texture				{ get; set; }
	WebCamTexture			textureWebCam		{ get; set; }
	RenderTexture			textureRender		{ get; set; }
	Vector2					textureSize			{ get; set; }
	Vector2					textureOffset		{ get; set; }
	EBarGraphVisual			eMode				{ get; }
	EBarGraphOrientation	eOrientation		{ get; }
	int						barsCount			{ get; }
	float					barCircleSpace		{ get; set; }
	float					barCircleSize		{ get; set; }
	Mesh					mesh				{ get; }

	void Init();
	void Term();
	void Rebuild(int nBars, EBarGraphVisual eMode = EBarGraphVisual.Square, EBarGraphOrientation eOrientation = EBarGraphOrientation.Horizontal);
	void SetAlpha(float min, float max);
	void SetBarColor(Color color, int startBar);
	void SetPosition(float position);
	void SetDefaultColors();
	void SetColors(Color[] colors, float[] ranges, bool average = true);
	void Update();
}
