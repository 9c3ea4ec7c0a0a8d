/*
 * Reset, which the constructor also calls, gives a particle all its state and makes it alive;
 * Update then moves and ages it each frame until Life reaches 1 or ForceKill stops it, and forces
 * from ApplyForce are spent by the next Update. As a struct, a stored particle changes only when
 * Update runs on the stored element, not on a copy.
 */
using System;
using SelbeVel.General;

namespace SelbeVel.Gaming.Systems.Particles
{
    /// <summary>
    /// A particle whose Life runs from 0 to 1 at LifeStep a second; it is alive until then. A
    /// particle made by default is not alive.
    /// </summary>
    public struct TinyParticle : ITinyParticle
    {
        private float mLifeStep;
        private float mLife;
        private bool mIsAlive;
        /// <summary>
        /// The sum of the forces applied since the last Update.
        /// </summary>
        private Vector3D mForce;

        public TinyParticle(float aLifeStep, Vector3D aPos, Vector3D aVel, Vector3D aAccel, Vector3D aScale,
            float aAngle, float aSpin, float aRandomMotion, float aFriction, float aMass, Color aColor, float aAlpha)
            : this()
        {
            Reset(aLifeStep, aPos, aVel, aAccel, aScale, aAngle, aSpin, aRandomMotion, aFriction, aMass, aColor, aAlpha);
        }

        public void Reset(float aLifeStep, Vector3D aPos, Vector3D aVel, Vector3D aAccel, Vector3D aScale,
            float aAngle, float aSpin, float aRandomMotion, float aFriction, float aMass, Color aColor, float aAlpha)
        {
            mLifeStep = aLifeStep;
            mLife = 0;
            mIsAlive = true;
            // Drops any force queued before the reset, so it does not push the new particle.
            mForce = Vector3D.Zero;
            Pos = aPos;
            Vel = aVel;
            Accel = aAccel;
            Scale = aScale;
            Angle = aAngle;
            Spin = aSpin;
            RandomMotion = aRandomMotion;
            Friction = aFriction;
            Mass = aMass;
            Color = aColor;
            Alpha = aAlpha;
        }

        public float Life { get { return mLife; } }
        public bool IsAlive { get { return mIsAlive; } }
        public Vector3D Pos { get; set; }
        public Vector3D Vel { get; set; }
        public Vector3D Accel { get; set; }
        public Vector3D Scale { get; set; }
        public float Angle { get; set; }
        public float Spin { get; set; }
        public float RandomMotion { get; set; }
        public float Friction { get; set; }
        public float Mass { get; set; }
        public Color Color { get; set; }
        public float Alpha { get; set; }

        public void SetLifeStep(float aLifeStep)
        {
            mLifeStep = aLifeStep;
        }

        public void ForceKill()
        {
            mIsAlive = false;
        }

        /// <summary>
        /// The force acts, divided by the mass, in the next Update only.
        /// </summary>
        public void ApplyForce(Vector3D aForce)
        {
            mForce = mForce + aForce;
        }

        /// <summary>
        /// Accelerates, slows the speed by Friction a second without turning it back, moves, and
        /// ages.
        /// </summary>
        public void Update(float aDelta)
        {
            if (!mIsAlive)
            {
                return;
            }
            // The queued force is divided by Mass: a force of (2,0,0) with Mass 4 adds (0.5,0,0)
            // of acceleration on top of Accel.
            Vector3D vel = Vel + (Accel + mForce * (1f / Mass)) * aDelta;
            mForce = Vector3D.Zero;
            float speed = (float)Math.Sqrt(vel.X * vel.X + vel.Y * vel.Y + vel.Z * vel.Z);
            if (speed > 0)
            {
                // Shrinks the speed by Friction * aDelta in the same direction: speed 5, Friction
                // 10 and aDelta 0.1 give a factor of 4/5, so speed 4; a loss of 5 or more gives 0.
                vel = vel * (Math.Max(speed - Friction * aDelta, 0) / speed);
            }
            Vel = vel;
            Pos = Pos + vel * aDelta;
            // With mLifeStep 0.5, Life grows by 0.5 a second and the particle dies after 2
            // seconds; Life is held at 1 once reached.
            mLife += mLifeStep * aDelta;
            if (mLife >= 1)
            {
                mLife = 1;
                mIsAlive = false;
            }
        }
    }
}
