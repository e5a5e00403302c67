// Stand-in for the toolkit's native imaging libraries (ltkrnu, ltfilu, ltdisu), which can't be had:
// the bitmap memory, file decoding and encoding they share, done with System.Drawing. Compiled into
// the Leadtools assembly (LEADTOOLS_MANAGED), where it takes the place of the DllImports.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Leadtools.Internal;

namespace Leadtools
{
   /// <summary>
   /// A bitmap's pixels are kept in native memory at BitmapHandle.Data, rows top first, each
   /// padded to 4 bytes; 24- and 32-bit pixels in the handle's byte order, 1-, 4- and 8-bit
   /// pixels as indexes into a palette of 256 RGBQUAD entries.
   /// </summary>
   internal static class NativeBitmap
   {
      internal const int SUCCESS = (int)Lterr.Errors.SUCCESS;
      internal const int ERROR_NO_BITMAP = (int)Lterr.Errors.ERROR_NO_BITMAP;
      internal const int ERROR_FILE_FORMAT = (int)Lterr.Errors.ERROR_FILE_FORMAT;
      internal const int ERROR_FILENOTFOUND = (int)Lterr.Errors.ERROR_FILENOTFOUND;
      internal const int ERROR_INV_PARAMETER = (int)Lterr.Errors.ERROR_INV_PARAMETER;
      internal const int ERROR_FILE_OPEN = (int)Lterr.Errors.ERROR_FILE_OPEN;
      internal const int ERROR_FEATURE_NOT_SUPPORTED = (int)Lterr.Errors.ERROR_FEATURE_NOT_SUPPORTED;
      internal const int ERROR_BITPERPIXEL = (int)Lterr.Errors.ERROR_BITPERPIXEL;
      internal const int ERROR_PAGE_NOT_FOUND = (int)Lterr.Errors.ERROR_PAGE_NOT_FOUND;

      const int PALETTE_BYTES = 256 * 4;

      // The formats System.Drawing reads, and their native codes.
      static readonly ImageFormat[] Formats = { ImageFormat.Bmp, ImageFormat.Jpeg, ImageFormat.Png, ImageFormat.Gif, ImageFormat.Tiff, ImageFormat.Icon, ImageFormat.Exif };
      static readonly Ltfil.ImageFormat[] Codes = { Ltfil.ImageFormat.FILE_BMP, Ltfil.ImageFormat.FILE_JPEG, Ltfil.ImageFormat.FILE_PNG, Ltfil.ImageFormat.FILE_GIF, Ltfil.ImageFormat.FILE_TIF, Ltfil.ImageFormat.FILE_WIN_ICO, Ltfil.ImageFormat.FILE_EXIF };

      #region Structure buffers

      // Option and information structures are byte buffers: int members at index * 4, then
      // their strings, palettes and arrays at fixed offsets.
      internal static int GetInt(byte[] buffer, int index)
      {
         return BitConverter.ToInt32(buffer, index * 4);
      }

      internal static void SetInt(byte[] buffer, int index, int value)
      {
         Array.Copy(BitConverter.GetBytes(value), 0, buffer, index * 4, 4);
      }

      internal static string GetText(byte[] buffer, int offset, int chars)
      {
         string text = Encoding.Unicode.GetString(buffer, offset, chars * 2);
         int end = text.IndexOf('\0');
         return end < 0 ? text : text.Substring(0, end);
      }

      internal static void SetText(byte[] buffer, int offset, int chars, string text)
      {
         byte[] bytes = Encoding.Unicode.GetBytes(text.Length < chars ? text : text.Substring(0, chars - 1));
         Array.Copy(bytes, 0, buffer, offset, bytes.Length);
      }

      /// <summary>
      /// A new zero-filled buffer content with its STRUCTSIZE (member 0) set.
      /// </summary>
      internal static void Clear(byte[] buffer, uint size)
      {
         Array.Clear(buffer, 0, buffer.Length);
         SetInt(buffer, 0, (int)size);
      }
      #endregion

      #region Bitmap memory

      static PixelFormat FormatOf(int bitsPerPixel)
      {
         switch (bitsPerPixel)
         {
            case 1: return PixelFormat.Format1bppIndexed;
            case 4: return PixelFormat.Format4bppIndexed;
            case 8: return PixelFormat.Format8bppIndexed;
            case 24: return PixelFormat.Format24bppRgb;
            case 32: return PixelFormat.Format32bppArgb;
            default: return PixelFormat.Undefined;
         }
      }

      /// <summary>
      /// The depth a bitmap of this pixel format is kept at: indexed formats as they are, formats
      /// with alpha or 32 bits at 32, all others at 24.
      /// </summary>
      internal static int BitsOf(PixelFormat format)
      {
         int bits = Image.GetPixelFormatSize(format);
         return bits <= 8 ? bits : Image.IsAlphaPixelFormat(format) || bits == 32 ? 32 : 24;
      }

      /// <summary>
      /// Fills the handle and allocates zeroed pixels; a palette bitmap gets a gray palette.
      /// </summary>
      internal static int Allocate(BitmapHandle bitmap, int width, int height, int bitsPerPixel, int order, int viewPerspective)
      {
         if (FormatOf(bitsPerPixel) == PixelFormat.Undefined)
            return ERROR_BITPERPIXEL;
         if (width <= 0 || height <= 0 || PerspectiveCode(viewPerspective) < 0)
            return ERROR_INV_PARAMETER;
         if (bitsPerPixel > 8 && order != (int)Ltkrn.ByteOrder.ORDER_RGB && order != (int)Ltkrn.ByteOrder.ORDER_BGR)
            return ERROR_FEATURE_NOT_SUPPORTED;
         bitmap.Width = width;
         bitmap.Height = height;
         bitmap.BitsPerPixel = bitsPerPixel;
         bitmap.BytesPerLine = (uint)((width * bitsPerPixel + 31) / 32 * 4);
         bitmap.Size = bitmap.BytesPerLine * (uint)height;
         bitmap.Order = (uint)order;
         bitmap.ViewPerspective = viewPerspective;
         bitmap.Data = Windows.LocalAlloc(Windows.LPTR, bitmap.Size);
         bitmap.pPalette = IntPtr.Zero;
         if (bitsPerPixel <= 8)
         {
            int colors = 1 << bitsPerPixel;
            Color[] gray = new Color[colors];
            for (int i = 0; i < colors; i++)
               gray[i] = Color.FromArgb(i * 255 / (colors - 1), i * 255 / (colors - 1), i * 255 / (colors - 1));
            bitmap.pPalette = Tools.ColorsToPalettePtr(gray);
         }
         bitmap.PaintGamma = 100;
         bitmap.PaintContrast = 0;
         bitmap.PaintIntensity = 0;
         bitmap.Flags = (uint)(BitmapHandle.FlagsMask.Allocated | BitmapHandle.FlagsMask.ConventionalMemory);
         return SUCCESS;
      }

      internal static void Free(BitmapHandle bitmap)
      {
         if (bitmap == null || !bitmap.IsFlagged(BitmapHandle.FlagsMask.Allocated))
            return;
         Windows.LocalFree(bitmap.Data);
         Windows.LocalFree(bitmap.pPalette);
         bitmap.Data = IntPtr.Zero;
         bitmap.pPalette = IntPtr.Zero;
         bitmap.Flags = 0;
      }

      /// <summary>
      /// Allocates target with the source's depth, byte order, palette, resolution and paint
      /// settings.
      /// </summary>
      internal static int AllocateLike(BitmapHandle source, BitmapHandle target, int width, int height, int viewPerspective)
      {
         int result = Allocate(target, width, height, source.BitsPerPixel, (int)source.Order, viewPerspective);
         if (result != SUCCESS)
            return result;
         if (source.pPalette != IntPtr.Zero)
         {
            byte[] palette = new byte[PALETTE_BYTES];
            Marshal.Copy(source.pPalette, palette, 0, PALETTE_BYTES);
            Marshal.Copy(palette, 0, target.pPalette, PALETTE_BYTES);
         }
         target.XResolution = source.XResolution;
         target.YResolution = source.YResolution;
         target.PaintGamma = source.PaintGamma;
         target.PaintContrast = source.PaintContrast;
         target.PaintIntensity = source.PaintIntensity;
         return result;
      }

      /// <summary>
      /// Copies every field, so target takes over source's memory.
      /// </summary>
      internal static void MoveTo(BitmapHandle source, BitmapHandle target)
      {
         foreach (FieldInfo field in typeof(BitmapHandle).GetFields(BindingFlags.Public | BindingFlags.Instance))
            field.SetValue(target, field.GetValue(source));
      }

      internal static IntPtr Row(BitmapHandle bitmap, int row)
      {
         return new IntPtr(bitmap.Data.ToInt64() + (long)row * bitmap.BytesPerLine);
      }

      /// <summary>
      /// The pixel's bits: a palette index, or the bytes of a 24- or 32-bit pixel, first byte lowest.
      /// </summary>
      internal static int GetBits(BitmapHandle bitmap, int row, int column)
      {
         IntPtr line = Row(bitmap, row);
         int bits = bitmap.BitsPerPixel;
         if (bits >= 8)
         {
            int value = 0;
            for (int i = 0; i < bits / 8; i++)
               value |= Marshal.ReadByte(line, column * bits / 8 + i) << (8 * i);
            return value;
         }
         int bit = column * bits;
         return (Marshal.ReadByte(line, bit / 8) >> (8 - bits - bit % 8)) & ((1 << bits) - 1);
      }

      internal static void PutBits(BitmapHandle bitmap, int row, int column, int value)
      {
         IntPtr line = Row(bitmap, row);
         int bits = bitmap.BitsPerPixel;
         if (bits >= 8)
         {
            for (int i = 0; i < bits / 8; i++)
               Marshal.WriteByte(line, column * bits / 8 + i, (byte)(value >> (8 * i)));
            return;
         }
         int bit = column * bits;
         int shift = 8 - bits - bit % 8;
         int mask = ((1 << bits) - 1) << shift;
         byte old = Marshal.ReadByte(line, bit / 8);
         Marshal.WriteByte(line, bit / 8, (byte)((old & ~mask) | ((value << shift) & mask)));
      }

      internal static bool Contains(BitmapHandle bitmap, int row, int column)
      {
         return row >= 0 && row < bitmap.Height && column >= 0 && column < bitmap.Width;
      }
      #endregion

      #region System.Drawing bitmaps

      /// <summary>
      /// A System.Drawing copy of the stored pixels, rows in stored order.
      /// </summary>
      internal static Bitmap ToBitmap(BitmapHandle bitmap)
      {
         PixelFormat format = FormatOf(bitmap.BitsPerPixel);
         Bitmap result = new Bitmap(bitmap.Width, bitmap.Height, format);
         if (bitmap.BitsPerPixel <= 8)
         {
            ColorPalette palette = result.Palette;
            Color[] colors = Tools.PaletteToColors(bitmap.pPalette, 1 << bitmap.BitsPerPixel);
            for (int i = 0; i < colors.Length && i < palette.Entries.Length; i++)
               palette.Entries[i] = colors[i];
            result.Palette = palette;
         }
         BitmapData data = result.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.WriteOnly, format);
         byte[] line = new byte[bitmap.BytesPerLine];
         for (int y = 0; y < bitmap.Height; y++)
         {
            Marshal.Copy(Row(bitmap, y), line, 0, line.Length);
            SwapRedBlue(bitmap, line);
            Marshal.Copy(line, 0, new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), Math.Min(line.Length, data.Stride));
         }
         result.UnlockBits(data);
         if (bitmap.XResolution > 0 && bitmap.YResolution > 0)
            result.SetResolution(bitmap.XResolution, bitmap.YResolution);
         return result;
      }

      /// <summary>
      /// Allocates the handle with the image's pixels at the given depth (0 keeps the image's own)
      /// and byte order.
      /// </summary>
      internal static int FromBitmap(Image image, BitmapHandle bitmap, int bitsPerPixel, int order)
      {
         if (bitsPerPixel == 0)
            bitsPerPixel = BitsOf(image.PixelFormat);
         Bitmap source = Convert(image, bitsPerPixel);
         if (source == null)
            return ERROR_BITPERPIXEL;
         int result = Allocate(bitmap, image.Width, image.Height, bitsPerPixel, order, (int)Ltkrn.ViewPerspective.TOP_LEFT);
         if (result == SUCCESS)
         {
            if (bitsPerPixel <= 8)
               Marshal.Copy(new byte[PALETTE_BYTES], 0, bitmap.pPalette, PALETTE_BYTES);
            Color[] entries = source.Palette.Entries;
            for (int i = 0; bitsPerPixel <= 8 && i < entries.Length && i < 256; i++)
               Marshal.WriteInt32(bitmap.pPalette, i * 4, entries[i].B | entries[i].G << 8 | entries[i].R << 16);
            BitmapData data = source.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, source.PixelFormat);
            byte[] line = new byte[bitmap.BytesPerLine];
            for (int y = 0; y < bitmap.Height; y++)
            {
               Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), line, 0, Math.Min(line.Length, data.Stride));
               SwapRedBlue(bitmap, line);
               Marshal.Copy(line, 0, Row(bitmap, y), line.Length);
            }
            source.UnlockBits(data);
            bitmap.XResolution = (int)Math.Round(image.HorizontalResolution);
            bitmap.YResolution = (int)Math.Round(image.VerticalResolution);
         }
         if (source != image)
            source.Dispose();
         return result;
      }

      /// <summary>
      /// The image at the depth, or null where that needs a color reduction, which is not done here.
      /// </summary>
      internal static Bitmap Convert(Image image, int bitsPerPixel)
      {
         PixelFormat format = FormatOf(bitsPerPixel);
         if (image.PixelFormat == format && image is Bitmap)
            return (Bitmap)image;
         if (format == PixelFormat.Undefined || bitsPerPixel <= 8)
            return null;
         Bitmap result = new Bitmap(image.Width, image.Height, format);
         using (Graphics graphics = Graphics.FromImage(result))
            graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
         return result;
      }

      /// <summary>
      /// System.Drawing keeps blue first; a bitmap in RGB order keeps red first.
      /// </summary>
      static void SwapRedBlue(BitmapHandle bitmap, byte[] line)
      {
         if (bitmap.BitsPerPixel <= 8 || bitmap.Order != (uint)Ltkrn.ByteOrder.ORDER_RGB)
            return;
         int step = bitmap.BitsPerPixel / 8;
         for (int i = 0; i + 2 < bitmap.Width * step; i += step)
         {
            byte blue = line[i];
            line[i] = line[i + 2];
            line[i + 2] = blue;
         }
      }

      /// <summary>
      /// Scales the bitmap's image to the size, keeping the byte order; palette images become 24-bit.
      /// </summary>
      internal static int Resize(BitmapHandle bitmap, int width, int height, Color background, Rectangle place)
      {
         using (Bitmap source = ToBitmap(bitmap))
         using (Bitmap sized = new Bitmap(width, height, bitmap.BitsPerPixel == 32 ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb))
         {
            using (Graphics graphics = Graphics.FromImage(sized))
            {
               graphics.Clear(background);
               graphics.DrawImage(source, place);
            }
            int order = (int)bitmap.Order;
            Free(bitmap);
            return FromBitmap(sized, bitmap, 0, order);
         }
      }
      #endregion

      #region Files

      /// <summary>
      /// Decodes the page (1 is the first) of an image file.
      /// </summary>
      internal static int Open(string fileName, int page, out Bitmap image, out Ltfil.ImageFormat format)
      {
         image = null;
         format = Ltfil.ImageFormat.FILE_UNKNOWN;
         if (!File.Exists(fileName))
            return ERROR_FILENOTFOUND;
         try
         {
            return Decode(new MemoryStream(File.ReadAllBytes(fileName)), page, out image, out format);
         }
         catch (IOException)
         {
            return ERROR_FILE_OPEN;
         }
      }

      internal static int Decode(Stream stream, int page, out Bitmap image, out Ltfil.ImageFormat format)
      {
         image = null;
         format = Ltfil.ImageFormat.FILE_UNKNOWN;
         int known;
         try
         {
            image = new Bitmap(stream);
            known = Array.IndexOf(Formats, image.RawFormat);
         }
         catch (Exception e) when (e is ArgumentException || e is OutOfMemoryException || e is ExternalException)
         {
            known = -1;
         }
         if (known < 0 || page > PageCount(image))
         {
            if (image != null)
               image.Dispose();
            image = null;
            return known < 0 ? ERROR_FILE_FORMAT : ERROR_PAGE_NOT_FOUND;
         }
         format = Codes[known];
         if (page > 1)
            image.SelectActiveFrame(new FrameDimension(image.FrameDimensionsList[0]), page - 1);
         return SUCCESS;
      }

      static int PageCount(Image image)
      {
         return image.FrameDimensionsList.Length == 0 ? 1 : image.GetFrameCount(new FrameDimension(image.FrameDimensionsList[0]));
      }

      /// <summary>
      /// Writes what is known of the decoded page into a file information buffer.
      /// </summary>
      internal static void FillInfo(byte[] info, Bitmap image, Ltfil.ImageFormat format, long sizeDisk, int page, bool totalPages)
      {
         int bits = BitsOf(image.PixelFormat);
         int xResolution = (int)Math.Round(image.HorizontalResolution);
         int yResolution = (int)Math.Round(image.VerticalResolution);
         Ltfil.ImageInfoFlags flags = Ltfil.ImageInfoFlags.None;
         if (xResolution <= 0 || yResolution <= 0)
            flags |= Ltfil.ImageInfoFlags.FILEINFO_NO_RESOLUTION;
         if (Image.IsAlphaPixelFormat(image.PixelFormat))
            flags |= Ltfil.ImageInfoFlags.FILEINFO_HAS_ALPHA;
         SetInt(info, (int)Ltkrn.FILEINFO_INT_MEMBERS.FORMAT, (int)format);
         SetInt(info, (int)Ltkrn.FILEINFO_INT_MEMBERS.WIDTH, image.Width);
         SetInt(info, (int)Ltkrn.FILEINFO_INT_MEMBERS.HEIGHT, image.Height);
         SetInt(info, (int)Ltkrn.FILEINFO_INT_MEMBERS.BITSPERPIXEL, bits);
         SetInt(info, (int)Ltkrn.FILEINFO_INT_MEMBERS.SIZEDISK, (int)sizeDisk);
         SetInt(info, (int)Ltkrn.FILEINFO_INT_MEMBERS.SIZEMEM, (image.Width * bits + 31) / 32 * 4 * image.Height);
         SetInt(info, (int)Ltkrn.FILEINFO_INT_MEMBERS.VIEWPERSPECTIVE, (int)Ltkrn.ViewPerspective.TOP_LEFT);
         SetInt(info, (int)Ltkrn.FILEINFO_INT_MEMBERS.ORDER, (int)Ltkrn.ByteOrder.ORDER_BGR);
         SetInt(info, (int)Ltkrn.FILEINFO_INT_MEMBERS.PAGENUMBER, page);
         SetInt(info, (int)Ltkrn.FILEINFO_INT_MEMBERS.TOTALPAGES, totalPages ? PageCount(image) : 0);
         SetInt(info, (int)Ltkrn.FILEINFO_INT_MEMBERS.XRESOLUTION, Math.Max(xResolution, 0));
         SetInt(info, (int)Ltkrn.FILEINFO_INT_MEMBERS.YRESOLUTION, Math.Max(yResolution, 0));
         SetInt(info, (int)Ltkrn.FILEINFO_INT_MEMBERS.FLAGS, (int)flags);
         SetText(info, Ltkrn.FILEINFO_NAME_OFFSET, Ltfil.FILEINFO_NAME_SIZE, format.ToString().Substring("FILE_".Length));
      }

      /// <summary>
      /// The encoder for a native format code, or null where System.Drawing writes none.
      /// </summary>
      internal static ImageFormat Encoder(int format)
      {
         switch ((Ltfil.ImageFormat)format)
         {
            case Ltfil.ImageFormat.FILE_BMP: return ImageFormat.Bmp;
            case Ltfil.ImageFormat.FILE_JPEG:
            case Ltfil.ImageFormat.FILE_JPEG_411:
            case Ltfil.ImageFormat.FILE_JPEG_422: return ImageFormat.Jpeg;
            case Ltfil.ImageFormat.FILE_PNG: return ImageFormat.Png;
            case Ltfil.ImageFormat.FILE_GIF: return ImageFormat.Gif;
            case Ltfil.ImageFormat.FILE_TIF:
            case Ltfil.ImageFormat.FILE_TIFLZW: return ImageFormat.Tiff;
            default: return null;
         }
      }
      #endregion

      #region View perspective

      // A view perspective as a code: 4 when stored rows run down the display's columns, 2 when
      // the display runs them right to left, 1 when bottom to top.
      static readonly int[] Perspectives = { 1, 4, 2, 3, 5, 8, 6, 7 };

      internal static int PerspectiveCode(int viewPerspective)
      {
         return Array.IndexOf(Perspectives, viewPerspective);
      }

      internal static int Perspective(int code)
      {
         return Perspectives[code];
      }

      /// <summary>
      /// Where stored pixel (x, y) of a width x height bitmap shows on the display.
      /// </summary>
      internal static void ToDisplay(int code, int width, int height, ref int x, ref int y)
      {
         bool swap = (code & 4) != 0;
         int p = swap ? y : x, q = swap ? x : y;
         x = (code & 2) != 0 ? (swap ? height : width) - 1 - p : p;
         y = (code & 1) != 0 ? (swap ? width : height) - 1 - q : q;
      }

      /// <summary>
      /// Which stored pixel of a width x height bitmap shows at display point (x, y).
      /// </summary>
      internal static void FromDisplay(int code, int width, int height, ref int x, ref int y)
      {
         bool swap = (code & 4) != 0;
         int p = (code & 2) != 0 ? (swap ? height : width) - 1 - x : x;
         int q = (code & 1) != 0 ? (swap ? width : height) - 1 - y : y;
         x = swap ? q : p;
         y = swap ? p : q;
      }

      /// <summary>
      /// The stored size of a bitmap with the perspective code that shows the same display as
      /// this one.
      /// </summary>
      internal static Size StoredSize(BitmapHandle bitmap, int code)
      {
         bool sameAxes = ((PerspectiveCode(bitmap.ViewPerspective) ^ code) & 4) == 0;
         return sameAxes ? new Size(bitmap.Width, bitmap.Height) : new Size(bitmap.Height, bitmap.Width);
      }

      /// <summary>
      /// The turn that brings stored pixels to the display.
      /// </summary>
      internal static RotateFlipType DisplayTurn(int code)
      {
         RotateFlipType[] turns = { RotateFlipType.RotateNoneFlipNone, RotateFlipType.RotateNoneFlipY, RotateFlipType.RotateNoneFlipX, RotateFlipType.Rotate180FlipNone,
                                    RotateFlipType.Rotate90FlipX, RotateFlipType.Rotate270FlipNone, RotateFlipType.Rotate90FlipNone, RotateFlipType.Rotate270FlipX };
         return turns[code];
      }
      #endregion
   }
}
