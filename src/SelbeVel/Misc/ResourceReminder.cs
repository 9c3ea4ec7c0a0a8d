using System.Collections.Generic;
using System.Text;

namespace SelbeVel.Misc
{
    /// <summary>
    /// Counts the resources in use, by type and info, so that what was never discarded can be
    /// reported when the program ends.
    /// </summary>
    public static class ResourceReminder
    {
        private static Dictionary<string, int> mInUse = new Dictionary<string, int>();

        public static void RegisterResourceUsage(string aType, string aInfo)
        {
            string key = aType + ": " + aInfo;
            int count;
            mInUse.TryGetValue(key, out count);
            mInUse[key] = count + 1;
        }

        public static void RegisterResourceDiscard(string aType, string aInfo)
        {
            string key = aType + ": " + aInfo;
            int count;
            mInUse.TryGetValue(key, out count);
            if (count <= 1)
            {
                mInUse.Remove(key);
            }
            else
            {
                mInUse[key] = count - 1;
            }
        }

        /// <summary>
        /// One line for each resource still in use, with its count; empty when none is.
        /// </summary>
        public static string GetReport()
        {
            StringBuilder report = new StringBuilder();
            foreach (KeyValuePair<string, int> entry in mInUse)
            {
                report.AppendLine(entry.Key + " x" + entry.Value);
            }
            return report.ToString();
        }
    }
}
