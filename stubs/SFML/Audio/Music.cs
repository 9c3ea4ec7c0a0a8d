// A stand-in for SFML.Net over CSFML 2.5 (Debian's libcsfml-*.so.2.5): only what SFMLImplementation calls.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace SFML.Audio
{
    /// <summary>
    /// An sfMusic: a sound file streamed as it plays.
    /// </summary>
    public class Music : IDisposable
    {
        private const string LIB = "libcsfml-audio.so.2.5";

        private IntPtr mHandle;

        public Music(string aFilename)
        {
            mHandle = sfMusic_createFromFile(aFilename);
            if (mHandle == IntPtr.Zero)
            {
                throw new IOException("CSFML could not open the music " + aFilename);
            }
        }

        public bool Loop
        {
            set { sfMusic_setLoop(mHandle, value ? 1 : 0); }
        }

        public void Play()
        {
            sfMusic_play(mHandle);
        }

        public void Stop()
        {
            sfMusic_stop(mHandle);
        }

        public void Dispose()
        {
            if (mHandle != IntPtr.Zero)
            {
                sfMusic_destroy(mHandle);
                mHandle = IntPtr.Zero;
            }
        }

        [DllImport(LIB)]
        private static extern IntPtr sfMusic_createFromFile([MarshalAs(UnmanagedType.LPUTF8Str)] string aFilename);

        [DllImport(LIB)]
        private static extern void sfMusic_destroy(IntPtr aMusic);

        [DllImport(LIB)]
        private static extern void sfMusic_setLoop(IntPtr aMusic, int aLoop);

        [DllImport(LIB)]
        private static extern void sfMusic_play(IntPtr aMusic);

        [DllImport(LIB)]
        private static extern void sfMusic_stop(IntPtr aMusic);
    }
}
