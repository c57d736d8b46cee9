using UnityEngine;

//! The info colour row: a square at the row's right ("_color") in the colour of the node's value,
//! its side the row's height times the icon's scale.
public class syvelinGui3dEveRowInfoColorProController : syvelinGui3dEveRowProController, syvelinIGui3dEveRowInfoColorProController
{
  private syvelinGui3dMeshBorder                _colorMesh = new syvelinGui3dMeshBorder();
  private Color                                 _color = Color.white;
  private float                                 _scale = 1.0f;

  #region Properties
  public Color                          color { get { return _color; } set { _color = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    GameObject oColor = new GameObject("_color");
    oColor.transform.parent = transform;
    _colorMesh.Init(oColor);
  }

  protected override void               OnDestroy()
  {
    _colorMesh.Term();
    base.OnDestroy();
  }

  public void                           SetIcon(IconModel icon, float scale)
  {
    baseItemRow.icon = icon;
    _scale = scale;
  }

  public override void                  Update()
  {
    base.Update();
    float side = item.size.y * _scale;
    _colorMesh.size = new Vector3(side, side);
    _colorMesh.gameObject.transform.localPosition = new Vector3(item.size.x - (item.size.y + side) * 0.5f, (side - item.size.y) * 0.5f, -0.001f);
    _colorMesh.color = _color;
    _colorMesh.Update();
  }
  #endregion
}
