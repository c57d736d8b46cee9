using UnityEngine;

//! The pointer, from UnityEngine.Input: the touches, or else the left mouse button as one touch.
public static class syvelinHIDManager
{
  #region Properties
  public static int                     touchCount {
    get { return Input.touchCount > 0 ? Input.touchCount : (Input.GetMouseButton(0) ? 1 : 0); }
  }

  //! The screen position of the first touch, or of the mouse.
  public static Vector3                 position { get { return GetPosition(0); } }
  #endregion

  #region Methods
  public static Vector3                 GetPosition(int index)
  {
    return index < Input.touchCount ? (Vector3) Input.GetTouch(index).position : Input.mousePosition;
  }
  #endregion
}
