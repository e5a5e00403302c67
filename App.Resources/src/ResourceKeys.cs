// Stand-in for the App.Resources string table (resource keys, control names, form titles and the
// bitmap ResourceManager's base name). The table is not shipped and not decoded:
// every id comes back as the opaque token "[id]".
namespace App.Resources
{
    internal static class ResourceKeys
    {
        internal static string Get(int id)
        {
            return "[" + id + "]";
        }

        internal static string GetString(int id)
        {
            return Get(id);
        }
    }
}
