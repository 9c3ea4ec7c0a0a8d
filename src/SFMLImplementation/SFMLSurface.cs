/*
 * Gives the engine a drawing surface of fixed size, backed by an SFML render texture that the
 * painter and the display both use through Target. GetBitmap copies the texture's current contents
 * into one bitmap that the surface keeps and hands out again on later calls. Dispose frees that
 * bitmap, if it was ever made, and then the render texture.
 */
using System;
using SFML.Graphics;

using SelbeVel.Gaming.Generic;
using SelbeVel.Graphics;

namespace SFMLImplementation
{
    /// <summary>
    /// A surface on an SFML render texture.
    /// </summary>
    class SFMLSurface : Surface, IDisposable
    {
        private RenderTexture mTarget;
        private int mWidth;
        private int mHeight;
        /// <summary>
        /// Made on the first GetBitmap and reused afterwards.
        /// </summary>
        private SFMLBitmap mBitmap;

        public SFMLSurface(int aWidth, int aHeight)
        {
            mWidth = aWidth;
            mHeight = aHeight;
            mTarget = new RenderTexture((uint)aWidth, (uint)aHeight);
        }

        public RenderTexture Target
        {
            get { return mTarget; }
        }

        public override int Width
        {
            get { return mWidth; }
        }

        public override int Height
        {
            get { return mHeight; }
        }

        /// <summary>
        /// Copies what has been drawn so far into the one bitmap that this surface hands out.
        /// </summary>
        public override IBitmap GetBitmap()
        {
            // Finishes any pending drawing, so the copy below includes it.
            mTarget.Display();
            // Copies the texture from graphics memory into an image in main memory, on every call.
            SFML.Graphics.Image image = mTarget.Texture.CopyToImage();
            if (mBitmap == null)
            {
                mBitmap = new SFMLBitmap(image);
            }
            else
            {
                // The same bitmap object is refilled, so any earlier caller holding it now sees
                // the new contents.
                mBitmap.SetImage(image);
            }
            return mBitmap;
        }

        public void Dispose()
        {
            // The bitmap exists only if GetBitmap was called at least once.
            if (mBitmap != null)
            {
                mBitmap.Dispose();
                mBitmap = null;
            }
            mTarget.Dispose();
        }
    }
}
