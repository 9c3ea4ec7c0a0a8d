/*
 * A float 2D vector whose arithmetic works on each component. Multiplying two vectors scales each
 * axis separately and does not give a dot product. Dividing by zero gives infinity or NaN, not an
 * exception, because the fields are floats.
 */
using System;

namespace SelbeVel.General
{
    public struct Vector2D
    {
        public float X;
        public float Y;

        public static readonly Vector2D Zero = new Vector2D(0, 0);
        public static readonly Vector2D One = new Vector2D(1, 1);
        /// <summary>
        /// Down is (0, 1), so its users treat positive Y as pointing down.
        /// </summary>
        public static readonly Vector2D Down = new Vector2D(0, 1);

        public Vector2D(float aX, float aY)
        {
            X = aX;
            Y = aY;
        }

        public static Vector2D CreateByAngle(float aRad)
        {
            // Gives a unit vector: 0 gives (1, 0), and pi/2 gives about (0, 1), the same as Down.
            return new Vector2D((float)Math.Cos(aRad), (float)Math.Sin(aRad));
        }

        public static Vector2D operator +(Vector2D aA, Vector2D aB)
        {
            return new Vector2D(aA.X + aB.X, aA.Y + aB.Y);
        }

        public static Vector2D operator -(Vector2D aA, Vector2D aB)
        {
            return new Vector2D(aA.X - aB.X, aA.Y - aB.Y);
        }

        public static Vector2D operator *(Vector2D aA, float aValue)
        {
            return new Vector2D(aA.X * aValue, aA.Y * aValue);
        }

        public static Vector2D operator *(Vector2D aA, Vector2D aB)
        {
            // This is the component-wise product: (2, 3) * (4, 5) gives (8, 15).
            return new Vector2D(aA.X * aB.X, aA.Y * aB.Y);
        }

        public static Vector2D operator /(Vector2D aA, float aValue)
        {
            return new Vector2D(aA.X / aValue, aA.Y / aValue);
        }
    }
}
