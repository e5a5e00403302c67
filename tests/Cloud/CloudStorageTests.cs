using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using CloudStorageServer;
using HxClStorage.Api;
using HxClStorage.Param;
using HxLibToken.Utils;
using PriveNex.Api;
using PriveNex.Callbacks;
using PriveNex.FakeSystem;
using Xunit;

namespace Tests.Cloud
{
    /// <summary>Starts the storage stand-in on a free loopback port for the tests of one class.</summary>
    public sealed class ServerFixture : IDisposable
    {
        public const string Token = "test-token";
        public readonly StorageServer Server;

        public ServerFixture()
        {
            Server = new StorageServer(FreePort(), Token);
            Server.Start();
        }

        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    public class CloudStorageTests : IClassFixture<ServerFixture>
    {
        private sealed class Callback : IPostGetFileCallback
        {
            public Action OnRequest = () => { };
            public Action<long> OnProgress = n => { };
            public void Started() { }
            public void DoingRequest() { OnRequest(); }
            public void Progress(long lCurrent, long lSize) { OnProgress(lCurrent); }
            public void Aborted(HttpStatusCode oCode, bool bByUser) { }
            public void Finished() { }
        }

        private readonly ServerFixture m_oFixture;
        private readonly XP365Storage m_oStorage;

        public CloudStorageTests(ServerFixture fixture)
        {
            m_oFixture = fixture;
            m_oStorage = new XP365Storage(new XP365Authentication(fixture.Server.BaseUrl, ServerFixture.Token));
        }

        private static byte[] Data(int size)
        {
            byte[] data = new byte[size];
            new Random(size).NextBytes(data);
            return data;
        }

        private string Folder(string name)
        {
            var created = m_oStorage.FolderCreate(new FolderCreate(name));
            Assert.False(created.Err, created.Msg);
            return created.Pld.Added[0].Id;
        }

        private string Upload(string folder, string name, byte[] data, DateTime? modified = null)
        {
            var upload = new UploadNoResume(name, folder, new MemoryStream(data)) { LastModifyUTC = modified, Mime365Type = Mime365Type.POINTS };
            var result = m_oStorage.UploadNoResume(upload);
            Assert.False(result.Err, result.Msg);
            return result.Pld.Value.Added[0].Id;
        }

        private byte[] Download(string hash)
        {
            var output = new MemoryStream();
            var result = m_oStorage.FileDownload(new FileDownload(hash, output));
            Assert.False(result.Err, result.Msg);
            return output.ToArray();
        }

        [Fact]
        public void ProfileAndQuotaAreRead()
        {
            var profile = new XP365Info(new XP365Authentication(m_oFixture.Server.BaseUrl, ServerFixture.Token)).Profile();
            Assert.False(profile.Err);
            Assert.NotNull(profile.Pld);

            var before = m_oStorage.StorageLimits();
            Upload(Folder("quota"), "q.bin", Data(1000));
            var after = m_oStorage.StorageLimits();
            Assert.False(after.Err, after.Msg);
            Assert.Equal(1024, after.Pld.DiskSpaceInMegabytes);
            Assert.Equal(1000, after.Pld.DiskSpaceUsedInBytes - before.Pld.DiskSpaceUsedInBytes);
            Assert.Equal(-1000, after.Pld.DiskSpaceAvailableInBytes - before.Pld.DiskSpaceAvailableInBytes);
        }

        [Fact]
        public void FoldersAreCreatedListedAndShownInTheTree()
        {
            string parent = Folder("site");
            var child = m_oStorage.FolderCreate(new FolderCreate("day1", parent));
            Assert.True(child.Pld.Added[0].IsFolder);

            var list = m_oStorage.ItemList(new ItemList(parent));
            Assert.Equal(parent, list.Pld.CurrentWorkingDirectory.Id);
            Assert.Equal(new[] { "day1" }, list.Pld.Items.Select(i => i.Name));
            Assert.Contains(m_oStorage.ItemList().Pld.Items, i => i.Id == parent && i.Dirs);

            var tree = m_oStorage.ItemTree();
            var site = tree.Pld.Folders.Single(f => f.Hash == parent);
            Assert.Equal(site.Id, tree.Pld.Folders.Single(f => f.Name == "day1").ParentId);
            Assert.Equal(parent, m_oStorage.ItemTree(new ItemList(parent)).Pld.Root.Hash);

            // A refused request keeps the status and the server's text.
            var twice = m_oStorage.FolderCreate(new FolderCreate("day1", parent));
            Assert.True(twice.Err);
            Assert.Equal(HttpStatusCode.Conflict, twice.Http);
            Assert.Equal(409, twice.Cod);
            Assert.Contains("already exists", twice.Msg);
            Assert.Equal(-10001, m_oStorage.FolderCreate(null).Cod);
        }

        [Fact]
        public void UploadedFileHasItsInfoAndDownloadsToAStream()
        {
            byte[] data = Data(50000);
            DateTime modified = new DateTime(2021, 3, 4, 5, 6, 7, DateTimeKind.Utc);
            string hash = Upload(Folder("upload"), "points.csv", data, modified);

            var head = m_oStorage.FileInfo(new ItemInfo(hash));
            Assert.Equal("points.csv", head.Pld.FullName);
            Assert.Equal(".csv", head.Pld.Extension);
            Assert.Equal(50000, head.Pld.Size);
            Assert.Equal((int)Mime365Type.POINTS, head.Pld.Mime365Type);
            Assert.Equal(modified, head.Pld.LastWriteTimeUtc);
            Assert.Equal(hash, m_oStorage.FileInfoFull(new ItemInfo(hash)).Pld.Items.Single().Id);

            Assert.Equal(data, Download(hash));
            var part = new MemoryStream();
            Assert.False(m_oStorage.FileDownload(new FileDownload(hash, part, 100, 300, null, null)).Err);
            Assert.Equal(data.Skip(100).Take(200), part.ToArray());
        }

        // A stream that gives at most 1000 bytes a read, as network and compressed streams may.
        private sealed class ShortReadStream : MemoryStream
        {
            public ShortReadStream(byte[] data) : base(data) { }
            public override int Read(byte[] buffer, int offset, int count) { return base.Read(buffer, offset, Math.Min(count, 1000)); }
        }

        [Fact]
        public void UploadFromAStreamWithShortReadsSendsEveryByte()
        {
            byte[] data = Data(50000);
            var result = m_oStorage.UploadNoResume(new UploadNoResume("short.bin", Folder("short"), new ShortReadStream(data)));
            Assert.False(result.Err, result.Msg);
            Assert.Equal(data, Download(result.Pld.Value.Added[0].Id));
        }

        [Fact]
        public void DownloadOverEightMebibytesIsByteExactAndItsProgressCountsOnAcrossChunks()
        {
            byte[] data = Data(9 * 1024 * 1024 + 123);
            string hash = Upload(Folder("big"), "big.bin", data);
            var output = new MemoryStream();
            long last = 0;
            bool rising = true;
            var callback = new Callback { OnProgress = n => { rising &= n > last; last = n; } };
            Assert.False(m_oStorage.FileDownload(new FileDownload(hash, output, 0, null, callback, null)).Err);
            Assert.Equal(data, output.ToArray());
            Assert.True(rising);
            Assert.Equal(data.Length, last);
        }

        [Fact]
        public void FileInfoReadsASizeOverTwoGibibytes()
        {
            // The stand-in keeps files in memory, so a listener of the test's own answers the HEAD
            // of a 3 GB file.
            string origin = "http://127.0.0.1:" + ServerFixture.FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add(origin + "/");
            listener.Start();
            var answer = System.Threading.Tasks.Task.Run(() =>
            {
                HttpListenerContext c = listener.GetContext();
                c.Response.Headers.Add("x-pad-365-item-size", "3000000000");
                c.Response.Close();
            });
            var head = new XP365Storage(new XP365Authentication(origin, ServerFixture.Token)).FileInfo(new ItemInfo("big"));
            answer.Wait();
            listener.Close();
            Assert.False(head.Err, head.Msg);
            Assert.Equal(3000000000L, head.Pld.Size);
        }

        [Fact]
        public void CancelledDownloadStopsWithCodeOne()
        {
            string hash = Upload(Folder("cancel"), "c.bin", Data(200000));
            var cts = new CancellationTokenSource();
            var output = new MemoryStream();
            var result = m_oStorage.FileDownload(new FileDownload(hash, output, 0, null, new Callback { OnProgress = n => cts.Cancel() }, cts));
            Assert.True(result.Err);
            Assert.Equal(1, result.Cod);
            Assert.True(output.Length < 200000);
        }

        [Fact]
        public void ChunkedUploadResendsTheMissingChunksAndJoins()
        {
            string folder = Folder("chunked");
            byte[] data = Data(300000);
            var stream = new MemoryStream(data);
            var tags = new HxETagComputation(stream, 65536, new DateTime(2022, 1, 1, 0, 0, 0, DateTimeKind.Utc));
            Assert.Equal(5, tags.NumOfChunks);

            var open = m_oStorage.UploadSessionInitialization(new UploadSessionInitializationBase("track.gpx", folder, tags));
            Assert.True(open.Pld.IsNew);
            string guid = open.Pld.Guid;

            // Cancelled while the second chunk is sent: chunks 1 and 2 arrive, the rest is missing.
            var cts = new CancellationTokenSource();
            int requests = 0;
            var callback = new Callback { OnRequest = () => { if (++requests == 2) cts.Cancel(); } };
            var first = m_oStorage.UploadSessionTransfer(new UploadSessionFile(guid, tags, stream, callback, cts));
            Assert.True(first.Err);
            Assert.Equal(1, first.Cod);
            Assert.Equal(HttpStatusCode.Conflict, m_oStorage.UploadSessionFinalize(new SessionIdentifier(guid)).Http);
            Assert.Equal(new[] { 3, 4, 5 }, m_oStorage.UploadSessionListPending().Pld.Single(p => p.Guid == guid).MissingChunks);

            var resumed = m_oStorage.UploadSessionInitialization(new UploadSessionInitializationBase("track.gpx", folder, tags));
            Assert.False(resumed.Pld.IsNew);
            Assert.Equal(guid, resumed.Pld.Guid);
            var rest = m_oStorage.UploadSessionTransfer(new UploadSessionFile(guid, tags, stream) { MissingChunks = resumed.Pld.MissingChunks });
            Assert.False(rest.Err, rest.Msg);

            var done = m_oStorage.UploadSessionFinalize(new SessionIdentifier(guid));
            Assert.False(done.Err, done.Msg);
            Assert.Equal(data, Download(done.Pld));
            Assert.Equal("track.gpx", m_oStorage.ItemList(new ItemList(folder)).Pld.Items.Single().Name);
        }

        [Fact]
        public void AbortedSessionIsDropped()
        {
            var tags = new HxETagComputation(new MemoryStream(Data(1000)), 65536, DateTime.UtcNow);
            string guid = m_oStorage.UploadSessionInitialization(new UploadSessionInitializationBase("x.bin", Folder("abort"), tags)).Pld.Guid;
            Assert.False(m_oStorage.UploadSessionAbort(new SessionIdentifier(guid)).Err);
            Assert.DoesNotContain(m_oStorage.UploadSessionListPending().Pld, p => p.Guid == guid);
        }

        [Fact]
        public void DownloadToAFolderFollowsTheExistingFileRule()
        {
            byte[] data = Data(50000);
            string hash = Upload(Folder("todir"), "site.txt", data, new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc));
            string dir = Path.Combine(Path.GetTempPath(), "cloud-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string target = Path.Combine(dir, "site.txt");
            try
            {
                Func<FileDownloadBehaviour, FileDownloadResponse> get = rule =>
                {
                    var r = m_oStorage.FileDownload(new FileDownload(hash, dir, null, rule, null, null));
                    Assert.False(r.Err, r.Msg);
                    return r.Pld;
                };
                Assert.Equal("site.txt", get(FileDownloadBehaviour.ABORT_ON_EXISTENT).Name);
                Assert.Equal(data, File.ReadAllBytes(target));
                Assert.Equal(-11000, m_oStorage.FileDownload(new FileDownload(hash, dir)).Cod);

                File.WriteAllBytes(target, new byte[] { 1, 2, 3 });
                Assert.Equal("site~1.txt", get(FileDownloadBehaviour.BACKUP).BackupName);
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(dir, "site~1.txt")));
                Assert.Equal(data, File.ReadAllBytes(target));

                Assert.Equal("site 1.txt", get(FileDownloadBehaviour.RENAME).Name);
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(dir, "site 1.txt")));

                File.WriteAllBytes(target, new byte[] { 4 });
                get(FileDownloadBehaviour.OVERWRITE);
                Assert.Equal(data, File.ReadAllBytes(target));

                // Resume: the local part is newer than the remote file, its tail is fetched again.
                File.WriteAllBytes(target, data.Take(30000).Concat(new byte[5000]).ToArray());
                get(FileDownloadBehaviour.RESUME_IF_POSSIBLE);
                Assert.Equal(data, File.ReadAllBytes(target));
                File.SetLastWriteTimeUtc(target, new DateTime(2019, 1, 1, 0, 0, 0, DateTimeKind.Utc));
                Assert.Equal(-11001, m_oStorage.FileDownload(new FileDownload(hash, dir, null, FileDownloadBehaviour.RESUME_IF_POSSIBLE, null, null)).Cod);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void DeletedFileIsGone()
        {
            string folder = Folder("delete");
            string hash = Upload(folder, "gone.txt", Data(10));
            Assert.Equal(new[] { hash }, m_oStorage.FileDelete(new FileDelete(hash)).Pld.Removed);
            Assert.Empty(m_oStorage.ItemList(new ItemList(folder)).Pld.Items);
            var head = m_oStorage.FileInfo(new ItemInfo(hash));
            Assert.True(head.Err);
            Assert.Equal(HttpStatusCode.NotFound, head.Http);
            Assert.Equal(HttpStatusCode.NotFound, m_oStorage.FileDownload(new FileDownload(hash, new MemoryStream())).Http);
        }

        [Fact]
        public void AuthenticationWithoutTokenOrOriginIsRefused()
        {
            Assert.Throws<ArgumentException>(() => new XP365Storage(null));
            Assert.Throws<ArgumentException>(() => new XP365Storage(new XP365Authentication(m_oFixture.Server.BaseUrl, "")));
            Assert.Throws<ArgumentException>(() => new XP365Storage(new XP365Authentication("not a url", ServerFixture.Token)));
        }
    }
}
