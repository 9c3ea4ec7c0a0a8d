// A stand-in for SFML.Net over CSFML 2.5 (Debian's libcsfml-*.so.2.5): only what SFMLImplementation calls.
using System.Runtime.InteropServices;

namespace SFML.Graphics
{
    /// <summary>
    /// sfFloatRect.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FloatRect
    {
        public float Left;
        public float Top;
        public float Width;
        public float Height;

        public FloatRect(float aLeft, float aTop, float aWidth, float aHeight)
        {
            Left = aLeft;
            Top = aTop;
            Width = aWidth;
            Height = aHeight;
        }
    }
}
