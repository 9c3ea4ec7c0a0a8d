using System.Text;
using SelbeVel.Audio;
using SelbeVel.Gaming.Generic;
using SelbeVel.General;
using SelbeVel.Graphics;

namespace SelbeVel.Gaming.Input
{
    /// <summary>
    /// A text field fed by the keyboard's typed characters.
    /// </summary>
    public class TextWriter
    {
        /// <summary>
        /// The advance of a character of the monospaced font the field is drawn in.
        /// </summary>
        private const int CHAR_WIDTH = 6;

        private const int LINE_HEIGHT = 12;

        private bool mMultiline;
        private int mMaxLength;
        private Sound mTypeSound;
        private Sound mEraseSound;
        private StringBuilder mText = new StringBuilder();

        /// <summary>
        /// aMaxLength 0 sets no limit; a null sound is not played.
        /// </summary>
        public TextWriter(bool aMultiline, int aMaxLength, Sound aTypeSound, Sound aEraseSound)
        {
            mMultiline = aMultiline;
            mMaxLength = aMaxLength;
            mTypeSound = aTypeSound;
            mEraseSound = aEraseSound;
        }

        /// <summary>
        /// Takes the characters typed this frame: '\b' erases the last one; '\r' and '\n' start a
        /// line when multiline; other control characters, Escape among them, are not text.
        /// </summary>
        public void Process()
        {
            foreach (char c in Keyboard.TypedText)
            {
                if (c == '\b')
                {
                    if (mText.Length > 0)
                    {
                        mText.Length--;
                        mEraseSound?.Play();
                    }
                }
                else if (c == '\r' || c == '\n')
                {
                    if (mMultiline)
                    {
                        Type('\n');
                    }
                }
                else if (!char.IsControl(c))
                {
                    Type(c);
                }
            }
        }

        public void Clear()
        {
            mText.Clear();
        }

        /// <summary>
        /// Draws the text from (aX, aY), wrapped every aCharsPerLine characters and at each '\n';
        /// when aCursorOn, aCursorChar stands where the next character would go.
        /// </summary>
        public void Draw(Painter g, Font aFont, bool aCursorOn, char aCursorChar, int aX, int aY, int aCharsPerLine,
            Color aTextColor, Color aCursorColor, float aAlpha)
        {
            StringBuilder lines = new StringBuilder();
            int line = 0;
            int column = 0;
            for (int i = 0; i < mText.Length; i++)
            {
                char c = mText[i];
                if (c == '\n' || column == aCharsPerLine)
                {
                    lines.Append('\n');
                    line++;
                    column = 0;
                }
                if (c != '\n')
                {
                    lines.Append(c);
                    column++;
                }
            }
            g.DrawText(lines.ToString(), aFont, new Vector2D(aX, aY), 0, aTextColor, aAlpha);

            if (aCursorOn)
            {
                if (column == aCharsPerLine)
                {
                    line++;
                    column = 0;
                }
                g.DrawText(aCursorChar.ToString(), aFont,
                    new Vector2D(aX + column * CHAR_WIDTH, aY + line * LINE_HEIGHT), 0, aCursorColor, aAlpha);
            }
        }

        private void Type(char aChar)
        {
            if (mMaxLength == 0 || mText.Length < mMaxLength)
            {
                mText.Append(aChar);
                mTypeSound?.Play();
            }
        }
    }
}
