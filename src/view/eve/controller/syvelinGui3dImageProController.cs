/*
 * Draws an image mesh on a background item, with a text item on top. onAwake builds all three on
 * the host's GameObject, and onDestroy tears down the mesh and the item. Setting image, imageColor
 * or letterBox draws nothing until Update runs, which a size change also triggers.
 */
using UnityEngine;

//! An item showing an image, tinted by imageColor, stretched over the item or letter-boxed (its aspect kept, centred).
public class syvelinGui3dImageProController : syvelinIGui3dBaseController
{
    private syvelinGui3dItem _baseItem;
    private syvelinGui3dMeshText _textItem;
    private syvelinGui3dMeshBorder _imageMesh = new syvelinGui3dMeshBorder();
    private GameObject _imageObj;
    private Texture2D _image;
    private Color _imageColor = Color.white;
    private bool _letterBox;

    #region Properties
    public syvelinIGui3dItem item { get { return _baseItem; } }
    public syvelinIGui3dMeshText text { get { return _textItem; } }
    public float zHeight { get { return 0.0f; } }
    public Texture2D image { get { return _image; } set { _image = value; } }
    public Color imageColor { get { return _imageColor; } set { _imageColor = value; } }
    public bool letterBox { get { return _letterBox; } set { _letterBox = value; } }
    #endregion

    #region Methods
    public void onAwake(MonoBehaviour behaviour)
    {
        GameObject oObj = behaviour.gameObject;
        _baseItem = new syvelinGui3dItem();
        // The host object must carry a BoxCollider, which Init receives.
        _baseItem.Init(oObj, oObj.GetComponent<BoxCollider>(), this);
        _baseItem.onSizeChangedCallback += onSizeChanged;
        _baseItem.mesh.color = syvelinGui3dSystem.backgroundColor;
        _imageObj = new GameObject("_image");
        _imageObj.transform.parent = oObj.transform;
        _imageMesh.Init(_imageObj);
        _textItem = syvelinGui3dMeshText.Create(oObj, "_text");
    }

    public void onDestroy()
    {
        _imageMesh.Term();
        _baseItem.Term();
    }

    public void Update()
    {
        Vector3 size = _baseItem.size;
        Vector3 imageSize = size;
        // Letter-boxing needs a positive image height and item height; otherwise the image
        // stretches over the whole item.
        if (_letterBox && _image != null && _image.height > 0 && size.y > 0.0f)
        {
            float ratio = (float)_image.width / _image.height;
            // The tighter side wins: a 200×100 item with a square image (ratio 1) gives 100×100,
            // since 2 > 1.
            if (size.x / size.y > ratio)
                imageSize.x = size.y * ratio;
            else
                imageSize.y = size.x / ratio;
        }
        _imageMesh.size = imageSize;
        _imageMesh.texture = _image;
        _imageMesh.color = _imageColor;
        _imageMesh.Update();
        // Half the spare space on each side centres the image, so the example above puts it 50 in
        // from the left. The y offset is negative, as elsewhere in these layouts.
        _imageObj.transform.localPosition = new Vector3((size.x - imageSize.x) * 0.5f, -(size.y - imageSize.y) * 0.5f, -0.001f);
        _baseItem.mesh.Update();
        _textItem.containerSize = size;
        _textItem.Update();
    }

    private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
    {
        Update();
    }
    #endregion
}
