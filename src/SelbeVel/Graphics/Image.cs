using SelbeVel.Gaming.Generic;
using SelbeVel.General;

namespace SelbeVel.Graphics
{
    /// <summary>
    /// A picture: the whole of a bitmap or a region of it.
    /// </summary>
    public class Image
    {
        private IBitmap mBitmap;
        private Rectangle mRegion;

        public Image(IBitmap aBitmap) : this(aBitmap, aBitmap.FullRect)
        {
        }

        public Image(IBitmap aBitmap, Rectangle aRegion)
        {
            mBitmap = aBitmap;
            mRegion = aRegion;
        }

        public IBitmap Bitmap
        {
            get { return mBitmap; }
        }

        public Rectangle Region
        {
            get { return mRegion; }
        }
    }
}
