using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using App.Resources;

namespace Examples
{
	/// <summary>
	/// App.Resources.
	///   checkpoint SOURCE STEP MARK STEP2 MARK2   plays SOURCE (a file, or bytes such as 1,2,3) a step at a time:
	///                                            captures a Checkpoint, moves on with STEP2 and MARK2, applies it
	///   icons [LIST:INDEX...]                    (under Xvfb) the icon lists of ImageResourceForm (LIST 16, 32, 36,
	///                                            48, or image for its pictures 1 to 14): which give an image, its size
	/// </summary>
	public static class AppResources
	{
		/// <summary>The host's source: bytes read STEP at a time from a read position, with a mark.</summary>
		sealed class ByteSource : PlaybackSource
		{
			readonly byte[] data;
			long position, mark;
			ushort step;

			public ByteSource(byte[] data) { this.data = data; }
			public override long Position => position;
			public override ushort GetStep() => step;
			public override long GetMark() => mark;
			public override void SetStep(ushort value) => step = value;
			public override void SetMark(long value) => mark = value;

			public void Read()
			{
				byte[] read = data.Skip((int)position).Take(step).ToArray();
				position += read.Length;
				Console.WriteLine("read {0,-12} position {1}, step {2}, mark {3}", string.Join(" ", read.Select(b => b.ToString("x2"))), position, step, mark);
			}
		}

		public static int Run(string[] args)
		{
			if (args.Length > 0 && args[0] == "icons")
				return Icons(args.Skip(1).ToArray());
			if (args.Length < 6 || args[0] != "checkpoint")
			{
				Console.Error.WriteLine("usage: Examples.exe appresources checkpoint SOURCE STEP MARK STEP2 MARK2 | icons [LIST:INDEX...]");
				return 2;
			}
			byte[] data = File.Exists(args[1]) ? File.ReadAllBytes(args[1]) : args[1].Split(',').Select(b => byte.Parse(b, CultureInfo.InvariantCulture)).ToArray();
			ByteSource source = new ByteSource(data);
			source.SetStep(ushort.Parse(args[2]));
			source.SetMark(long.Parse(args[3]));
			source.Read();
			Checkpoint checkpoint = new Checkpoint(source);
			checkpoint.Capture();
			Console.WriteLine("captured: position {0}, step {1}, mark {2}", checkpoint.Position, checkpoint.Step, checkpoint.Mark);
			source.SetStep(ushort.Parse(args[4]));
			source.SetMark(long.Parse(args[5]));
			source.Read();
			source.Read();
			checkpoint.Apply();
			Console.WriteLine("applied: step {0}, mark {1} restored; the position stays {2}", source.GetStep(), source.GetMark(), source.Position);
			source.Read();
			return 0;
		}

		static int Icons(string[] keys)
		{
			ImageResourceForm icons = ImageResourceForm.Instance;
			foreach (var list in new (string, Func<int, Image>)[] { ("16", icons.GetIcon16), ("32", icons.GetIcon32), ("36", icons.GetIcon36), ("48", icons.GetIcon48) })
			{
				int count = 0;
				while (list.Item2(count) != null) count++;
				Console.WriteLine("list {0}: {1} icons (0 to {2}), {3}x{4}", list.Item1, count, count - 1, list.Item2(0).Width, list.Item2(0).Height);
			}
			foreach (string key in keys)
			{
				string[] parts = key.Split(':');
				int index = int.Parse(parts[1]);
				Image image = parts[0] == "16" ? icons.GetIcon16(index) : parts[0] == "32" ? icons.GetIcon32(index) : parts[0] == "36" ? icons.GetIcon36(index)
					: parts[0] == "48" ? icons.GetIcon48(index) : index >= 1 && index <= 14 ? (Image)typeof(ImageResourceForm).GetMethod("GetImage" + index).Invoke(icons, null) : null;
				Console.WriteLine("{0}: {1}", key, image == null ? "no image" : image.Width + "x" + image.Height);
			}
			return 0;
		}
	}
}
