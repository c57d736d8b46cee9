/*
 * Turns a supplied GameObject into a UI canvas. Init adds Canvas, CanvasScaler and
 * GraphicRaycaster and stretches the RectTransform over its parent with a top-left pivot. Term and
 * Update do nothing.
 */
using UnityEngine;


public class syvelinGui3dMeshCanvas : syvelinIGui3dMeshCanvas
{
    public GameObject				gameObject					{ get { return _canvas.gameObject; } }
    public Canvas					canvas						{ get { return _canvas; } }
    public RectTransform			rectTransform				{ get { return _rectTransform; } }



    private                			RectTransform				_rectTransform;
    private							Canvas						_canvas;
    private                         UnityEngine.UI.CanvasScaler _canvasScaler;
    private                         UnityEngine.UI.GraphicRaycaster _graphicRaycaster;

    public syvelinGui3dMeshCanvas()
	{
	}
    public void Init(GameObject oObj)
    {
        _canvas						                = oObj.AddComponent<Canvas>();
        _canvasScaler                               = oObj.AddComponent<UnityEngine.UI.CanvasScaler>();
        _graphicRaycaster                           = oObj.AddComponent<UnityEngine.UI.GraphicRaycaster>();
        _rectTransform								= _canvas.GetComponent<RectTransform>();
		_rectTransform.anchorMin 					= Vector2.zero;
		_rectTransform.anchorMax 					= Vector2.one;
		_rectTransform.pivot 						= new Vector2(0f, 1f);
		// With stretched anchors, sizeDelta adds to the parent's size, so the rect is one unit
		// wider and taller than the parent.
		_rectTransform.sizeDelta 					= new Vector2(1f, 1f);
    }
    public void Term()
    {
    }
	public void Update()
	{
	}
}
