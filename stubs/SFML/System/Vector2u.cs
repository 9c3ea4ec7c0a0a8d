// Stand-in for SFML.Net over CSFML 2.5.
namespace SFML.System
{
    /// <summary>
    /// sfVector2u, as CSFML returns sizes.
    /// </summary>
    public struct Vector2u
    {
        public uint X;
        public uint Y;
    }
}
