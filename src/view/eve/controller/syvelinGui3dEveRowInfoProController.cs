/*
 * Creates a right-anchored text child in Awake. Each Update stretches its container over the whole
 * row, so the value sits against the row's right edge.
 */
using UnityEngine;

//! The info row: the node's value as text at the row's right ("_value").
public class syvelinGui3dEveRowInfoProController : syvelinGui3dEveRowProController, syvelinIGui3dEveRowInfoProController
{
  private syvelinGui3dMeshText                  _valueText;

  #region Properties
  /// <summary>
  /// The setter only stores the text; the mesh shows it on the next Update.
  /// </summary>
  public string                         value { get { return _valueText.text; } set { _valueText.text = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    _valueText = syvelinGui3dMeshText.Create(gameObject, "_value");
    _valueText.anchor = TextAnchor.MiddleRight;
  }

  public override void                  Update()
  {
    base.Update();
    _valueText.containerSize = item.size;
    _valueText.Update();
  }
  #endregion
}
