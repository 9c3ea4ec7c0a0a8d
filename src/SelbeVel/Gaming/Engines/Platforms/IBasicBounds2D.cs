using SelbeVel.General;

namespace SelbeVel.Gaming.Engines.Platforms
{
    /// <summary>
    /// The boxes of an object against the tiles, relative to its position: one for the
    /// horizontal moves and one for the vertical ones.
    /// </summary>
    public interface IBasicBounds2D
    {
        Rectangle RectForH { get; }

        Rectangle RectForV { get; }
    }
}
