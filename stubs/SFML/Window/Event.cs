// Stand-in for SFML.Net over CSFML 2.5.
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

        /// <summary>
        /// The key of a KeyPressed or KeyReleased event.
        /// </summary>
        [FieldOffset(4)]
        public Keyboard.Key KeyCode;

        /// <summary>
        /// The character of a TextEntered event, in UTF-32.
        /// </summary>
        [FieldOffset(4)]
        public uint Unicode;
    }
}
