using SelbeVel.General;

namespace SelbeVel.Gaming.Platforms
{
    public struct PhysicCollisionResult<T>
    {
        public float DestX;
        public float DestY;
        public bool CollisionDetected;

        /// <summary>
        /// -1 or 1 on each axis where a wall stopped the move, toward that wall's side.
        /// </summary>
        public Coord3D CollisionDirection;

        /// <summary>
        /// True when the object already stood inside a wall before moving.
        /// </summary>
        public bool Error;
    }
}
