/*
 * A float 3D vector with addition and component-wise scaling. It converts to a 2D vector by
 * dropping Z, or to integer coordinates by truncation.
 */
namespace SelbeVel.General
{
    public struct Vector3D
    {
        public float X;
        public float Y;
        public float Z;

        public static readonly Vector3D Zero = new Vector3D(0, 0, 0);
        public static readonly Vector3D One = new Vector3D(1, 1, 1);
        /// <summary>
        /// Multiplying by Negative flips the sign of every axis.
        /// </summary>
        public static readonly Vector3D Negative = new Vector3D(-1, -1, -1);

        public Vector3D(float aX, float aY, float aZ)
        {
            X = aX;
            Y = aY;
            Z = aZ;
        }

        public Vector2D To2D()
        {
            // Z is simply dropped, not projected; projection is done by Perspective.Function on a
            // Coord3D.
            return new Vector2D(X, Y);
        }

        public Coord3D ToCoord3D()
        {
            // Each int cast truncates toward zero, so (1.7, -1.7, 0.5) gives (1, -1, 0), not the
            // floor of each value.
            return new Coord3D((int)X, (int)Y, (int)Z);
        }

        public static Vector3D operator +(Vector3D aA, Vector3D aB)
        {
            return new Vector3D(aA.X + aB.X, aA.Y + aB.Y, aA.Z + aB.Z);
        }

        public static Vector3D operator *(Vector3D aA, float aValue)
        {
            return new Vector3D(aA.X * aValue, aA.Y * aValue, aA.Z * aValue);
        }

        public static Vector3D operator *(Vector3D aA, Vector3D aB)
        {
            return new Vector3D(aA.X * aB.X, aA.Y * aB.Y, aA.Z * aB.Z);
        }
    }
}
