using UnityEngine;

//! Hosts a button controller on its GameObject (made by syvelinGui3dSystem.Create3dButton).
public class syvelinGui3dButton : MonoBehaviour
{
  private syvelinGui3dButtonController          _controller = new syvelinGui3dButtonController();

  public syvelinIGui3dButtonController  syvelinController { get { return _controller; } }

  void Awake()
  {
    _controller.onAwake(gameObject);
  }

  void OnDestroy()
  {
    _controller.onDestroy();
  }
}
