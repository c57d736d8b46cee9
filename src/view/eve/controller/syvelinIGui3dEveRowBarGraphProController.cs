/*
 * Declares a bar-graph row: write-only range and value, its text set separately, and the mesh look
 * set in one call.
 */
using UnityEngine;

//! A row showing a value between min and max as bars, with its text.
public interface syvelinIGui3dEveRowBarGraphProController : syvelinIGui3dEveRowProController
{
  bool                                  hideText { set; }
  float                                 min { set; }
  float                                 max { set; }
  float                                 value { set; }
  /// <summary>
  /// C# is case-sensitive, so isHide and isDisable are separate from the base row's IsHide and
  /// IsDisable, and an implementing class must supply both pairs.
  /// </summary>
  bool                                  isHide { set; }
  bool                                  isDisable { set; }
  bool                                  isTimerMode { set; }
  void                                  SetTextValue(string text);
  void                                  SetMeshBarGraph(EBarGraphVisual visual, EBarGraphOrientation orientation, int bars, Color32 color1, Color32 color2, Color32 color3, Color32 color4);
}
