using SelbeVel.General;

namespace SelbeVel.Graphics
{
    /// <summary>
    /// Draws on a surface. Angles are in radians. An Image is drawn centred on its position,
    /// rotated and flipped (by a negative scale) about its centre; a Bitmap from its top-left
    /// corner. Each draw uses the blend mode last added.
    /// </summary>
    public abstract class Painter
    {
        public abstract void DrawImage(Image aImage, int aX, int aY);

        public abstract void DrawImage(Image aImage, float aX, float aY, float aScaleX, float aScaleY,
            float aAngle, Color aColor, float aAlpha = 1);

        public abstract void DrawBitmap(Bitmap aBitmap, int aX, int aY, float aScaleX, float aScaleY,
            Color aColor, float aAlpha);

        public abstract void DrawRectangle(Rectangle aRect, Color aColor, float aAlpha = 1);

        /// <summary>
        /// A filled star of aPoints tips; its inner corners stand at half the radius.
        /// </summary>
        public abstract void DrawStarPoligon(float aX, float aY, float aRadius, int aPoints, float aAngle,
            Color aColor, float aAlpha);

        public void DrawText(string aText, Font aFont, Vector2D aPos, int aAlignment = 0)
        {
            DrawText(aText, aFont, aPos, aAlignment, Palette.WHITE);
        }

        /// <summary>
        /// aPos is the top-left corner of the text and each '\n' starts a line. aAlignment 0 is
        /// the left alignment, the only one drawn.
        /// </summary>
        public abstract void DrawText(string aText, Font aFont, Vector2D aPos, int aAlignment, Color aColor,
            float aAlpha = 1);

        /// <summary>
        /// Draws each character i on its own, aAdvance * aScaleX after the one before; every wave
        /// group adds aAmplitude * aFunction(aPhase + i * aPhaseStep) to the x offset, the y offset,
        /// the angle, the x scale and the y scale, and the last one multiplies it into the alpha.
        /// </summary>
        public abstract void DrawTextExt(string aText, Font aFont, Vector2D aPos, int aAlignment,
            float aAngle, float aScaleX, float aScaleY, Color aColor, float aAlpha, float aAdvance, float aLineSpacing,
            Interpolation.Function aXFunc, float aXAmplitude, float aXPhase, float aXPhaseStep,
            Interpolation.Function aYFunc, float aYAmplitude, float aYPhase, float aYPhaseStep,
            Interpolation.Function aAngleFunc, float aAngleAmplitude, float aAnglePhase, float aAnglePhaseStep,
            Interpolation.Function aScaleXFunc, float aScaleXAmplitude, float aScaleXPhase, float aScaleXPhaseStep,
            Interpolation.Function aScaleYFunc, float aScaleYAmplitude, float aScaleYPhase, float aScaleYPhaseStep,
            Interpolation.Function aAlphaFunc, float aAlphaAmplitude, float aAlphaPhase, float aAlphaPhaseStep);

        public abstract void AddBlendModeChange(BLEND_MODE aBlendMode);

        public abstract BLEND_MODE GetLastAddedBlendMode();
    }
}
