using SelbeVel.Audio;
using SelbeVel.Graphics;

namespace SelbeVel.Gaming.Generic
{
    /// <summary>
    /// The backend: the window and its main surface, input, and the pictures, fonts and sounds
    /// that only the backend can load. Paths given here use the platform's separator.
    /// </summary>
    public abstract class Display
    {
        public abstract Surface MainSurface { get; }

        public abstract IBitmap CreateBitmap(int aWidth, int aHeight);

        public abstract IBitmap LoadBitmap(string aPath);

        public abstract Font LoadFont(string aPath, int aSize);

        public abstract Sound LoadSound(string aPath);

        /// <summary>
        /// A music player for the music files of a folder.
        /// </summary>
        public abstract MusicPlayer CreateMusicPlayer(string aFolder);

        /// <summary>
        /// Starts a frame: reads the window's events and feeds Keyboard and Joypad. False once the
        /// window has been closed.
        /// </summary>
        public abstract bool BeginFrame();

        /// <summary>
        /// Clears the main surface and gives the painter that draws on it.
        /// </summary>
        public abstract Painter BeginPaint();

        /// <summary>
        /// Shows the main surface in the window and waits for the frame's end.
        /// </summary>
        public abstract void EndPaint();

        public abstract void Close();
    }
}
