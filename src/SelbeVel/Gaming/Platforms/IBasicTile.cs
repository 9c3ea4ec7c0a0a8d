/*
 * A tile's solidity, overall and from each of the four sides.
 */
namespace SelbeVel.Gaming.Platforms
{
    public interface IBasicTile
    {
        bool IsSolid { get; }

        bool IsSolidFromLeft { get; }

        bool IsSolidFromRight { get; }

        bool IsSolidFromUp { get; }

        bool IsSolidFromDown { get; }
    }
}
