// Stand-in for SFML.Net over CSFML 2.5.
using System;
using System.IO;
using System.Runtime.InteropServices;
using static SFML.System.Libraries;

namespace SFML.Audio
{
    /// <summary>
    /// An sfSoundBuffer: the samples of a sound file, in memory.
    /// </summary>
    public class SoundBuffer : IDisposable
    {
        private IntPtr mHandle;

        public SoundBuffer(string aFilename)
        {
            mHandle = sfSoundBuffer_createFromFile(aFilename);
            if (mHandle == IntPtr.Zero)
            {
                // On a failed load this throws IOException, where SFML.Net throws
                // LoadingFailedException.
                throw new IOException("CSFML could not load the sound " + aFilename);
            }
        }

        internal IntPtr Handle
        {
            get { return mHandle; }
        }

        public void Dispose()
        {
            sfSoundBuffer_destroy(mHandle);
            mHandle = IntPtr.Zero;
        }

        [DllImport(AUDIO)] private static extern IntPtr sfSoundBuffer_createFromFile(string aFilename);
        [DllImport(AUDIO)] private static extern void sfSoundBuffer_destroy(IntPtr aBuffer);
    }
}
