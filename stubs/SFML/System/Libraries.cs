// Stand-in for SFML.Net over CSFML 2.5.
namespace SFML.System
{
    /// <summary>
    /// The CSFML libraries, by soname, so that no -dev package is needed to run.
    /// </summary>
    internal static class Libraries
    {
        public const string GRAPHICS = "libcsfml-graphics.so.2.5";
        public const string WINDOW = "libcsfml-window.so.2.5";
        public const string AUDIO = "libcsfml-audio.so.2.5";
    }
}
