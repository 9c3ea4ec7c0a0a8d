// Stand-in for SFML.Net over CSFML 2.5.
using System;
using System.Runtime.InteropServices;
using SFML.System;
using static SFML.System.Libraries;

namespace SFML.Audio
{
    /// <summary>
    /// An sfSound: one playing of a sound buffer at a time.
    /// </summary>
    public class Sound : IDisposable
    {
        private IntPtr mHandle;

        public Sound(SoundBuffer aBuffer)
        {
            mHandle = sfSound_create();
            // Keeps no reference to aBuffer, unlike SFML.Net's Sound, which holds on to its buffer
            // while it is set.
            sfSound_setBuffer(mHandle, aBuffer.Handle);
        }

        /// <summary>
        /// From 0 to 100.
        /// </summary>
        public float Volume
        {
            set { sfSound_setVolume(mHandle, value); }
        }

        /// <summary>
        /// These properties are set-only here; SFML.Net's Sound can also read them back.
        /// </summary>
        public float Pitch
        {
            set { sfSound_setPitch(mHandle, value); }
        }

        public Vector3f Position
        {
            set { sfSound_setPosition(mHandle, value); }
        }

        public bool RelativeToListener
        {
            set { sfSound_setRelativeToListener(mHandle, value ? 1 : 0); }
        }

        public void Play()
        {
            sfSound_play(mHandle);
        }

        public void Dispose()
        {
            sfSound_destroy(mHandle);
            mHandle = IntPtr.Zero;
        }

        [DllImport(AUDIO)] private static extern IntPtr sfSound_create();
        [DllImport(AUDIO)] private static extern void sfSound_destroy(IntPtr aSound);
        [DllImport(AUDIO)] private static extern void sfSound_setBuffer(IntPtr aSound, IntPtr aBuffer);
        [DllImport(AUDIO)] private static extern void sfSound_setVolume(IntPtr aSound, float aVolume);
        [DllImport(AUDIO)] private static extern void sfSound_setPitch(IntPtr aSound, float aPitch);
        [DllImport(AUDIO)] private static extern void sfSound_setPosition(IntPtr aSound, Vector3f aPosition);
        [DllImport(AUDIO)] private static extern void sfSound_setRelativeToListener(IntPtr aSound, int aRelative);
        [DllImport(AUDIO)] private static extern void sfSound_play(IntPtr aSound);
    }
}
