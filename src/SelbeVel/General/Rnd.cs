/*
 * A shared random source, Inst, that wraps one System.Random to produce floats in a range and to
 * pick one of the given items.
 */
using System;

namespace SelbeVel.General
{
    public class Rnd
    {
        public static readonly Rnd Inst = new Rnd();

        private Random mRandom = new Random();

        /// <summary>
        /// A value in [0, aMax).
        /// </summary>
        public float GetFloat(float aMax)
        {
            return (float)mRandom.NextDouble() * aMax;
        }

        public float GetFloatBetween(float aMin, float aMax)
        {
            // The result lies in [aMin, aMax). If aMin is above aMax, it lies in (aMax, aMin]
            // instead.
            return aMin + GetFloat(aMax - aMin);
        }

        public T Choose<T>(params T[] aItems)
        {
            // With no items, Next(0) returns 0 and indexing the empty array throws.
            return aItems[mRandom.Next(aItems.Length)];
        }
    }
}
