// Stand-in for the Ftp string table (FTP command words, reply markers, terminators and messages). The
// table is not shipped and not decoded: every id comes back as the opaque token
// "[id]", so the commands the client sends are tokens that no server understands.
namespace Ftp
{
    internal static class Strings
    {
        internal static string Get(int id)
        {
            return "[" + id + "]";
        }
    }
}
