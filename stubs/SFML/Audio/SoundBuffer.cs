// A stand-in for SFML.Net over CSFML 2.5 (Debian's libcsfml-*.so.2.5): only what SFMLImplementation calls.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace SFML.Audio
{
    /// <summary>
    /// An sfSoundBuffer: the samples of a sound file, in memory.
    /// </summary>
    public class SoundBuffer : IDisposable
    {
        private const string LIB = "libcsfml-audio.so.2.5";

        private IntPtr mHandle;

        public SoundBuffer(string aFilename)
        {
            mHandle = sfSoundBuffer_createFromFile(aFilename);
            if (mHandle == IntPtr.Zero)
            {
                throw new IOException("CSFML could not load the sound " + aFilename);
            }
        }

        internal IntPtr Handle
        {
            get { return mHandle; }
        }

        /// <summary>
        /// Dispose the sounds that play it first.
        /// </summary>
        public void Dispose()
        {
            if (mHandle != IntPtr.Zero)
            {
                sfSoundBuffer_destroy(mHandle);
                mHandle = IntPtr.Zero;
            }
        }

        [DllImport(LIB)]
        private static extern IntPtr sfSoundBuffer_createFromFile([MarshalAs(UnmanagedType.LPUTF8Str)] string aFilename);

        [DllImport(LIB)]
        private static extern void sfSoundBuffer_destroy(IntPtr aBuffer);
    }
}
