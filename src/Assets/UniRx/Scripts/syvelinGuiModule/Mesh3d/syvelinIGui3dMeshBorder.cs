using UnityEngine;

public interface syvelinIGui3dMeshBorder
{
	GameObject				gameObject			{ get; }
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
	Mesh					mesh				{ get; }
	int						cornerMask			{ get; set; }
	int						cornerResolution	{ get; set; }
	float					cornerRadius		{ get; set; }
	bool					isInner				{ get; set; }
	float					thickness			{ get; set; }
	int						fade				{ get; set; }

	void Init(GameObject oObj);
	void Term();
	void Update();
}
