// Stands in for the Unity engine: UnityEngine.Mathf.
namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)global::System.Math.PI;
        public const float Infinity = float.PositiveInfinity;

        public static float Sin(float f) { return (float)global::System.Math.Sin(f); }
        public static float Cos(float f) { return (float)global::System.Math.Cos(f); }
        public static float Sqrt(float f) { return (float)global::System.Math.Sqrt(f); }
        public static float Abs(float f) { return global::System.Math.Abs(f); }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float Round(float f) { return (float)global::System.Math.Round(f); }
        public static int RoundToInt(float f) { return (int)global::System.Math.Round(f); }
    }
}
