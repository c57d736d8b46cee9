using UnityEngine;

public interface syvelinIGui3dMeshCanvas
{
	GameObject				gameObject			{ get; }
	Canvas					canvas				{ get; }
	RectTransform			rectTransform		{ get; }

	void Init(GameObject oObj);
	void Term();
	void Update();
}
