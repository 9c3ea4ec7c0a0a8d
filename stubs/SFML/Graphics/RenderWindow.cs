// Stand-in for SFML.Net over CSFML 2.5.
using System;
using System.Runtime.InteropServices;
using SFML.Window;
using static SFML.System.Libraries;

namespace SFML.Graphics
{
    /// <summary>
    /// An sfRenderWindow: a window of a fixed size with a title bar and a close button, to draw in.
    /// </summary>
    public class RenderWindow : IDisposable
    {
        // sfTitlebar | sfClose.
        private const uint STYLE = 5;

        private IntPtr mHandle;

        public RenderWindow(VideoMode aMode, string aTitle)
        {
            mHandle = sfRenderWindow_create(aMode, aTitle, STYLE, IntPtr.Zero);
            if (mHandle == IntPtr.Zero)
            {
                throw new InvalidOperationException("CSFML could not open a window");
            }
        }

        /// <summary>
        /// Makes Display wait so that no more than aLimit frames a second are shown; 0 for none.
        /// </summary>
        public void SetFramerateLimit(uint aLimit)
        {
            sfRenderWindow_setFramerateLimit(mHandle, aLimit);
        }

        /// <summary>
        /// The window copies the view, which can be disposed after.
        /// </summary>
        public void SetView(View aView)
        {
            sfRenderWindow_setView(mHandle, aView.Handle);
        }

        /// <summary>
        /// Takes the next waiting event; false when there is none.
        /// </summary>
        public bool PollEvent(out Event aEvent)
        {
            return sfRenderWindow_pollEvent(mHandle, out aEvent) != 0;
        }

        public void Clear(Color aColor)
        {
            sfRenderWindow_clear(mHandle, aColor);
        }

        public void Draw(Sprite aSprite, RenderStates aStates)
        {
            sfRenderWindow_drawSprite(mHandle, aSprite.Handle, ref aStates);
        }

        public void Display()
        {
            sfRenderWindow_display(mHandle);
        }

        /// <summary>
        /// Closes the window.
        /// </summary>
        public void Dispose()
        {
            sfRenderWindow_destroy(mHandle);
            mHandle = IntPtr.Zero;
        }

        [DllImport(GRAPHICS)]
        private static extern IntPtr sfRenderWindow_create(VideoMode aMode, string aTitle, uint aStyle, IntPtr aSettings);
        [DllImport(GRAPHICS)] private static extern void sfRenderWindow_destroy(IntPtr aWindow);
        [DllImport(GRAPHICS)] private static extern void sfRenderWindow_setFramerateLimit(IntPtr aWindow, uint aLimit);
        [DllImport(GRAPHICS)] private static extern void sfRenderWindow_setView(IntPtr aWindow, IntPtr aView);
        [DllImport(GRAPHICS)] private static extern int sfRenderWindow_pollEvent(IntPtr aWindow, out Event aEvent);
        [DllImport(GRAPHICS)] private static extern void sfRenderWindow_clear(IntPtr aWindow, Color aColor);
        [DllImport(GRAPHICS)]
        private static extern void sfRenderWindow_drawSprite(IntPtr aWindow, IntPtr aSprite, ref RenderStates aStates);
        [DllImport(GRAPHICS)] private static extern void sfRenderWindow_display(IntPtr aWindow);
    }
}
