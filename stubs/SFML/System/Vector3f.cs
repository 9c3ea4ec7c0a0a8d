// Stand-in for SFML.Net over CSFML 2.5.
namespace SFML.System
{
    /// <summary>
    /// No arithmetic operators here, unlike SFML.Net.
    /// </summary>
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
