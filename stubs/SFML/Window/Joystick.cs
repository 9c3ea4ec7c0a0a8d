// Stand-in for SFML.Net over CSFML 2.5.
using System.Runtime.InteropServices;
using static SFML.System.Libraries;

namespace SFML.Window
{
    public static class Joystick
    {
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

        [DllImport(WINDOW)] private static extern void sfJoystick_update();
        [DllImport(WINDOW)] private static extern int sfJoystick_isConnected(uint aJoystick);
        [DllImport(WINDOW)] private static extern float sfJoystick_getAxisPosition(uint aJoystick, Axis aAxis);
        [DllImport(WINDOW)] private static extern int sfJoystick_isButtonPressed(uint aJoystick, uint aButton);
    }
}
