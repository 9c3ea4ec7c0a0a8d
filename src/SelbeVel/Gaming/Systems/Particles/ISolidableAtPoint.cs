/*
 * Tells whether a point in 3D space is solid.
 */
using SelbeVel.General;

namespace SelbeVel.Gaming.Systems.Particles
{
    public interface ISolidableAtPoint
    {
        bool IsSolidAt(Vector3D aPoint);
    }
}
