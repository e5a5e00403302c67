/*
 * Carries a download's result names, output path and optional UTC last-modified time.
 */
using System;

namespace HxClStorage.Param
{
    public class FileDownloadResponse
    {
        public string Name;
        public string BackupName;

        public string OutputPath { get; set; }
        public DateTime? LastModifiedUTC { get; set; }
    }
}
