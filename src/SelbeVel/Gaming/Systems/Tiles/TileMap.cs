using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using SelbeVel.General;
using SelbeVel.Graphics;

namespace SelbeVel.Gaming.Systems.Tiles
{
    /// <summary>
    /// A map made with Tiled, read from its .tmx file: embedded tilesets, tile layers in CSV and
    /// object groups. A tile is known by its global id (gid); gid 0 is an empty cell.
    /// </summary>
    public partial class TileMap : IDisposable
    {
        private string mPath;
        private TileData[] mTiles;
        private Image[] mImages;
        private List<Bitmap> mBitmaps = new List<Bitmap>();
        private List<TileLayer> mTileLayers;
        private List<ObjectLayer> mObjectLayers;

        public TileMap(string aPath)
        {
            mPath = Helper.GetPlatformPath(aPath);
        }

        /// <summary>
        /// The map's width and height, in tiles.
        /// </summary>
        public Coord2D GridSize { get; private set; }

        public Coord2D TileSize { get; private set; }

        /// <summary>
        /// The tiles by gid: null for gid 0 and for gids that no tileset holds.
        /// </summary>
        public TileData[] Tiles
        {
            get { return mTiles; }
        }

        /// <summary>
        /// Reads the file, then loads the tilesets' images through the backend.
        /// </summary>
        public void Load()
        {
            XElement map = XDocument.Load(mPath).Root;
            GridSize = new Coord2D((int)map.Attribute("width"), (int)map.Attribute("height"));
            TileSize = new Coord2D((int)map.Attribute("tilewidth"), (int)map.Attribute("tileheight"));

            List<XElement> tilesets = map.Elements("tileset").ToList();
            int gidCount = tilesets.Select(t => (int)t.Attribute("firstgid") + GetTileCount(t)).DefaultIfEmpty(1).Max();
            mTiles = new TileData[gidCount];
            mImages = new Image[gidCount];
            foreach (XElement tileset in tilesets)
            {
                ReadTileset(tileset);
            }

            mTileLayers = map.Elements("layer").Select(l => new TileLayer(l)).ToList();
            mObjectLayers = map.Elements("objectgroup").Select(o => new ObjectLayer(o)).ToList();

            foreach (Bitmap bitmap in mBitmaps)
            {
                bitmap.Load();
            }
        }

        public void Dispose()
        {
            foreach (Bitmap bitmap in mBitmaps)
            {
                bitmap.Dispose();
            }
            mBitmaps.Clear();
        }

        /// <summary>
        /// The first tile layer of that name, or null.
        /// </summary>
        public TileLayer GetTileLayerByName(string aName)
        {
            return mTileLayers.Find(l => l.Name == aName);
        }

        /// <summary>
        /// The first object layer of that name, or null.
        /// </summary>
        public ObjectLayer GetObjectLayerByName(string aName)
        {
            return mObjectLayers.Find(l => l.Name == aName);
        }

        /// <summary>
        /// Draws the tiles of aLayer whose cells overlap aView, a rectangle of the map in pixels,
        /// with aView's top-left corner at (aOffsetX, aOffsetY) on the painter.
        /// </summary>
        public void PaintLayer(Painter g, TileLayer aLayer, int aOffsetX, int aOffsetY, Rectangle aView)
        {
            int width = TileSize.X;
            int height = TileSize.Y;
            int firstColumn = Math.Max(0, (int)Math.Floor((double)aView.Left / width));
            int lastColumn = Math.Min(GridSize.X - 1, (int)Math.Floor((double)aView.Right / width));
            int firstRow = Math.Max(0, (int)Math.Floor((double)aView.Top / height));
            int lastRow = Math.Min(GridSize.Y - 1, (int)Math.Floor((double)aView.Bottom / height));
            for (int row = firstRow; row <= lastRow; row++)
            {
                for (int column = firstColumn; column <= lastColumn; column++)
                {
                    Image image = mImages[aLayer.GetTileAt(column, row).Id];
                    if (image != null)
                    {
                        g.DrawImage(image, column * width + width / 2 - aView.Left + aOffsetX,
                            row * height + height / 2 - aView.Top + aOffsetY);
                    }
                }
            }
        }

        private static int GetTileCount(XElement aTileset)
        {
            int rows = (int)aTileset.Element("image").Attribute("height") / (int)aTileset.Attribute("tileheight");
            return (int)aTileset.Attribute("columns") * rows;
        }

        /// <summary>
        /// Gives every tile of the tileset its TileData and its Image, a region of the tileset's
        /// bitmap (loaded later, with the others).
        /// </summary>
        private void ReadTileset(XElement aTileset)
        {
            int firstGid = (int)aTileset.Attribute("firstgid");
            int width = (int)aTileset.Attribute("tilewidth");
            int height = (int)aTileset.Attribute("tileheight");
            int columns = (int)aTileset.Attribute("columns");
            string source = (string)aTileset.Element("image").Attribute("source");
            Bitmap bitmap = new Bitmap(Path.Combine(Path.GetDirectoryName(mPath), source));
            mBitmaps.Add(bitmap);

            int count = GetTileCount(aTileset);
            for (int i = 0; i < count; i++)
            {
                mTiles[firstGid + i] = new TileData(new Dictionary<string, string>());
                mImages[firstGid + i] = new Image(bitmap, new Rectangle(i % columns * width, i / columns * height, width, height));
            }
            foreach (XElement tile in aTileset.Elements("tile"))
            {
                mTiles[firstGid + (int)tile.Attribute("id")] = new TileData(ReadProperties(tile));
            }
        }

        /// <summary>
        /// The &lt;properties&gt; of an element, name to value, whatever their Tiled type.
        /// </summary>
        private static Dictionary<string, string> ReadProperties(XElement aOwner)
        {
            Dictionary<string, string> properties = new Dictionary<string, string>();
            foreach (XElement property in aOwner.Elements("properties").Elements("property"))
            {
                properties[(string)property.Attribute("name")] = (string)property.Attribute("value") ?? "";
            }
            return properties;
        }

        /// <summary>
        /// A coordinate written as an integer or a decimal ("32.5"), rounded.
        /// </summary>
        private static int ReadCoordinate(string aValue)
        {
            return (int)Math.Round(double.Parse(aValue, CultureInfo.InvariantCulture), MidpointRounding.AwayFromZero);
        }
    }
}
