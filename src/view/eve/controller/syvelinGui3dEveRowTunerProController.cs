using System;
using System.Globalization;
using UnityEngine;

//! The tuner row: at the right "_minus", the value ("_value", with its digits and suffix) and "_plus".
//! A tap on "_minus" or "_plus" steps the value down or up, within min and max, and calls onValueChange.
//! In the timer and edit modes "_minus" and "_plus" are hidden.
public class syvelinGui3dEveRowTunerProController : syvelinGui3dEveRowProController, syvelinIGui3dEveRowTunerProController
{
  private syvelinIGui3dButtonController         _minus;
  private syvelinIGui3dButtonController         _plus;
  private syvelinIGui3dButtonController         _valueButton;
  private float                                 _value;
  private float                                 _min;
  private float                                 _max;
  private float                                 _step;
  private int                                   _digits;
  private string                                _suffix = "";
  private float                                 _zHeigthNumericPad;
  private Action<syvelinIGui3dEveRowTunerProController> _onValueChange;

  #region Properties
  //! Kept within min and max.
  public float                          Value { get { return _value; } set { _value = Mathf.Clamp(value, _min, _max); Update(); } }
  //! The depth of the numeric pad that would type the value in.
  public float                          zHeigthNumericPad { set { _zHeigthNumericPad = value; } }
  public bool                           isTimerMode { set { _minus.item.gameObject.SetActive(!value); _plus.item.gameObject.SetActive(!value); } }
  public Action<syvelinIGui3dEveRowTunerProController> onValueChange { get { return _onValueChange; } set { _onValueChange = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    _minus = button("_minus", "-", -1.0f);
    _plus = button("_plus", "+", 1.0f);
    // Direction 0: a tap on the value never moves it, so it never calls onValueChange.
    _valueButton = button("_value", "", 0.0f);
  }

  public void                           SetParameters(float min, float max, float step, int digits, string suffix)
  {
    _min = min;
    _max = max;
    _step = step;
    _digits = digits;
    _suffix = suffix;
    // Goes through the property, so the value is clamped into the new range and redrawn: 12 with
    // max 10 becomes 10. Until this runs, min and max are 0.
    Value = _value;
  }

  //! The minus button's icon, the row's icon and the plus button's icon.
  public void                           setIcons(IconModel minusIcon, IconModel rowIcon, IconModel plusIcon)
  {
    _minus.item.mesh.texture = minusIcon.Icon;
    icon = rowIcon;
    _plus.item.mesh.texture = plusIcon.Icon;
    Update();
  }

  private syvelinIGui3dButtonController button(string name, string text, float direction)
  {
    syvelinIGui3dButtonController oButton = syvelinGui3dEveControls.Button(transform, name, delegate {
      // Value 9.5, step 1 and max 10 give 10; at 10 a further tap gives 10 again, so nothing is
      // called.
      float value = Mathf.Clamp(_value + (direction * _step), _min, _max);
      if (value != _value) {
        // The setter alone never calls onValueChange; only a tap that changes the value does.
        Value = value;
        if (_onValueChange != null) {
          _onValueChange(this);
        }
      }
    });
    oButton.text.text = text;
    return oButton;
  }

  //! A square for each button, the value between them over two.
  public override void                  Update()
  {
    base.Update();
    Vector3 size = item.size;
    // Invariant culture keeps the point: value 2.5, digits 1 and suffix "%" show 2.5%.
    _valueButton.text.text = _value.ToString("F" + _digits, CultureInfo.InvariantCulture) + _suffix;
    // Width 10, height 1: minus from 6 to 7, value from 7 to 9, plus from 9 to 10.
    syvelinGui3dEveControls.Place(_minus, new Vector3(size.x - (size.y * 4.0f), 0.0f, -0.01f), new Vector3(size.y, size.y));
    syvelinGui3dEveControls.Place(_valueButton, new Vector3(size.x - (size.y * 3.0f), 0.0f, -0.01f), new Vector3(size.y * 2.0f, size.y));
    syvelinGui3dEveControls.Place(_plus, new Vector3(size.x - size.y, 0.0f, -0.01f), new Vector3(size.y, size.y));
  }
  #endregion
}
