#pragma warning disable 108 // Hides inherited member.
#pragma warning disable 114 // Hides inherited member.
#pragma warning disable 162 // Unreachable Code.
#pragma warning disable 219 // Variable assigned but never used.
#pragma warning disable 414 // Private field assigned but not used.
#pragma warning disable 1591 // Missing XML Comment.

namespace HxClStorage.Models
{
    using System = global::System;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.3.4.0 (Newtonsoft.Json v12.0.0.2)")]
    public class StorageLimits
    {
        [Newtonsoft.Json.JsonProperty("DiskSpaceInMegabytes", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int DiskSpaceInMegabytes { get; set; }
    
        [Newtonsoft.Json.JsonProperty("DiskSpaceUsedInBytes", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long DiskSpaceUsedInBytes { get; set; }
    
        [Newtonsoft.Json.JsonProperty("DiskSpaceUsedForBackupsInBytes", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long DiskSpaceUsedForBackupsInBytes { get; set; }
    
        [Newtonsoft.Json.JsonProperty("DiskSpaceUsedForUploadsInBytes", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long DiskSpaceUsedForUploadsInBytes { get; set; }
    
        [Newtonsoft.Json.JsonProperty("DiskSpaceReservedInBytes", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long DiskSpaceReservedInBytes { get; set; }
    
        [Newtonsoft.Json.JsonProperty("DiskSpaceAvailableInBytes", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long DiskSpaceAvailableInBytes { get; set; }
    
    }


}

#pragma warning restore  108
#pragma warning restore  114
#pragma warning restore  162
#pragma warning restore  219
#pragma warning restore  414
#pragma warning restore 1591
