/*
 * Named opaque colours and a conversion from HSV to RGB that takes the hue in radians.
 */
using System;
using SelbeVel.General;

namespace SelbeVel.Graphics
{
    public static class Palette
    {
        public static readonly Color WHITE = new Color(255, 255, 255, 255);
        public static readonly Color BLACK = new Color(0, 0, 0, 255);
        public static readonly Color GRAY = new Color(128, 128, 128, 255);
        public static readonly Color LIGHT_GRAY = new Color(192, 192, 192, 255);
        public static readonly Color BLUE = new Color(0, 0, 255, 255);
        public static readonly Color YELLOW = new Color(255, 255, 0, 255);

        /// <summary>
        /// An opaque colour from HSV; the hue is in radians, 2 pi a whole turn, and wraps.
        /// </summary>
        public static Color CreateColor(float aHue, float aSaturation = 1, float aValue = 1)
        {
            // Scales the hue to a sector position from 0 to 6, so pi gives 3. C#'s % keeps the
            // sign of the dividend, so -pi/3 gives -1, which the next step turns into 5.
            float hue = aHue / MathBasics.PI2 * 6 % 6;
            if (hue < 0)
            {
                hue += 6;
            }
            float chroma = aValue * aSaturation;
            // x is 0 at even sector boundaries and equals chroma at odd ones, so it rises through
            // sector 0 and falls through sector 1.
            float x = chroma * (1 - Math.Abs(hue % 2 - 1));
            float r = 0, g = 0, b = 0;
            // The int cast picks the sector. The default case covers sector 5 and also a hue that
            // float rounding left at exactly 6.
            switch ((int)hue)
            {
                case 0: r = chroma; g = x; break;
                case 1: r = x; g = chroma; break;
                case 2: g = chroma; b = x; break;
                case 3: g = x; b = chroma; break;
                case 4: r = x; b = chroma; break;
                default: r = chroma; b = x; break;
            }
            // m raises every channel so that the largest one equals aValue. For example, hue 0,
            // saturation 0.5 and value 1 give chroma 0.5 and m 0.5, which becomes (255, 128, 128).
            float m = aValue - chroma;
            return new Color(ToByte(r + m), ToByte(g + m), ToByte(b + m), 255);
        }

        private static byte ToByte(float aValue)
        {
            // Clamping stops a saturation or value outside 0..1 from wrapping the byte.
            return (byte)Math.Round(Math.Clamp(aValue, 0, 1) * 255);
        }
    }
}
