using System;

namespace SelbeVel.Gaming.Generic
{
    /// <summary>
    /// The joypads as the backend sees them, fed once a frame: each stick's horizontal axis from
    /// -1 to 1 and the buttons held.
    /// </summary>
    public static class Joypad
    {
        public const int MAX_PADS = 4;
        public const int MAX_STICKS = 2;
        public const int MAX_BUTTONS = 32;
        public const float THRESHOLD = 0.5f;

        private static float[,] mHAxes = new float[MAX_PADS, MAX_STICKS];
        private static bool[,] mDown = new bool[MAX_PADS, MAX_BUTTONS];
        private static bool[,] mLastDown = new bool[MAX_PADS, MAX_BUTTONS];

        /// <summary>
        /// True when the stick's horizontal axis is past the threshold toward aDir (-1 or 1).
        /// </summary>
        public static bool IsHDirDown(int aPad, int aStick, int aDir)
        {
            return mHAxes[aPad, aStick] * Math.Sign(aDir) > THRESHOLD;
        }

        public static bool IsPressed(int aPad, int aButton)
        {
            return mDown[aPad, aButton] && !mLastDown[aPad, aButton];
        }

        public static void SetState(int aPad, float[] aHAxes, bool[] aButtons)
        {
            for (int i = 0; i < MAX_STICKS; i++)
            {
                mHAxes[aPad, i] = aHAxes[i];
            }
            for (int i = 0; i < MAX_BUTTONS; i++)
            {
                mLastDown[aPad, i] = mDown[aPad, i];
                mDown[aPad, i] = aButtons[i];
            }
        }
    }
}
