/*
 * Float helpers over System.Math: angle constants, conversion from degrees to radians, rounding
 * up, sine, mirroring an angle and whole minutes.
 */
using System;

namespace SelbeVel.General
{
    public static class MathBasics
    {
        public const float PI2 = (float)(Math.PI * 2);
        public const float HALF_PI = (float)(Math.PI / 2);

        public static int Ceil(float aValue)
        {
            // Rounds toward positive infinity, so 2.1 gives 3 and -2.1 gives -2.
            return (int)Math.Ceiling(aValue);
        }

        public static float Sin(float aRad)
        {
            return (float)Math.Sin(aRad);
        }

        public static float DegToRad(float aDegrees)
        {
            return aDegrees * (float)Math.PI / 180;
        }

        /// <summary>
        /// Mirrors an angle about an axis angle.
        /// </summary>
        public static float GetRefractedRad(float aRad, float aAxisRad)
        {
            // For example, 0.3 mirrored about the axis 0.5 gives 0.7. The result is not wrapped
            // into 0..2 pi.
            return 2 * aAxisRad - aRad;
        }

        public static int GetMinutes(float aSeconds)
        {
            // The cast truncates toward zero, so 125 seconds gives 2 and -30 seconds gives 0.
            return (int)(aSeconds / 60);
        }
    }
}
