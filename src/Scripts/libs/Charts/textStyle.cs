/*
 * Four text styles, with Normal as the zero default.
 */
namespace GarvoTix.libs.Charts
{
    public enum textStyle
    {
        Normal,
        Bold,
        Italic,
        BoldItalic
    }
}
