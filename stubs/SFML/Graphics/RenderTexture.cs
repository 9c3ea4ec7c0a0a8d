// A stand-in for SFML.Net over CSFML 2.5 (Debian's libcsfml-*.so.2.5): only what SFMLImplementation calls.
using System;
using System.Runtime.InteropServices;

namespace SFML.Graphics
{
    /// <summary>
    /// An sfRenderTexture: a texture to draw on.
    /// </summary>
    public class RenderTexture : IDisposable
    {
        private const string LIB = "libcsfml-graphics.so.2.5";

        private IntPtr mHandle;
        private Texture mTexture;

        public RenderTexture(uint aWidth, uint aHeight)
        {
            mHandle = sfRenderTexture_create(aWidth, aHeight, 0);
            if (mHandle == IntPtr.Zero)
            {
                throw new InvalidOperationException("CSFML could not make a render texture");
            }
            mTexture = new Texture(sfRenderTexture_getTexture(mHandle));
        }

        /// <summary>
        /// What has been drawn, as of the last Display.
        /// </summary>
        public Texture Texture
        {
            get { return mTexture; }
        }

        public void Clear(Color aColor)
        {
            sfRenderTexture_clear(mHandle, aColor);
        }

        public void Draw(Sprite aSprite, RenderStates aStates)
        {
            sfRenderTexture_drawSprite(mHandle, aSprite.Handle, ref aStates);
        }

        public void Draw(Text aText, RenderStates aStates)
        {
            sfRenderTexture_drawText(mHandle, aText.Handle, ref aStates);
        }

        /// <summary>
        /// Draws the first aCount vertices of aVertices.
        /// </summary>
        public void Draw(Vertex[] aVertices, uint aCount, PrimitiveType aType, RenderStates aStates)
        {
            sfRenderTexture_drawPrimitives(mHandle, aVertices, aCount, aType, ref aStates);
        }

        /// <summary>
        /// Brings the texture up to date with what has been drawn.
        /// </summary>
        public void Display()
        {
            sfRenderTexture_display(mHandle);
        }

        public void Dispose()
        {
            if (mHandle != IntPtr.Zero)
            {
                mTexture.Dispose();
                sfRenderTexture_destroy(mHandle);
                mHandle = IntPtr.Zero;
            }
        }

        [DllImport(LIB)]
        private static extern IntPtr sfRenderTexture_create(uint aWidth, uint aHeight, int aDepthBuffer);

        [DllImport(LIB)]
        private static extern void sfRenderTexture_destroy(IntPtr aRenderTexture);

        [DllImport(LIB)]
        private static extern IntPtr sfRenderTexture_getTexture(IntPtr aRenderTexture);

        [DllImport(LIB)]
        private static extern void sfRenderTexture_clear(IntPtr aRenderTexture, Color aColor);

        [DllImport(LIB)]
        private static extern void sfRenderTexture_drawSprite(IntPtr aRenderTexture, IntPtr aSprite,
            ref RenderStates aStates);

        [DllImport(LIB)]
        private static extern void sfRenderTexture_drawText(IntPtr aRenderTexture, IntPtr aText, ref RenderStates aStates);

        [DllImport(LIB)]
        private static extern void sfRenderTexture_drawPrimitives(IntPtr aRenderTexture, Vertex[] aVertices,
            nuint aCount, PrimitiveType aType, ref RenderStates aStates);

        [DllImport(LIB)]
        private static extern void sfRenderTexture_display(IntPtr aRenderTexture);
    }
}
