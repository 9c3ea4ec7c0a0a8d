using SelbeVel.General;

namespace SelbeVel.Graphics
{
    public static class Perspective
    {
        /// <summary>
        /// Projects a world position onto the screen.
        /// </summary>
        public delegate Coord2D Function(Coord3D aWorldPos);
    }
}
