/*
 * Checks Palette.CreateColor's hue-to-RGB conversion, Color.BlendTint's mixing, and how
 * TinyParticle applies friction, a one-off force, a constant acceleration and its life span.
 */
using SelbeVel.Gaming.Systems.Particles;
using SelbeVel.General;
using SelbeVel.Graphics;
using Xunit;

public class CoreTests
{
    [Fact]
    public void CreateColorTurnsHueInRadiansIntoRgb()
    {
        Color red = Palette.CreateColor(0);
        Color green = Palette.CreateColor(MathBasics.PI2 / 3);
        // A hue of two thirds of a turn plus one whole turn wraps round to pure blue. The third
        // argument 0.5 scales 255 to 127.5, which comes out as 128.
        Color dimBlue = Palette.CreateColor(MathBasics.PI2 * 2 / 3 + MathBasics.PI2, 1, 0.5f);
        Assert.Equal((255, 0, 0), (red.R, red.G, red.B));
        Assert.Equal((0, 255, 0), (green.R, green.G, green.B));
        Assert.Equal((0, 0, 128), (dimBlue.R, dimBlue.G, dimBlue.B));
    }

    [Fact]
    public void BlendTintGoesFromFirstToLast()
    {
        // Halfway from (255,255,255) to (0,0,255): red and green come to 127.5 and show as 128,
        // and blue stays 255.
        Color half = Color.BlendTint(Palette.WHITE, Palette.BLUE, 0.5f);
        Assert.Equal((128, 128, 255), (half.R, half.G, half.B));
    }

    [Fact]
    public void ParticleFrictionStopsAtZeroAndLifeEndsAtOne()
    {
        // Worked numbers: a speed of 10 against a friction of 100 would lose 25 in 0.25 s, so the
        // speed is clamped to 0 rather than reversed. With a first argument of 2, two steps of
        // 0.25 s bring the life to 1, and the particle dies there.
        TinyParticle particle = new TinyParticle(2, Vector3D.Zero, new Vector3D(10, 0, 0), Vector3D.Zero,
            Vector3D.One, 0, 0, 0, 100, 1, Palette.WHITE, 1);
        particle.Update(0.25f);
        Assert.Equal(0, particle.Vel.X);
        Assert.True(particle.IsAlive);
        particle.Update(0.25f);
        Assert.False(particle.IsAlive);
        // A default-constructed particle is not alive.
        Assert.False(new TinyParticle().IsAlive);
    }

    [Fact]
    public void ParticleForceActsOnceDividedByMass()
    {
        TinyParticle particle = new TinyParticle(0.1f, Vector3D.Zero, Vector3D.Zero, new Vector3D(0, 1, 0),
            Vector3D.One, 0, 0, 0, 0, 2, Palette.WHITE, 1);
        // Trace: the force 4 divided by the mass 2 adds 2 to Vel.X in the first 1 s step only. The
        // constant (0,1,0) adds 1 to Vel.Y each second, giving 2. The position moves by the
        // updated speed, 2 per step, so it reaches 4.
        particle.ApplyForce(new Vector3D(4, 0, 0));
        particle.Update(1);
        particle.Update(1);
        Assert.Equal(2, particle.Vel.X);
        Assert.Equal(2, particle.Vel.Y);
        Assert.Equal(4, particle.Pos.X);
    }
}
