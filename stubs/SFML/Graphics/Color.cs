// Stand-in for SFML.Net over CSFML 2.5.
namespace SFML.Graphics
{
    public struct Color
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        /// <summary>
        /// SFML.Net also offers an opaque RGB constructor; this stub does not.
        /// </summary>
        public Color(byte aR, byte aG, byte aB, byte aA)
        {
            R = aR;
            G = aG;
            B = aB;
            A = aA;
        }
    }
}
