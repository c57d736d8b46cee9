using UnityEngine;

//! Hosts a slider controller on its GameObject (made by syvelinGui3dSystem.Create3dSlider).
public class syvelinGui3dSlider : MonoBehaviour
{
  private syvelinGui3dSliderController          _controller = new syvelinGui3dSliderController();

  public syvelinIGui3dSliderController  syvelinController { get { return _controller; } }

  void Awake()
  {
    _controller.onAwake(gameObject);
  }

  void OnDestroy()
  {
    _controller.onDestroy();
  }
}
