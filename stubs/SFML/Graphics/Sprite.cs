// Stand-in for SFML.Net over CSFML 2.5.
using System;
using System.Runtime.InteropServices;
using SFML.System;
using static SFML.System.Libraries;

namespace SFML.Graphics
{
    /// <summary>
    /// An sfSprite: a rectangle of a texture, placed, rotated, scaled and tinted.
    /// </summary>
    public class Sprite : IDisposable
    {
        private IntPtr mHandle;

        public Sprite()
        {
            mHandle = sfSprite_create();
        }

        internal IntPtr Handle
        {
            get { return mHandle; }
        }

        /// <summary>
        /// Setting it also makes the texture rect the whole texture.
        /// </summary>
        public Texture Texture
        {
            set { sfSprite_setTexture(mHandle, value.Handle, 1); }
        }

        public IntRect TextureRect
        {
            set { sfSprite_setTextureRect(mHandle, value); }
        }

        public Vector2f Position
        {
            set { sfSprite_setPosition(mHandle, value); }
        }

        /// <summary>
        /// In degrees, clockwise.
        /// </summary>
        public float Rotation
        {
            set { sfSprite_setRotation(mHandle, value); }
        }

        public Vector2f Scale
        {
            set { sfSprite_setScale(mHandle, value); }
        }

        /// <summary>
        /// The point, in the sprite's own pixels, that Position places and that rotation and
        /// scale turn about.
        /// </summary>
        public Vector2f Origin
        {
            set { sfSprite_setOrigin(mHandle, value); }
        }

        public Color Color
        {
            set { sfSprite_setColor(mHandle, value); }
        }

        public void Dispose()
        {
            sfSprite_destroy(mHandle);
            mHandle = IntPtr.Zero;
        }

        [DllImport(GRAPHICS)] private static extern IntPtr sfSprite_create();
        [DllImport(GRAPHICS)] private static extern void sfSprite_destroy(IntPtr aSprite);
        [DllImport(GRAPHICS)] private static extern void sfSprite_setTexture(IntPtr aSprite, IntPtr aTexture, int aReset);
        [DllImport(GRAPHICS)] private static extern void sfSprite_setTextureRect(IntPtr aSprite, IntRect aRect);
        [DllImport(GRAPHICS)] private static extern void sfSprite_setPosition(IntPtr aSprite, Vector2f aPosition);
        [DllImport(GRAPHICS)] private static extern void sfSprite_setRotation(IntPtr aSprite, float aAngle);
        [DllImport(GRAPHICS)] private static extern void sfSprite_setScale(IntPtr aSprite, Vector2f aScale);
        [DllImport(GRAPHICS)] private static extern void sfSprite_setOrigin(IntPtr aSprite, Vector2f aOrigin);
        [DllImport(GRAPHICS)] private static extern void sfSprite_setColor(IntPtr aSprite, Color aColor);
    }
}
