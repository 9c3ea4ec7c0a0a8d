// Stand-in for SFML.Net over CSFML 2.5.
using SFML.System;

namespace SFML.Graphics
{
    /// <summary>
    /// sfVertex: a point of a primitive, with its colour and texture coordinates.
    /// </summary>
    public struct Vertex
    {
        public Vector2f Position;
        public Color Color;
        public Vector2f TexCoords;

        public Vertex(Vector2f aPosition, Color aColor)
        {
            Position = aPosition;
            Color = aColor;
            TexCoords = new Vector2f(0, 0);
        }
    }
}
