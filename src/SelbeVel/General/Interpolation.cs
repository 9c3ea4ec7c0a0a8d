/*
 * Curves that all share the Function delegate signature, so a caller such as Painter.DrawTextExt
 * can take any of them as an argument. Sin and Cos take their input in radians as it is, while
 * Jump and EaseInSin scale it so that the range 0..1 covers their useful shape.
 */
using System;

namespace SelbeVel.General
{
    /// <summary>
    /// Curves that map a value, usually a life from 0 to 1, to a factor.
    /// </summary>
    public static class Interpolation
    {
        public delegate float Function(float aValue);

        public static float Linear(float aValue)
        {
            return aValue;
        }

        public static float Inverse(float aValue)
        {
            return 1 - aValue;
        }

        public static float One(float aValue)
        {
            return 1;
        }

        public static float Zero(float aValue)
        {
            return 0;
        }

        public static float Sin(float aValue)
        {
            return (float)Math.Sin(aValue);
        }

        public static float Cos(float aValue)
        {
            return (float)Math.Cos(aValue);
        }

        public static float Jump(float aValue)
        {
            // The result is 0 at 0, 1 at 0.5 and 0 again at 1. Abs turns every later half-turn
            // into another arch instead of a dip below zero.
            return Math.Abs((float)Math.Sin(Math.PI * aValue));
        }

        public static float EaseInSin(float aValue)
        {
            // The result is 0 at 0, about 0.29 at 0.5 and 1 at 1, so it starts slowly and speeds
            // up.
            return 1 - (float)Math.Cos(aValue * Math.PI / 2);
        }
    }
}
