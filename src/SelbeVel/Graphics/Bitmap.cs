/*
 * Wraps a bitmap that App.Display loads from a path written with Windows separators. Size, pixel
 * access and disposal are all passed on to that backend bitmap. Load must be called before any
 * other member, because until then the backend bitmap is null and every member would throw.
 */
using System;
using SelbeVel.Gaming.Generic;
using SelbeVel.General;

namespace SelbeVel.Graphics
{
    /// <summary>
    /// A bitmap from a file, read by the backend on Load.
    /// </summary>
    public class Bitmap : IBitmap, IDisposable
    {
        private string mPath;
        private IBitmap mBase;

        public Bitmap(string aPath)
        {
            mPath = aPath;
        }

        public void Load()
        {
            // Converts the separators to the platform's before the backend reads the file.
            mBase = App.Display.LoadBitmap(Helper.GetPlatformPath(mPath));
        }

        public int Width
        {
            get { return mBase.Width; }
        }

        public int Height
        {
            get { return mBase.Height; }
        }

        public Rectangle FullRect
        {
            get { return mBase.FullRect; }
        }

        public Color GetPixel(Coord2D aPos)
        {
            return mBase.GetPixel(aPos);
        }

        public void SetPixel(Coord2D aPos, Color aColor)
        {
            mBase.SetPixel(aPos, aColor);
        }

        public IBitmap GetBaseBitmap()
        {
            // Returns the backend bitmap's own base, not this wrapper.
            return mBase.GetBaseBitmap();
        }

        /// <summary>
        /// The backend bitmap must implement IDisposable; otherwise the cast throws
        /// InvalidCastException.
        /// </summary>
        public void Dispose()
        {
            ((IDisposable)mBase).Dispose();
        }
    }
}
