/*
 * Holds the state of a chunked upload: the session guid, file details, a global ETag, the ints
 * listed in MissingChunks and a completion flag.
 */
namespace HxClStorage.Models
{
    using System;
    using System.Collections.Generic;
    
    public class PartialUpload
    {
        public bool IsNew { get; set; }
    
        public string Guid { get; set; }
    
        public string Name { get; set; }
    
        public string Extension { get; set; }
    
        public long Size { get; set; }
    
        public bool IsBackup { get; set; }
    
        /// <summary>
        /// Stored as a raw nullable int. IntToMime365Int can turn it into the enum and falls back
        /// to a default for values it does not list.
        /// </summary>
        public Nullable<int> Mime365Type { get; set; }
    
        public string GlobalETag { get; set; }
    
        public IList<int> MissingChunks { get; set; }
    
        public bool IsComplete { get; set; }
    }
}
