/*
 * Maps an area record written with short JSON keys onto readable properties: "Na" goes to Name,
 * "Tp" to Type and "Fh" to Hash, while "Id" keeps its name.
 */
#pragma warning disable 108 // Hides inherited member.
#pragma warning disable 114 // Hides inherited member.
#pragma warning disable 162 // Unreachable Code.
#pragma warning disable 219 // Variable assigned but never used.
#pragma warning disable 414 // Private field assigned but not used.
#pragma warning disable 1591 // Missing XML Comment.

namespace HxClStorage.Models
{
    using System = global::System;
    
    public class AreaSummary
    {
        [Newtonsoft.Json.JsonProperty("Id")]
        public int Id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("Na")]
        public string Name { get; set; }
    
        /// <summary>
        /// StringEnumConverter reads and writes AreaType as its member name in text instead of its
        /// numeric value.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Tp")]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public AreaType Type { get; set; }
    
        /// <summary>
        /// Uses the same "Fh" key as FolderTreeSummary.Hash.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Fh")]
        public string Hash { get; set; }
    }

}


#pragma warning restore  108
#pragma warning restore  114
#pragma warning restore  162
#pragma warning restore  219
#pragma warning restore  414
#pragma warning restore 1591
