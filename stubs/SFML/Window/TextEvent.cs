// A stand-in for SFML.Net over CSFML 2.5 (Debian's libcsfml-*.so.2.5): only what SFMLImplementation calls.
using System.Runtime.InteropServices;

namespace SFML.Window
{
    /// <summary>
    /// sfTextEvent after its type: the character typed, in UTF-32.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TextEvent
    {
        public uint Unicode;
    }
}
