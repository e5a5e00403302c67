/*
 * Maps one folder record from short JSON keys: "Pa" goes to ParentId, "Ar" to AreaId, "Na" to Name
 * and "Fh" to Hash.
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
    
    public class FolderTreeSummary
    {
        [Newtonsoft.Json.JsonProperty("Id")]
        public long Id { get; set; }

        /// <summary>
        /// Nullable, so a missing or null "Pa" gives null rather than 0. This keeps an absent
        /// parent distinct from a parent id of 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Pa")]
        public System.Nullable<long> ParentId { get; set; }

        /// <summary>
        /// An int, like AreaSummary.Id, while this folder's own Id is a long.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Ar")]
        public int AreaId { get; set; }

        [Newtonsoft.Json.JsonProperty("Na")]
        public string Name { get; set; }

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
