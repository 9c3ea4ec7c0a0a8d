/*
 * Drawn through a Painter at a position with scale, rotation, tint, alpha, an optional blend mode
 * and a perspective.
 */
using SelbeVel.General;
using SelbeVel.Graphics;

namespace SelbeVel.Gaming.Systems.Particles
{
    public interface IDrawableWithPainterGameEffect
    {
        void Draw(Painter aPainter, Coord2D aPosition, Vector2D aScale, float aRotation, Color aTintColor,
            float aAlpha, BLEND_MODE? aBlendMode, Perspective.Function aPerspective);
    }
}
