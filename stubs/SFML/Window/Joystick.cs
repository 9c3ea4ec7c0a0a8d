// A stand-in for SFML.Net over CSFML 2.5 (Debian's libcsfml-*.so.2.5): only what SFMLImplementation calls.
using System.Runtime.InteropServices;

namespace SFML.Window
{
    /// <summary>
    /// The joysticks, by number from 0.
    /// </summary>
    public static class Joystick
    {
        private const string LIB = "libcsfml-window.so.2.5";

        /// <summary>
        /// sfJoystickAxis; only the axes read here, with their C values.
        /// </summary>
        public enum Axis
        {
            X = 0,
            U = 4
        }

        /// <summary>
        /// Reads the joysticks' state again; outside a window's event loop it must be called first.
        /// </summary>
        public static void Update()
        {
            sfJoystick_update();
        }

        public static bool IsConnected(uint aJoystick)
        {
            return sfJoystick_isConnected(aJoystick) != 0;
        }

        /// <summary>
        /// From -100 to 100.
        /// </summary>
        public static float GetAxisPosition(uint aJoystick, Axis aAxis)
        {
            return sfJoystick_getAxisPosition(aJoystick, aAxis);
        }

        public static bool IsButtonPressed(uint aJoystick, uint aButton)
        {
            return sfJoystick_isButtonPressed(aJoystick, aButton) != 0;
        }

        [DllImport(LIB)]
        private static extern void sfJoystick_update();

        [DllImport(LIB)]
        private static extern int sfJoystick_isConnected(uint aJoystick);

        [DllImport(LIB)]
        private static extern float sfJoystick_getAxisPosition(uint aJoystick, Axis aAxis);

        [DllImport(LIB)]
        private static extern int sfJoystick_isButtonPressed(uint aJoystick, uint aButton);
    }
}
