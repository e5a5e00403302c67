/*
 * Enumerates storage area kinds and root volume kinds.
 */
namespace HxClStorage.Models
{
    public enum AreaType
    {
        REGULAR = 0,
        BACKUP = 1,
        UPLOADS = 2,
    }

    public enum RootVolumeType
    {
        NOT_SPECIFIED,
        /// <summary>
        /// NOT_SPECIFIED takes 0, so REGULAR, BACKUP and UPLOADS are 1, 2 and 3 here, one above
        /// their AreaType values.
        /// </summary>
        REGULAR,
        BACKUP,
        UPLOADS,
        /// <summary>
        /// for all externally mounted drives
        /// </summary>
        EXTERNAL = 100,
        EXT_GDRIVE = 101,
        EXT_DROPBOX = 102,
        EXT_ONEDRIVE = 103
    }
}
