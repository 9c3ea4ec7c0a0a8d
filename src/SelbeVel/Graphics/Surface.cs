using SelbeVel.Gaming.Generic;

namespace SelbeVel.Graphics
{
    /// <summary>
    /// The picture that a Painter draws on.
    /// </summary>
    public abstract class Surface
    {
        public abstract int Width { get; }

        public abstract int Height { get; }

        /// <summary>
        /// What has been drawn so far.
        /// </summary>
        public abstract IBitmap GetBitmap();
    }
}
