using System.Collections.Generic;
using SelbeVel.General;

namespace SelbeVel.Graphics.Animation
{
    /// <summary>
    /// A frame of a character: named parts, each an image of an ImageSet at an offset from the
    /// character's position, and flags that the game reads (e.g. "PlaySound").
    /// </summary>
    public class CharFrame : IFrame
    {
        private float mDuration;
        private string[] mFlags;
        private Dictionary<string, (string Image, float X, float Y)> mParts;

        internal CharFrame(float aDuration, string[] aFlags, Dictionary<string, (string Image, float X, float Y)> aParts)
        {
            mDuration = aDuration;
            mFlags = aFlags;
            mParts = aParts;
        }

        public float Duration
        {
            get { return mDuration; }
        }

        public string[] Flags
        {
            get { return mFlags; }
        }

        public void DrawSingle(Painter g, int aX, int aY, int aDirX, float aScaleY, string aPart, ImageSet aImages)
        {
            DrawSingle(g, aX, aY, aDirX, aScaleY, Palette.WHITE, 1, aPart, aImages);
        }

        /// <summary>
        /// Draws the part aPart centred on its offset from (aX, aY), mirrored when aDirX is -1;
        /// nothing when this frame has no such part.
        /// </summary>
        public void DrawSingle(Painter g, int aX, int aY, int aDirX, float aScaleY, Color aColor, float aAlpha,
            string aPart, ImageSet aImages)
        {
            (string Image, float X, float Y) part;
            if (!mParts.TryGetValue(aPart, out part))
            {
                return;
            }
            g.DrawImage(aImages.GetImage(part.Image), aX + part.X * aDirX, aY + part.Y * aScaleY, aDirX, aScaleY, 0,
                aColor, aAlpha);
        }
    }
}
