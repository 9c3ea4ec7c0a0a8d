// A stand-in for SFML.Net over CSFML 2.5 (Debian's libcsfml-*.so.2.5): only what SFMLImplementation calls.
using System.Runtime.InteropServices;

namespace SFML.Window
{
    /// <summary>
    /// sfKeyEvent after its type: the key (the modifier flags that follow it are not read here).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct KeyEvent
    {
        public Keyboard.Key Code;
    }
}
