using UnityEngine;

//! Hosts a zoomable button controller on its GameObject (made by msFactory.CreateZoomableButton).
public class syvelinGui3dEveZoomableButtonPro : MonoBehaviour
{
  private syvelinGui3dEveZoomableButtonProController _controller = new syvelinGui3dEveZoomableButtonProController();

  public syvelinIGui3dEveZoomableButtonProController syvelinController { get { return _controller; } }

  void Awake()
  {
    _controller.onAwake(this);
  }

  void OnDestroy()
  {
    _controller.onDestroy();
  }
}
