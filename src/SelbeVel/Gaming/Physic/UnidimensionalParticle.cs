using System;

namespace SelbeVel.Gaming.Physic
{
    /// <summary>
    /// A point moving along one axis, pushed by a constant force and slowed by friction.
    /// </summary>
    public class UnidimensionalParticle
    {
        public float X;
        public float Vel;
        public float Force;

        /// <summary>
        /// How much speed is lost a second; it brings Vel to 0 and never past it.
        /// </summary>
        public float Friction;

        public void Update(float aDelta)
        {
            Vel += Force * aDelta;
            float loss = Friction * aDelta;
            if (Vel > 0)
            {
                Vel = Math.Max(0, Vel - loss);
            }
            else if (Vel < 0)
            {
                Vel = Math.Min(0, Vel + loss);
            }
            X += Vel * aDelta;
        }
    }
}
