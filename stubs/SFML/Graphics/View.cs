// A stand-in for SFML.Net over CSFML 2.5 (Debian's libcsfml-*.so.2.5): only what SFMLImplementation calls.
using System;
using System.Runtime.InteropServices;

namespace SFML.Graphics
{
    /// <summary>
    /// An sfView: the area of the 2D world that a render target shows.
    /// </summary>
    public class View : IDisposable
    {
        private const string LIB = "libcsfml-graphics.so.2.5";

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
            if (mHandle != IntPtr.Zero)
            {
                sfView_destroy(mHandle);
                mHandle = IntPtr.Zero;
            }
        }

        [DllImport(LIB)]
        private static extern IntPtr sfView_createFromRect(FloatRect aRect);

        [DllImport(LIB)]
        private static extern void sfView_destroy(IntPtr aView);
    }
}
