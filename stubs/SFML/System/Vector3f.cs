// A stand-in for SFML.Net over CSFML 2.5 (Debian's libcsfml-*.so.2.5): only what SFMLImplementation calls.
using System.Runtime.InteropServices;

namespace SFML.System
{
    /// <summary>
    /// sfVector3f.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Vector3f
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3f(float aX, float aY, float aZ)
        {
            X = aX;
            Y = aY;
            Z = aZ;
        }
    }
}
