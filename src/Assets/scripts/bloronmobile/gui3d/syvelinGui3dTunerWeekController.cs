/*
 * Drives a weekly tuning widget made of a title, five buttons, seven day buttons and twenty-four
 * vertical hour sliders, and keeps one value per hour for each day in a flat 168-entry array.
 * onAwake must run first: it creates every child object, allocates the array and calls
 * update_presentation, which lays everything out again on screen or size changes and on each
 * public Update call. Clicking a day goes through SelectDay, which loads that day's 24 values into
 * the sliders; each slider's change handler writes back into the current day's slot. Edit mode
 * lets several days be marked, and leaving it copies the slider values into every marked day. Copy
 * and Paste pass a whole week between instances through the static sourceCopy, after a
 * confirmation message box.
 */
using UnityEngine;

using syvelin;
using syvelin.Unity.Gui;
using System;

public class syvelinGui3dTunerWeekController : syvelinIGui3dTunerWeekController, syvelinIGui3dBaseController {
  /// <summary>
  /// kOff and kOn are only ids passed to select_button, while kManual and kEdit are separate bits
  /// of _state, so manual and edit can both be set at once (_state 5).
  /// </summary>
  private const byte                        kOff = 0;
  private const byte                        kOn = 1;
  private const int                         kManual = 1;
  private const int                         kEdit = 4;
  private syvelinGui3dItem                      _baseItem;
  private syvelinGui3dMeshText                  _textItem;
  private syvelinIGui3dButtonController         _on;
  private syvelinIGui3dButtonController         _off;
  private syvelinIGui3dButtonController         _paste;
  private syvelinIGui3dButtonController         _copy;
  private syvelinIGui3dButtonController         _edit;
  /// <summary>
  /// Shared by every instance: set when Copy is confirmed, read by Paste, cleared when any
  /// instance's copy box is cancelled or when the instance it points to is destroyed.
  /// </summary>
  public static syvelinGui3dTunerWeekController sourceCopy;
  /// <summary>
  /// Popup that follows the pointer and shows the formatted value of the slider being moved; it is
  /// hidden until a slider is pressed.
  /// </summary>
  private syvelinGui3dMeshText                  _textInteract;
  private syvelinIGui3dSliderController[]       _hours;
  private syvelinGui3dMeshText[]                _textHours;
  private syvelinIGui3dButtonController[]       _days;
  /// <summary>
  /// Bitmask of kManual and kEdit that starts as manual and not editing; onModeChangeCallback
  /// receives it whole, edit bit included.
  /// </summary>
  private int                               _state = kManual;
  /// <summary>
  /// 168 values stored day by day: hour h of day d sits at d*24+h, with day 0 being Monday, so
  /// Wednesday at hour 14 is index 2*24+14 = 62.
  /// </summary>
  private float[]                           _weekHours;
  /// <summary>
  /// Day (0..6) whose slots the slider change handlers write into.
  /// </summary>
  private byte                              _currentDay;
  /// <summary>
  /// One bit per day, with bit 0 for Monday. Outside edit mode it holds only the current day; in
  /// edit mode it holds every marked day.
  /// </summary>
  private byte                              _multiDays;
  // Public interface
  // ----------------
  public syvelinIGui3dItem                  item { get { return _baseItem; } }
  public syvelinIGui3dMeshText              text { get { return _textItem; } }
  public float                          zHeight { get { return 0.0f; } }
  // Specific interface
  public syvelinIGui3dButtonController      btnOn { get { return _on; } }
  public syvelinIGui3dButtonController      btnOff { get { return _off; } }
  public syvelinIGui3dButtonController      btnPaste { get { return _paste; } }
  public syvelinIGui3dButtonController      btnCopy { get { return _copy; } }
  public syvelinIGui3dButtonController      btnEdit { get { return _edit; } }
  /// <summary>
  /// Returns the internal array itself rather than a copy, so callers read and can change the live
  /// values.
  /// </summary>
  public float[]                        hoursWeekValues { get { return _weekHours; } }
  public bool                           manual {
    get {
      if ((_state & kManual) != kManual) {
        return false;
      } else {
        return true;
      }
    }

    // true goes to select_button(kOff), which sets kManual, and false goes to kOn, which clears
    // it; unlike the On and Off clicks, this does not raise onModeChangeCallback.
    set {
      select_button(value == true ? kOff : kOn);
    }
  }
  public bool                           edit {
    get {
      if ((_state & kEdit) != kEdit) {
        return false;
      } else {
        return true;
      }
    }

    // Goes through edit_mode, so setting false also saves the slider values into the marked days.
    set {
      edit_mode(value);
    }
  }
  // tuning from a week point of view
  public syvelinIGui3dButtonController      GetDay(byte id) {
    // Ids above 6 are clamped to Sunday instead of failing.
    if (id > 6) {
      id = 6;
    }
    return _days[id];
  }
  public void                           SelectToday() {
    // DayOfWeek counts from Sunday = 0. Adding 6 and taking the result modulo 7 gives Monday = 0,
    // for example Sunday 0 becomes 6 and Wednesday 3 becomes 9 % 7 = 2.
    int day = (int) DateTime.Now.DayOfWeek;

    day = day + 6; // to start on Monday
    day = day % 7;
    SelectDay((byte) day);
  }
  public void                           SelectDay(byte id) {
    // Outside edit mode this makes id the only selected day and loads its hours into the sliders.
    // In edit mode it toggles id in the marked set and leaves the slider values alone, so they
    // keep showing what is being edited.
    if (id > 6) {
      id = 6;
    }
    // mask
    byte oneDay = (byte) (1 << id);
    if ((_state & kEdit) == kEdit) {
      if ((_multiDays & oneDay) == oneDay) {
        _multiDays = (byte) (_multiDays & ~oneDay);
        _days[id].item.mesh.color = syvelinGui3dSystem.backgroundColor;
        // the day edited stays one of the selected days
        for (byte i = 0; i < 7 && _currentDay == id; i++) {
          if ((_multiDays & (1 << i)) != 0) {
            _currentDay = i;
          }
        }
      } else {
        // A newly marked day becomes current, so live slider changes are written into its slots.
        _multiDays = (byte) (_multiDays | oneDay);
        _days[id].item.mesh.color = syvelinGui3dSystem.skin.selectionColor;
        _currentDay = id;
      }
    } else {
      _multiDays = oneDay;
      // The previous day's highlight is cleared before _currentDay changes; afterwards the index
      // would point at the new day.
      _days[_currentDay].item.mesh.color = syvelinGui3dSystem.backgroundColor;
      _currentDay = id;
      // _currentDay is updated before the sliders are loaded, so any change handler raised by
      // these assignments writes the same value back into the same slot.
      for (int i = 0; i < 24; i++) {
        _hours[i].value = _weekHours[(_currentDay * 24) + i];
      }
      _days[_currentDay].item.mesh.color = syvelinGui3dSystem.skin.selectionColor;
    }
  }
  public void                           SetParameters(float min, float max, float step, string suffix, syvelinSliderFormatInfoCallback onFormatCallBack = null) {
    // Gives all 24 sliders the same range, step, suffix and formatter and refreshes each one.
    // update_presentation also uses the formatter to fit the slider font, but that only runs again
    // on layout events or Update.
    for (int i = 0; i < 24; i++) {
      _hours[i].min = min;
      _hours[i].max = max;
      _hours[i].step = step;
      _hours[i].suffix = suffix;
      _hours[i].onFormatInfoCallback = onFormatCallBack;
      _hours[i].moveInfoWithSlider = true;
      _hours[i].Update();
    }
  }
  public void                           SetData(float[] hoursWeek) {
    // Copies 168 floats (672 bytes) into the existing array, so the caller's array is not kept and
    // later changes to it are not seen. A shorter source makes Buffer.BlockCopy throw. The sliders
    // are not refreshed here; SelectDay does that.
    Buffer.BlockCopy(hoursWeek, 0, _weekHours, 0, (24 * 7) * sizeof(float));
  }

  private syvelinTunerWeekOnModeChangeCallback      _onModeChangeCallback;
  /// <summary>
  /// Invoked with the full _state after an On or Off click.
  /// </summary>
  public syvelinTunerWeekOnModeChangeCallback       onModeChangeCallback {
    get {
      return _onModeChangeCallback;
    }

    set {
      _onModeChangeCallback = value;
    }
  }
  // Methods
  // -------
  public void Update()
  {
    update_presentation();
  }
  // Unity's specific
  public void                   onAwake(GameObject oObj)
  {
    // base object
    _baseItem = new syvelinGui3dItem();
    // Must be called once before any other member. It builds the background, the title, the
    // buttons, the days, the sliders and their labels, then the popup, and allocates the hour
    // array last. The three subscriptions keep the layout and layers in step with the base item.
    _baseItem.Init(oObj, oObj.GetComponent<BoxCollider>(), this);
    _baseItem.onScreenChangedCallback += onScreenChanged;
    _baseItem.onLayerChangedCallback += onLayerChanged;
    _baseItem.onSizeChangedCallback += onSizeChanged;
    _baseItem.mesh.color = syvelinGui3dSystem.skin.backgroundColor;
    _baseItem.mesh.texture = syvelinGui3dSystem.skin.backgroundTexture;
    _baseItem.mesh.cornerResolution = syvelinGui3dSystem.cornerResolutionWidget;
    _baseItem.mesh.cornerRadius = syvelinGui3dSystem.cornerRadiusWidget;
    // item
    _textItem = new syvelinGui3dMeshText();
    _textItem.Init();
    _textItem.gameObject.name = "_textItem";
    _textItem.editable = false;
    _textItem.anchor = TextAnchor.UpperCenter;
    _textItem.color = syvelinGui3dSystem.skin.textColor;
    _textItem.gameObject.transform.parent = oObj.transform;
    // A z of -0.01 places the child just in front of the background; every child uses this offset
    // except the popup.
    _textItem.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
    // user interface
    _on = init_btn(oObj, "_on", "");
    _on.item.mesh.cornerResolution = syvelinGui3dSystem.cornerResolutionWidget;
    _on.item.mesh.cornerRadius = syvelinGui3dSystem.cornerRadiusWidget;
    _on.item.selectionCallbacks.onClickedCallback += on_on_Clicked;
    _off = init_btn(oObj, "_off", "");
    _off.item.mesh.cornerResolution = syvelinGui3dSystem.cornerResolutionWidget;
    _off.item.mesh.cornerRadius = syvelinGui3dSystem.cornerRadiusWidget;
    _off.item.selectionCallbacks.onClickedCallback += on_off_Clicked;
    _paste = init_btn(oObj, "_paste", "");
    _paste.item.mesh.cornerResolution = syvelinGui3dSystem.cornerResolutionWidget;
    _paste.item.mesh.cornerRadius = syvelinGui3dSystem.cornerRadiusWidget;
    _paste.item.selectionCallbacks.onClickedCallback += paste_Clicked;
    _copy = init_btn(oObj, "_copy", "");
    _copy.item.mesh.cornerResolution = syvelinGui3dSystem.cornerResolutionWidget;
    _copy.item.mesh.cornerRadius = syvelinGui3dSystem.cornerRadiusWidget;
    _copy.item.selectionCallbacks.onClickedCallback += copy_Clicked;
    _edit = init_btn(oObj, "_edit", "");
    _edit.item.mesh.cornerResolution = syvelinGui3dSystem.cornerResolutionWidget;
    _edit.item.mesh.cornerRadius = syvelinGui3dSystem.cornerRadiusWidget;
    _edit.item.selectionCallbacks.onClickedCallback += on_edit_Clicked;
    // Days, sliders and labels have to exist before update_presentation runs, because it sizes and
    // positions all of them.
    _days = init_days(oObj);
    _hours = init_hours(oObj);
    _textHours = init_hours_text(oObj);
    _textInteract = new syvelinGui3dMeshText();
    _textInteract.Init();
    _textInteract.gameObject.name = "_textInteract";
    _textInteract.text = "";
    _textInteract.fontSize = syvelinGui3dSystem.fontSize * 2.0f;
    _textInteract.editable = false;
    _textInteract.anchor = TextAnchor.UpperLeft;
    _textInteract.color = syvelinGui3dSystem.fontColor;
    _textInteract.gameObject.transform.parent = oObj.transform;
    // The popup sits at -0.10, in front of the sliders, so it draws over them; it starts inactive.
    _textInteract.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -0.10f);
    _textInteract.Update();
    _textInteract.gameObject.SetActive(false);
    // The array starts as all zeros, so every hour reads 0 until SetData is called.
    _weekHours = new float[24 * 7];
    // update
    update_presentation();
  }

  public void                   onDestroy()
  {
    // Drops the hit handler in case the widget is destroyed while in edit mode; removing a
    // delegate that was never added has no effect.
    syvelinGui3dSystem.mainSelectionManager.onHitCallback -= on_selection_manager;
    // Clears the static source so that no other instance pastes from a destroyed widget.
    if (sourceCopy == this) {
      sourceCopy = null;
    }
    _baseItem.Term();
  }

  private void                  onScreenChanged(float w, float h)
  {
    update_presentation();
  }

  private void                  onLayerChanged(GameObject oObj, int previousLayer)
  {
    // Every child object gets the new layer so that the whole widget stays on one layer.
    _textItem.gameObject.layer = _on.item.layer = _off.item.layer = _copy.item.layer = _paste.item.layer = _edit.item.layer = _textInteract.gameObject.layer = oObj.layer;
    foreach (syvelinIGui3dButtonController cell in _days) {
      cell.item.layer = oObj.layer;
    }
    foreach (syvelinIGui3dSliderController cell in _hours) {
      cell.item.layer = oObj.layer;
    }
    foreach (syvelinGui3dMeshText cell in _textHours) {
      cell.gameObject.layer = oObj.layer;
    }
  }

  private void                  onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
  {
    update_presentation();
  }

  private void                  on_on_Clicked(syvelinSelectionManager.SelectionData oData)
  {
    // Clears kManual, then reports the new state.
    select_button(kOn);
    if (_onModeChangeCallback != null) {
      _onModeChangeCallback(_state);
    }
  }

  private void                  paste_Clicked(syvelinSelectionManager.SelectionData oData)
  {
    // Without a copied source, Paste does nothing.
    if (sourceCopy != null) {
      _paste.item.mesh.alphaColor = syvelinGui3dSystem.skin.selectionColor;
      // The box names the source by its parent object when it has one, otherwise by its own
      // object.
      string nameNode = sourceCopy.item.gameObject.transform.parent != null ? sourceCopy.item.gameObject.transform.parent.name : sourceCopy.item.gameObject.name;
      // The button mask sets one bit each for OK and Cancel; the middle button label is left
      // empty.
      syvelinGui3dSystem.ShowMessageBox("Paste Setting from " + nameNode + " ?", false, (byte) ((1 << (int) syvelinMessageBoxMetrics.kOk) | (1 << (int) syvelinMessageBoxMetrics.kCancel)), "OK", "", "Cancel", on_paste_messagebox);
    }
  }

  private void                  on_paste_messagebox(byte id) {
    // On OK the source's week is copied in, and SelectDay reloads the current day's sliders;
    // outside edit mode it leaves the same single day selected. Any other answer only closes the
    // box.
    if (id == (byte) syvelinMessageBoxMetrics.kOk) {
      this.SetData(sourceCopy.hoursWeekValues);
      SelectDay(_currentDay);
    }
    syvelinGui3dSystem.HideMessageBox();
    // A fully transparent alpha clears the highlight set while the box was open.
    _paste.item.mesh.alphaColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
  }

  private void                  copy_Clicked(syvelinSelectionManager.SelectionData oData)
  {
    _copy.item.mesh.alphaColor = syvelinGui3dSystem.skin.selectionColor;
    syvelinGui3dSystem.ShowMessageBox("Copy Setting ?", false, (byte) ((1 << (int) syvelinMessageBoxMetrics.kOk) | (1 << (int) syvelinMessageBoxMetrics.kCancel)), "OK", "", "Cancel", on_copy_messagebox);
  }

  private void                  on_copy_messagebox(byte id) {
    if (id == (byte) syvelinMessageBoxMetrics.kOk) {
      // OK makes this widget the source; Cancel clears the source even when it was a different
      // instance.
      sourceCopy = this;
    }
    if (id == (byte) syvelinMessageBoxMetrics.kCancel) {
      sourceCopy = null;
    }
    syvelinGui3dSystem.HideMessageBox();
    _copy.item.mesh.alphaColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
  }

  private void                  on_off_Clicked(syvelinSelectionManager.SelectionData oData)
  {
    // Sets kManual, then reports the new state.
    select_button(kOff);
    if (_onModeChangeCallback != null) {
      _onModeChangeCallback(_state);
    }
  }

  private void                  on_edit_Clicked(syvelinSelectionManager.SelectionData oData)
  {
    // Toggles edit mode from the current kEdit bit.
    if ((_state & kEdit) == kEdit) {
      edit_mode(false);
    } else {
      edit_mode(true);
    }
  }

  private void                  on_monday_clicked(syvelinSelectionManager.SelectionData oData) {
    // The day handlers use fixed indices that match the order built in init_days, with 0 for
    // Monday through 6 for Sunday.
    SelectDay(0);
  }

  private void                  on_tuesday_clicked(syvelinSelectionManager.SelectionData oData) {
    SelectDay(1);
  }

  private void                  on_wednesday_clicked(syvelinSelectionManager.SelectionData oData) {
    SelectDay(2);
  }

  private void                  on_thursday_clicked(syvelinSelectionManager.SelectionData oData) {
    SelectDay(3);
  }

  private void                  on_friday_clicked(syvelinSelectionManager.SelectionData oData) {
    SelectDay(4);
  }

  private void                  on_saturday_clicked(syvelinSelectionManager.SelectionData oData) {
    SelectDay(5);
  }

  private void                  on_sunday_clicked(syvelinSelectionManager.SelectionData oData) {
    SelectDay(6);
  }

  private void                  on_selection_manager(RaycastHit hit) {
    // Subscribed only while editing, when the sliders' own selection is disabled. A ray hit on an
    // hour slider sets that slider's value directly while a touch is down and hides the popup when
    // none is down; hits on other objects are ignored.
    syvelinIGui3dSliderController slider = get_from_raycast(hit);

    if (slider != null) {
      if (syvelinHIDManager.touchCount > 0) {
        slider.SetValueFromRayCast(hit);
        _textInteract.gameObject.SetActive(true);
      } else {
        _textInteract.gameObject.SetActive(false);
      }
    }
  }

  private void                  edit_mode(bool bEdit) {
    if (bEdit == true) {
      // Entering edit mode restarts the marked set with only the current day, highlights Edit,
      // routes hits through on_selection_manager and disables direct slider selection.
      _state |= kEdit;
      _multiDays = (byte) (1 << _currentDay);
      _edit.item.mesh.alphaColor = syvelinGui3dSystem.skin.selectionColor;
      syvelinGui3dSystem.mainSelectionManager.onHitCallback += on_selection_manager;
      enable_hours_edit(false);
    } else {
      // Leaving edit mode undoes those steps and then saves the edited values.
      _state &= ~kEdit;
      _edit.item.mesh.alphaColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
      syvelinGui3dSystem.mainSelectionManager.onHitCallback -= on_selection_manager;
      enable_hours_edit(true);
      // save hours
      for (int i = 0; i < 7; i++) {
        byte oneDay = (byte) (1 << i);
        if ((_multiDays & oneDay) == oneDay) {
          _days[i].item.mesh.color = syvelinGui3dSystem.backgroundColor;
          for (int j = 0; j < 24; j++) {
            _weekHours[(i * 24) + j] = _hours[j].value;
          }
        }
      }
      // reset multi day
      _multiDays = 0;
      _days[_currentDay].item.mesh.color = syvelinGui3dSystem.skin.selectionColor;
      SelectDay(_currentDay);
    }
  }

  private void                  select_button(byte id) {
    switch (id) {
      case kOff : {
        // kOff sets kManual, highlights Off and greys the sliders with the placeholder color.
        _state |= kManual;
        _off.item.mesh.alphaColor = syvelinGui3dSystem.skin.selectionColor;
        _on.item.mesh.alphaColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        for (int i = 0; i < 24; i++) {
          _hours[i].slider.mesh.color = syvelinGui3dSystem.fontColorPlaceholder;
        }
        break;
      }

      case kOn : {
        // kOn clears kManual, highlights On and draws the sliders in the selection color.
        _state &= ~kManual;
        _on.item.mesh.alphaColor = syvelinGui3dSystem.skin.selectionColor;
        _off.item.mesh.alphaColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        for (int i = 0; i < 24; i++) {
          _hours[i].slider.mesh.color = syvelinGui3dSystem.skin.selectionColor;
        }
        break;
      }

      default : {
        // never executed
        break;
      }
    }
    // Both button texts are refreshed in every case.
    _on.text.Update();
    _off.text.Update();
  }

  private void                  select_multi_days(byte id) {
    // not used
  }

  private void                  update_presentation()
  {
    // The widget is laid out in local space from its top-left corner, with y negative going down.
    _baseItem.mesh.Update();
    // The title and the popup both use the whole widget as their container.
    _textItem.containerSize = _textInteract.containerSize = _baseItem.size;
    // The title is pushed down by the corner radius so it clears the rounded top.
    _textItem.offset = new Vector3(0.0f, -_baseItem.mesh.cornerRadius, 0.0f);
    _textItem.Update();

    float fontSize = syvelinGui3dSystem.fontSize;

    // buttons
    float marginWidget = _baseItem.mesh.cornerRadius * 0.5f;
    float marginButton = 0.01f;
    float halfMarginButton = marginButton * 0.5f;
    float yScale = 0.15f;
    // Tool buttons are squares with a side of 1.5 * 0.15 = 0.225.
    Vector3 dim = new Vector3(yScale * 1.5f, yScale * 1.5f, 0.0f);
    // The button row starts just below the title's measured height.
    Vector3 pos = new Vector3(marginWidget, -_textItem.textBounds.size.y, -0.01f);

    //  left
    _off.item.size = dim;
    _off.item.transform.localPosition = pos;
    _on.item.size = dim;
    // On sits right of Off, one button width plus a 0.01 gap further along.
    pos.x = marginWidget + marginButton + dim.x;
    _on.item.transform.localPosition = pos;
    // right
    _copy.item.size = dim;
    // Copy, Paste and Edit are placed from the right edge in steps of button + margin + half gap.
    // With a width of 3 and a margin of 0.05 the step is 0.28, so Copy is at 2.16, Paste at 2.44
    // and Edit at 2.72.
    pos.x = _baseItem.size.x - ((dim.x + marginWidget + halfMarginButton) * 3.0f);
    _copy.item.transform.localPosition = pos;
    _paste.item.size = dim;
    pos.x = _baseItem.size.x - ((dim.x + marginWidget + halfMarginButton) * 2.0f);
    _paste.item.transform.localPosition = pos;
    _edit.item.size = dim;
    pos.x = _baseItem.size.x - ((dim.x + marginWidget + halfMarginButton) * 1.0f);
    _edit.item.transform.localPosition = pos;

    // days selection
    dim = new Vector3((_baseItem.size.x - (marginWidget * 2.0f)) / 7.0f, yScale, 0.0f);
    // The day row sits one margin plus its own height above the bottom edge.
    pos = new Vector3(marginWidget, -(_baseItem.size.y - (marginWidget + dim.y)), -0.01f);
    Vector3 oneDim = new Vector3(dim.x - marginButton, dim.y, dim.z);
    for (int i = 0; i < 7; i++) {
      pos.x = marginWidget + halfMarginButton + (dim.x * (float) i);
      _days[i].item.size = oneDim;
      _days[i].item.transform.localPosition = pos;
    }

    // hours
    dim.x = _baseItem.size.y - (_textItem.textBounds.size.y + (yScale * 3.5f));
    dim.y = (_baseItem.size.x - (marginWidget * 2.0f)) / 24.0f;
    // Sliders start 0.01 + 0.075 above the day row.
    pos.y += marginButton + (yScale * 0.5f);
    for (int i = 0; i < 24; i++) {
      pos.x = marginWidget + halfMarginButton + (dim.y * (float) i);
      _hours[i].item.size = new Vector3(dim.x, dim.y - marginButton, dim.z);
      _hours[i].item.transform.localPosition = pos;
      // The font fit is measured on slider 0 only and reused for all 24 sliders; without a
      // formatter the system font size is kept.
      if ((i == 0) && (_hours[i].onFormatInfoCallback != null)) {
        float ref_value = _hours[i].max;
        string ref_text = _hours[i].onFormatInfoCallback(_hours[i].max);
        string min_text = _hours[i].onFormatInfoCallback(_hours[i].min);
        // The longer of the formatted min and max is chosen by character count, not by measured
        // width.
        if (ref_text.Length < min_text.Length) {
          ref_text = min_text;
          ref_value = _hours[i].min;
        }
        Vector3 fontDim = _hours[i].text.MeasureText(_hours[i].onFormatInfoCallback(ref_value));
        // When the text is wider than the slider's size.y (column width minus gap), the font
        // shrinks in proportion; for example, text 0.15 wide in a 0.1 slot scales the font by
        // about 0.67.
        if (fontDim.x > _hours[i].item.size.y) {
          fontSize = syvelinGui3dSystem.fontSize * (_hours[i].item.size.y / fontDim.x);
        }
      }
      // Slider value text is drawn at 0.75 of the fitted size.
      _hours[i].text.fontSize = fontSize * 0.75f;
      _hours[i].text.color = syvelinGui3dSystem.skin.textSelectedColor;
      _hours[i].Update();
      // init hours textes
      _textHours[i].containerSize = _baseItem.size;
      // Each hour label follows its slider's x, shifted right by margin plus gap and down by two
      // gaps.
      _textHours[i].offset = new Vector3(pos.x + marginWidget + marginButton, pos.y - (marginButton * 2.0f), 0.0f);
      _textHours[i].color = syvelinGui3dSystem.skin.textColor;
      _textHours[i].Update();
    }
  }

  private syvelinIGui3dSliderController get_from_raycast(RaycastHit hit) {
    // Linear search of the 24 sliders by collider object; returns null when the hit is not an hour
    // slider.
    foreach (syvelinIGui3dSliderController cell in _hours) {
      if (cell.item.gameObject == hit.collider.gameObject) {
        return cell;
      }
    }
    return null;
  }

  private syvelinIGui3dButtonController     init_btn(GameObject oParent, string name, string text) {
    // Creates a button through the GUI system, parents it in front of the background and sets its
    // label and color; only the controller is returned.
    syvelinGui3dButton       oButton = syvelinGui3dSystem.Create3dButton();

    oButton.name = name;
    oButton.transform.parent = oParent.transform;
    oButton.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
    oButton.syvelinController.text.text = text;
    oButton.syvelinController.text.color = syvelinGui3dSystem.fontColor;
    return oButton.syvelinController;
  }

  private syvelinIGui3dButtonController[]      init_days(GameObject oParent) {
    syvelinIGui3dButtonController[]   array = new syvelinIGui3dButtonController[7];

    // Only the Monday and Sunday buttons get rounded corners, top-left and top-right, so the row
    // reads as one shape.
    array[0] = init_btn(oParent, "_monday", "Mon");
    array[0].item.mesh.cornerMask = (int) syvelinRoundedRectangleMetrics.kTopLeft;
    array[0].item.mesh.cornerResolution = syvelinGui3dSystem.cornerResolutionWidget;
    array[0].item.mesh.cornerRadius = syvelinGui3dSystem.cornerRadiusWidget;
    array[0].item.selectionCallbacks.onClickedCallback += on_monday_clicked;

    array[1] = init_btn(oParent, "_tuesday", "Tue");
    array[1].item.selectionCallbacks.onClickedCallback += on_tuesday_clicked;

    array[2] = init_btn(oParent, "_wednesday", "Wed");
    array[2].item.selectionCallbacks.onClickedCallback += on_wednesday_clicked;

    array[3] = init_btn(oParent, "_thursday", "Thu");
    array[3].item.selectionCallbacks.onClickedCallback += on_thursday_clicked;

    array[4] = init_btn(oParent, "_friday", "Fri");
    array[4].item.selectionCallbacks.onClickedCallback += on_friday_clicked;

    array[5] = init_btn(oParent, "_saturday", "Sat");
    array[5].item.selectionCallbacks.onClickedCallback += on_saturday_clicked;

    array[6] = init_btn(oParent, "_sunday", "Sun");
    array[6].item.selectionCallbacks.onClickedCallback += on_sunday_clicked;
    array[6].item.mesh.cornerMask = (int) syvelinRoundedRectangleMetrics.kTopRight;
    array[6].item.mesh.cornerResolution = syvelinGui3dSystem.cornerResolutionWidget;
    array[6].item.mesh.cornerRadius = syvelinGui3dSystem.cornerRadiusWidget;

    return array;
  }

  private syvelinIGui3dSliderController[]      init_hours(GameObject oParent) {
    syvelinIGui3dSliderController[]   array = new syvelinIGui3dSliderController[24];

    for (int i = 0; i < 24; i++) {
      syvelinGui3dSlider        oSlider = syvelinGui3dSystem.Create3dSlider();

      // Sliders are named "00" to "23" by their hour.
      oSlider.name = i.ToString().PadLeft(2, '0');
      oSlider.transform.parent = oParent.transform;
      oSlider.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
      syvelinIGui3dSliderController   slider = oSlider.syvelinController;

      // The slider body is rotated +90 degrees to stand vertical, and its text is rotated -90
      // degrees to counter that.
      slider.text.transform.Rotate(0.0f, 0.0f, -90.0f);
      // Defaults of 0..100 in steps of 0.5 hold until SetParameters replaces them.
      slider.min = 0.0f;
      slider.max = 100.0f;
      slider.step = 0.5f;
      slider.value = 1.0f;
      slider.item.transform.Rotate(0.0f, 0.0f, 90.0f);
      // Press and release on any slider share one pair of handlers that show and hide the popup.
      slider.item.selectionCallbacks.onUpCallback += onSliderAnyUp;
      slider.item.selectionCallbacks.onDownCallback += onSliderAnyDown;
      array[i] = slider;
    }

    // configure new event on each slider
    array[0].onChangedCallback += onSlider00Change;
    array[1].onChangedCallback += onSlider01Change;
    array[2].onChangedCallback += onSlider02Change;
    array[3].onChangedCallback += onSlider03Change;
    array[4].onChangedCallback += onSlider04Change;
    array[5].onChangedCallback += onSlider05Change;
    array[6].onChangedCallback += onSlider06Change;
    array[7].onChangedCallback += onSlider07Change;
    array[8].onChangedCallback += onSlider08Change;
    array[9].onChangedCallback += onSlider09Change;
    array[10].onChangedCallback += onSlider10Change;
    array[11].onChangedCallback += onSlider11Change;
    array[12].onChangedCallback += onSlider12Change;
    array[13].onChangedCallback += onSlider13Change;
    array[14].onChangedCallback += onSlider14Change;
    array[15].onChangedCallback += onSlider15Change;
    array[16].onChangedCallback += onSlider16Change;
    array[17].onChangedCallback += onSlider17Change;
    array[18].onChangedCallback += onSlider18Change;
    array[19].onChangedCallback += onSlider19Change;
    array[20].onChangedCallback += onSlider20Change;
    array[21].onChangedCallback += onSlider21Change;
    array[22].onChangedCallback += onSlider22Change;
    array[23].onChangedCallback += onSlider23Change;
    //
    return array;
  }

  private void          enable_hours_edit(bool bEnable) {
    for (int i = 0; i < 24; i++) {
      // Disabled during edit mode so that slider input comes only through on_selection_manager.
      _hours[i].item.selectable.enabled = bEnable;
    }
  }

  private syvelinGui3dMeshText[]    init_hours_text(GameObject oParent) {
    syvelinGui3dMeshText[]               array = new syvelinGui3dMeshText[24];

    for (int i = 0; i < 24; i++) {
      syvelinGui3dMeshText           oMeshText = new syvelinGui3dMeshText();

      oMeshText.Init();
      // Each label's text and object name are both the two-digit hour.
      oMeshText.text = oMeshText.gameObject.name = i.ToString().PadLeft(2, '0');
      oMeshText.editable = false;
      oMeshText.anchor = TextAnchor.UpperLeft;
      oMeshText.color = syvelinGui3dSystem.fontColor;
      oMeshText.gameObject.transform.parent = oParent.transform;
      oMeshText.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
      oMeshText.Update();
      array[i] = oMeshText;
    }
    return array;
  }

  private void          onSlider00Change(float value) {
    // Writes the new value into hour 0 of the current day and shows the slider's formatted text in
    // the popup; hours 1 to 23 follow the same pattern. While editing several days, only the
    // current day's slot changes live, and the others are filled when edit mode ends.
    _weekHours[(_currentDay * 24) + 0] = value;
    onSliderAnyChange(_hours[0].text.text);
  }

  private void          onSlider01Change(float value) {
    _weekHours[(_currentDay * 24) + 1] = value;
    onSliderAnyChange(_hours[1].text.text);
  }

  private void          onSlider02Change(float value) {
    _weekHours[(_currentDay * 24) + 2] = value;
    onSliderAnyChange(_hours[2].text.text);
  }

  private void          onSlider03Change(float value) {
    _weekHours[(_currentDay * 24) + 3] = value;
    onSliderAnyChange(_hours[3].text.text);
  }

  private void          onSlider04Change(float value) {
    _weekHours[(_currentDay * 24) + 4] = value;
    onSliderAnyChange(_hours[4].text.text);
  }

  private void          onSlider05Change(float value) {
    _weekHours[(_currentDay * 24) + 5] = value;
    onSliderAnyChange(_hours[5].text.text);
  }

  private void          onSlider06Change(float value) {
    _weekHours[(_currentDay * 24) + 6] = value;
    onSliderAnyChange(_hours[6].text.text);
  }

  private void          onSlider07Change(float value) {
    _weekHours[(_currentDay * 24) + 7] = value;
    onSliderAnyChange(_hours[7].text.text);
  }

  private void          onSlider08Change(float value) {
    _weekHours[(_currentDay * 24) + 8] = value;
    onSliderAnyChange(_hours[8].text.text);
  }

  private void          onSlider09Change(float value) {
    _weekHours[(_currentDay * 24) + 9] = value;
    onSliderAnyChange(_hours[9].text.text);
  }

  private void          onSlider10Change(float value) {
    _weekHours[(_currentDay * 24) + 10] = value;
    onSliderAnyChange(_hours[10].text.text);
  }

  private void          onSlider11Change(float value) {
    _weekHours[(_currentDay * 24) + 11] = value;
    onSliderAnyChange(_hours[11].text.text);
  }

  private void          onSlider12Change(float value) {
    _weekHours[(_currentDay * 24) + 12] = value;
    onSliderAnyChange(_hours[12].text.text);
  }

  private void          onSlider13Change(float value) {
    _weekHours[(_currentDay * 24) + 13] = value;
    onSliderAnyChange(_hours[13].text.text);
  }

  private void          onSlider14Change(float value) {
    _weekHours[(_currentDay * 24) + 14] = value;
    onSliderAnyChange(_hours[14].text.text);
  }

  private void          onSlider15Change(float value) {
    _weekHours[(_currentDay * 24) + 15] = value;
    onSliderAnyChange(_hours[15].text.text);
  }

  private void          onSlider16Change(float value) {
    _weekHours[(_currentDay * 24) + 16] = value;
    onSliderAnyChange(_hours[16].text.text);
  }

  private void          onSlider17Change(float value) {
    _weekHours[(_currentDay * 24) + 17] = value;
    onSliderAnyChange(_hours[17].text.text);
  }

  private void          onSlider18Change(float value) {
    _weekHours[(_currentDay * 24) + 18] = value;
    onSliderAnyChange(_hours[18].text.text);
  }

  private void          onSlider19Change(float value) {
    _weekHours[(_currentDay * 24) + 19] = value;
    onSliderAnyChange(_hours[19].text.text);
  }

  private void          onSlider20Change(float value) {
    _weekHours[(_currentDay * 24) + 20] = value;
    onSliderAnyChange(_hours[20].text.text);
  }

  private void          onSlider21Change(float value) {
    _weekHours[(_currentDay * 24) + 21] = value;
    onSliderAnyChange(_hours[21].text.text);
  }

  private void          onSlider22Change(float value) {
    _weekHours[(_currentDay * 24) + 22] = value;
    onSliderAnyChange(_hours[22].text.text);
  }

  private void          onSlider23Change(float value) {
    _weekHours[(_currentDay * 24) + 23] = value;
    onSliderAnyChange(_hours[23].text.text);
  }

  private void          onSliderAnyChange(string strValue) {
    // Updates the popup text first so its bounds match the new value before it is positioned.
    _textInteract.text = strValue;
    _textInteract.Update();
    // Converts the pointer's screen position to world space at depth 0.
    Vector3 pos = syvelin.Unity.Gui.System.mainCamera.camera.ScreenToWorldPoint(new Vector3(syvelinHIDManager.position.x, syvelinHIDManager.position.y, 0.0f));
    // Centers the popup horizontally over the pointer and raises it by twice its text height,
    // keeping its own z.
    pos.x = pos.x - (_textInteract.textBounds.size.x * 0.5f);
    pos.y = pos.y + (_textInteract.textBounds.size.y * 2.0f);
    pos.z = _textInteract.gameObject.transform.position.z;
    float originX = _baseItem.transform.position.x;
    // Keeps the popup within the widget's horizontal span. For example, with the widget at x 1,
    // width 3, text width 0.5 and pointer at 3.9, x becomes 3.65; the right edge 4.15 passes 4, so
    // x is clamped to 3.5.
    if (pos.x + _textInteract.textBounds.size.x > originX + _baseItem.size.x) {
      pos.x = originX + _baseItem.size.x - _textInteract.textBounds.size.x;
    } else if (pos.x < originX) {
      pos.x = originX;
    }
    _textInteract.gameObject.transform.position = pos;
  }

  private void          onSliderAnyUp(syvelinSelectionManager.SelectionData oData) {
    // Releasing any slider hides the popup.
    _textInteract.gameObject.SetActive(false);
  }

  private void          onSliderAnyDown(syvelinSelectionManager.SelectionData oData) {
    // Shows the popup and positions it the same way as onSliderAnyChange, so it appears when a
    // slider is pressed, before any value changes.
    _textInteract.gameObject.SetActive(true);
    Vector3 pos = syvelin.Unity.Gui.System.mainCamera.camera.ScreenToWorldPoint(new Vector3(syvelinHIDManager.position.x, syvelinHIDManager.position.y, 0.0f));
    pos.x = pos.x - (_textInteract.textBounds.size.x * 0.5f);
    pos.y = pos.y + (_textInteract.textBounds.size.y * 2.0f);
    pos.z = _textInteract.gameObject.transform.position.z;
    float originX = _baseItem.transform.position.x;
    if (pos.x + _textInteract.textBounds.size.x > originX + _baseItem.size.x) {
      pos.x = originX + _baseItem.size.x - _textInteract.textBounds.size.x;
    } else if (pos.x < originX) {
      pos.x = originX;
    }
    _textInteract.gameObject.transform.position = pos;
  }
}
