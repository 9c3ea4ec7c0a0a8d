namespace SelbeVel.General
{
    /// <summary>
    /// Right and Bottom are inclusive: the last column and row inside the rectangle.
    /// </summary>
    public struct Rectangle
    {
        public int Left;
        public int Top;
        public int Width;
        public int Height;

        public Rectangle(int aX, int aY, int aWidth, int aHeight)
        {
            Left = aX;
            Top = aY;
            Width = aWidth;
            Height = aHeight;
        }

        public int Right
        {
            get { return Left + Width - 1; }
        }

        public int Bottom
        {
            get { return Top + Height - 1; }
        }
    }
}
