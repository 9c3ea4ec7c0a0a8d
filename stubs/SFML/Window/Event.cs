// A stand-in for SFML.Net over CSFML 2.5 (Debian's libcsfml-*.so.2.5): only what SFMLImplementation calls.
using System.Runtime.InteropServices;

namespace SFML.Window
{
    /// <summary>
    /// sfEvent, a C union of 24 bytes: the type, then the data of that type of event.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public struct Event
    {
        [FieldOffset(0)]
        public EventType Type;

        [FieldOffset(4)]
        public KeyEvent Key;

        [FieldOffset(4)]
        public TextEvent Text;
    }
}
