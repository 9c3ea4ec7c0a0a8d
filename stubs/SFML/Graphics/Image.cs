// Stand-in for SFML.Net over CSFML 2.5.
using System;
using System.IO;
using System.Runtime.InteropServices;
using SFML.System;
using static SFML.System.Libraries;

namespace SFML.Graphics
{
    /// <summary>
    /// An sfImage: pixels in memory.
    /// </summary>
    public class Image : IDisposable
    {
        private IntPtr mHandle;

        /// <summary>
        /// An opaque black image.
        /// </summary>
        public Image(uint aWidth, uint aHeight) : this(sfImage_create(aWidth, aHeight))
        {
        }

        public Image(string aFilename)
        {
            mHandle = sfImage_createFromFile(aFilename);
            if (mHandle == IntPtr.Zero)
            {
                // A failed load throws IOException here; SFML.Net throws LoadingFailedException.
                throw new IOException("CSFML could not load the image " + aFilename);
            }
        }

        internal Image(IntPtr aHandle)
        {
            if (aHandle == IntPtr.Zero)
            {
                throw new InvalidOperationException("CSFML could not make an image");
            }
            mHandle = aHandle;
        }

        internal IntPtr Handle
        {
            get { return mHandle; }
        }

        /// <summary>
        /// SFML.Net gives the size as one Size vector; this stub has Width and Height instead, each
        /// a separate native call.
        /// </summary>
        public uint Width
        {
            get { return sfImage_getSize(mHandle).X; }
        }

        public uint Height
        {
            get { return sfImage_getSize(mHandle).Y; }
        }

        public Color GetPixel(uint aX, uint aY)
        {
            return sfImage_getPixel(mHandle, aX, aY);
        }

        public void SetPixel(uint aX, uint aY, Color aColor)
        {
            sfImage_setPixel(mHandle, aX, aY, aColor);
        }

        public void Dispose()
        {
            sfImage_destroy(mHandle);
            mHandle = IntPtr.Zero;
        }

        [DllImport(GRAPHICS)] private static extern IntPtr sfImage_create(uint aWidth, uint aHeight);
        [DllImport(GRAPHICS)] private static extern IntPtr sfImage_createFromFile(string aFilename);
        [DllImport(GRAPHICS)] private static extern void sfImage_destroy(IntPtr aImage);
        [DllImport(GRAPHICS)] private static extern Vector2u sfImage_getSize(IntPtr aImage);
        [DllImport(GRAPHICS)] private static extern Color sfImage_getPixel(IntPtr aImage, uint aX, uint aY);
        [DllImport(GRAPHICS)] private static extern void sfImage_setPixel(IntPtr aImage, uint aX, uint aY, Color aColor);
    }
}
