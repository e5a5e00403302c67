/*
 * Byte sizes in hex: 1 MiB and an 8 MiB download chunk.
 */
namespace HxClStorage
{
    internal class LibStorageConstants
    {
        internal const int ONE_MEGABYTE = 0x100000;
        internal const int DOWNLOAD_CHUNK_SIZE = 0x800000;
    }
}
