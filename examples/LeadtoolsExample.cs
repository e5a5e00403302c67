using System;
using System.IO;
using Leadtools;
using Leadtools.Codecs;

namespace Examples
{
	/// <summary>
	/// Leadtools: prints the information of the image file given first, loads it and saves a copy, to the second
	/// file if one is given (its extension picks the format: bmp, png, jpg, gif or tif), else beside it as BMP.
	/// </summary>
	public static class Raster
	{
		public static int Run(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: Examples.exe raster IMAGE [COPY]");
				return 2;
			}
			string copy = args.Length > 1 ? args[1] : Path.ChangeExtension(args[0], ".copy.bmp");
			RasterImageFormat format;
			switch (Path.GetExtension(copy).ToLowerInvariant())
			{
				case ".png": format = RasterImageFormat.Png; break;
				case ".jpg": case ".jpeg": format = RasterImageFormat.Jpeg; break;
				case ".gif": format = RasterImageFormat.Gif; break;
				case ".tif": case ".tiff": format = RasterImageFormat.Tif; break;
				default: format = RasterImageFormat.Bmp; break;
			}
			try
			{
				RasterCodecs codecs = new RasterCodecs();
				CodecsImageInfo info = codecs.GetInformation(args[0], true);
				Console.WriteLine("format {0}, {1} x {2} pixels, {3} bits per pixel, {4} page(s), resolution {5}",
					info.Format, info.Width, info.Height, info.BitsPerPixel, info.TotalPages,
					info.HasResolution ? info.XResolution + " x " + info.YResolution + " dpi" : "none");
				using (RasterImage image = codecs.Load(args[0], info.BitsPerPixel, CodecsLoadByteOrder.Bgr, 1))
				{
					codecs.Save(image, copy, format, 0, 1, CodecsSavePageMode.Overwrite);
					Console.WriteLine("saved {0} ({1})", copy, format);
				}
				return 0;
			}
			catch (RasterException e)
			{
				Console.Error.WriteLine("error: " + e.Code);
				return 1;
			}
		}
	}
}
