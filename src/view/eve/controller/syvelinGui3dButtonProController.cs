//! A Pro button; only its graphic states are named.
public class syvelinGui3dButtonProController : syvelinIGui3dButtonProController
{
    public enum EGfxState
    {
        /// <summary>
        /// Normal is 0, so a default EGfxState is Normal.
        /// </summary>
        Normal,
        Selected,
    }
}
