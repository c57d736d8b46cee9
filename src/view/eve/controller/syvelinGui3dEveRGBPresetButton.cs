//! One preset colour button of the colour picker.
public class syvelinGui3dEveRGBPresetButton
{
}
