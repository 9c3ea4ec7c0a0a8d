// Stand-in for SFML.Net over CSFML 2.5.
namespace SFML.Graphics
{
    /// <summary>
    /// No Contains or Intersects here, unlike SFML.Net.
    /// </summary>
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
