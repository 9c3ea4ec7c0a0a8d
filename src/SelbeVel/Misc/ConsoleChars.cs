/*
 * Named char constants for drawing symbols in a text console. All but GRAY are ASCII control codes
 * below 0x20, so the glyph shown depends on the console's font and code page.
 */
namespace SelbeVel.Misc
{
    public static class ConsoleChars
    {
        public const char HAPPY_FACE_BLACK = '\x01';
        public const char HAPPY_FACE_WHITE = '\x02';
        public const char HEARTH = '\x03';
        public const char DIAMOND = '\x04';
        public const char CLOVER = '\x05';
        public const char SPADE = '\x06';
        public const char SEX_MALE = '\x0B';
        public const char SEX_FEMALE = '\x0C';
        public const char MUSIC_NOTE = '\x0E';
        public const char GEAR = '\x0F';
        public const char RIGHT_TRIANGLE_ARROW = '\x10';
        public const char LEFT_TRIANGLE_ARROW = '\x11';
        public const char DOUBLE_ARROW_V = '\x12';
        public const char DOUBLE_EXCLAMATION = '\x13';
        public const char UP_ARROW = '\x18';
        public const char DOWN_ARROW = '\x19';
        public const char RIGHT_ARROW = '\x1A';
        public const char LEFT_ARROW = '\x1B';
        /// <summary>
        /// GRAY is the only printable character here, the plus-minus sign U+00B1.
        /// </summary>
        public const char GRAY = '±';
    }
}
