/*
 * Writes a small TMX map and its tileset image into a temporary folder, loads it with TileMap, and
 * checks the grid and tile sizes, the properties of each gid, the layer cells, the object
 * positions and polyline points, and the tiles PaintLayer draws through a RecordingPainter. The
 * image is written under tiles/ next to the map so the tileset's relative source path resolves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SelbeVel.Gaming.Systems.Tiles;
using SelbeVel.General;
using Xunit;

namespace Tests.Engine
{
    public class TileMapTests
    {
        /// <summary>
        /// Gids are firstgid plus tile id: the first tileset gives gids 1 and 2 with properties,
        /// and the second starts at 3 with none. A 0 in the CSV data is an empty cell.
        /// </summary>
        private const string TMX = @"<map width='3' height='2' tilewidth='16' tileheight='16'>
 <tileset firstgid='1' tilewidth='16' tileheight='16' columns='2'><image source='tiles/t.png' width='32' height='16'/>
  <tile id='0'><properties><property name='solid' type='bool' value='true'/><property name='jump' type='int' value='2'/>
   <property name='speedValue' type='float' value='1.5'/></properties></tile>
  <tile id='1'><properties><property name='damage' type='color' value='#ff0000'/><property name='solidFromUp' value='x'/></properties></tile>
 </tileset>
 <tileset firstgid='3' tilewidth='16' tileheight='16' columns='2'><image source='tiles/t.png' width='32' height='16'/></tileset>
 <layer name='map' width='3' height='2'><data encoding='csv'>
1,0,2,
3,4,0
</data></layer>
 <objectgroup name='obj'>
  <object name='start' x='32.4' y='15.6'><properties><property name='shadows' type='int' value='2'/></properties></object>
  <object x='8' y='8'><polyline points='0,0 16.4,-8 32,0'/></object>
 </objectgroup>
</map>";

        /// <summary>
        /// The tileset image's bytes, written to tiles/t.png before loading.
        /// </summary>
        private const string PNG = "iVBORw0KGgoAAAANSUhEUgAAACAAAAAQAQAAAABfe0D0AAAADklEQVR42mP4DwQM1CMA9tc/wRPnH/cAAAAASUVORK5CYII=";

        [Fact]
        public void LoadReadsTheMapAndPaintLayerDrawsTheVisibleTilesAtTheirCentres()
        {
            Tests.Backend.BackendFixture.Use();
            string folder = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(folder, "tiles"));
            File.WriteAllBytes(Path.Combine(folder, "tiles", "t.png"), Convert.FromBase64String(PNG));
            File.WriteAllText(Path.Combine(folder, "map.tmx"), TMX);
            TileMap map = new TileMap(folder + "\\map.tmx");
            map.Load();
            string Property(int aGid, string aName) => map.Tiles[aGid].Properties[aName];

            Assert.Equal((new Coord2D(3, 2), new Coord2D(16, 16)), (map.GridSize, map.TileSize));
            // Gid 0 has no tile object.
            Assert.Null(map.Tiles[0]);
            // Property values are kept as their raw strings whatever type is declared, and a
            // property with no type is kept as well.
            Assert.Equal(("true", "2", "1.5"), (Property(1, "solid"), Property(1, "jump"), Property(1, "speedValue")));
            Assert.Equal(("#ff0000", "x"), (Property(2, "damage"), Property(2, "solidFromUp")));
            // Gid 4 comes from the tileset with no tile entries, so it has a property map, but an
            // empty one.
            Assert.Empty(map.Tiles[4].Properties);

            TileMap.TileLayer layer = map.GetTileLayerByName("map");
            // The data rows are "1,0,2" and "3,4,0", so (2,0) is 2, the empty (1,0) reports id 0
            // and (0,1) is 3.
            Assert.Equal((2, 0, 3), (layer.GetTileAt(2, 0).Id, layer.GetTileAt(1, 0).Id, layer.GetTileAt(0, 1).Id));

            List<TileMap.ObjectLayer.Object> objects = map.GetObjectLayerByName("obj").Objects;
            // Positions are rounded, not truncated: 32.4 becomes 32 and 15.6 becomes 16. The
            // polyline points also round (16.4 to 16) and are kept as written, not shifted by the
            // object's own position of (8,8).
            Assert.Equal(("start", new Coord2D(32, 16), "2"), (objects[0].Name, objects[0].Pos, objects[0].Properties["shadows"]));
            Assert.Equal(TileMap.ObjectLayer.Object.SHAPE_TYPE.POLY_LINE, objects[1].ShapeType);
            Assert.Equal(new[] { new Coord2D(0, 0), new Coord2D(16, -8), new Coord2D(32, 0) }, objects[1].Points);

            // The view shows columns 1 and 2 of row 0: only gid 2 is drawn, at its centre.
            RecordingPainter g = new RecordingPainter();
            // Trace: the view runs from x 20 to 36, over column 1 (16–32), which is empty, and
            // column 2 (32–48), which holds gid 2. The tile's centre, 2*16+8 = 40, less the view's
            // 20 plus the offset 5, gives x 25; the centre 8 plus 3 gives y 11.
            map.PaintLayer(g, layer, 5, 3, new Rectangle(20, 0, 16, 16));
            (SelbeVel.Graphics.Image image, int x, int y) = Assert.Single(g.Images);
            Assert.Equal((2 * 16 + 8 - 20 + 5, 8 + 3), (x, y));
            // Gid 2 is the second tile of a two-column sheet, so its region starts at x 16.
            Assert.Equal(new Rectangle(16, 0, 16, 16), image.Region);
            map.Dispose();
            Directory.Delete(folder, true);
        }
    }
}
