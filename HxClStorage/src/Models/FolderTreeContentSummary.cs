/*
 * Groups a folder tree snapshot: one root folder, a list of further folders and a list of areas.
 * With no JsonProperty attributes, Newtonsoft.Json matches the keys Root, Folders and Areas by
 * property name. Each of the three stays null when its key is missing.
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
    
    public class FolderTreeContentSummary
    {
        public FolderTreeSummary Root { get; set; }

        public System.Collections.Generic.IList<FolderTreeSummary> Folders { get; set; }

        public System.Collections.Generic.IList<AreaSummary> Areas { get; set; }
    }

}


#pragma warning restore  108
#pragma warning restore  114
#pragma warning restore  162
#pragma warning restore  219
#pragma warning restore  414
#pragma warning restore 1591
