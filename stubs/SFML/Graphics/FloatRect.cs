// Stand-in for SFML.Net over CSFML 2.5.
namespace SFML.Graphics
{
    /// <summary>
    /// No Contains or Intersects here, unlike SFML.Net.
    /// </summary>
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
