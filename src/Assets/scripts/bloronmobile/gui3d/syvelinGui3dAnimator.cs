//! The animations of an item.
public class syvelinGui3dAnimator
{
  //! Moves the item over time; nothing starts a move yet, so Stop has nothing to end.
  public class Position
  {
    public void                         Stop() { }
  }

  private Position                              _position = new Position();

  #region Properties
  public Position                       syvelinIAnimatorPosition { get { return _position; } }
  #endregion
}
