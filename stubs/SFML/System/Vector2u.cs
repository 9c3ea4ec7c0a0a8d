// Stand-in for SFML.Net over CSFML 2.5.
using System.Runtime.InteropServices;

namespace SFML.System
{
    /// <summary>
    /// sfVector2u, as CSFML returns sizes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Vector2u
    {
        public uint X;
        public uint Y;
    }
}
