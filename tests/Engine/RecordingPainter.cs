using System.Collections.Generic;
using SelbeVel.General;
using SelbeVel.Graphics;

namespace Tests.Engine
{
    /// <summary>
    /// Records the texts and the centred images drawn with it; draws nothing.
    /// </summary>
    internal class RecordingPainter : Painter
    {
        public readonly List<(string Text, Vector2D Pos)> Texts = new List<(string Text, Vector2D Pos)>();
        public readonly List<(Image Image, int X, int Y)> Images = new List<(Image Image, int X, int Y)>();

        public override void DrawText(string aText, Font aFont, Vector2D aPos, int aAlignment, Color aColor, float aAlpha = 1)
        {
            Texts.Add((aText, aPos));
        }

        public override void DrawImage(Image aImage, int aX, int aY)
        {
            Images.Add((aImage, aX, aY));
        }

        public override void DrawImage(Image aImage, float aX, float aY, float aScaleX, float aScaleY, float aAngle,
            Color aColor, float aAlpha = 1) { }

        public override void DrawBitmap(Bitmap aBitmap, int aX, int aY, float aScaleX, float aScaleY, Color aColor,
            float aAlpha) { }

        public override void DrawRectangle(Rectangle aRect, Color aColor, float aAlpha = 1) { }

        public override void DrawStarPoligon(float aX, float aY, float aRadius, int aPoints, float aAngle, Color aColor,
            float aAlpha) { }

        public override void DrawTextExt(string aText, Font aFont, Vector2D aPos, int aAlignment, float aAngle,
            float aScaleX, float aScaleY, Color aColor, float aAlpha, float aAdvance, float aLineSpacing,
            Interpolation.Function aXFunc, float aXAmplitude, float aXPhase, float aXPhaseStep,
            Interpolation.Function aYFunc, float aYAmplitude, float aYPhase, float aYPhaseStep,
            Interpolation.Function aAngleFunc, float aAngleAmplitude, float aAnglePhase, float aAnglePhaseStep,
            Interpolation.Function aScaleXFunc, float aScaleXAmplitude, float aScaleXPhase, float aScaleXPhaseStep,
            Interpolation.Function aScaleYFunc, float aScaleYAmplitude, float aScaleYPhase, float aScaleYPhaseStep,
            Interpolation.Function aAlphaFunc, float aAlphaAmplitude, float aAlphaPhase, float aAlphaPhaseStep) { }

        public override void AddBlendModeChange(BLEND_MODE aBlendMode) { }

        public override BLEND_MODE GetLastAddedBlendMode()
        {
            return BLEND_MODE.ALPHA;
        }
    }
}
