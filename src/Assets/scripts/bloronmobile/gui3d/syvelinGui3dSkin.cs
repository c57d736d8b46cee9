/*
 * Text colours are fixed here: white, and black when selected. The selection and background values
 * are read from the Gui system's skin each time they are asked for, so they follow any change made
 * to that skin.
 */
using UnityEngine;

//! The colours and the background of the Gui3d widgets, on the Gui's skin.
public class syvelinGui3dSkin
{
  private Color                                 _textColor = Color.white;
  private Color                                 _textSelectedColor = Color.black;

  #region Properties
  public Color                          selectionColor { get { return syvelin.Unity.Gui.System.skin.selectionColor; } }
  public Color                          backgroundColor { get { return syvelin.Unity.Gui.System.skin.eveBackgroundColorA; } }
  public Texture2D                      backgroundTexture { get { return syvelin.Unity.Gui.System.skin.eveBackgroundTexture; } }
  public Color                          textColor { get { return _textColor; } }
  public Color                          textSelectedColor { get { return _textSelectedColor; } }
  #endregion
}
