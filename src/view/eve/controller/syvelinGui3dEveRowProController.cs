//! A row: the shared part alone (msFactory.CreateRow), and the base of every row kind, which adds its own controls.
public class syvelinGui3dEveRowProController : baseItemRow, syvelinIGui3dEveRowProController
{
  public baseItemRow                    baseItemRow { get { return this; } }

  public void                           SetIcon(IconModel icon)
  {
    this.icon = icon;
    Update();
  }
}
