using System;
using SFML.Audio;
using SFML.System;

namespace SFMLImplementation
{
    /// <summary>
    /// A sound with a few voices, so that a new play does not cut the last one short.
    /// </summary>
    class SFMLSound : SelbeVel.Audio.Sound
    {
        private const int VOICES = 4;

        private SoundBuffer mBuffer;
        private Sound[] mVoices = new Sound[VOICES];
        private int mNextVoice;

        public SFMLSound(string aPath)
        {
            mBuffer = new SoundBuffer(aPath);
            for (int i = 0; i < VOICES; i++)
            {
                mVoices[i] = new Sound(mBuffer);
                mVoices[i].RelativeToListener = true;
            }
        }

        /// <summary>
        /// Plays on the voice that has waited longest. The pan sets the voice on a circle of
        /// radius 1 before the listener, which SFML pans for mono sounds only.
        /// </summary>
        public override void Play(float aVolume, float aPan, float aPitch)
        {
            Sound voice = mVoices[mNextVoice];
            mNextVoice = (mNextVoice + 1) % VOICES;
            float pan = Math.Clamp(aPan, -1, 1);
            voice.Volume = Math.Clamp(aVolume, 0, 1) * 100;
            voice.Pitch = aPitch;
            voice.Position = new Vector3f(pan, 0, -(float)Math.Sqrt(1 - pan * pan));
            voice.Play();
        }
    }
}
