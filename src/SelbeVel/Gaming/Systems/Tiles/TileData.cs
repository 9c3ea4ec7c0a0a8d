using System.Collections.Generic;

namespace SelbeVel.Gaming.Systems.Tiles
{
    /// <summary>
    /// A tile of a tileset: the custom properties given to it in Tiled, by name.
    /// </summary>
    public class TileData
    {
        internal TileData(Dictionary<string, string> aProperties)
        {
            Properties = aProperties;
        }

        public Dictionary<string, string> Properties { get; }
    }
}
