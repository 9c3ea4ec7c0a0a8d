/*
 * Checks one step of UnidimensionalParticle: the force first raises the speed, then friction takes
 * its share, and friction brings the speed to 0 from either direction without passing it.
 */
using SelbeVel.Gaming.Physic;
using Xunit;

namespace Tests.Engine
{
    public class UnidimensionalParticleTests
    {
        [Fact]
        public void FrictionActsAfterTheForceAndStopsTheParticleAtZero()
        {
            // Trace: 0 + 100*0.5 = 50, less friction 40*0.5 = 20, gives a speed of 30. The
            // position then moves by the new speed: 1 + 30*0.5 = 16.
            UnidimensionalParticle particle = new UnidimensionalParticle { X = 1, Force = 100, Friction = 40 };
            particle.Update(0.5f);
            Assert.Equal((30, 16), (particle.Vel, particle.X));

            // Friction of 800*0.1 = 80 exceeds the speed of 10, so the speed stops at 0 and X does
            // not move.
            particle = new UnidimensionalParticle { Vel = 10, Friction = 800 };
            particle.Update(0.1f);
            Assert.Equal((0, 0), (particle.Vel, particle.X));
            particle.Vel = -10;
            particle.Update(0.1f);
            Assert.Equal(0, particle.Vel);
        }
    }
}
