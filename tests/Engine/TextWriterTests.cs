/*
 * Exercises TextWriter through the same path a frame uses: typed characters go in through
 * Keyboard.SetState's text argument, Process consumes them, and Draw paints the text followed by
 * the cursor into a RecordingPainter. A Sound subclass counts how often the typing and erasing
 * sounds play.
 */
using SelbeVel.Audio;
using SelbeVel.Gaming.Generic;
using SelbeVel.Gaming.Input;
using SelbeVel.General;
using SelbeVel.Graphics;
using Xunit;

namespace Tests.Engine
{
    public class TextWriterTests
    {
        private class CountingSound : Sound
        {
            public int Count;

            public override void Play(float aVolume, float aPan, float aPitch)
            {
                Count++;
            }
        }

        /// <summary>
        /// The text is drawn at (8,16) with '_' as the cursor. In the returned painter, Texts[0] is
        /// the text and Texts[1] is the cursor.
        /// </summary>
        private static RecordingPainter Type(TextWriter aWriter, string aTyped, int aCharsPerLine = 40)
        {
            Keyboard.SetState(new Key[0], aTyped);
            aWriter.Process();
            RecordingPainter g = new RecordingPainter();
            aWriter.Draw(g, null, true, '_', 8, 16, aCharsPerLine, Palette.WHITE, Palette.WHITE, 1);
            return g;
        }

        [Fact]
        public void BackspaceErasesAndControlCharactersAreNotText()
        {
            CountingSound typeSound = new CountingSound();
            CountingSound eraseSound = new CountingSound();
            TextWriter writer = new TextWriter(false, 0, typeSound, eraseSound);
            // Trace: a and b are typed, the backspace erases b, and the escape character, \r, \n
            // and \t are dropped in single-line mode, then c is typed. The result is "ac", with 3
            // typing sounds and 1 erase sound.
            Assert.Equal("ac", Type(writer, "ab\b\u001bc\r\n\t").Texts[0].Text);
            Assert.Equal((3, 1), (typeSound.Count, eraseSound.Count));
            // Two backspaces empty "ac" and the third finds nothing to erase, so the erase count
            // only rises from 1 to 3.
            Assert.Equal("", Type(writer, "\b\b\b").Texts[0].Text);
            Assert.Equal(3, eraseSound.Count);
        }

        [Fact]
        public void MultilineKeepsEnterAndTheMaximumLengthStopsTyping()
        {
            // In multiline mode \r is stored as \n and counts toward the maximum of 4, so "def" is
            // never added.
            Assert.Equal("a\nbc", Type(new TextWriter(true, 4, null, null), "a\rbcdef").Texts[0].Text);
        }

        [Fact]
        public void DrawWrapsEveryCharsPerLineAndPutsTheCursorAfterTheText()
        {
            TextWriter writer = new TextWriter(false, 0, null, null);
            RecordingPainter g = Type(writer, "abcdefg", 3);
            // Seven characters at three per line make three lines. The cursor follows "g" one
            // character (6 px) in on the third line, which is two lines of 12 px down from y 16.
            Assert.Equal(("abc\ndef\ng", "_"), (g.Texts[0].Text, g.Texts[1].Text));
            Assert.Equal(new Vector2D(8 + 6, 16 + 2 * 12), g.Texts[1].Pos);
            writer.Clear();
            // "abc" exactly fills a line, so after Clear the cursor moves to the start of the next
            // line.
            Assert.Equal(new Vector2D(8, 16 + 12), Type(writer, "abc", 3).Texts[1].Pos);
        }
    }
}
