/*
 * Binds three JSON keys when Newtonsoft.Json reads or writes this class: two string sequences
 * under "create" and "extract", and a string-to-string map under "createext". The class holds no
 * logic of its own.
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
    
    public class Archive
    {
        [Newtonsoft.Json.JsonProperty("create")]
        public System.Collections.Generic.IEnumerable<string> Create { get; set; }
    
        [Newtonsoft.Json.JsonProperty("extract")]
        public System.Collections.Generic.IEnumerable<string> Extract { get; set; }
    
        /// <summary>
        /// Stays null after deserialization when the "createext" key is absent, as do the two
        /// sequences when their keys are missing.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("createext")]
        public System.Collections.Generic.IDictionary<string, string> CreateExt { get; set; }
    }

}

#pragma warning restore  108
#pragma warning restore  114
#pragma warning restore  162
#pragma warning restore  219
#pragma warning restore  414
#pragma warning restore 1591
