/*
 * Builds a slider on the GameObject it is awoken on. The base item takes the box collider and the
 * background colour, a child item without a collider draws the filled part in the selection
 * colour, and a text child shows the value. A selection step that hits the base collider sets the
 * value from the hit point and reports it, while setting value in code only redraws. Update
 * resizes the filled part and places the text, and it runs again whenever the base size changes.
 */
using System;
using UnityEngine;

public class syvelinGui3dSliderController : syvelinIGui3dSliderController
{
  private syvelinGui3dItem                      _baseItem;
  private syvelinGui3dItem                      _slider;
  private syvelinGui3dMeshText                  _textItem;
  private float                                 _value;
  private float                                 _min;
  private float                                 _max = 1.0f;
  private float                                 _step;
  private string                                _suffix = "";
  private syvelinSliderFormatInfoCallback       _onFormatInfoCallback;
  private bool                                  _moveInfoWithSlider;
  private Action<float>                         _onChangedCallback;

  #region Properties
  public syvelinIGui3dItem              item { get { return _baseItem; } }
  public syvelinIGui3dMeshText          text { get { return _textItem; } }
  public float                          zHeight { get { return 0.0f; } }
  public syvelinIGui3dItem              slider { get { return _slider; } }
  //! Set by code: kept within min and max, shown, and not reported.
  public float                          value { get { return _value; } set { _value = Mathf.Clamp(value, _min, _max); Update(); } }
  public float                          min { get { return _min; } set { _min = value; } }
  public float                          max { get { return _max; } set { _max = value; } }
  public float                          step { get { return _step; } set { _step = value; } }
  public string                         suffix { get { return _suffix; } set { _suffix = value; } }
  public syvelinSliderFormatInfoCallback onFormatInfoCallback { get { return _onFormatInfoCallback; } set { _onFormatInfoCallback = value; } }
  //! The text follows the end of the filled part, else it stays in the middle.
  public bool                           moveInfoWithSlider { get { return _moveInfoWithSlider; } set { _moveInfoWithSlider = value; } }
  public Action<float>                  onChangedCallback { get { return _onChangedCallback; } set { _onChangedCallback = value; } }
  #endregion

  #region Methods
  public void                           onAwake(GameObject oObj)
  {
    _baseItem = new syvelinGui3dItem();
    _baseItem.Init(oObj, oObj.GetComponent<BoxCollider>(), this);
    _baseItem.onSizeChangedCallback += onSizeChanged;
    _baseItem.selectable.onSelectionCallBack += onSelection;
    _baseItem.mesh.color = syvelinGui3dSystem.backgroundColor;
    GameObject oSlider = new GameObject("_slider");
    oSlider.transform.parent = oObj.transform;
    // Slightly in front of the background at -0.005, and behind the text at -0.01.
    oSlider.transform.localPosition = new Vector3(0.0f, 0.0f, -0.005f);
    _slider = new syvelinGui3dItem();
    // With no collider the fill is not added to the selection manager and cannot take hits away
    // from the base.
    _slider.Init(oSlider, null, this);
    _slider.mesh.color = syvelinGui3dSystem.skin.selectionColor;
    _textItem = syvelinGui3dMeshText.Create(oObj, "_text");
  }

  public void                           onDestroy()
  {
    // Both items leave the screen event and the selection manager; the fill is terminated first.
    _slider.Term();
    _baseItem.Term();
  }

  public void                           Update()
  {
    Vector3 size = _baseItem.size;
    // Fraction filled: min 0, max 10, value 2.5 gives 0.25; when max is not above min the fill
    // stays empty.
    float ratio = _max > _min ? (_value - _min) / (_max - _min) : 0.0f;
    _slider.size = new Vector3(size.x * ratio, size.y, 0.0f);
    // When a format callback is set, it replaces the default text and its suffix.
    _textItem.text = _onFormatInfoCallback != null ? _onFormatInfoCallback(_value) : _value.ToString() + _suffix;
    _textItem.Update();
    Vector3 textSize = _textItem.textBounds.size;
    // With moveInfoWithSlider the text's right edge sits at the fill's end, never left of 0: width
    // 4, ratio 0.25 and text 0.6 wide give x 0.4. Otherwise the text is centred.
    float x = _moveInfoWithSlider ? Mathf.Max(0.0f, (size.x * ratio) - textSize.x) : (size.x - textSize.x) * 0.5f;
    // Centred vertically; y is negative because the item grows downwards from its origin.
    _textItem.gameObject.transform.localPosition = new Vector3(x, -(size.y - textSize.y) * 0.5f, -0.01f);
    _baseItem.mesh.Update();
    _slider.mesh.Update();
  }

  //! The value under the hit point along the slider, on the step; the change is reported.
  public void                           SetValueFromRayCast(RaycastHit hit)
  {
    // The hit point in the base's local space, as a fraction of its width, clamped to 0..1.
    float ratio = Mathf.Clamp01(_baseItem.transform.InverseTransformPoint(hit.point).x / _baseItem.size.x);
    float newValue = _min + ((_max - _min) * ratio);
    if (_step > 0.0f) {
      // Snaps to the nearest step counted from min: min 0, step 0.25, 0.6 becomes 0.5.
      newValue = _min + (Mathf.Round((newValue - _min) / _step) * _step);
    }
    // Clamped again because rounding can pass max: max 1 and step 0.6 round a value of 1 to 1.2,
    // which comes back to 1.
    newValue = Mathf.Clamp(newValue, _min, _max);
    // The value setter redraws; the callback fires only when the snapped value differs from the
    // current one.
    if (newValue != _value) {
      value = newValue;
      if (_onChangedCallback != null) {
        _onChangedCallback(_value);
      }
    }
  }

  private void                          onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
  {
    Update();
  }

  private void                          onSelection(syvelinSelectionManager.SelectionData oData)
  {
    // Only hits on the base's own collider move the value; every other selection step is ignored.
    if (oData.isHit && oData.hit.collider.gameObject == _baseItem.gameObject) {
      SetValueFromRayCast(oData.hit);
    }
  }
  #endregion
}
