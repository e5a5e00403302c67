/*
 * Reads an image page's state, then rewrites its key as a path under the directory of the stream's
 * file.
 */
namespace App
{
    public sealed class PathResolvedEntry : ImagePage
    {
        public PathResolvedEntry(DataImporter importer, string key) : base(importer, key)
        {
        }

        public override void ReadState(IPathStream stream, long offset, ushort version)
        {
            base.ReadState(stream, offset, version);
            // Runs after base reading fills Key; e.g. file /d/a.bin and key x.png give /d/x.png,
            // while rooted keys stay unchanged.
            Key = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(stream.FilePath), Key);
        }
    }
}
