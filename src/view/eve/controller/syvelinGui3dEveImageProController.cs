/*
 * Draws a picture mesh as a child just in front of the row, tinted, and sized either to the row or
 * to fit inside it at the image's aspect ratio. Blinking is worked out from game time in Update,
 * so the picture changes only when Update runs. The row's press and release are passed on to
 * onDownCallback and onUpCallback only when the row is a switch.
 */
using UnityEngine;

//! The image row: the picture over the whole row (or letter-boxed), tinted; while blinking it shows every other
//! half second. As a switch it reports a press and its release on the row.
public class syvelinGui3dEveImageProController : syvelinGui3dEveRowProController, syvelinIGui3dEveImageProController
{
  /// <summary>
  /// Owned by this row: Init binds it to the "_image" child in Awake, and OnDestroy calls Term
  /// before the base cleanup.
  /// </summary>
  private syvelinGui3dMeshBorder                _imageMesh = new syvelinGui3dMeshBorder();
  private Texture2D                             _image;
  private Color                                 _imageColor = Color.white;
  private bool                                  _isBlinking;
  private bool                                  _letterBox;
  private bool                                  _isSwitch;
  private syvelinGui3dImageProEvent             _onDownCallback;
  private syvelinGui3dImageProEvent             _onUpCallback;

  #region Properties
  public Texture2D                      image { get { return _image; } set { _image = value; } }
  public Color                          imageColor { get { return _imageColor; } set { _imageColor = value; } }
  public bool                           isBlinking { get { return _isBlinking; } set { _isBlinking = value; } }
  public bool                           letterBox { get { return _letterBox; } set { _letterBox = value; } }
  public bool                           isSwitch { get { return _isSwitch; } set { _isSwitch = value; } }
  public syvelinGui3dImageProEvent      onDownCallback { get { return _onDownCallback; } set { _onDownCallback = value; } }
  public syvelinGui3dImageProEvent      onUpCallback { get { return _onUpCallback; } set { _onUpCallback = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    GameObject oImage = new GameObject("_image");
    oImage.transform.parent = transform;
    // A small negative z puts the picture in front of the row's background.
    oImage.transform.localPosition = new Vector3(0.0f, 0.0f, -0.002f);
    _imageMesh.Init(oImage);
    item.selectionCallbacks.onDownCallback += (syvelinSelectionManager.SelectionData oData) => press(_onDownCallback);
    item.selectionCallbacks.onUpCallback += (syvelinSelectionManager.SelectionData oData) => press(_onUpCallback);
  }

  private void                          press(syvelinGui3dImageProEvent callback)
  {
    if (_isSwitch && callback != null) {
      // The second argument passed here is always 0.
      callback(this, 0);
    }
  }

  protected override void               OnDestroy()
  {
    _imageMesh.Term();
    base.OnDestroy();
  }

  public override void                  Update()
  {
    base.Update();
    Vector3 size = item.size;
    // Letter-boxing needs an image and a row that both have height, or the ratio would divide by
    // zero. Otherwise the picture fills the row.
    if (_letterBox && _image != null && _image.height > 0 && size.y > 0.0f) {
      float ratio = (float) _image.width / _image.height;
      // With a row of 4 by 1 and an image of 200 by 100 (ratio 2), 4 / 1 > 2, so the size becomes
      // 2 by 1 at full height. A row of 1 by 4 gives 1 by 0.5 at full width.
      size = size.x / size.y > ratio ? new Vector3(size.y * ratio, size.y) : new Vector3(size.x, size.x / ratio);
    }
    _imageMesh.size = size;
    _imageMesh.texture = _image;
    _imageMesh.color = _imageColor;
    // Time.time * 2 counts half seconds, and odd counts hide the image: at 0.7 s the count is 1,
    // hidden; at 1.2 s it is 2, shown.
    _imageMesh.isTrasparent = _isBlinking && (int) (Time.time * 2.0f) % 2 == 1;
    _imageMesh.Update();
  }
  #endregion
}
