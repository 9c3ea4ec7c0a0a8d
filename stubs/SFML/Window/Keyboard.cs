// Stand-in for SFML.Net over CSFML 2.5.
namespace SFML.Window
{
    public static class Keyboard
    {
        /// <summary>
        /// sfKeyCode; only the keys read here, with their C values.
        /// </summary>
        public enum Key
        {
            A = 0,
            H = 7,
            Z = 25,
            Escape = 36,
            Space = 57,
            Return = 58,
            Left = 71,
            Right = 72,
            Up = 73,
            F1 = 85,
            F12 = 96
        }
    }
}
