/*
 * Wraps the parameters for looking up one item by its hash and for listing the items under a path
 * id.
 */
using HxClStorage.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace HxClStorage.Param
{
    public class ItemInfo
    {
        public ItemInfo(string sHash)
        {
            Hash = sHash;
        }

        public string Hash { get; private set; }
    }

    public class ItemList
    {
        public ItemList()
        {
            PathId = "";
        }

        public ItemList(string sPathId)
        {
            // Null and empty input both become "", so PathId is never null.
            PathId = (string.IsNullOrEmpty(sPathId)) ? "" : sPathId;
        }

        public string PathId { get; private set; }
    }
}
