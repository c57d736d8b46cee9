using System;
using UnityEngine;

//! The shutter row: "_close", "_stop" and "_open" at the right, the one of the state shown selected.
//! A tap on one makes it the state and calls onStateChange. In the timer and edit modes the buttons are hidden,
//! and a tap on the row goes to its options.
public class syvelinGui3dEveRowShutterProController : syvelinGui3dEveRowProController, syvelinIGui3dEveRowShutterProController
{
  //! By EShutterState: center, left, right.
  private static readonly string[]              kNames = { "_stop", "_close", "_open" };
  private static readonly int[]                 kSlots = { 1, 0, 2 };
  private syvelinIGui3dButtonController[]       _buttons = new syvelinIGui3dButtonController[3];
  private IconModel[]                           _icons = new IconModel[3];
  private EShutterState                         _state;
  private Action<syvelinIGui3dEveRowShutterProController> _onStateChange;

  #region Properties
  public EShutterState                  state { get { return _state; } set { _state = value; Update(); } }
  public bool                           isTimerMode { set { foreach (syvelinIGui3dButtonController oButton in _buttons) oButton.item.gameObject.SetActive(!value); } }
  public Action<syvelinIGui3dEveRowShutterProController> onStateChange { get { return _onStateChange; } set { _onStateChange = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    for (int i = 0; i < _buttons.Length; i++) {
      EShutterState buttonState = (EShutterState) i;
      _buttons[i] = syvelinGui3dEveControls.Button(transform, kNames[i], delegate {
        state = buttonState;
        if (_onStateChange != null) {
          _onStateChange(this);
        }
      });
    }
  }

  public void                           SetIcons(IconModel close, IconModel stop, IconModel open, EShutterState state)
  {
    _icons[(int) EShutterState.left] = close;
    _icons[(int) EShutterState.center] = stop;
    _icons[(int) EShutterState.right] = open;
    this.state = state;
  }

  //! A square for each button; the selected one in the selection colour, with its selected icon.
  public override void                  Update()
  {
    base.Update();
    Vector3 size = item.size;
    for (int i = 0; i < _buttons.Length; i++) {
      bool selected = i == (int) _state;
      _buttons[i].item.mesh.color = selected ? syvelinGui3dSystem.skin.selectionColor : syvelinGui3dSystem.backgroundColor;
      if (_icons[i] != null) {
        drawIcon(_buttons[i].item.mesh, _icons[i], selected);
      }
      syvelinGui3dEveControls.Place(_buttons[i], new Vector3(size.x - (size.y * (3 - kSlots[i])), 0.0f, -0.01f), new Vector3(size.y, size.y));
    }
  }
  #endregion
}
