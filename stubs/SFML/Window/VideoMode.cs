// Stand-in for SFML.Net over CSFML 2.5.
namespace SFML.Window
{
    /// <summary>
    /// sfVideoMode: a window's size in pixels and its colour depth.
    /// </summary>
    public struct VideoMode
    {
        public uint Width;
        public uint Height;
        public uint BitsPerPixel;

        public VideoMode(uint aWidth, uint aHeight)
        {
            Width = aWidth;
            Height = aHeight;
            BitsPerPixel = 32;
        }
    }
}
