/*
 * Maps a JSON object describing folder contents, changes and limits onto properties through
 * Newtonsoft.Json attributes, each property bound to one short JSON key such as "cwd" or "dirCnt".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace HxClStorage.Models
{
    public class Response
    {
        /// <summary>
        /// Collections start empty, so a key missing from the JSON leaves an empty collection
        /// rather than null; Items and TextMimes are not set here and stay null when absent.
        /// </summary>
        public Response()
        {
            this.Added = new List<Item>();
            this.Changed = new List<Item>();
            this.Hashes = new Dictionary<string, string>();
            this.Images = new Dictionary<string, string>();
            this.List = new List<string>();
            this.Removed = new List<string>();
            this.Tree = new List<Item>();
        }

        [JsonProperty("cwd")]
        public Item CurrentWorkingDirectory { get; set; }

        [JsonProperty("files")]
        public List<Item> Items { get; set; }

        [JsonProperty("options")]
        public Options Options { get; set; }

        [JsonProperty("api")]
        public string Api { get; set; }

        /// <summary>
        /// These limits are typed as strings, so numeric values in them are not parsed.
        /// </summary>
        [JsonProperty("uplMaxSize")]
        public string UplMaxSize { get; set; }

        [JsonProperty("uplMaxFile")]
        public string UplMaxFile { get; set; }

        [JsonProperty("maxTargets")]
        public string MaxTargets { get; set; }

        [JsonProperty("textMimes")]
        public IEnumerable<string> TextMimes { get; set; }

        [JsonProperty("added")]
        public List<Item> Added { get; set; }

        [JsonProperty("hashes")]
        public Dictionary<string, string> Hashes { get; set; }

        [JsonProperty("changed")]
        public List<Item> Changed { get; set; }

        [JsonProperty("dim")]
        public string Dimension { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }

        [JsonProperty("list")]
        public List<string> List { get; set; }

        [JsonProperty("removed")]
        public List<string> Removed { get; set; }

        /// <summary>
        /// Size is a long and the counts are ints; a missing key leaves each of them at 0.
        /// </summary>
        [JsonProperty("size")]
        public long Size { get; set; }

        [JsonProperty("fileCnt")]
        public int FileCount { get; set; }

        [JsonProperty("dirCnt")]
        public int DirectoryCount { get; set; }

        [JsonProperty("tree")]
        public List<Item> Tree { get; set; }

        [JsonProperty("images")]
        public Dictionary<string, string> Images { get; set; }
    }
}
