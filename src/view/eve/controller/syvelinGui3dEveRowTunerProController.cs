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
    _valueButton = button("_value", "", 0.0f);
  }

  public void                           SetParameters(float min, float max, float step, int digits, string suffix)
  {
    _min = min;
    _max = max;
    _step = step;
    _digits = digits;
    _suffix = suffix;
    Value = _value;
  }

  //! The minus button's icon, the row's icon and the plus button's icon.
  public void                           setIcons(IconModel first, IconModel second, IconModel third)
  {
    _minus.item.mesh.texture = first.Icon;
    icon = second;
    _plus.item.mesh.texture = third.Icon;
    Update();
  }

  private syvelinIGui3dButtonController button(string name, string text, float direction)
  {
    syvelinGui3dButton oButton = syvelinGui3dSystem.Create3dButton();
    oButton.name = name;
    oButton.transform.parent = transform;
    oButton.syvelinController.text.text = text;
    oButton.syvelinController.item.selectionCallbacks.onClickedCallback += (syvelinSelectionManager.SelectionData oData) => {
      float value = Mathf.Clamp(_value + (direction * _step), _min, _max);
      if (value != _value) {
        Value = value;
        if (_onValueChange != null) {
          _onValueChange(this);
        }
      }
    };
    return oButton.syvelinController;
  }

  //! A square for each button, the value between them over two.
  public override void                  Update()
  {
    base.Update();
    Vector3 size = item.size;
    _valueButton.text.text = _value.ToString("F" + _digits, CultureInfo.InvariantCulture) + _suffix;
    place(_minus, size.x - (size.y * 4.0f), size.y, size.y);
    place(_valueButton, size.x - (size.y * 3.0f), size.y * 2.0f, size.y);
    place(_plus, size.x - size.y, size.y, size.y);
  }

  private static void                   place(syvelinIGui3dButtonController oButton, float x, float width, float height)
  {
    oButton.item.transform.localPosition = new Vector3(x, 0.0f, -0.01f);
    oButton.item.size = new Vector3(width, height);
    oButton.Update();
  }
  #endregion
}
