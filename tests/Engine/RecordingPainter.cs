/*
 * Lets tests pass a Painter to paint and draw methods and then inspect what was asked for: drawn
 * texts and integer-positioned images go into lists, and the transformed image overload is only
 * counted. Every list and counter accumulates for the life of the instance, so one painter used
 * for two draws holds the results of both.
 */
using System.Collections.Generic;
using SelbeVel.General;
using SelbeVel.Graphics;

namespace Tests.Engine
{
    // Records texts and centred images, counts the other images; draws nothing.
    internal class RecordingPainter : Painter
    {
        /// <summary>
        /// Only the string and its position are kept. Font, alignment, colour and alpha are
        /// dropped.
        /// </summary>
        public readonly List<(string Text, Vector2D Pos)> Texts = new();
        public readonly List<(Image Image, int X, int Y)> Images = new();
        public int TransformedImages;

        public override void DrawText(string aText, Font aFont, Vector2D aPos, int aAlign, Color aColor, float aAlpha = 1)
        {
            Texts.Add((aText, aPos));
        }

        /// <summary>
        /// The tile map test reads these coordinates as the centres of the tiles it draws.
        /// </summary>
        public override void DrawImage(Image aImage, int aX, int aY)
        {
            Images.Add((aImage, aX, aY));
        }

        /// <summary>
        /// The particle emitter test counts its particles through this overload.
        /// </summary>
        public override void DrawImage(Image aI, float aX, float aY, float aSX, float aSY, float aR, Color aC, float aA = 1)
        {
            TransformedImages++;
        }

        public override void DrawBitmap(Bitmap aB, int aX, int aY, float aSX, float aSY, Color aC, float aA) { }

        public override void DrawRectangle(Rectangle aR, Color aC, float aA = 1) { }

        public override void DrawStarPoligon(float aX, float aY, float aR, int aP, float aAngle, Color aC, float aA) { }

        public override void DrawTextExt(string aT, Font aF, Vector2D aP, int aAlign, float aR, float aSX, float aSY,
            Color aC, float aA, float aAdvance, float aLineSpacing, Interpolation.Function aF1, float aA1, float aP1,
            float aS1, Interpolation.Function aF2, float aA2, float aP2, float aS2, Interpolation.Function aF3, float aA3,
            float aP3, float aS3, Interpolation.Function aF4, float aA4, float aP4, float aS4, Interpolation.Function aF5,
            float aA5, float aP5, float aS5, Interpolation.Function aF6, float aA6, float aP6, float aS6) { }

        public override void AddBlendModeChange(BLEND_MODE aMode) { }

        /// <summary>
        /// Always ALPHA, because AddBlendModeChange keeps nothing.
        /// </summary>
        public override BLEND_MODE GetLastAddedBlendMode()
        {
            return BLEND_MODE.ALPHA;
        }
    }
}
