using System.IO;
using SFML.Audio;

using SelbeVel.Audio;

namespace SFMLImplementation
{
    /// <summary>
    /// Streams one music file at a time from a folder.
    /// </summary>
    class SFMLMusicPlayer : MusicPlayer
    {
        private static readonly string[] EXTENSIONS = { ".ogg", ".wav", ".flac" };

        private string mFolder;
        private Music mMusic;

        public SFMLMusicPlayer(string aFolder)
        {
            mFolder = aFolder;
        }

        /// <summary>
        /// Plays the first of aName.ogg, aName.wav and aName.flac found in the folder.
        /// </summary>
        public override void Play(string aName, bool aLoop)
        {
            Stop(true);
            foreach (string extension in EXTENSIONS)
            {
                string path = Path.Combine(mFolder, aName + extension);
                if (File.Exists(path))
                {
                    mMusic = new Music(path);
                    mMusic.Loop = aLoop;
                    mMusic.Play();
                    CurrentPlayingMusic = aName;
                    return;
                }
            }
            throw new FileNotFoundException("No .ogg, .wav or .flac music named " + aName + " in " + mFolder);
        }

        /// <summary>
        /// Stops at once, whatever aImmediately says: there is no fading out here.
        /// </summary>
        public override void Stop(bool aImmediately)
        {
            if (mMusic != null)
            {
                mMusic.Stop();
                mMusic.Dispose();
                mMusic = null;
            }
            CurrentPlayingMusic = null;
        }
    }
}
