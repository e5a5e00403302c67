// Stand-in for the program's hidden string table. The encrypted table the original read is not
// shipped and is not decoded: every id gives the opaque token "[id]" instead of its text.
namespace App
{
    internal static class Strings
    {
        public static string Get(int id)
        {
            return "[" + id + "]";
        }

        public static string GetString(int id)
        {
            return Get(id);
        }

        public static string GetSentence(int id)
        {
            return Get(id);
        }

        public static string c34411597271e32c89fa5d352818c5e6d(int id)
        {
            return Get(id);
        }
    }
}
