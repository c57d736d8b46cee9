/*
 * Static shared state for the Gui3d widgets, plus the factories. Create3dButton and Create3dSlider
 * add the box collider before the host component, so the component's Awake finds the collider when
 * it builds its item. Only one message box exists at a time: ShowMessageBox first hides any
 * earlier one, then builds the box under the main camera, followed by its text and buttons.
 * HideMessageBox terminates the box and destroys it.
 */
using System;
using UnityEngine;

//! The Gui3d widgets' shared state: skin, fonts and sizes, the widget factory, the message box and the selection manager.
public static class syvelinGui3dSystem
{
  private static syvelinGui3dSkin               _skin = new syvelinGui3dSkin();
  private static float                          _fontSize = 0.1f;
  private static Color                          _fontColorPlaceholder = Color.gray;
  private static int                            _cornerResolutionWidget = 4;
  private static float                          _cornerRadiusWidget = 0.05f;
  private static syvelinSelectionManager        _mainSelectionManager;
  private static syvelinGui3dItem               _messageBox;

  #region Properties
  public static syvelinGui3dSkin        skin { get { return _skin; } }
  public static Color                   backgroundColor { get { return _skin.backgroundColor; } }
  public static float                   fontSize { get { return _fontSize; } }
  public static Color                   fontColor { get { return _skin.textColor; } }
  public static Color                   fontColorPlaceholder { get { return _fontColorPlaceholder; } }
  public static int                     cornerResolutionWidget { get { return _cornerResolutionWidget; } }
  public static float                   cornerRadiusWidget { get { return _cornerRadiusWidget; } }
  //! Made on first use, on a GameObject of its own.
  public static syvelinSelectionManager mainSelectionManager {
    get {
      if (_mainSelectionManager == null) {
        // Unity's null test also counts a destroyed component as null, so a destroyed manager is
        // made again on the next use.
        _mainSelectionManager = new GameObject("_selectionManager").AddComponent<syvelinSelectionManager>();
      }
      return _mainSelectionManager;
    }
  }
  #endregion

  #region Methods
  public static syvelinGui3dButton      Create3dButton()
  {
    GameObject oObj = new GameObject("_button");
    oObj.AddComponent<BoxCollider>();
    return oObj.AddComponent<syvelinGui3dButton>();
  }

  public static syvelinGui3dSlider      Create3dSlider()
  {
    GameObject oObj = new GameObject("_slider");
    oObj.AddComponent<BoxCollider>();
    return oObj.AddComponent<syvelinGui3dSlider>();
  }

  //! Shows message over every widget, on the main camera, with the buttons whose bit is set in buttonsMask
  //! ("_button0".."_button2", from left to right). A button calls onResult with its index;
  //! with autoHide the box then hides, else the caller hides it.
  public static void                    ShowMessageBox(string message, bool autoHide, byte buttonsMask, string button0, string button1, string button2, Action<byte> onResult)
  {
    HideMessageBox();
    Transform oCamera = syvelin.Unity.Gui.System.mainCamera.camera.transform;
    GameObject oBox = new GameObject("_messageBox");
    // Parented to the camera so that it moves with it.
    oBox.transform.parent = oCamera;
    _messageBox = new syvelinGui3dItem();
    _messageBox.Init(oBox, oBox.AddComponent<BoxCollider>(), null);
    _messageBox.mesh.color = _skin.backgroundColor;
    _messageBox.mesh.cornerResolution = _cornerResolutionWidget;
    _messageBox.mesh.cornerRadius = _cornerRadiusWidget;
    Vector2 view = syvelin.Unity.Gui.System.mainCamera.worldViewDelta;
    // Both sides come from the view's width, 80% wide and 40% of the width high: a view 10 wide
    // gives an 8×4 box.
    Vector3 size = new Vector3(view.x * 0.8f, view.x * 0.4f, 0.0f);
    _messageBox.size = size;
    _messageBox.AlignToScreen(syvelinAlignUtility.EMode.Center);
    // After centring, z is set to one unit past the camera's z.
    oBox.transform.position = new Vector3(oBox.transform.position.x, oBox.transform.position.y, oCamera.position.z + 1.0f);
    _messageBox.mesh.Update();

    // Twice the corner radius (0.1 with the defaults), used above the text, around the buttons and
    // between them.
    float margin = _cornerRadiusWidget * 2.0f;
    syvelinGui3dMeshText oText = syvelinGui3dMeshText.Create(oBox, "_message");
    oText.text = message;
    oText.anchor = TextAnchor.UpperCenter;
    oText.containerSize = size;
    oText.offset = new Vector3(0.0f, -margin, 0.0f);
    oText.Update();

    string[] labels = { button0, button1, button2 };
    int count = 0;
    for (int i = 0; i < labels.Length; i++) {
      // Counts the set bits among the low three; mask 5 (bits 0 and 2) gives 2 buttons, and higher
      // bits are not read.
      count += (buttonsMask >> i) & 1;
    }
    // Buttons share the width left after count+1 margins: width 8, margin 0.1 and 2 buttons give
    // (8 - 0.3) / 2 = 3.85. Max keeps a count of zero from dividing by zero.
    Vector3 dim = new Vector3((size.x - (margin * (count + 1))) / Mathf.Max(count, 1), size.y * 0.3f, 0.0f);
    // The row sits one margin in from the left and bottom edges, in front of the box.
    Vector3 pos = new Vector3(margin, -(size.y - margin - dim.y), -0.01f);
    for (int i = 0; i < labels.Length; i++) {
      if (((buttonsMask >> i) & 1) == 0) {
        continue;
      }
      // Copied on each pass so that each delegate reports its own index, not the loop's final
      // value.
      byte id = (byte) i;
      syvelinGui3dButton oButton = Create3dButton();
      oButton.name = "_button" + i;
      oButton.transform.parent = oBox.transform;
      oButton.transform.localPosition = pos;
      oButton.syvelinController.text.text = labels[i];
      // Setting the size raises the button's size callback, which redraws it and lays out its
      // label.
      oButton.syvelinController.item.size = dim;
      oButton.syvelinController.item.selectionCallbacks.onClickedCallback += delegate (syvelinSelectionManager.SelectionData oData) {
        if (onResult != null) {
          onResult(id);
        }
        if (autoHide) {
          // Destroys the whole box, this button included, from inside its own click callback.
          HideMessageBox();
        }
      };
      pos.x += dim.x + margin;
    }
  }

  public static void                    HideMessageBox()
  {
    // Term runs before Destroy so the item leaves the selection manager and the screen event;
    // setting null afterwards makes a second call do nothing.
    if (_messageBox != null) {
      _messageBox.Term();
      UnityEngine.Object.Destroy(_messageBox.gameObject);
      _messageBox = null;
    }
  }
  #endregion
}
