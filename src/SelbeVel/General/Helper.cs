using System;
using System.Collections.Generic;
using System.IO;

namespace SelbeVel.General
{
    public static class Helper
    {
        public static bool EnumerableContainsAny<T>(IEnumerable<T> aItems, Func<T, bool> aPredicate)
        {
            foreach (T item in aItems)
            {
                if (aPredicate(item))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The game names its files with Windows separators; this turns them into the platform's.
        /// </summary>
        public static string GetPlatformPath(string aPath)
        {
            return aPath.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
