/*
 * Implements the engine's Painter on one SFML render texture. The drawing methods share one
 * sprite, one text object and one vertex array, setting them up again on each call. Each draw uses
 * mStates, which holds whichever blend mode AddBlendModeChange stored last. Engine angles are in
 * radians and are turned into SFML's degrees. Every colour goes through ToSFML, which folds the
 * per-call alpha into the colour's own alpha.
 */
using System;
using SFML.Graphics;
using SFML.System;

using SelbeVel.General;
using SelbeVel.Graphics;

using Color = SelbeVel.General.Color;
using Font = SelbeVel.Graphics.Font;
using Image = SelbeVel.Graphics.Image;

namespace SFMLImplementation
{
    /// <summary>
    /// Draws through SFML on a render texture, with the blend mode last added.
    /// </summary>
    class SFMLPainter : Painter
    {
        /// <summary>
        /// Turns the engine's radians into the degrees SFML rotates by: PI / 2 becomes 90.
        /// </summary>
        private const float RAD_TO_DEG = 180 / MathF.PI;

        private static readonly RenderStates ALPHA_STATES = new RenderStates(BlendMode.Alpha);
        /// <summary>
        /// Additive blending: the source colour, weighted by its alpha, is added to what is already
        /// there, and the alphas simply add, so overlaps get brighter.
        /// </summary>
        private static readonly RenderStates ADD_STATES = new RenderStates(new BlendMode(
            BlendMode.Factor.SrcAlpha, BlendMode.Factor.One, BlendMode.Equation.Add,
            BlendMode.Factor.One, BlendMode.Factor.One, BlendMode.Equation.Add));

        private RenderTexture mTarget;
        private BLEND_MODE mBlendMode;
        /// <summary>
        /// Alpha blending until a different mode is added.
        /// </summary>
        private RenderStates mStates = ALPHA_STATES;
        private Sprite mSprite = new Sprite();
        private Text mText = new Text();
        /// <summary>
        /// Enough for a rectangle's 4 corners, or a star of up to 5 points; DrawStarPoligon
        /// replaces it with a larger array when it needs more, and the larger one is kept.
        /// </summary>
        private Vertex[] mVertices = new Vertex[12];

        public SFMLPainter(RenderTexture aTarget)
        {
            mTarget = aTarget;
        }

        public override void DrawImage(Image aImage, int aX, int aY)
        {
            // Scale 1, no turn and a white tint, which leaves the image's own colours as they are.
            DrawImage(aImage, aX, aY, 1, 1, 0, Palette.WHITE);
        }

        public override void DrawImage(Image aImage, float aX, float aY, float aScaleX, float aScaleY, float aAngle,
            Color aColor, float aAlpha = 1)
        {
            // The part of the bitmap this image covers.
            Rectangle region = aImage.Region;
            // The cast requires the image's base bitmap to be this backend's SFMLBitmap.
            mSprite.Texture = ((SFMLBitmap)aImage.Bitmap.GetBaseBitmap()).Texture;
            mSprite.TextureRect = new IntRect(region.Left, region.Top, region.Width, region.Height);
            // The origin is at the region's centre, so aX and aY place the image's centre, and
            // turning and scaling happen about it.
            mSprite.Origin = new Vector2f(region.Width / 2f, region.Height / 2f);
            DrawSprite(aX, aY, aScaleX, aScaleY, aAngle, aColor, aAlpha);
        }

        public override void DrawBitmap(Bitmap aBitmap, int aX, int aY, float aScaleX, float aScaleY, Color aColor,
            float aAlpha)
        {
            mSprite.Texture = ((SFMLBitmap)aBitmap.GetBaseBitmap()).Texture;
            // The origin is at the top-left here, so aX and aY place the bitmap's top-left corner.
            mSprite.Origin = new Vector2f(0, 0);
            DrawSprite(aX, aY, aScaleX, aScaleY, 0, aColor, aAlpha);
        }

        public override void DrawRectangle(Rectangle aRect, Color aColor, float aAlpha = 1)
        {
            // Drawn as a fan through the four corners, clockwise from the top-left, which fills it
            // with two triangles.
            SFML.Graphics.Color color = ToSFML(aColor, aAlpha);
            float right = aRect.Left + aRect.Width;
            float bottom = aRect.Top + aRect.Height;
            mVertices[0] = new Vertex(new Vector2f(aRect.Left, aRect.Top), color);
            mVertices[1] = new Vertex(new Vector2f(right, aRect.Top), color);
            mVertices[2] = new Vertex(new Vector2f(right, bottom), color);
            mVertices[3] = new Vertex(new Vector2f(aRect.Left, bottom), color);
            mTarget.Draw(mVertices, 4, PrimitiveType.TriangleFan, mStates);
        }

        /// <summary>
        /// A fan from the centre round the tips and the inner corners, and back to the first tip.
        /// </summary>
        public override void DrawStarPoligon(float aX, float aY, float aRadius, int aPoints, float aAngle,
            Color aColor, float aAlpha)
        {
            // One centre, plus a tip and an inner corner for each point, plus the first tip again
            // to close the fan. For 5 points that is 12 vertices, which fits the starting array.
            int count = aPoints * 2 + 2;
            if (mVertices.Length < count)
            {
                mVertices = new Vertex[count];
            }
            SFML.Graphics.Color color = ToSFML(aColor, aAlpha);
            mVertices[0] = new Vertex(new Vector2f(aX, aY), color);
            for (int i = 0; i <= aPoints * 2; i++)
            {
                // Even steps land on tips at the full radius, odd steps on inner corners at half
                // of it.
                float radius = i % 2 == 0 ? aRadius : aRadius / 2;
                // Each step turns PI / aPoints, so 2 x aPoints steps make a full turn, and the
                // last vertex falls on the first tip again.
                float angle = aAngle + i * MathF.PI / aPoints;
                mVertices[i + 1] = new Vertex(new Vector2f(aX + MathF.Cos(angle) * radius,
                    aY + MathF.Sin(angle) * radius), color);
            }
            mTarget.Draw(mVertices, (uint)count, PrimitiveType.TriangleFan, mStates);
        }

        public override void DrawText(string aText, Font aFont, Vector2D aPos, int aAlignment, Color aColor,
            float aAlpha = 1)
        {
            // The cast requires a font made by this backend.
            SetFont((SFMLFont)aFont, aColor, aAlpha);
            mText.DisplayedString = aText;
            mText.Position = new Vector2f(aPos.X, aPos.Y);
            // Rotation and scale are reset because DrawTextExt leaves its last character's values
            // on the shared text object.
            mText.Rotation = 0;
            mText.Scale = new Vector2f(1, 1);
            mTarget.Draw(mText, mStates);
        }

        /// <summary>
        /// Each character is turned and scaled about its top-left corner. The waves run on the
        /// character's index in the whole text; a '\n' takes x back to aPos.X and y down a line.
        /// </summary>
        public override void DrawTextExt(string aText, Font aFont, Vector2D aPos, int aAlignment,
            float aAngle, float aScaleX, float aScaleY, Color aColor, float aAlpha, float aAdvance, float aLineSpacing,
            Interpolation.Function aXFunc, float aXAmplitude, float aXPhase, float aXPhaseStep,
            Interpolation.Function aYFunc, float aYAmplitude, float aYPhase, float aYPhaseStep,
            Interpolation.Function aAngleFunc, float aAngleAmplitude, float aAnglePhase, float aAnglePhaseStep,
            Interpolation.Function aScaleXFunc, float aScaleXAmplitude, float aScaleXPhase, float aScaleXPhaseStep,
            Interpolation.Function aScaleYFunc, float aScaleYAmplitude, float aScaleYPhase, float aScaleYPhaseStep,
            Interpolation.Function aAlphaFunc, float aAlphaAmplitude, float aAlphaPhase, float aAlphaPhaseStep)
        {
            SFMLFont font = (SFMLFont)aFont;
            // The font's line spacing grows with the vertical scale, then aLineSpacing pixels are
            // added.
            float lineHeight = font.LineSpacing * aScaleY + aLineSpacing;
            // column counts the characters since the last line break and sets the x advance; i
            // counts every character of the text and drives the waves.
            int column = 0;
            float y = aPos.Y;
            for (int i = 0; i < aText.Length; i++)
            {
                if (aText[i] == '\n')
                {
                    column = 0;
                    y += lineHeight;
                    // A line break is not drawn and does not move column forward.
                    continue;
                }
                // Alpha is multiplicative, unlike the other channels, which add a wave to a base:
                // aAlpha times amplitude times the function's value. With an amplitude of 1 and a
                // function value of 0.5, a character is drawn at half of aAlpha.
                float alpha = aAlpha * aAlphaAmplitude * aAlphaFunc(aAlphaPhase + i * aAlphaPhaseStep);
                SetFont(font, aColor, alpha);
                mText.DisplayedString = aText[i].ToString();
                // x is the start plus column advances scaled by aScaleX, plus the x wave. For
                // example, column 3 with an aAdvance of 6 and an aScaleX of 1 starts 18 pixels
                // right of aPos.X, before the wave.
                mText.Position = new Vector2f(
                    aPos.X + column * aAdvance * aScaleX + aXAmplitude * aXFunc(aXPhase + i * aXPhaseStep),
                    y + aYAmplitude * aYFunc(aYPhase + i * aYPhaseStep));
                // The base angle and the angle wave, both in radians, are added and then turned
                // into degrees.
                mText.Rotation = (aAngle + aAngleAmplitude * aAngleFunc(aAnglePhase + i * aAnglePhaseStep)) * RAD_TO_DEG;
                // Each scale is its base value plus its own wave.
                mText.Scale = new Vector2f(
                    aScaleX + aScaleXAmplitude * aScaleXFunc(aScaleXPhase + i * aScaleXPhaseStep),
                    aScaleY + aScaleYAmplitude * aScaleYFunc(aScaleYPhase + i * aScaleYPhaseStep));
                mTarget.Draw(mText, mStates);
                column++;
            }
        }

        /// <summary>
        /// Replaces the states used by every draw after this call.
        /// </summary>
        public override void AddBlendModeChange(BLEND_MODE aBlendMode)
        {
            mBlendMode = aBlendMode;
            // Any mode other than ADD draws with alpha blending.
            mStates = aBlendMode == BLEND_MODE.ADD ? ADD_STATES : ALPHA_STATES;
        }

        /// <summary>
        /// Returns the mode stored, not the states; before any call this is the enum's default
        /// value.
        /// </summary>
        public override BLEND_MODE GetLastAddedBlendMode()
        {
            return mBlendMode;
        }

        private void DrawSprite(float aX, float aY, float aScaleX, float aScaleY, float aAngle, Color aColor,
            float aAlpha)
        {
            mSprite.Position = new Vector2f(aX, aY);
            mSprite.Rotation = aAngle * RAD_TO_DEG;
            mSprite.Scale = new Vector2f(aScaleX, aScaleY);
            // The colour tints the texture: each channel is multiplied in, so white leaves it
            // unchanged.
            mSprite.Color = ToSFML(aColor, aAlpha);
            mTarget.Draw(mSprite, mStates);
        }

        /// <summary>
        /// Sets the shared text object's font, size and fill colour; position, rotation and scale
        /// are left to the caller.
        /// </summary>
        private void SetFont(SFMLFont aFont, Color aColor, float aAlpha)
        {
            mText.Font = aFont.Font;
            mText.CharacterSize = aFont.CharacterSize;
            mText.FillColor = ToSFML(aColor, aAlpha);
        }

        /// <summary>
        /// The tint with aAlpha, from 0 to 1, multiplied into its alpha.
        /// </summary>
        private static SFML.Graphics.Color ToSFML(Color aColor, float aAlpha)
        {
            // Alpha is the colour's alpha times aAlpha, held within 0 to 255 and cut to a whole
            // number: 255 times 0.5 gives 127.5, which becomes 127. An aAlpha above 1 is capped at
            // 255, and one below 0 becomes 0.
            return new SFML.Graphics.Color(aColor.R, aColor.G, aColor.B, (byte)Math.Clamp(aColor.A * aAlpha, 0, 255));
        }
    }
}
