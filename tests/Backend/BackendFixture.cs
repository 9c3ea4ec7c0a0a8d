using SelbeVel.Gaming.Generic;
using SelbeVel.General;
using SFMLImplementation;

namespace Tests.Backend
{
    /// <summary>
    /// The one SFML window of the test run, opened at first use and never closed; each use makes
    /// it App's display again, in case another test put its own there.
    /// </summary>
    static class BackendFixture
    {
        private static AppDescriptor mDescriptor;
        private static SFMLDisplay mDisplay;

        public static SFMLDisplay Use()
        {
            if (mDisplay == null)
            {
                mDescriptor = new AppDescriptor("Backend tests", 256, 240, AppDescriptor.MODE.NORMAL);
                mDisplay = new SFMLDisplay(mDescriptor);
            }
            new App(mDescriptor, mDisplay);
            return mDisplay;
        }

        public static Color PixelAt(int aX, int aY)
        {
            return mDisplay.MainSurface.GetBitmap().GetPixel(new Coord2D(aX, aY));
        }
    }
}
