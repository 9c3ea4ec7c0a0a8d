/*
 * Builds white images the first time they are read, through App.Display, and caches them in static
 * fields. The display must therefore exist before Pixel or S is first read, and every later read
 * returns the same Image.
 */
using SelbeVel.Gaming.Generic;
using SelbeVel.General;

namespace SelbeVel.Graphics
{
    public static class DefaultAssets
    {
        public static class Images
        {
            private static Image mPixel;
            private static Image mS;

            /// <summary>
            /// One white pixel.
            /// </summary>
            public static Image Pixel
            {
                get { return mPixel ?? (mPixel = CreateWhite(1)); }
            }

            /// <summary>
            /// A small white square.
            /// </summary>
            public static Image S
            {
                get { return mS ?? (mS = CreateWhite(3)); }
            }

            private static Image CreateWhite(int aSize)
            {
                // CreateWhite(3), for example, makes a 3 by 3 bitmap, sets its nine pixels one by
                // one, and wraps the whole FullRect in an Image.
                IBitmap bitmap = App.Display.CreateBitmap(aSize, aSize);
                for (int y = 0; y < aSize; y++)
                {
                    for (int x = 0; x < aSize; x++)
                    {
                        bitmap.SetPixel(new Coord2D(x, y), Palette.WHITE);
                    }
                }
                return new Image(bitmap);
            }
        }
    }
}
