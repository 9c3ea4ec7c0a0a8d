// Stand-in for SFML.Net over CSFML 2.5.
using System;
using System.Runtime.InteropServices;
using static SFML.System.Libraries;

namespace SFML.Graphics
{
    /// <summary>
    /// An sfTexture: pixels on the graphics card, which sprites draw.
    /// </summary>
    public class Texture : IDisposable
    {
        private IntPtr mHandle;
        private bool mOwned;

        public Texture(Image aImage)
        {
            mHandle = sfTexture_createFromImage(aImage.Handle, IntPtr.Zero);
            if (mHandle == IntPtr.Zero)
            {
                throw new InvalidOperationException("CSFML could not make a texture");
            }
            mOwned = true;
        }

        /// <summary>
        /// A texture that another CSFML object owns, such as a render texture's.
        /// </summary>
        internal Texture(IntPtr aHandle)
        {
            mHandle = aHandle;
        }

        internal IntPtr Handle
        {
            get { return mHandle; }
        }

        public Image CopyToImage()
        {
            return new Image(sfTexture_copyToImage(mHandle));
        }

        /// <summary>
        /// Destroys the texture if it is its own; a borrowed one goes with its owner.
        /// </summary>
        public void Dispose()
        {
            if (mOwned)
            {
                sfTexture_destroy(mHandle);
            }
            mHandle = IntPtr.Zero;
        }

        [DllImport(GRAPHICS)] private static extern IntPtr sfTexture_createFromImage(IntPtr aImage, IntPtr aArea);
        [DllImport(GRAPHICS)] private static extern void sfTexture_destroy(IntPtr aTexture);
        [DllImport(GRAPHICS)] private static extern IntPtr sfTexture_copyToImage(IntPtr aTexture);
    }
}
