// Stand-in for SFML.Net over CSFML 2.5.
using System;
using System.IO;
using System.Runtime.InteropServices;
using static SFML.System.Libraries;

namespace SFML.Graphics
{
    /// <summary>
    /// An sfFont, read from a font file.
    /// </summary>
    public class Font : IDisposable
    {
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
            sfFont_destroy(mHandle);
            mHandle = IntPtr.Zero;
        }

        [DllImport(GRAPHICS)] private static extern IntPtr sfFont_createFromFile(string aFilename);
        [DllImport(GRAPHICS)] private static extern void sfFont_destroy(IntPtr aFont);
        [DllImport(GRAPHICS)] private static extern float sfFont_getLineSpacing(IntPtr aFont, uint aCharacterSize);
    }
}
