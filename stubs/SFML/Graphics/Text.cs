// Stand-in for SFML.Net over CSFML 2.5.
using System;
using System.Runtime.InteropServices;
using System.Text;
using SFML.System;
using static SFML.System.Libraries;

namespace SFML.Graphics
{
    /// <summary>
    /// An sfText: a string drawn in a font; its position is the top-left of its first line.
    /// </summary>
    public class Text : IDisposable
    {
        private IntPtr mHandle;

        public Text()
        {
            mHandle = sfText_create();
        }

        internal IntPtr Handle
        {
            get { return mHandle; }
        }

        /// <summary>
        /// '\n' starts a new line.
        /// </summary>
        public string DisplayedString
        {
            // This is set-only here; SFML.Net's DisplayedString can also be read back.
            set
            {
                // CSFML takes UTF-32, ended by a zero.
                uint[] codePoints = new uint[value.Length + 1];
                int count = 0;
                foreach (Rune rune in value.EnumerateRunes())
                {
                    codePoints[count++] = (uint)rune.Value;
                }
                codePoints[count] = 0;
                sfText_setUnicodeString(mHandle, codePoints);
            }
        }

        public Font Font
        {
            set { sfText_setFont(mHandle, value.Handle); }
        }

        public uint CharacterSize
        {
            set { sfText_setCharacterSize(mHandle, value); }
        }

        public Color FillColor
        {
            set { sfText_setFillColor(mHandle, value); }
        }

        public Vector2f Position
        {
            // Unlike SFML.Net's Text, these transform properties can't be read back, and no Origin
            // can be set.
            set { sfText_setPosition(mHandle, value); }
        }

        /// <summary>
        /// In degrees, clockwise, about the top-left corner.
        /// </summary>
        public float Rotation
        {
            set { sfText_setRotation(mHandle, value); }
        }

        public Vector2f Scale
        {
            set { sfText_setScale(mHandle, value); }
        }

        public void Dispose()
        {
            sfText_destroy(mHandle);
            mHandle = IntPtr.Zero;
        }

        [DllImport(GRAPHICS)] private static extern IntPtr sfText_create();
        [DllImport(GRAPHICS)] private static extern void sfText_destroy(IntPtr aText);
        [DllImport(GRAPHICS)] private static extern void sfText_setUnicodeString(IntPtr aText, uint[] aString);
        [DllImport(GRAPHICS)] private static extern void sfText_setFont(IntPtr aText, IntPtr aFont);
        [DllImport(GRAPHICS)] private static extern void sfText_setCharacterSize(IntPtr aText, uint aSize);
        [DllImport(GRAPHICS)] private static extern void sfText_setFillColor(IntPtr aText, Color aColor);
        [DllImport(GRAPHICS)] private static extern void sfText_setPosition(IntPtr aText, Vector2f aPosition);
        [DllImport(GRAPHICS)] private static extern void sfText_setRotation(IntPtr aText, float aAngle);
        [DllImport(GRAPHICS)] private static extern void sfText_setScale(IntPtr aText, Vector2f aScale);
    }
}
