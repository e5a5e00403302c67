using System;
using System.IO;
using System.Linq;
using HxClStorage.Api;
using HxClStorage.Param;
using HxLibToken.Utils;
using PriveNex.Api;

namespace Examples
{
	/// <summary>
	/// PriveNex and HxClStorage, against the storage at BASE_URL with TOKEN:
	///   FILE [OUT_DIR]                   uploads FILE to the root folder, lists that folder and downloads the
	///                                    file back into OUT_DIR (default: a new temporary folder)
	///   quota | mkdir NAME [PARENT] | tree [FOLDER] | info HASH | rm HASH
	///   chunked FILE [CHUNK_BYTES] [abort]   uploads FILE through a resumable session (or aborts it)
	/// </summary>
	public static class CloudStorage
	{
		public static int Run(string[] args)
		{
			if (args.Length < 3)
			{
				Console.Error.WriteLine("usage: Examples.exe cloudstorage BASE_URL TOKEN FILE [OUT_DIR] | quota | mkdir NAME [PARENT] | tree [FOLDER] | info HASH | chunked FILE [CHUNK_BYTES] [abort] | rm HASH");
				return 2;
			}
			var storage = new XP365Storage(new XP365Authentication(args[0], args[1]));
			string arg = args.Length > 3 ? args[3] : null;
			switch (args[2])
			{
				case "quota":
					var limits = storage.StorageLimits();
					if (limits.Err) return Fail("quota", limits.Http, limits.Msg);
					Console.WriteLine("{0} MB, {1} bytes used, {2} bytes available", limits.Pld.DiskSpaceInMegabytes, limits.Pld.DiskSpaceUsedInBytes, limits.Pld.DiskSpaceAvailableInBytes);
					return 0;
				case "mkdir":
					var folder = storage.FolderCreate(new FolderCreate(arg, args.Length > 4 ? args[4] : null));
					if (folder.Err) return Fail("mkdir", folder.Http, folder.Msg);
					Console.WriteLine("created folder {0} as {1}", arg, folder.Pld.Added[0].Id);
					return 0;
				case "tree":
					var tree = storage.ItemTree(new ItemList(arg));
					if (tree.Err) return Fail("tree", tree.Http, tree.Msg);
					Console.WriteLine("{0} ({1})", tree.Pld.Root.Name, tree.Pld.Root.Hash);
					var folders = new[] { tree.Pld.Root }.Concat(tree.Pld.Folders).ToList();
					foreach (var f in tree.Pld.Folders.Where(f => f.Id != tree.Pld.Root.Id))
						Console.WriteLine("  {0,-10} {1} in {2}", f.Hash, f.Name, folders.First(p => p.Id == f.ParentId).Name);
					return 0;
				case "info":
					var head = storage.FileInfo(new ItemInfo(arg));
					if (head.Err) return Fail("info", head.Http, head.Msg);
					Console.WriteLine("{0}: {1} bytes, {2}, type {3}, changed {4:u}", head.Pld.FullName, head.Pld.Size, head.Pld.MimeType, head.Pld.Mime365Type, head.Pld.LastWriteTimeUtc);
					return 0;
				case "rm":
					var removed = storage.FileDelete(new FileDelete(arg));
					if (removed.Err) return Fail("rm", removed.Http, removed.Msg);
					Console.WriteLine("removed " + string.Join(", ", removed.Pld.Removed));
					return 0;
				case "chunked":
					return Chunked(storage, arg, args.Length > 4 ? long.Parse(args[4]) : 65536, args.Length > 5 && args[5] == "abort");
			}
			string name = Path.GetFileName(args[2]);

			var upload = storage.UploadNoResume(new UploadNoResume(name, new MemoryStream(File.ReadAllBytes(args[2]))) { Overwrite = true, LastModifyUTC = File.GetLastWriteTimeUtc(args[2]) });
			if (upload.Err) return Fail("upload", upload.Http, upload.Msg);
			string hash = upload.Pld.Value.Added[0].Id;
			Console.WriteLine("uploaded {0} as {1}", name, hash);

			var list = storage.ItemList();
			if (list.Err) return Fail("list", list.Http, list.Msg);
			Console.WriteLine("folder {0}:", list.Pld.CurrentWorkingDirectory.Name);
			foreach (var item in list.Pld.Items)
				Console.WriteLine("  {0,-10} {1,12} {2}", item.Id, item.IsFolder ? "<folder>" : item.Size.ToString(), item.Name);

			string outDir = args.Length > 3 ? args[3] : Path.Combine(Path.GetTempPath(), "cloud-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(outDir);
			var download = storage.FileDownload(new FileDownload(hash, outDir, null, FileDownloadBehaviour.RENAME, null, null));
			if (download.Err) return Fail("download", download.Http, download.Msg);
			string back = Path.Combine(outDir, download.Pld.Name);
			bool same = File.ReadAllBytes(back).SequenceEqual(File.ReadAllBytes(args[2]));
			Console.WriteLine("downloaded to {0}: {1}", back, same ? "identical" : "DIFFERENT");
			return same ? 0 : 1;
		}

		/// <summary>Uploads FILE in chunks through a resumable session, listing it while pending; with abort it drops it instead.</summary>
		private static int Chunked(XP365Storage storage, string file, long chunkSize, bool abort)
		{
			var content = new MemoryStream(File.ReadAllBytes(file));
			var tags = new HxETagComputation(content, chunkSize, File.GetLastWriteTimeUtc(file));
			var open = storage.UploadSessionInitialization(new UploadSessionInitializationBase(Path.GetFileName(file), tags));
			if (open.Err) return Fail("session", open.Http, open.Msg);
			Console.WriteLine("{0} session {1} for {2} chunks of {3} bytes", open.Pld.IsNew ? "new" : "resumed", open.Pld.Guid, tags.NumOfChunks, chunkSize);
			var pending = storage.UploadSessionListPending();
			if (pending.Err) return Fail("pending", pending.Http, pending.Msg);
			foreach (var p in pending.Pld)
				Console.WriteLine("  pending {0} {1}{2}, missing chunks {3}", p.Guid, p.Name, p.Extension, string.Join(" ", p.MissingChunks));
			if (abort)
			{
				var aborted = storage.UploadSessionAbort(new SessionIdentifier(open.Pld.Guid));
				if (aborted.Err) return Fail("abort", aborted.Http, aborted.Msg);
				Console.WriteLine("aborted; {0} sessions pending", storage.UploadSessionListPending().Pld.Count);
				return 0;
			}
			var sent = storage.UploadSessionTransfer(new UploadSessionFile(open.Pld.Guid, tags, content) { MissingChunks = open.Pld.MissingChunks });
			if (sent.Err) return Fail("chunk " + sent.Pld, sent.Http, sent.Msg);
			var done = storage.UploadSessionFinalize(new SessionIdentifier(open.Pld.Guid));
			if (done.Err) return Fail("finalize", done.Http, done.Msg);
			Console.WriteLine("joined as {0}; {1} sessions pending", done.Pld, storage.UploadSessionListPending().Pld.Count);
			return 0;
		}

		private static int Fail(string step, System.Net.HttpStatusCode status, string message)
		{
			Console.Error.WriteLine("{0} failed: HTTP {1} {2}", step, (int)status, message);
			return 1;
		}
	}
}
