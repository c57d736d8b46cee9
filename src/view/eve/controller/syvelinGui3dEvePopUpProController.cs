/*
 * Fills the app area with a panel whose first row holds an icon mesh, a title text and a close
 * button; the list is created on the same transform. Closing, by the close button or by
 * ClosePopUp, tells onClosePopUp first and then destroys the pop-up's GameObject together with its
 * children. Update lays out the title bar from the shared row height.
 */
using System;
using UnityEngine;

//! A pop-up over the page, as large as the app: a title bar (icon, title, and the "_close" button that closes it)
//! and, below, the items of its list.
public class syvelinGui3dEvePopUpProController : MonoBehaviour, syvelinIGui3dEvePopUpProController
{
  private syvelinGui3dButtonController          _panel = new syvelinGui3dButtonController();
  /// <summary>
  /// An owned mesh: bound to the "_icon" child in Awake, and released in OnDestroy before the
  /// panel.
  /// </summary>
  private syvelinGui3dMeshBorder                _icon = new syvelinGui3dMeshBorder();
  private syvelinGui3dMeshText                  _title;
  private syvelinIGui3dButtonController         _close;
  private syvelinGui3dEvePopUpList              _list;
  private Action<syvelinIGui3dEvePopUpProController> _onClosePopUp;

  #region Properties
  public syvelinIGui3dItem              item { get { return _panel.item; } }
  /// <summary>
  /// Returns the title's text mesh, not the panel's.
  /// </summary>
  public syvelinIGui3dMeshText          text { get { return _title; } }
  public float                          zHeight { get { return 0.0f; } }
  public Texture2D                      iconTexture { set { _icon.texture = value; } }
  public Color32                        iconColor { set { _icon.color = value; } }
  public Vector2                        iconTextureOffset { set { _icon.textureOffset = value; } }
  public Vector2                        iconTextureSize { set { _icon.textureSize = value; } }
  public string                         title { get { return _title.text; } set { _title.text = value; } }
  public syvelinGui3dEvePopUpList       list { get { return _list; } }
  public Action<syvelinIGui3dEvePopUpProController> onClosePopUp { get { return _onClosePopUp; } set { _onClosePopUp = value; } }
  #endregion

  #region Methods
  void                                  Awake()
  {
    _panel.onAwake(gameObject);
    _list = new syvelinGui3dEvePopUpList(transform);
    GameObject oIcon = new GameObject("_icon");
    oIcon.transform.parent = transform;
    _icon.Init(oIcon);
    _title = syvelinGui3dMeshText.Create(gameObject, "_title");
    syvelinGui3dButton oClose = syvelinGui3dSystem.Create3dButton();
    oClose.name = "_close";
    oClose.transform.parent = transform;
    _close = oClose.syvelinController;
    _close.text.text = "X";
    // The close button always passes animated as true.
    _close.item.selectionCallbacks.onClickedCallback += (syvelinSelectionManager.SelectionData oData) => ClosePopUp(true);
    // The size is set once, at creation, from the app's dimensions.
    item.size = new Vector3(msScreen.AppWidth, msScreen.AppHeight);
  }

  void                                  OnDestroy()
  {
    _icon.Term();
    _panel.onDestroy();
  }

  //! The title bar takes the first row: the icon at its left, the title, the close button at its right.
  public void                           Update()
  {
    float row = msUtility.CalculateHeightRow();
    Vector3 size = item.size;
    _icon.size = new Vector3(row, row);
    _icon.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -0.001f);
    _icon.Update();
    // The close button is a square one row high, flush with the right edge: its left side is one
    // row height in from the panel's width.
    _close.item.transform.localPosition = new Vector3(size.x - row, 0.0f, -0.01f);
    _close.item.size = new Vector3(row, row);
    _close.Update();
    _panel.Update();
    _title.containerSize = new Vector3(size.x, row);
    _title.Update();
  }

  //! Tells onClosePopUp and goes, with its items.
  public void                           ClosePopUp(bool animated)
  {
    if (_onClosePopUp != null) {
      // The listener runs before Destroy is called.
      _onClosePopUp(this);
    }
    Destroy(gameObject);
  }
  #endregion
}
