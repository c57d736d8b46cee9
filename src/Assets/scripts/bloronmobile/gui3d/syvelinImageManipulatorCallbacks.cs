/*
 * Turns the touches of a press into proposed moves and pinches of one object: each Parse call
 * reads up to two touches as world points from the main camera. When the touch count changes, the
 * gesture restarts from the object's current scale and position and fires a start callback. While
 * the count holds, one touch reports a new position and two report a scale and position. Parse
 * only reads the object's transform, so applying the results is left to the callbacks.
 */
using UnityEngine;

//! Turns the touches of a press into gestures on an object: one touch moves it, two touches pinch it
//! (scaled about the middle of the touches). Positions are in world space.
public class syvelinImageManipulatorCallbacks
{
  public delegate void syvelinImageManipulatorOnStartCallback(syvelinImageManipulatorCallbacks sender, Vector3 localScale, Quaternion rot, Vector3 position);
  public delegate void syvelinImageManipulatorOnMoveCallback(syvelinImageManipulatorCallbacks sender, Vector3 position);
  public delegate void syvelinImageManipulatorOnTransformCallback(syvelinImageManipulatorCallbacks sender, Vector3 localScale, Quaternion rot, Vector3 position);

  public syvelinImageManipulatorOnStartCallback     onStartMoveCallback;
  public syvelinImageManipulatorOnMoveCallback      onMoveCallback;
  public syvelinImageManipulatorOnStartCallback     onStartTransformCallback;
  public syvelinImageManipulatorOnTransformCallback onTransformCallback;

  private GameObject                            _obj;
  private int                                   _touches;
  private Vector3                               _startTouch;
  private float                                 _startSpan;
  private Vector3                               _startScale;
  private Vector3                               _startPosition;

  #region Methods
  public void                           Init(GameObject oObj)
  {
    _obj = oObj;
  }

  //! Ends the gesture; the next touch starts a new one.
  public void                           Reset()
  {
    _touches = 0;
  }

  public void                           Parse(syvelinSelectionManager.SelectionData oData)
  {
    // Three or more touches count as two, so only the first two fingers drive a pinch.
    int touches = System.Math.Min(syvelinHIDManager.touchCount, 2);
    if (touches == 0 || oData.phase == TouchPhase.Ended || oData.phase == TouchPhase.Canceled) {
      Reset();
      return;
    }
    Vector3 touch = world(0);
    float span = 0.0f;
    if (touches == 2) {
      Vector3 other = world(1);
      span = Vector3.Distance(touch, other);
      touch = (touch + other) * 0.5f;
    }
    Transform t = _obj.transform;
    // Restarting on a count change keeps the object from jumping when a finger is added or lifted.
    if (touches != _touches) {
      _touches = touches;
      _startTouch = touch;
      _startSpan = span;
      _startScale = t.localScale;
      _startPosition = t.position;
      syvelinImageManipulatorOnStartCallback onStart = touches == 1 ? onStartMoveCallback : onStartTransformCallback;
      if (onStart != null) {
        onStart(this, _startScale, t.rotation, _startPosition);
      }
    } else if (touches == 1) {
      if (onMoveCallback != null) {
        onMoveCallback(this, _startPosition + (touch - _startTouch));
      }
    } else if (onTransformCallback != null && _startSpan > 0.0f) {
      // Fingers 2 apart at the start and 3 apart now give k 1.5, so the scale and the object's
      // offset from the touch midpoint both grow by 1.5.
      float k = span / _startSpan;
      onTransformCallback(this, _startScale * k, t.rotation, touch + ((_startPosition - _startTouch) * k));
    }
  }

  private static Vector3                world(int index)
  {
    return syvelin.Unity.Gui.System.mainCamera.camera.ScreenToWorldPoint(syvelinHIDManager.GetPosition(index));
  }
  #endregion
}
