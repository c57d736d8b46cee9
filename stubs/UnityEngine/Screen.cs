// Stands in for the Unity engine: UnityEngine.Screen. The host or a test sets what the device would report.
namespace UnityEngine
{
    public static class Screen
    {
        private static Rect? _safeArea;

        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 160f;
        // The whole screen unless set.
        public static Rect safeArea { get { return _safeArea ?? new Rect(0f, 0f, width, height); } set { _safeArea = value; } }
        /// <summary>
        /// Only stored: unlike Unity, width and height never swap.
        /// </summary>
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; } = true;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }
}
