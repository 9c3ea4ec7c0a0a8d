// Stand-in for SFML.Net over CSFML 2.5.
namespace SFML.System
{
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
