using SelbeVel.General;

namespace SelbeVel.Gaming.Generic
{
    public interface IBitmap
    {
        int Width { get; }

        int Height { get; }

        Rectangle FullRect { get; }

        Color GetPixel(Coord2D aPos);

        void SetPixel(Coord2D aPos, Color aColor);

        /// <summary>
        /// The backend's own bitmap under this one.
        /// </summary>
        IBitmap GetBaseBitmap();
    }
}
