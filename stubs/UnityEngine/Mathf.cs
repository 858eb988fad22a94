// Stand-in for Unity's Mathf (the engine can't be had here): float maths helpers.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Each helper either forwards to System.Math in double precision and casts the result back to
    /// float, or compares the floats directly.
    /// </summary>
    public struct Mathf
    {
        public const float PI = 3.14159274f;

        public static float Abs(float f) { return Math.Abs(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Log(float f, float p) { return (float)Math.Log(f, p); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        // Math.Round rounds halves to even, as Unity's does.
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }
}
