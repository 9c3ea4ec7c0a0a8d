namespace SelbeVel.Audio
{
    /// <summary>
    /// Plays one music at a time, by name, from the folder it was made for.
    /// </summary>
    public abstract class MusicPlayer
    {
        /// <summary>
        /// The name of the music playing, or null once stopped.
        /// </summary>
        public string CurrentPlayingMusic { get; protected set; }

        public abstract void Play(string aName, bool aLoop);

        /// <summary>
        /// Stops the music at once when aImmediately, the only way it stops.
        /// </summary>
        public abstract void Stop(bool aImmediately);
    }
}
