using System;
using System.Linq;
using System.Xml.Linq;

namespace SelbeVel.Gaming.Systems.Tiles
{
    public partial class TileMap
    {
        /// <summary>
        /// A grid of gids, read from a &lt;layer&gt; whose data is in CSV.
        /// </summary>
        public class TileLayer
        {
            private int mWidth;
            private int[] mGids;

            internal TileLayer(XElement aLayer)
            {
                Name = (string)aLayer.Attribute("name");
                mWidth = (int)aLayer.Attribute("width");
                XElement data = aLayer.Element("data");
                if ((string)data.Attribute("encoding") != "csv")
                {
                    throw new NotSupportedException("Tile layer " + Name + ": only CSV data is read");
                }
                mGids = data.Value.Split(',').Select(g => int.Parse(g.Trim())).ToArray();
            }

            internal string Name { get; }

            public Cell GetTileAt(int aColumn, int aRow)
            {
                return new Cell(mGids[aRow * mWidth + aColumn]);
            }

            /// <summary>
            /// A cell of the layer; Id is the gid of its tile, 0 when empty.
            /// </summary>
            public struct Cell
            {
                public readonly int Id;

                internal Cell(int aId)
                {
                    Id = aId;
                }
            }
        }
    }
}
