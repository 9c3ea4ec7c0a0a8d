using SelbeVel.Graphics;

namespace SFMLImplementation
{
    /// <summary>
    /// An SFML font at one character size.
    /// </summary>
    class SFMLFont : Font
    {
        private SFML.Graphics.Font mFont;
        private uint mCharacterSize;

        public SFMLFont(string aPath, int aSize)
        {
            mFont = new SFML.Graphics.Font(aPath);
            mCharacterSize = (uint)aSize;
        }

        public SFML.Graphics.Font Font
        {
            get { return mFont; }
        }

        public uint CharacterSize
        {
            get { return mCharacterSize; }
        }

        /// <summary>
        /// The distance between two lines, in pixels.
        /// </summary>
        public float LineSpacing
        {
            get { return mFont.GetLineSpacing(mCharacterSize); }
        }
    }
}
