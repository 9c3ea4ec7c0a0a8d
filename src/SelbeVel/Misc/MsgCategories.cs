/*
 * String constants that name message categories; each value is the same text as its constant's
 * name.
 */
namespace SelbeVel.Misc
{
    public static class MsgCategories
    {
        /// <summary>
        /// As const fields, these values are compiled into each calling assembly.
        /// </summary>
        public const string WARNING = "WARNING";
        public const string TODO = "TODO";
        public const string GRAPHIC_ISSUE = "GRAPHIC_ISSUE";
        public const string SOUND_ISSUE = "SOUND_ISSUE";
        public const string LOGIC_ISSUE = "LOGIC_ISSUE";
        public const string OPTIMIZE = "OPTIMIZE";
        public const string DEPRECATED = "DEPRECATED";
        public const string SPECIFIC_IMPLEMENTATION = "SPECIFIC_IMPLEMENTATION";
        public const string IMPLEMENTATION_WARNING = "IMPLEMENTATION_WARNING";
    }
}
