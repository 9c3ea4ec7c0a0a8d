namespace SelbeVel.Audio
{
    /// <summary>
    /// A sound loaded by the backend through App.Display.LoadSound.
    /// </summary>
    public abstract class Sound
    {
        public void Play()
        {
            Play(1, 0, 1);
        }

        /// <summary>
        /// aVolume from 0 to 1, aPan from -1 (left) to 1 (right), aPitch 1 for the sound as it is.
        /// </summary>
        public abstract void Play(float aVolume, float aPan, float aPitch);
    }
}
