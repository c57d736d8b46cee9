using System;

//! What an item reports of a press: down, up, and a click when it is released over the item.
public class syvelinGui3dSelectionCallbacks
{
  private Action<syvelinSelectionManager.SelectionData> _onDownCallback;
  private Action<syvelinSelectionManager.SelectionData> _onUpCallback;
  private Action<syvelinSelectionManager.SelectionData> _onClickedCallback;

  #region Properties
  public Action<syvelinSelectionManager.SelectionData> onDownCallback { get { return _onDownCallback; } set { _onDownCallback = value; } }
  public Action<syvelinSelectionManager.SelectionData> onUpCallback { get { return _onUpCallback; } set { _onUpCallback = value; } }
  public Action<syvelinSelectionManager.SelectionData> onClickedCallback { get { return _onClickedCallback; } set { _onClickedCallback = value; } }
  #endregion
}
