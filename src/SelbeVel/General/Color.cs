/*
 * An RGBA colour of four byte channels, with a linear blend that works on each channel separately
 * and rounds and clamps every result into 0..255.
 */
namespace SelbeVel.General
{
    public struct Color
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public Color(byte aR, byte aG, byte aB, byte aA)
        {
            R = aR;
            G = aG;
            B = aB;
            A = aA;
        }

        /// <summary>
        /// Each channel goes from aFrom at 0 to aTo at 1.
        /// </summary>
        public static Color BlendTint(Color aFrom, Color aTo, float aValue)
        {
            return new Color(Blend(aFrom.R, aTo.R, aValue), Blend(aFrom.G, aTo.G, aValue),
                Blend(aFrom.B, aTo.B, aValue), Blend(aFrom.A, aTo.A, aValue));
        }

        private static byte Blend(byte aFrom, byte aTo, float aValue)
        {
            // Clamping before the cast stops an aValue outside 0..1 from wrapping the byte. For
            // example, Blend(100, 200, 2) gives 300, which is clamped to 255. Blend(0, 255, 0.5f)
            // gives 127.5, which Math.Round rounds to even as 128.
            return (byte)System.Math.Round(System.Math.Clamp(aFrom + (aTo - aFrom) * aValue, 0, 255));
        }
    }
}
