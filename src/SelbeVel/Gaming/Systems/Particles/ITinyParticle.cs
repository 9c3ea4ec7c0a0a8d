/*
 * The motion a particle exposes for updating: position, speed, acceleration, scale, friction,
 * angle and spin, plus its read-only Life, its aging rate and pushes.
 */
using SelbeVel.General;
using SelbeVel.Gaming.General;

namespace SelbeVel.Gaming.Systems.Particles
{
    public interface ITinyParticle : IUpdateable
    {
        float Life { get; }

        Vector3D Pos { get; set; }

        Vector3D Vel { get; set; }

        Vector3D Accel { get; set; }

        Vector3D Scale { get; set; }

        float Friction { get; set; }

        float Angle { get; set; }

        float Spin { get; set; }

        void SetLifeStep(float aLifeStep);

        void ApplyForce(Vector3D aForce);
    }
}
