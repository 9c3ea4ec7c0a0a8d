using System.Collections.Generic;
using SelbeVel.General;

namespace SelbeVel.Gaming.Generic
{
    /// <summary>
    /// The keys as the backend sees them, fed once a frame.
    /// </summary>
    public static class Keyboard
    {
        private static HashSet<Key> mDown = new HashSet<Key>();
        private static HashSet<Key> mLastDown = new HashSet<Key>();
        private static string mTypedText = "";

        /// <summary>
        /// The characters typed this frame, control characters such as '\b' and '\r' included.
        /// </summary>
        public static string TypedText
        {
            get { return mTypedText; }
        }

        public static bool IsDown(Key aKey)
        {
            return mDown.Contains(aKey);
        }

        /// <summary>
        /// Down in this frame and not in the frame before.
        /// </summary>
        public static bool IsPressed(Key aKey)
        {
            return mDown.Contains(aKey) && !mLastDown.Contains(aKey);
        }

        public static void SetState(IEnumerable<Key> aDownKeys, string aTypedText)
        {
            HashSet<Key> last = mLastDown;
            mLastDown = mDown;
            mDown = last;
            mDown.Clear();
            mDown.UnionWith(aDownKeys);
            mTypedText = aTypedText;
        }
    }
}
