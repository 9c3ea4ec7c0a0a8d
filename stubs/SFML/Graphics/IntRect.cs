// Stand-in for SFML.Net over CSFML 2.5.
using System.Runtime.InteropServices;

namespace SFML.Graphics
{
    [StructLayout(LayoutKind.Sequential)]
    public struct IntRect
    {
        public int Left;
        public int Top;
        public int Width;
        public int Height;

        public IntRect(int aLeft, int aTop, int aWidth, int aHeight)
        {
            Left = aLeft;
            Top = aTop;
            Width = aWidth;
            Height = aHeight;
        }
    }
}
