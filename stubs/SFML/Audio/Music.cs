// Stand-in for SFML.Net over CSFML 2.5.
using System;
using System.IO;
using System.Runtime.InteropServices;
using static SFML.System.Libraries;

namespace SFML.Audio
{
    /// <summary>
    /// An sfMusic: a sound file streamed as it plays.
    /// </summary>
    public class Music : IDisposable
    {
        private IntPtr mHandle;

        public Music(string aFilename)
        {
            mHandle = sfMusic_createFromFile(aFilename);
            if (mHandle == IntPtr.Zero)
            {
                // Throws IOException here, unlike SFML.Net, whose Music throws its own
                // LoadingFailedException.
                throw new IOException("CSFML could not open the music " + aFilename);
            }
        }

        /// <summary>
        /// Loop can only be set here; SFML.Net's Music can also read it back.
        /// </summary>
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
            sfMusic_destroy(mHandle);
            mHandle = IntPtr.Zero;
        }

        [DllImport(AUDIO)] private static extern IntPtr sfMusic_createFromFile(string aFilename);
        [DllImport(AUDIO)] private static extern void sfMusic_destroy(IntPtr aMusic);
        [DllImport(AUDIO)] private static extern void sfMusic_setLoop(IntPtr aMusic, int aLoop);
        [DllImport(AUDIO)] private static extern void sfMusic_play(IntPtr aMusic);
        [DllImport(AUDIO)] private static extern void sfMusic_stop(IntPtr aMusic);
    }
}
