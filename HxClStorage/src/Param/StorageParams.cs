/*
 * Defines parameter types for storage requests: download conflict behaviours, a hook for extra
 * upload metadata, and numeric MIME categories.
 */
using System.Collections.Generic;

namespace HxClStorage.Param
{
    public enum FileDownloadBehaviour
    {
        ABORT_ON_EXISTENT = 0,
        RESUME_IF_POSSIBLE = 1,
        OVERWRITE = 2,
        BACKUP = 3,
        RENAME = 4,
    }

    public interface FileUploadAdditionalMetadata
    {
        /// <summary>
        /// Works on a list of pairs rather than a dictionary, so repeated keys can coexist.
        /// </summary>
        IList<KeyValuePair<string, string>> AppendParameters(IList<KeyValuePair<string, string>> dict);
    }

    public enum Mime365Type
    {
        XPAD_BACKUP = 10000,
        XPAD_FILE = 11000,
        XPAD_OFFICE_FILE = 11100,
        POINTS = 12000,
        COORDINATE_SYSTEMS = 13000,
        PARTIAL_FILE = 99998,
        GENERIC_FILE = 99999
    }
}
