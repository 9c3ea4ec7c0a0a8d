// A stand-in for SFML.Net over CSFML 2.5 (Debian's libcsfml-*.so.2.5): only what SFMLImplementation calls.
using System.Runtime.InteropServices;

namespace SFML.System
{
    /// <summary>
    /// sfVector2f.
    /// </summary>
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
