/*
 * Awake builds the row's parts: the background item bound to the object's collider, an "_icon"
 * child for the icon mesh, and a "_label" text anchored middle-left. Update lays them out; Unity
 * calls it each frame, and it also runs whenever the background's size changes. OnDestroy releases
 * the icon mesh and the item. Most flags are only stored here, and only IsHide and IsDisable act
 * at once. label, IsDisable and Update use parts made in Awake, so Awake must have run before they
 * are used.
 */
using UnityEngine;

//! The part that every row shares: its background item, its label and its icon on the left, and its style flags.
//! A tap on the background calls onClickComponentCallback. Each row kind derives from syvelinGui3dEveRowProController.
public class baseItemRow : MonoBehaviour, syvelinIGui3dBaseController
{
  private syvelinGui3dItem                      _baseItem;
  private syvelinGui3dMeshText                  _textItem;
  private syvelinGui3dMeshBorder                _iconMesh = new syvelinGui3dMeshBorder();
  private IconModel                             _icon;
  private bool                                  _isMapStyle;
  private bool                                  _withoutBackground;
  private bool                                  _ignoreOptions;
  private bool                                  _boldText;
  private bool                                  _isTimed;
  private bool                                  _isConfirmActionBarVisible;
  private bool                                  _isFeedbackBarVisible;
  private bool                                  _isHide;
  private bool                                  _isDisable;
  private Vector3                               _overflowScale = Vector3.one;
  private syvelinGui3dEveRowChildComponentProEvent _onClickComponentCallback;

  #region Properties
  public syvelinIGui3dItem              item { get { return _baseItem; } }
  public syvelinIGui3dMeshText          text { get { return _textItem; } }
  public float                          zHeight { get { return 0.0f; } }
  public string                         label { get { return _textItem.text; } set { _textItem.text = value; } }
  public IconModel                      icon { get { return _icon; } set { _icon = value; } }
  public bool                           isMapStyle { get { return _isMapStyle; } set { _isMapStyle = value; } }
  public bool                           withoutBackground { get { return _withoutBackground; } set { _withoutBackground = value; } }
  //! The row offers no options: a tap on it is not handed on.
  public bool                           ignoreOptions { get { return _ignoreOptions; } set { _ignoreOptions = value; } }
  public bool                           boldText { get { return _boldText; } set { _boldText = value; } }
  public bool                           isTimed { get { return _isTimed; } set { _isTimed = value; } }
  public bool                           isConfirmActionBarVisible { get { return _isConfirmActionBarVisible; } set { _isConfirmActionBarVisible = value; } }
  public bool                           isFeedbackBarVisible { get { return _isFeedbackBarVisible; } set { _isFeedbackBarVisible = value; } }
  public Vector3                        overflowScale { get { return _overflowScale; } set { _overflowScale = value; } }
  /// <summary>
  /// Deactivating the game object also stops Unity calling Update while the row is hidden.
  /// </summary>
  public bool                           IsHide { get { return _isHide; } set { _isHide = value; gameObject.SetActive(!value); } }
  /// <summary>
  /// Only turns the background item's interactivity off or on; the label and icon are left as they
  /// are.
  /// </summary>
  public bool                           IsDisable { get { return _isDisable; } set { _isDisable = value; _baseItem.isInteractive = !value; } }
  public syvelinGui3dEveRowChildComponentProEvent onClickComponentCallback { get { return _onClickComponentCallback; } set { _onClickComponentCallback = value; } }
  //! The row's state shows the icon's selected texture.
  protected virtual bool                iconSelected { get { return false; } }
  #endregion

  #region Methods
  protected virtual void                Awake()
  {
    _baseItem = new syvelinGui3dItem();
    _baseItem.Init(gameObject, GetComponent<BoxCollider>(), this);
    _baseItem.mesh.color = syvelinGui3dSystem.backgroundColor;
    // Lays the row out again as soon as its size changes, instead of waiting for the next frame's
    // Update.
    _baseItem.onSizeChangedCallback += (syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize) => Update();
    _baseItem.selectionCallbacks.onClickedCallback += (syvelinSelectionManager.SelectionData oData) => {
      // Both are checked when the tap happens, so a change to ignoreOptions or to the callback
      // applies to the next tap.
      if (!_ignoreOptions && _onClickComponentCallback != null) {
        _onClickComponentCallback();
      }
    };
    GameObject oIcon = new GameObject("_icon");
    // Parented to the row so the icon moves and hides with it.
    oIcon.transform.parent = transform;
    _iconMesh.Init(oIcon);
    _textItem = syvelinGui3dMeshText.Create(gameObject, "_label");
    _textItem.anchor = TextAnchor.MiddleLeft;
  }

  protected virtual void                OnDestroy()
  {
    _iconMesh.Term();
    _baseItem.Term();
  }

  //! The icon takes a square at the left, the label follows it.
  public virtual void                   Update()
  {
    Vector3 size = _baseItem.size;
    _baseItem.mesh.isTrasparent = _withoutBackground;
    _baseItem.mesh.Update();
    _iconMesh.size = new Vector3(size.y, size.y);
    // Cleared on each pass so that a row whose icon was removed keeps no old texture; drawIcon
    // sets it again when there is an icon.
    _iconMesh.texture = null;
    // A clear tint leaves the icon square invisible when there is no icon.
    _iconMesh.color = _icon != null ? drawIcon(_iconMesh, _icon, iconSelected) : Color.clear;
    _iconMesh.Update();
    // A small negative z keeps the icon off the background's plane.
    _iconMesh.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -0.001f);
    // Bold only enlarges the text by 20%, e.g. a font size of 10 becomes 12.
    _textItem.fontSize = syvelinGui3dSystem.fontSize * (_boldText ? 1.2f : 1.0f);
    _textItem.offset = new Vector3(size.y, 0.0f, 0.0f);
    // e.g. a 300 x 40 row gives a 40 x 40 icon, with the text starting 40 in and 260 wide.
    _textItem.containerSize = new Vector3(size.x - size.y, size.y);
    _textItem.Update();
  }

  //! Draws the icon's part of its texture on the mesh, the selected one where asked and the icon has it; returns its tint.
  protected static Color                drawIcon(syvelinGui3dMeshBorder mesh, IconModel icon, bool selected)
  {
    // Falls back to the normal texture when the icon has no selected one; texture, size, offset
    // and tint all follow that one choice.
    selected = selected && icon.IconSelected != null;
    mesh.texture = selected ? icon.IconSelected : icon.Icon;
    mesh.textureSize = selected ? icon.IconSelectedTextureSize : icon.IconTextureSize;
    mesh.textureOffset = selected ? icon.IconSelectedTextureOffset : icon.IconTextureOffset;
    return selected ? icon.IconSelectedTextureColor : icon.IconTextureColor;
  }
  #endregion
}
