using System;
using UnityEngine;

//! The seeker row: a back ("_back") and a forward ("_forward") button at the row's right, showing the left and the
//! right icon; a tap calls onSeek(-1) or onSeek(1), and the button of the direction is in the selection colour.
//! In timer mode the buttons give way to the row.
public class syvelinGui3dEveRowSeekerProController : syvelinGui3dEveRowProController, syvelinIGui3dEveRowSeekerProController
{
  private syvelinIGui3dButtonController         _back;
  private syvelinIGui3dButtonController         _forward;
  private int                                   _direction;
  private Action<int>                           _onSeek;

  #region Properties
  public int                            direction { get { return _direction; } set { _direction = value; } }
  public bool                           isTimerMode { set { _back.item.gameObject.SetActive(!value); _forward.item.gameObject.SetActive(!value); } }
  public Action<int>                    onSeek { get { return _onSeek; } set { _onSeek = value; } }
  #endregion

  #region Methods
  protected override void               Awake()
  {
    base.Awake();
    _back = button("_back", -1);
    _forward = button("_forward", 1);
  }

  public void                           SetIcon(IconModel left, IconModel right)
  {
    drawIcon(_back.item.mesh, left, false);
    drawIcon(_forward.item.mesh, right, false);
  }

  public override void                  Update()
  {
    base.Update();
    place(_back, 2.0f, _direction < 0);
    place(_forward, 1.0f, _direction > 0);
  }

  private syvelinIGui3dButtonController button(string name, int step)
  {
    syvelinGui3dButton oButton = syvelinGui3dSystem.Create3dButton();
    oButton.name = name;
    oButton.transform.parent = transform;
    oButton.syvelinController.item.selectionCallbacks.onClickedCallback += delegate { if (_onSeek != null) _onSeek(step); };
    return oButton.syvelinController;
  }

  //! A square button, the given number of row heights from the row's right.
  private void                          place(syvelinIGui3dButtonController oButton, float fromRight, bool isSelected)
  {
    oButton.item.transform.localPosition = new Vector3(item.size.x - item.size.y * fromRight, 0.0f, -0.01f);
    oButton.item.size = new Vector3(item.size.y, item.size.y);
    oButton.item.mesh.color = isSelected ? syvelinGui3dSystem.skin.selectionColor : syvelinGui3dSystem.backgroundColor;
    oButton.Update();
  }
  #endregion
}
