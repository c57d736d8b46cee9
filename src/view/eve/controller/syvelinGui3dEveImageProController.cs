using UnityEngine;

//! The image row: the picture over the whole row, tinted; while blinking it shows every other half second.
public class syvelinGui3dEveImageProController : syvelinGui3dEveRowProController, syvelinIGui3dEveImageProController
{
  private syvelinGui3dMeshBorder                _imageMesh = new syvelinGui3dMeshBorder();
  private Texture2D                             _image;
  private Color                                 _imageColor = Color.white;
  private bool                                  _isBlinking;

  #region Properties
  public Texture2D                      image { get { return _image; } set { _image = value; } }
  public Color                          imageColor { get { return _imageColor; } set { _imageColor = value; } }
  public bool                           isBlinking { get { return _isBlinking; } set { _isBlinking = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    GameObject oImage = new GameObject("_image");
    oImage.transform.parent = transform;
    oImage.transform.localPosition = new Vector3(0.0f, 0.0f, -0.002f);
    _imageMesh.Init(oImage);
  }

  protected override void               OnDestroy()
  {
    _imageMesh.Term();
    base.OnDestroy();
  }

  public override void                  Update()
  {
    base.Update();
    _imageMesh.size = item.size;
    _imageMesh.texture = _image;
    _imageMesh.color = _imageColor;
    _imageMesh.isTrasparent = _isBlinking && (int) (Time.time * 2.0f) % 2 == 1;
    _imageMesh.Update();
  }
  #endregion
}
