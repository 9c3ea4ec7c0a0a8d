/*
 * An integer 2D position, such as a bitmap pixel, added component by component.
 */
namespace SelbeVel.General
{
    public struct Coord2D
    {
        public int X;
        public int Y;

        public Coord2D(int aX, int aY)
        {
            X = aX;
            Y = aY;
        }

        public static Coord2D operator +(Coord2D aA, Coord2D aB)
        {
            return new Coord2D(aA.X + aB.X, aA.Y + aB.Y);
        }
    }
}
