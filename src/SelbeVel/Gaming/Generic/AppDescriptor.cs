/*
 * Holds the title, main surface size and mode the App is built with; each value is set once by the
 * constructor and only read afterwards through its properties.
 */
namespace SelbeVel.Gaming.Generic
{
    public class AppDescriptor
    {
        public enum MODE { NORMAL, CHALLENGE }

        private string mTitle;
        private int mWidth;
        private int mHeight;
        private MODE mMode;

        /// <summary>
        /// Stores the values as given, with no check on the size or the title.
        /// </summary>
        public AppDescriptor(string aTitle, int aWidth, int aHeight, MODE aMode)
        {
            mTitle = aTitle;
            mWidth = aWidth;
            mHeight = aHeight;
            mMode = aMode;
        }

        public string Title
        {
            get { return mTitle; }
        }

        /// <summary>
        /// The width of the main surface.
        /// </summary>
        public int Width
        {
            get { return mWidth; }
        }

        public int Height
        {
            get { return mHeight; }
        }

        public MODE Mode
        {
            get { return mMode; }
        }
    }
}
