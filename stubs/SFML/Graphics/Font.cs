// A stand-in for SFML.Net over CSFML 2.5 (Debian's libcsfml-*.so.2.5): only what SFMLImplementation calls.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace SFML.Graphics
{
    /// <summary>
    /// An sfFont, read from a font file.
    /// </summary>
    public class Font : IDisposable
    {
        private const string LIB = "libcsfml-graphics.so.2.5";

        private IntPtr mHandle;

        public Font(string aFilename)
        {
            mHandle = sfFont_createFromFile(aFilename);
            if (mHandle == IntPtr.Zero)
            {
                throw new IOException("CSFML could not load the font " + aFilename);
            }
        }

        internal IntPtr Handle
        {
            get { return mHandle; }
        }

        /// <summary>
        /// The distance between two lines of text at that character size, in pixels.
        /// </summary>
        public float GetLineSpacing(uint aCharacterSize)
        {
            return sfFont_getLineSpacing(mHandle, aCharacterSize);
        }

        public void Dispose()
        {
            if (mHandle != IntPtr.Zero)
            {
                sfFont_destroy(mHandle);
                mHandle = IntPtr.Zero;
            }
        }

        [DllImport(LIB)]
        private static extern IntPtr sfFont_createFromFile([MarshalAs(UnmanagedType.LPUTF8Str)] string aFilename);

        [DllImport(LIB)]
        private static extern void sfFont_destroy(IntPtr aFont);

        [DllImport(LIB)]
        private static extern float sfFont_getLineSpacing(IntPtr aFont, uint aCharacterSize);
    }
}
