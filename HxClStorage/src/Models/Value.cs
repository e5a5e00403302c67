/*
 * Holds lists of added and changed items, a list of removed entry strings and a string-to-string
 * hash map, each bound to a lowercase JSON key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace HxClStorage.Models
{
    public class Value
    {
        /// <summary>
        /// Every collection is created up front, so a reply missing any of the four keys still
        /// yields an empty collection rather than null.
        /// </summary>
        public Value()
        {
            Added = new List<Item>();
            Changed = new List<Item>();
            Removed = new List<string>();
            Hashes = new Dictionary<string, string>();
        }

        [JsonProperty("added")]
        public List<Item> Added { get; set; }

        [JsonProperty("hashes")]
        public Dictionary<string, string> Hashes { get; set; }

        [JsonProperty("changed")]
        public List<Item> Changed { get; set; }

        [JsonProperty("removed")]
        public List<string> Removed { get; set; }
    }
}
