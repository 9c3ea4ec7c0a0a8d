/*
 * Wraps an SFML Image as an IBitmap, keeping the pixels in the image and building a drawable
 * Texture from them only when asked. Pixel writes and image swaps dispose the cached texture, so
 * the next request rebuilds it from the current pixels. Each constructor records a usage with
 * ResourceReminder under one type label and a description, and Dispose records the matching
 * discard with the same pair.
 */
using System;
using SFML.Graphics;

using SelbeVel.Gaming.Generic;
using SelbeVel.General;
using SelbeVel.Misc;

namespace SFMLImplementation
{
    class SFMLBitmap : IBitmap, IDisposable
    {
        private const string TYPE = "SFML::Bitmap";
        /// <summary>
        /// Set once by the constructor and passed unchanged to both the usage and the discard
        /// record, so the two match.
        /// </summary>
        private string info = "";
        internal Image mImage;
        private Texture mTexture;

        public SFMLBitmap(int aWidth, int aHeight)
        {
            info = "Created: " + aWidth + "x" + aHeight;
            // Width and height are cast to uint, so they must be non-negative.
            mImage = new Image((uint)aWidth, (uint)aHeight);
            ResourceReminder.RegisterResourceUsage(TYPE, info);
        }

        public SFMLBitmap(Image aImage)
        {
            info = "GetFromConstructor: " + aImage.Width + "x" + aImage.Height;
            // The given image is held, not copied, and this bitmap disposes it in Dispose or
            // SetImage.
            mImage = aImage;
            ResourceReminder.RegisterResourceUsage(TYPE, info);
        }

        public SFMLBitmap(String aImageFile)
        {
            info = "CreatedFromFile: " + aImageFile;
            mImage = new Image(aImageFile);
            ResourceReminder.RegisterResourceUsage(TYPE, info);
        }
        #region IBitmap Members

        public int Width
        {
            get { return (int)mImage.Width; }
        }

        public int Height
        {
            get { return (int)mImage.Height; }
        }

        public SelbeVel.General.Color GetPixel(Coord2D aPos)
        {
            // Coordinates are cast to uint, and each of the four channels is copied across
            // unchanged.
            SFML.Graphics.Color sfmlCol = mImage.GetPixel((uint)aPos.X, (uint)aPos.Y);
            return new SelbeVel.General.Color(sfmlCol.R, sfmlCol.G, sfmlCol.B, sfmlCol.A);
        }

        public void SetPixel(Coord2D aPos, SelbeVel.General.Color aColor)
        {
            mImage.SetPixel
                ((uint)aPos.X, (uint)aPos.Y, new SFML.Graphics.Color(aColor.R, aColor.G, aColor.B, aColor.A));
            // Without this, a texture built earlier would keep drawing the old pixel.
            DropTexture();
        }

        public SelbeVel.General.Rectangle FullRect
        {
            get { return new SelbeVel.General.Rectangle(0, 0, (int)mImage.Width, (int)mImage.Height); }
        }

        #endregion

        public IBitmap GetBaseBitmap()
        {
            return this;
        }

        /// <summary>
        /// The image as a texture to draw, made at the first draw and again after the image changes.
        /// </summary>
        internal Texture Texture
        {
            get { return mTexture ?? (mTexture = new Texture(mImage)); }
        }

        /// <summary>
        /// Takes aImage in place of the image, which it disposes.
        /// </summary>
        internal void SetImage(Image aImage)
        {
            mImage.Dispose();
            mImage = aImage;
            DropTexture();
        }

        private void DropTexture()
        {
            if (mTexture != null)
            {
                mTexture.Dispose();
                mTexture = null;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // The texture is disposed only if one was built since the last change.
            mImage.Dispose();
            DropTexture();
            ResourceReminder.RegisterResourceDiscard(TYPE, info);
        }

        #endregion
    }
}
