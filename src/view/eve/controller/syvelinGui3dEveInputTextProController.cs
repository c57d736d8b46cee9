using System;
using UnityEngine;

//! The text entry row: its field on the right half ("_field"). A tap on the field (not while the row is disabled or
//! in timer mode) starts typing: each frame the typed text goes in, and Enter confirms it through onValueChange.
//! Kept open, the field goes on taking text after Enter. A password field starts empty and shows stars.
public class syvelinGui3dEveInputTextProController : syvelinGui3dEveRowProController, syvelinIGui3dEveInputTextProController
{
  private syvelinIGui3dButtonController         _field;
  private syvelinGui3dMeshText                  _fieldText;
  private string                                _value = "";
  private string                                _typed = "";
  private bool                                  _isTyping;
  private int                                   _typedFrame = -1;
  private bool                                  _isAlwaysOpen;
  private bool                                  _isPassword;
  private bool                                  _isTimerMode;
  private Action<syvelinIGui3dEveInputTextProController> _onValueChange;

  #region Properties
  public bool                           isAlwaysOpen { set { _isAlwaysOpen = value; } }
  public bool                           isPassword { set { _isPassword = value; } }
  public bool                           isTimerMode { set { _isTimerMode = value; } }
  public Action<syvelinIGui3dEveInputTextProController> onValueChange { get { return _onValueChange; } set { _onValueChange = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    syvelinGui3dButton oField = syvelinGui3dSystem.Create3dButton();
    oField.name = "_field";
    oField.transform.parent = transform;
    _field = oField.syvelinController;
    _fieldText = (syvelinGui3dMeshText) _field.text;
    _field.item.selectionCallbacks.onClickedCallback += (syvelinSelectionManager.SelectionData oData) => focus();
  }

  public void                           SetValue(string value)
  {
    _value = value;
    Update();
  }

  public string                         GetValue()
  {
    return _value;
  }

  //! Once a frame, the typed text goes into the focused field.
  public override void                  Update()
  {
    base.Update();
    if (_isTyping && _typedFrame != Time.frameCount) {
      _typedFrame = Time.frameCount;
      _fieldText.text = _typed;
      bool confirmed = _fieldText.Type(Input.inputString);
      _typed = _fieldText.text;
      if (confirmed) {
        _value = _typed;
        _isTyping = _fieldText.editable = false;
        if (_onValueChange != null) {
          _onValueChange(this);
        }
        if (_isAlwaysOpen) {
          focus();
        }
      }
    }
    string shown = _isTyping ? _typed : _value;
    _fieldText.text = _isPassword ? new string('*', shown.Length) : shown;
    Vector3 size = item.size;
    _field.item.transform.localPosition = new Vector3(size.x * 0.5f, 0.0f, -0.01f);
    _field.item.size = new Vector3(size.x * 0.5f, size.y);
    _field.Update();
  }

  private void                          focus()
  {
    if (!IsDisable && !_isTimerMode) {
      _isTyping = _fieldText.editable = true;
      _typed = _isPassword ? "" : _value;
    }
  }
  #endregion
}
