using UnityEngine;

//! The bar graph row: on its right half the bars ("_bars"), lit up to where the value lies between min and max,
//! and the value's text ("_value") over them.
public class syvelinGui3dEveRowBarGraphProController : syvelinGui3dEveRowProController, syvelinIGui3dEveRowBarGraphProController
{
  private syvelinGui3dMeshBarGraph              _bars = new syvelinGui3dMeshBarGraph();
  private syvelinGui3dMeshText                  _valueText;
  private float                                 _min;
  private float                                 _max = 1.0f;
  private float                                 _value;

  #region Properties
  public syvelinGui3dMeshBarGraph       bars { get { return _bars; } }
  public syvelinIGui3dMeshText          valueText { get { return _valueText; } }
  public bool                           hideText { set { _valueText.gameObject.SetActive(!value); } }
  public float                          min { set { _min = value; } }
  public float                          max { set { _max = value; } }
  public float                          value { set { _value = value; _bars.SetPosition((_value - _min) / (_max - _min)); } }
  public bool                           isHide { set { IsHide = value; } }
  public bool                           isDisable { set { IsDisable = value; } }
  //! The bar graph has no control of its own to take away in the timer and edit modes.
  public bool                           isTimerMode { set { } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    _bars.Init();
    _bars.gameObject.name = "_bars";
    _bars.transform.parent = transform;
    _valueText = syvelinGui3dMeshText.Create(gameObject, "_value");
  }

  protected override void               OnDestroy()
  {
    _bars.Term();
    base.OnDestroy();
  }

  public void                           SetTextValue(string text)
  {
    _valueText.text = text;
    _valueText.Update();
  }

  //! Four colours from the lowest bar to the highest, blended between.
  public void                           SetMeshBarGraph(EBarGraphVisual visual, EBarGraphOrientation orientation, int bars, Color32 color1, Color32 color2, Color32 color3, Color32 color4)
  {
    _bars.Rebuild(bars, visual, orientation);
    _bars.SetColors(new Color[] { color1, color2, color3, color4 }, new float[] { 0.0f, 1.0f / 3.0f, 2.0f / 3.0f, 1.0f }, false);
    value = _value;
  }

  public override void                  Update()
  {
    base.Update();
    Vector3 size = item.size;
    _bars.transform.localPosition = new Vector3(size.x * 0.5f, -size.y * 0.25f, -0.001f);
    _bars.size = new Vector3(size.x * 0.5f, size.y * 0.5f);
    _bars.scale = overflowScale;
    _bars.Update();
    _valueText.offset = new Vector3(size.x * 0.5f, 0.0f, 0.0f);
    _valueText.containerSize = new Vector3(size.x * 0.5f, size.y);
    _valueText.Update();
  }
  #endregion
}
