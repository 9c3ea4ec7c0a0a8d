// A stand-in for SFML.Net over CSFML 2.5 (Debian's libcsfml-*.so.2.5): only what SFMLImplementation calls.
using System.Runtime.InteropServices;

namespace SFML.Graphics
{
    /// <summary>
    /// sfColor.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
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
    }
}
