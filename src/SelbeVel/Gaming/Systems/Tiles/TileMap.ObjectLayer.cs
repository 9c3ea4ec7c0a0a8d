/*
 * Reads a Tiled object group into an ObjectLayer holding one Object per object element, in
 * document order; each Object takes its name, rounded position and properties, and its points when
 * it holds a polyline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SelbeVel.General;

namespace SelbeVel.Gaming.Systems.Tiles
{
    public partial class TileMap
    {
        /// <summary>
        /// The objects of an &lt;objectgroup&gt;.
        /// </summary>
        public class ObjectLayer
        {
            internal ObjectLayer(XElement aGroup)
            {
                // Null when the group has no name attribute.
                Name = (string)aGroup.Attribute("name");
                Objects = aGroup.Elements("object").Select(o => new Object(o)).ToList();
            }

            internal string Name { get; }

            public List<Object> Objects { get; }

            /// <summary>
            /// An object: a polyline when it has one, else taken as a rectangle.
            /// </summary>
            public class Object
            {
                public enum SHAPE_TYPE { RECTANGLE, POLY_LINE }

                internal Object(XElement aObject)
                {
                    // An object without a name gets an empty string rather than null.
                    Name = (string)aObject.Attribute("name") ?? "";
                    // Positions are rounded half away from zero, so an x of 32.5 gives 33; an
                    // object missing x or y makes double.Parse throw.
                    Pos = new Coord2D(ReadCoordinate((string)aObject.Attribute("x")),
                        ReadCoordinate((string)aObject.Attribute("y")));
                    // ReadProperties of the enclosing TileMap turns the object's properties
                    // element into a name to value map.
                    Properties = ReadProperties(aObject);
                    Points = new List<Coord2D>();
                    ShapeType = SHAPE_TYPE.RECTANGLE;
                    XElement polyline = aObject.Element("polyline");
                    if (polyline != null)
                    {
                        ShapeType = SHAPE_TYPE.POLY_LINE;
                        // The points attribute holds space-separated x,y pairs: "0,0 16,-8" gives
                        // the points (0,0) and (16,-8), each rounded like Pos.
                        foreach (string point in ((string)polyline.Attribute("points")).Split(' ',
                            StringSplitOptions.RemoveEmptyEntries))
                        {
                            string[] xy = point.Split(',');
                            Points.Add(new Coord2D(ReadCoordinate(xy[0]), ReadCoordinate(xy[1])));
                        }
                    }
                }

                public string Name { get; }

                public Coord2D Pos { get; }

                public Dictionary<string, string> Properties { get; }

                public SHAPE_TYPE ShapeType { get; }

                /// <summary>
                /// The polyline's points, relative to Pos; empty for other shapes.
                /// </summary>
                public List<Coord2D> Points { get; }
            }
        }
    }
}
