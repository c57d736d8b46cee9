/*
 * Declares the colour picker's contract: write-only settings, three callbacks out, and a setter
 * and a button lookup for presets addressed by an int index.
 */
using System;
using UnityEngine;

//! The colour picker of a light: a colour, its brightness and the preset colours.
public interface syvelinIGui3dEveRGBProController : syvelinIGui3dBaseController
{
  bool                                  withBrightness { set; }
  Action<syvelinIGui3dEveRGBProController, int, Color> onColorPresetChangeCallback { get; set; }
  Action<syvelinIGui3dEveRGBProController, int, Color> onColorPresetClickCallback { get; set; }
  Action<syvelinIGui3dEveRGBProController, Color> onMouseUpCallback { get; set; }
  void                                  SetBrightness(float brightness);
  void                                  SetColor(Color color);
  void                                  SetPresetColor(int index, Color color);
  /// <summary>
  /// Returns the concrete preset button type rather than an interface, so callers depend on
  /// syvelinGui3dEveRGBPresetButton directly.
  /// </summary>
  syvelinGui3dEveRGBPresetButton        GetPresetButton(int index);
}
