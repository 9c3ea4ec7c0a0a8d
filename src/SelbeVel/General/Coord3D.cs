/*
 * An integer 3D position; Vector3D.ToCoord3D produces one and Perspective.Function projects it.
 */
namespace SelbeVel.General
{
    public struct Coord3D
    {
        public int X;
        public int Y;
        public int Z;

        public static readonly Coord3D ZERO = new Coord3D(0, 0, 0);

        public Coord3D(int aX, int aY, int aZ)
        {
            X = aX;
            Y = aY;
            Z = aZ;
        }
    }
}
