/*
 * Describes one storage entry, a folder or a file, as read from JSON with lowercase keys. Most
 * properties copy a key directly. IsFolder and IsArea are computed from other properties and have
 * no key of their own. Id is bound to "hash" and ParentId to "phash", so entries refer to their
 * parent through these strings.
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

    public class Item
    {
        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("hash")]
        public string Id { get; set; }
    
        /// <summary>
        /// True only when Mime equals "directory" exactly. The == comparison is ordinal and
        /// case-sensitive, and a null Mime gives false.
        /// </summary>
        public bool IsFolder
        {
            get { return Mime == "directory"; }
        }
    
        /// <summary>
        /// An entry counts as an area only when it is a root and is not external; an external root
        /// gives false.
        /// </summary>
        public bool IsArea
        {
            get { return IsRoot && !IsExternal; }
        }
    
        [Newtonsoft.Json.JsonProperty("mime")]
        public string Mime { get; set; }
    
        /// <summary>
        /// Nullable, so an entry without "mime365" keeps null instead of the enum's default member.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mime365")]
        public  System.Nullable<Param.Mime365Type> Mime365 { get; set; }
    
        /// <summary>
        /// Value-typed flags and sizes fall back to false or 0 when their key is absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ts")]
        public  long  UnixTimeStamp { get; set; }
    
        [Newtonsoft.Json.JsonProperty("size")]
        public  long  Size { get; set; }
    
        [Newtonsoft.Json.JsonProperty("read")]
        public  bool  Read { get; set; }
    
        [Newtonsoft.Json.JsonProperty("write")]
        public  bool  Write { get; set; }
    
        [Newtonsoft.Json.JsonProperty("volumeid")]
        public string VolumeId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("dirs")]
        public  bool  Dirs { get; set; }
    
        [Newtonsoft.Json.JsonProperty("isstartdirectory")]
        public  bool  IsStartDirectory { get; set; }
    
        [Newtonsoft.Json.JsonProperty("locked")]
        public  bool  Locked { get; set; }
    
        [Newtonsoft.Json.JsonProperty("isroot")]
        public  bool  IsRoot { get; set; }
    
        [Newtonsoft.Json.JsonProperty("isexternal")]
        public  bool  IsExternal { get; set; }
    
        [Newtonsoft.Json.JsonProperty("rootvolumetype")]
        public RootVolumeType RootVolumeType { get; set; }
    
        [Newtonsoft.Json.JsonProperty("phash")]
        public string ParentId { get; set; }
    
        /// <summary>
        /// Typed object, so whatever JSON value arrives under "tmb" is kept without a fixed shape.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("tmb")]
        public object Thumbnail { get; set; }
    
        [Newtonsoft.Json.JsonProperty("dim")]
        public string Dimension { get; set; }
    }

}

#pragma warning restore  108
#pragma warning restore  114
#pragma warning restore  162
#pragma warning restore  219
#pragma warning restore  414
#pragma warning restore 1591
