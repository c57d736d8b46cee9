using System;
using UnityEngine;

//! The child controls of the Eve panes and rows: a widget or a button made under its parent and named (so that it can
//! be found), and the placing of a child from its parent's top-left corner.
public static class syvelinGui3dEveControls
{
  public static T                       Widget<T>(Transform parent, string name) where T : MonoBehaviour
  {
    GameObject oObj = new GameObject(name);
    oObj.AddComponent<BoxCollider>();
    oObj.transform.parent = parent;
    return oObj.AddComponent<T>();
  }

  //! A button whose tap calls onClicked.
  public static syvelinIGui3dButtonController Button(Transform parent, string name, Action onClicked)
  {
    syvelinGui3dButton oButton = syvelinGui3dSystem.Create3dButton();
    oButton.name = name;
    oButton.transform.parent = parent;
    oButton.syvelinController.item.selectionCallbacks.onClickedCallback += (syvelinSelectionManager.SelectionData oData) => onClicked();
    return oButton.syvelinController;
  }

  //! A slider ("_slider") from 0 to 1 by hundredths, shown in percent, whose change calls onChanged.
  public static syvelinIGui3dSliderController PercentSlider(Transform parent, Action onChanged)
  {
    syvelinIGui3dSliderController oSlider = Widget<syvelinGui3dSlider>(parent, "_slider").syvelinController;
    oSlider.step = 0.01f;
    oSlider.onFormatInfoCallback = (float value) => Mathf.RoundToInt(value * 100.0f) + "%";
    oSlider.onChangedCallback = (float value) => onChanged();
    return oSlider;
  }

  public static void                    Place(syvelinIGui3dBaseController child, Vector3 position, Vector3 size)
  {
    child.item.transform.localPosition = position;
    child.item.size = size;
    child.Update();
  }
}
