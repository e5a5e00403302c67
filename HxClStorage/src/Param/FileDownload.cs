/*
 * Describes one download request in one of two modes: saving into a directory or writing into a
 * caller-supplied stream. The short constructors fill in defaults and chain to one full
 * constructor per mode. Each full constructor sets only its own mode flag, so the properties of
 * the other mode keep their defaults. All setters are private except CancellationToken, which code
 * in the same assembly may replace.
 */
using PriveNex.Callbacks;
using PriveNex.FakeSystem;
using System.IO;

namespace HxClStorage.Param
{
    public class FileDownload
    {
        /// <summary>
        /// Defaults to ABORT_ON_EXISTENT, with no rename, no callback and no cancellation source.
        /// </summary>
        public FileDownload(string sFileHash,
                            string sSaveTo)
            : this(sFileHash, sSaveTo, null, FileDownloadBehaviour.ABORT_ON_EXISTENT, null, null)
        { }

        public FileDownload(string sFileHash,
                            string sSaveTo,
                            string sSaveAsFileName)
            : this(sFileHash, sSaveTo, sSaveAsFileName, FileDownloadBehaviour.ABORT_ON_EXISTENT, null, null)
        { }

        public FileDownload(string sFileHash,
                            string sSaveTo,
                            string sSaveAsFileName,
                            FileDownloadBehaviour eBehaviourOnExistingFiles,
                            IPostGetFileCallback oCallback,
                            CancellationTokenSource oCancellationToken)
        {
            // Only this flag is set here, so SaveOnStream stays false and Content, StartFromByte
            // and EndAtByte stay null.
            SaveOnDirectory = true;
            Hash = sFileHash;
            SaveToDirectory = sSaveTo;
            SaveAsFileName = sSaveAsFileName;
            BehaviourOnExistingFiles = eBehaviourOnExistingFiles;
            DownloadCallback = oCallback;
            CancellationToken = oCancellationToken;
        }

        /// <summary>
        /// Passes 0 as StartFromByte and null as EndAtByte, with no callback and no cancellation
        /// source.
        /// </summary>
        public FileDownload(string sFileHash,
                            Stream oContent)
            : this(sFileHash, oContent, 0, null, null, null)
        { }

        public FileDownload(string sFileHash,
                            Stream oContent,
                            long? lStartFromByte,
                            long? lEndAtByte,
                            IPostGetFileCallback oCallback,
                            CancellationTokenSource oCancellationToken)
        {
            // Only this flag is set here, so SaveOnDirectory stays false, the directory fields
            // stay null and BehaviourOnExistingFiles keeps the enum's default value.
            SaveOnStream = true;
            Hash = sFileHash;
            Content = oContent;
            StartFromByte = lStartFromByte;
            EndAtByte = lEndAtByte;
            DownloadCallback = oCallback;
            CancellationToken = oCancellationToken;
        }

        public bool SaveOnStream { get; private set; }
        public bool SaveOnDirectory { get; private set; }
        public string Hash { get; private set; }
        public string SaveToDirectory { get; private set; }
        public string SaveAsFileName { get; private set; }
        public FileDownloadBehaviour BehaviourOnExistingFiles { get; private set; }
        public Stream Content { get; private set; }
        public long? StartFromByte { get; private set; }
        public long? EndAtByte { get; private set; }

        public IPostGetFileCallback DownloadCallback { get; private set; }
        internal CancellationTokenSource CancellationToken { get; set; }
    }
}
