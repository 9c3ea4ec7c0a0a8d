// Stand-in for SFML.Net over CSFML 2.5.
using System.Runtime.InteropServices;

namespace SFML.System
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Vector2f
    {
        public float X;
        public float Y;

        public Vector2f(float aX, float aY)
        {
            X = aX;
            Y = aY;
        }
    }
}
