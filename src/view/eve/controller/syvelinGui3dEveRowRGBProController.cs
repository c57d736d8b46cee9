using System;
using UnityEngine;

//! The RGB light row: its colour ("_color") and the hue slider ("_hue") over the right half of the row.
//! A tap or a drag on the slider takes the full colour of that hue and calls onColorChange.
//! In the timer and edit modes the slider is hidden, and a tap on the row goes to its options.
public class syvelinGui3dEveRowRGBProController : syvelinGui3dEveRowProController, syvelinIGui3dEveRowRGBProController
{
  private syvelinGui3dMeshBorder                _colorMesh = new syvelinGui3dMeshBorder();
  private syvelinIGui3dSliderController         _hue;
  private Color                                 _color = Color.black;
  private Action<syvelinIGui3dEveRowRGBProController> _onColorChange;

  #region Properties
  //! Set by code, the slider shows its hue.
  public Color                          color { get { return _color; } set { _color = value; _hue.value = hue(value); Update(); } }
  public bool                           isTimerMode { set { _hue.item.gameObject.SetActive(!value); } }
  public Action<syvelinIGui3dEveRowRGBProController> onColorChange { get { return _onColorChange; } set { _onColorChange = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    GameObject oColor = new GameObject("_color");
    oColor.transform.parent = transform;
    _colorMesh.Init(oColor);
    syvelinGui3dSlider oSlider = syvelinGui3dSystem.Create3dSlider();
    oSlider.name = "_hue";
    oSlider.transform.parent = transform;
    _hue = oSlider.syvelinController;
    _hue.onFormatInfoCallback = (float value) => "";
    _hue.onChangedCallback = (float value) => {
      _color = fromHue(value);
      Update();
      if (_onColorChange != null) {
        _onColorChange(this);
      }
    };
  }

  protected override void               OnDestroy()
  {
    _colorMesh.Term();
    base.OnDestroy();
  }

  public void                           SetIcon(IconModel icon)
  {
    this.icon = icon;
    Update();
  }

  //! The colour takes a square before the slider.
  public override void                  Update()
  {
    base.Update();
    Vector3 size = item.size;
    _colorMesh.gameObject.transform.localPosition = new Vector3((size.x * 0.5f) - size.y, 0.0f, -0.01f);
    _colorMesh.size = new Vector3(size.y, size.y);
    _colorMesh.color = _color;
    _colorMesh.Update();
    _hue.item.transform.localPosition = new Vector3(size.x * 0.5f, 0.0f, -0.01f);
    _hue.item.size = new Vector3(size.x * 0.5f, size.y);
  }

  //! 0 red, 1/3 green, 2/3 blue.
  private static Color                  fromHue(float hue)
  {
    float h = hue * 6.0f;
    return new Color(Mathf.Clamp01(Mathf.Abs(h - 3.0f) - 1.0f), Mathf.Clamp01(2.0f - Mathf.Abs(h - 2.0f)), Mathf.Clamp01(2.0f - Mathf.Abs(h - 4.0f)));
  }

  private static float                  hue(Color c)
  {
    float max = Mathf.Max(c.r, Mathf.Max(c.g, c.b));
    float delta = max - Mathf.Min(c.r, Mathf.Min(c.g, c.b));
    if (delta <= 0.0f) {
      return 0.0f;
    }
    float h = max == c.r ? (c.g - c.b) / delta : max == c.g ? 2.0f + ((c.b - c.r) / delta) : 4.0f + ((c.r - c.g) / delta);
    return ((h + 6.0f) % 6.0f) / 6.0f;
  }
  #endregion
}
