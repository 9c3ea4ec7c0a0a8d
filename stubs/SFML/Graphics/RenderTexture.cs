// Stand-in for SFML.Net over CSFML 2.5.
using System;
using System.Runtime.InteropServices;
using static SFML.System.Libraries;

namespace SFML.Graphics
{
    /// <summary>
    /// An sfRenderTexture: a texture to draw on.
    /// </summary>
    public class RenderTexture : IDisposable
    {
        private IntPtr mHandle;
        private Texture mTexture;

        /// <summary>
        /// Unlike SFML.Net's RenderTexture, no view can be set here, so drawing always uses CSFML's
        /// default view of the whole texture.
        /// </summary>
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
            // This always draws from index 0; SFML.Net's overload also takes a start index.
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
            mTexture.Dispose();
            sfRenderTexture_destroy(mHandle);
            mHandle = IntPtr.Zero;
        }

        [DllImport(GRAPHICS)] private static extern IntPtr sfRenderTexture_create(uint aWidth, uint aHeight, int aDepth);
        [DllImport(GRAPHICS)] private static extern void sfRenderTexture_destroy(IntPtr aTarget);
        [DllImport(GRAPHICS)] private static extern IntPtr sfRenderTexture_getTexture(IntPtr aTarget);
        [DllImport(GRAPHICS)] private static extern void sfRenderTexture_clear(IntPtr aTarget, Color aColor);
        [DllImport(GRAPHICS)] private static extern void sfRenderTexture_display(IntPtr aTarget);
        [DllImport(GRAPHICS)]
        private static extern void sfRenderTexture_drawSprite(IntPtr aTarget, IntPtr aSprite, ref RenderStates aStates);
        [DllImport(GRAPHICS)]
        private static extern void sfRenderTexture_drawText(IntPtr aTarget, IntPtr aText, ref RenderStates aStates);
        [DllImport(GRAPHICS)]
        private static extern void sfRenderTexture_drawPrimitives(IntPtr aTarget, Vertex[] aVertices, nuint aCount,
            PrimitiveType aType, ref RenderStates aStates);
    }
}
