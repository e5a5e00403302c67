/*
 * Pairs a content type string with a payload typed Response. The payload sits under the JSON key
 * "Value" but the property is named Content, so code reads Content while the JSON carries "Value".
 * FileUploadResponse uses the same two keys but types the payload as Value.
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
    
    public class ElFinder
    {
        [Newtonsoft.Json.JsonProperty("ContentType")]
        public string ContentType { get; set; }
    
        [Newtonsoft.Json.JsonProperty("Value")]
        public Response Content { get; set; }
    
    }

}

#pragma warning restore  108
#pragma warning restore  114
#pragma warning restore  162
#pragma warning restore  219
#pragma warning restore  414
#pragma warning restore 1591
