using System.Collections.Generic;
using SelbeVel.General;

namespace SelbeVel.Gaming.Platforms
{
    /// <summary>
    /// A room made of a grid of tiles; outside the grid every tile is the default one.
    /// </summary>
    public abstract class TiledRoom2D<OBJ, TILE_DATA, T_COLLISION_INFO>
    {
        private TILE_DATA[,] mTiles;
        private TILE_DATA mDefaultValue;
        private int mTileWidth;
        private int mTileHeight;

        public TiledRoom2D(int aColumns, int aRows, int aTileWidth, int aTileHeight, TILE_DATA aDefaultValue)
        {
            mTiles = new TILE_DATA[aColumns, aRows];
            mDefaultValue = aDefaultValue;
            mTileWidth = aTileWidth;
            mTileHeight = aTileHeight;
            for (int col = 0; col < aColumns; col++)
            {
                for (int row = 0; row < aRows; row++)
                {
                    mTiles[col, row] = aDefaultValue;
                }
            }
        }

        public int Columns
        {
            get { return mTiles.GetLength(0); }
        }

        public int Rows
        {
            get { return mTiles.GetLength(1); }
        }

        public int TileWidth
        {
            get { return mTileWidth; }
        }

        public int TileHeight
        {
            get { return mTileHeight; }
        }

        public void ModifyTileAt(int aColumn, int aRow, TILE_DATA aTile)
        {
            mTiles[aColumn, aRow] = aTile;
        }

        /// <summary>
        /// The tile under a point of the room.
        /// </summary>
        public TILE_DATA GetAt(Vector2D aPosition)
        {
            return GetTile(ToCell((int)System.Math.Floor(aPosition.X), mTileWidth), ToCell((int)System.Math.Floor(aPosition.Y), mTileHeight));
        }

        /// <summary>
        /// The tiles along the column of pixels aX, from the row of aTop to the row of aBottom.
        /// </summary>
        public IEnumerable<TILE_DATA> GetTilesAtVLine(int aX, int aTop, int aBottom)
        {
            int col = ToCell(aX, mTileWidth);
            for (int row = ToCell(aTop, mTileHeight), last = ToCell(aBottom, mTileHeight); row <= last; row++)
            {
                yield return GetTile(col, row);
            }
        }

        /// <summary>
        /// The tiles along the row of pixels aY, from the column of aLeft to the column of aRight.
        /// </summary>
        public IEnumerable<TILE_DATA> GetTilesAtHLine(int aY, int aLeft, int aRight)
        {
            int row = ToCell(aY, mTileHeight);
            for (int col = ToCell(aLeft, mTileWidth), last = ToCell(aRight, mTileWidth); col <= last; col++)
            {
                yield return GetTile(col, row);
            }
        }

        public abstract PhysicCollisionResult<T_COLLISION_INFO> SupposeMove(OBJ aObj, Vector2D aFrom, Vector2D aTo);

        public abstract IEnumerable<TILE_DATA> GetAt(OBJ aObj, Vector2D aPosition);

        public abstract IEnumerable<TILE_DATA> GetAt(OBJ aObj, Vector3D aPosition);

        private TILE_DATA GetTile(int aColumn, int aRow)
        {
            if (aColumn < 0 || aRow < 0 || aColumn >= Columns || aRow >= Rows)
            {
                return mDefaultValue;
            }
            return mTiles[aColumn, aRow];
        }

        private static int ToCell(int aPixel, int aSize)
        {
            return aPixel >= 0 ? aPixel / aSize : (aPixel + 1) / aSize - 1;
        }
    }
}
