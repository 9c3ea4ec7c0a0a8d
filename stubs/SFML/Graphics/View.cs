// Stand-in for SFML.Net over CSFML 2.5.
using System;
using System.Runtime.InteropServices;
using static SFML.System.Libraries;

namespace SFML.Graphics
{
    /// <summary>
    /// An sfView: the area of the 2D world that a render target shows.
    /// </summary>
    public class View : IDisposable
    {
        private IntPtr mHandle;

        public View(FloatRect aRect)
        {
            mHandle = sfView_createFromRect(aRect);
        }

        internal IntPtr Handle
        {
            get { return mHandle; }
        }

        public void Dispose()
        {
            sfView_destroy(mHandle);
            mHandle = IntPtr.Zero;
        }

        [DllImport(GRAPHICS)] private static extern IntPtr sfView_createFromRect(FloatRect aRect);
        [DllImport(GRAPHICS)] private static extern void sfView_destroy(IntPtr aView);
    }
}
