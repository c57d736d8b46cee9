//! The info text row: the info row, showing a text.
public class syvelinGui3dEveRowInfoColorTextProController : syvelinGui3dEveRowInfoProController, syvelinIGui3dEveRowInfoColorTextProController
{
}
