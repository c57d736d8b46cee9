/*
 * Keeps the picked colour as an HSBColor. Each of the three sliders writes one component into it
 * as it moves; SetColor and SetBrightness set it and move the sliders to match. Update repaints
 * the "_color" swatch from it and lays out the sliders, swatch and presets in six bands of the
 * panel. Each preset records when it was pressed, and on the tap the time held decides between a
 * plain tap and a hold that overwrites that preset with the picked colour.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//! The colour picker: the hue, saturation and brightness sliders ("_hue", "_saturation", "_brightness", this one only
//! withBrightness) over the picked colour ("_color"), then two lines of preset buttons ("_preset0".."_preset11").
//! Lifting the finger from a slider hands the picked colour to onMouseUpCallback; a tap on a preset hands its colour
//! to onColorPresetClickCallback; a preset held a second takes the picked colour (onColorPresetChangeCallback).
public class syvelinGui3dEveRGBProController : MonoBehaviour, syvelinIGui3dEveRGBProController
{
  /// <summary>
  /// Laid out as two lines of kPresets / 2 = 6.
  /// </summary>
  private const int                             kPresets = 12;
  /// <summary>
  /// A press of at least this many seconds counts as a hold.
  /// </summary>
  private const float                           kHoldTime = 1.0f;
  private syvelinGui3dButtonController          _panel = new syvelinGui3dButtonController();
  private syvelinIGui3dSliderController         _hue;
  private syvelinIGui3dSliderController         _saturation;
  private syvelinIGui3dSliderController         _brightness;
  private syvelinIGui3dButtonController         _color;
  private List<syvelinGui3dEveRGBPresetButton>  _presets = new List<syvelinGui3dEveRGBPresetButton>();
  private HSBColor                              _picked = new HSBColor(Color.white);
  /// <summary>
  /// Shared by all presets: the latest press on any preset overwrites it, and preset() measures
  /// from it.
  /// </summary>
  private float                                 _downTime;
  private Action<syvelinIGui3dEveRGBProController, int, Color> _onColorPresetChangeCallback;
  private Action<syvelinIGui3dEveRGBProController, int, Color> _onColorPresetClickCallback;
  private Action<syvelinIGui3dEveRGBProController, Color> _onMouseUpCallback;

  #region Properties
  public syvelinIGui3dItem              item { get { return _panel.item; } }
  public syvelinIGui3dMeshText          text { get { return _panel.text; } }
  public float                          zHeight { get { return 0.0f; } }
  /// <summary>
  /// Hiding deactivates the slider's GameObject, but Update still keeps its band.
  /// </summary>
  public bool                           withBrightness { set { _brightness.item.gameObject.SetActive(value); } }
  public Action<syvelinIGui3dEveRGBProController, int, Color> onColorPresetChangeCallback { get { return _onColorPresetChangeCallback; } set { _onColorPresetChangeCallback = value; } }
  public Action<syvelinIGui3dEveRGBProController, int, Color> onColorPresetClickCallback { get { return _onColorPresetClickCallback; } set { _onColorPresetClickCallback = value; } }
  public Action<syvelinIGui3dEveRGBProController, Color> onMouseUpCallback { get { return _onMouseUpCallback; } set { _onMouseUpCallback = value; } }
  #endregion

  #region Methods
  void                                  Awake()
  {
    _panel.onAwake(gameObject);
    // Any resize lays the picker out again.
    _panel.item.onSizeChangedCallback += (syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize) => Update();
    _hue = slider("_hue", (float value) => _picked.h = value);
    _saturation = slider("_saturation", (float value) => _picked.s = value);
    _brightness = slider("_brightness", (float value) => _picked.b = value);
    syvelinGui3dButton oColor = syvelinGui3dSystem.Create3dButton();
    oColor.name = "_color";
    oColor.transform.parent = transform;
    _color = oColor.syvelinController;
    for (int i = 0; i < kPresets; i++) {
      // A per-iteration copy, so each lambda captures its own index rather than the shared loop
      // variable.
      int id = i;
      syvelinGui3dButton oButton = syvelinGui3dSystem.Create3dButton();
      oButton.name = "_preset" + i;
      oButton.transform.parent = transform;
      oButton.syvelinController.item.selectionCallbacks.onDownCallback += (syvelinSelectionManager.SelectionData oData) => _downTime = Time.time;
      oButton.syvelinController.item.selectionCallbacks.onClickedCallback += (syvelinSelectionManager.SelectionData oData) => preset(id);
      _presets.Add(new syvelinGui3dEveRGBPresetButton(oButton.syvelinController));
    }
  }

  void                                  OnDestroy()
  {
    _panel.onDestroy();
  }

  private syvelinIGui3dSliderController slider(string name, Action<float> onChanged)
  {
    syvelinGui3dSlider oSlider = syvelinGui3dSystem.Create3dSlider();
    oSlider.name = name;
    oSlider.transform.parent = transform;
    syvelinIGui3dSliderController slider = oSlider.syvelinController;
    slider.step = 0.01f;
    // The slider writes straight into _picked; the swatch shows the new colour only after the next
    // Update.
    slider.onChangedCallback += onChanged;
    // Releasing any slider reports the whole picked colour, not just the component it moved.
    slider.item.selectionCallbacks.onUpCallback += (syvelinSelectionManager.SelectionData oData) => {
      if (_onMouseUpCallback != null) {
        _onMouseUpCallback(this, _picked.ToColor());
      }
    };
    return slider;
  }

  private void                          preset(int id)
  {
    // Pressed at 3.0 s and released at 4.2 s, 1.2 >= 1.0 is a hold, so the preset takes the picked
    // colour. Released at 3.5 s, it is a tap that reports the preset's stored colour.
    if (Time.time - _downTime >= kHoldTime) {
      // The preset's colour setter drops alpha, so the button shows the colour opaque.
      _presets[id].color = _picked.ToColor();
      if (_onColorPresetChangeCallback != null) {
        _onColorPresetChangeCallback(this, id, _picked.ToColor());
      }
    } else if (_onColorPresetClickCallback != null) {
      _onColorPresetClickCallback(this, id, _presets[id].color);
    }
  }

  public void                           SetBrightness(float brightness)
  {
    _picked.b = brightness;
    // Keeps the slider in step with the picked brightness; hue and saturation stay as they are.
    _brightness.value = brightness;
  }

  public void                           SetColor(Color color)
  {
    _picked = new HSBColor(color);
    _hue.value = _picked.h;
    _saturation.value = _picked.s;
    _brightness.value = _picked.b;
  }

  public void                           SetPresetColor(int index, Color color)
  {
    // The index must be 0 to 11, or the list indexer throws; the same holds for GetPresetButton.
    _presets[index].color = color;
  }

  public syvelinGui3dEveRGBPresetButton GetPresetButton(int index)
  {
    return _presets[index];
  }

  //! The sliders and the picked colour a line each, then the presets, six to a line.
  public void                           Update()
  {
    Vector3 size = _panel.item.size;
    // Six bands: three sliders, the swatch and two lines of presets.
    float row = size.y / 6.0f;
    float column = size.x / (kPresets / 2);
    Color picked = _picked.ToColor();
    // Alpha is dropped so the swatch is opaque.
    _color.item.mesh.color = new Color(picked.r, picked.g, picked.b);
    place(_hue, 0.0f, 0.0f, new Vector3(size.x, row));
    place(_saturation, 0.0f, -row, new Vector3(size.x, row));
    place(_brightness, 0.0f, -2.0f * row, new Vector3(size.x, row));
    place(_color, 0.0f, -3.0f * row, new Vector3(size.x, row));
    for (int i = 0; i < kPresets; i++) {
      place(_presets[i].button, (i % (kPresets / 2)) * column, -(4 + (i / (kPresets / 2))) * row, new Vector3(column, row));
    }
    _panel.Update();
  }

  /// <summary>
  /// Like syvelinGui3dEveControls.Place, but from separate x and y with a fixed z of -0.01.
  /// </summary>
  private static void                   place(syvelinIGui3dBaseController control, float x, float y, Vector3 size)
  {
    control.item.transform.localPosition = new Vector3(x, y, -0.01f);
    control.item.size = size;
    control.Update();
  }
  #endregion
}
