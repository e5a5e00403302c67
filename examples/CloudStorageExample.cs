using System;
using System.IO;
using System.Linq;
using HxClStorage.Api;
using HxClStorage.Param;
using PriveNex.Api;

namespace Examples
{
	/// <summary>
	/// 005_PriveNex and 006_HxClStorage: uploads FILE to the root folder of the storage at BASE_URL,
	/// lists that folder and downloads the file back into OUT_DIR (default: a new temporary folder).
	/// Args: BASE_URL TOKEN FILE [OUT_DIR]
	/// </summary>
	public static class CloudStorage
	{
		public static int Run(string[] args)
		{
			if (args.Length < 3)
			{
				Console.Error.WriteLine("usage: Examples.exe cloudstorage BASE_URL TOKEN FILE [OUT_DIR]");
				return 2;
			}
			var storage = new XP365Storage(new XP365Authentication(args[0], args[1]));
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

		private static int Fail(string step, System.Net.HttpStatusCode status, string message)
		{
			Console.Error.WriteLine("{0} failed: HTTP {1} {2}", step, (int)status, message);
			return 1;
		}
	}
}
