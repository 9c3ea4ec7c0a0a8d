// A stand-in for SFML.Net over CSFML 2.5 (Debian's libcsfml-*.so.2.5): only what SFMLImplementation calls.
using System;
using System.IO;
using System.Runtime.InteropServices;
using SFML.System;

namespace SFML.Graphics
{
    /// <summary>
    /// An sfImage: pixels in memory.
    /// </summary>
    public class Image : IDisposable
    {
        private const string LIB = "libcsfml-graphics.so.2.5";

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
                throw new IOException("CSFML could not load the image " + aFilename);
            }
        }

        /// <summary>
        /// Takes an sfImage that CSFML made.
        /// </summary>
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
            if (mHandle != IntPtr.Zero)
            {
                sfImage_destroy(mHandle);
                mHandle = IntPtr.Zero;
            }
        }

        [DllImport(LIB)]
        private static extern IntPtr sfImage_create(uint aWidth, uint aHeight);

        [DllImport(LIB)]
        private static extern IntPtr sfImage_createFromFile([MarshalAs(UnmanagedType.LPUTF8Str)] string aFilename);

        [DllImport(LIB)]
        private static extern void sfImage_destroy(IntPtr aImage);

        [DllImport(LIB)]
        private static extern Vector2u sfImage_getSize(IntPtr aImage);

        [DllImport(LIB)]
        private static extern Color sfImage_getPixel(IntPtr aImage, uint aX, uint aY);

        [DllImport(LIB)]
        private static extern void sfImage_setPixel(IntPtr aImage, uint aX, uint aY, Color aColor);
    }
}
