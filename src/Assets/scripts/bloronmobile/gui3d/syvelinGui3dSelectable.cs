using System;

//! How an item takes part in the selection: the selection manager sends it every selection step.
public class syvelinGui3dSelectable
{
  private bool                                  _enabled = true;
  private bool                                  _parentNotify;
  private Action<syvelinSelectionManager.SelectionData> _onSelectionCallBack;
  private Action<syvelinSelectionManager.SelectionData> _onChildrenNotify;

  #region Properties
  //! A disabled item still stops the ray but gets no selection.
  public bool                           enabled { get { return _enabled; } set { _enabled = value; } }
  //! The item hands its selection steps to its parent through onChildrenNotify.
  public bool                           parentNotify { get { return _parentNotify; } set { _parentNotify = value; } }
  public Action<syvelinSelectionManager.SelectionData> onSelectionCallBack { get { return _onSelectionCallBack; } set { _onSelectionCallBack = value; } }
  public Action<syvelinSelectionManager.SelectionData> onChildrenNotify { get { return _onChildrenNotify; } set { _onChildrenNotify = value; } }
  #endregion
}
