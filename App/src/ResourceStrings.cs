// Stand-in for the program's hidden label tables. The encrypted tables the original read are not
// shipped and are not decoded: table t gives an array of opaque tokens "[t.i]", one for every
// index the screens use.
namespace App
{
    internal static class ResourceStrings
    {
        private const int TableLength = 256;

        // Language and input-mode ids the settings are compared with.
        public const int DefaultLanguage = 0;
        public const int LocalLanguage = 1;
        public const int WithName = 1;

        public static string[] GetStrings(long table)
        {
            string[] texts = new string[TableLength];
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i] = "[" + table + "." + i + "]";
            }
            return texts;
        }

        public static string[] GetTexts(long table) { return GetStrings(table); }
        public static string[] GetTable(long table) { return GetStrings(table); }
        public static string[] GetLabels(long table) { return GetStrings(table); }
        public static string[] LoadLabels(long table) { return GetStrings(table); }
        public static string[] GetSentences(long table) { return GetStrings(table); }
        public static string[] GetStringArray(long table) { return GetStrings(table); }
        public static string[] GetArray(long table) { return GetStrings(table); }
        public static string[] Translate(long table) { return GetStrings(table); }
        public static string[] GetWordsText(long table) { return GetStrings(table); }
        public static string[] GetStrings_for_language(long table) { return GetStrings(table); }
    }
}
