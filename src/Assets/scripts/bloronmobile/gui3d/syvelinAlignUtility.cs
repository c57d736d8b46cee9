//! Where an item goes on the screen (syvelinIGui3dItem.AlignToScreen).
public class syvelinAlignUtility
{
  public enum EMode
  {
    Center,
  }
}
