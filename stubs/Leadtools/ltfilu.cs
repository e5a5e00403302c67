// Stand-in for the toolkit's native file library ltfilu.dll, which can't be had: file information,
// loading, saving, converting, thumbnails and feed loading of the formats System.Drawing reads and
// writes (BMP, JPEG, PNG, GIF, TIFF; ICO and EXIF read only), and the codec option stores. Other
// formats, stamps and multi-page saving answer FEATURE_NOT_SUPPORTED, FILE_FORMAT or NO_STAMP.
// Compiled into the Leadtools assembly (LEADTOOLS_MANAGED).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Leadtools.Internal;
using DrawingFormat = System.Drawing.Imaging.ImageFormat;

namespace Leadtools
{
   internal sealed partial class Ltfil
   {
      static byte[] _j2kOptions;
      static byte[] _jbig2Options;
      static bool _fastFileInfo;
      static int _loadStatus = SUCCESS;

      /// <summary>
      /// The state of one feed load: the bytes fed so far and where they are to be loaded.
      /// </summary>
      class FeedLoadState
      {
         public BitmapHandle Bitmap;
         public int BitsPerPixel;
         public int Order;
         public uint Flags;
         public int Page;
         public MemoryStream Data = new MemoryStream();
      }

      #region Options

      public static int L_GetDefaultSaveFileOption(byte[] pSaveOptions, uint uStructSize)
      {
         NativeBitmap.Clear(pSaveOptions, uStructSize);
         return SUCCESS;
      }

      public static int L_GetDefaultJ2KOptions(byte[] pOptions, uint uStructSize)
      {
         NativeBitmap.Clear(pOptions, uStructSize);
         return SUCCESS;
      }

      /// <summary>
      /// The JPEG 2000 options last set, else the defaults. No JPEG 2000 codec reads them here.
      /// </summary>
      public static int L_GetJ2KOptions(byte[] pOptions, uint uStructSize)
      {
         if (_j2kOptions == null)
            return L_GetDefaultJ2KOptions(pOptions, uStructSize);
         Array.Copy(_j2kOptions, pOptions, Math.Min(pOptions.Length, _j2kOptions.Length));
         return SUCCESS;
      }

      public static int L_SetJ2KOptions(byte[] pOptions)
      {
         _j2kOptions = (byte[])pOptions.Clone();
         return SUCCESS;
      }

      /// <summary>
      /// The JBIG2 options last set, else the defaults. No JBIG2 codec reads them here.
      /// </summary>
      public static int L_GetJBIG2Options(byte[] pOptions, uint uStructSize)
      {
         if (_jbig2Options == null)
            NativeBitmap.Clear(pOptions, uStructSize);
         else
            Array.Copy(_jbig2Options, pOptions, Math.Min(pOptions.Length, _jbig2Options.Length));
         return SUCCESS;
      }

      public static int L_SetJBIG2Options(byte[] pOptions)
      {
         _jbig2Options = (byte[])pOptions.Clone();
         return SUCCESS;
      }

      /// <summary>
      /// Accepted for the vector and JPEG 2000 formats, which this stand-in does not read.
      /// </summary>
      public static int L_SetLoadResolution(int nFormat, uint nWidth, uint nHeight)
      {
         return SUCCESS;
      }

      /// <summary>
      /// Returns the previous setting. Information is read the same way either way here.
      /// </summary>
      public static bool L_EnableFastFileInfo(bool bEnable)
      {
         bool previous = _fastFileInfo;
         _fastFileInfo = bEnable;
         return previous;
      }

      /// <summary>
      /// The result of the last load.
      /// </summary>
      public static int L_GetLoadStatus()
      {
         return _loadStatus;
      }
      #endregion

      #region Information and loading

      static int Page(LOADFILEOPTION options)
      {
         return options == null ? 1 : Math.Max(options.PageNumber, 1);
      }

      public static int L_FileInfo(string pszFile, byte[] pFileInfo, uint uStructSize, uint uFlags, LOADFILEOPTION pLoadOptions)
      {
         Bitmap image;
         ImageFormat format;
         int result = NativeBitmap.Open(pszFile, Page(pLoadOptions), out image, out format);
         if (result != SUCCESS)
            return result;
         NativeBitmap.FillInfo(pFileInfo, image, format, new System.IO.FileInfo(pszFile).Length, Page(pLoadOptions), (uFlags & (uint)FileInfoFlags.FILEINFO_TOTALPAGES) != 0);
         image.Dispose();
         return result;
      }

      /// <summary>
      /// Loads the page at the depth (0 keeps the file's) and byte order. A file information
      /// buffer, if given, is filled; with FILEINFO_USEFORMAT in it the file must be of its format.
      /// </summary>
      public static int L_LoadFile(string pszFile, BitmapHandle pBitmap, uint uStructSize, int nBitsPerPixel, int nOrder, uint uFlags,
                                   IntPtr pfnCallback, IntPtr pUserData, LOADFILEOPTION pLoadOptions, byte[] pFileInfo)
      {
         Bitmap image;
         ImageFormat format;
         _loadStatus = NativeBitmap.Open(pszFile, Page(pLoadOptions), out image, out format);
         if (_loadStatus == SUCCESS && pFileInfo != null
             && (NativeBitmap.GetInt(pFileInfo, (int)Ltkrn.FILEINFO_INT_MEMBERS.FLAGS) & (int)FileInfoFlags.FILEINFO_USEFORMAT) != 0
             && NativeBitmap.GetInt(pFileInfo, (int)Ltkrn.FILEINFO_INT_MEMBERS.FORMAT) != (int)format)
            _loadStatus = NativeBitmap.ERROR_FILE_FORMAT;
         if (_loadStatus == SUCCESS)
         {
            _loadStatus = Load(image, pBitmap, nBitsPerPixel, nOrder, uFlags);
            if (pFileInfo != null)
               NativeBitmap.FillInfo(pFileInfo, image, format, new System.IO.FileInfo(pszFile).Length, Page(pLoadOptions), false);
         }
         if (image != null)
            image.Dispose();
         return _loadStatus;
      }

      /// <summary>
      /// Loads the decoded image into the bitmap, which must be allocated unless
      /// LOADFILE_ALLOCATE asks for a new one.
      /// </summary>
      static int Load(Image image, BitmapHandle bitmap, int bitsPerPixel, int order, uint flags)
      {
         if ((flags & (uint)LoadFileFlags.LOADFILE_ALLOCATE) == 0 && !bitmap.IsFlagged(BitmapHandle.FlagsMask.Allocated))
            return NativeBitmap.ERROR_NO_BITMAP;
         NativeBitmap.Free(bitmap);
         // The "or gray" orders give color here; gray and ROMM bitmaps are not made.
         if (order == (int)Ltkrn.ByteOrder.ORDER_RGBORGRAY)
            order = (int)Ltkrn.ByteOrder.ORDER_RGB;
         else if (order == (int)Ltkrn.ByteOrder.ORDER_BGRORGRAY || order == (int)Ltkrn.ByteOrder.ORDER_BGRORGRAYORROMM)
            order = (int)Ltkrn.ByteOrder.ORDER_BGR;
         return NativeBitmap.FromBitmap(image, bitmap, bitsPerPixel, order);
      }

      /// <summary>
      /// Loads the page and scales it to fit the thumbnail size (padded to it with bForceSize).
      /// </summary>
      public static int L_CreateThumbnailFromFile(string pszFile, BitmapHandle pBitmap, uint uStructSize, THUMBOPTIONS pThumbOptions,
                                                  IntPtr pfnCallback, IntPtr pUserData, LOADFILEOPTION pLoadOptions, IntPtr pFileInfo)
      {
         const uint CRF_BYTEORDERBGR = 0x00000004;
         int order = (int)((pThumbOptions.uCRFlags & CRF_BYTEORDERBGR) != 0 ? Ltkrn.ByteOrder.ORDER_BGR : Ltkrn.ByteOrder.ORDER_RGB);
         int result = L_LoadFile(pszFile, pBitmap, uStructSize, 0, order, (uint)LoadFileFlags.LOADFILE_ALLOCATE, IntPtr.Zero, IntPtr.Zero, pLoadOptions, null);
         if (result != SUCCESS)
            return result;
         Size size = new Size(pThumbOptions.nWidth, pThumbOptions.nHeight);
         if (pThumbOptions.bMaintainAspect != 0)
         {
            double scale = Math.Min((double)size.Width / pBitmap.Width, (double)size.Height / pBitmap.Height);
            size = new Size(Math.Max(1, (int)Math.Round(pBitmap.Width * scale)), Math.Max(1, (int)Math.Round(pBitmap.Height * scale)));
         }
         Size frame = pThumbOptions.bForceSize != 0 ? new Size(pThumbOptions.nWidth, pThumbOptions.nHeight) : size;
         Rectangle place = new Rectangle((frame.Width - size.Width) / 2, (frame.Height - size.Height) / 2, size.Width, size.Height);
         result = NativeBitmap.Resize(pBitmap, frame.Width, frame.Height, Tools.ColorFromWin32((int)pThumbOptions.crBackColor), place);
         if (result == SUCCESS && pThumbOptions.nBits != pBitmap.BitsPerPixel)
         {
            using (Bitmap thumbnail = NativeBitmap.ToBitmap(pBitmap))
            {
               NativeBitmap.Free(pBitmap);
               result = NativeBitmap.FromBitmap(thumbnail, pBitmap, pThumbOptions.nBits, order);
            }
         }
         return result;
      }

      /// <summary>
      /// Files written here carry no stamp.
      /// </summary>
      public static int L_ReadFileStamp(string pszFile, BitmapHandle pBitmap, uint uStructSize, LOADFILEOPTION pLoadOptions)
      {
         return File.Exists(pszFile) ? (int)Lterr.Errors.ERROR_NO_STAMP : NativeBitmap.ERROR_FILENOTFOUND;
      }
      #endregion

      #region Saving and converting

      /// <summary>
      /// Writes the bitmap as one page at the depth (0 keeps its own); for JPEG the quality factor
      /// 2 (best) to 255 (smallest) becomes the encoder quality.
      /// </summary>
      public static int L_SaveFile(string pszFile, BitmapHandle pBitmap, int nFormat, int nBitsPerPixel, int nQFactor, uint uFlags,
                                   IntPtr pfnCallback, IntPtr pUserData, byte[] pSaveOptions)
      {
         if (!pBitmap.IsFlagged(BitmapHandle.FlagsMask.Allocated))
            return NativeBitmap.ERROR_NO_BITMAP;
         DrawingFormat encoder = NativeBitmap.Encoder(nFormat);
         int pageFlags = (int)(SaveFileOptionFlags.FILEOPTION_INSERT | SaveFileOptionFlags.FILEOPTION_DELETEPAGE);
         if (encoder == null || (pSaveOptions != null && (NativeBitmap.GetInt(pSaveOptions, (int)Ltkrn.SAVEFILEOPTION_INT_MEMBERS.PAGENUMBER) > 1
                                                          || (NativeBitmap.GetInt(pSaveOptions, (int)Ltkrn.SAVEFILEOPTION_INT_MEMBERS.FLAGS) & pageFlags) != 0)))
            return NativeBitmap.ERROR_FEATURE_NOT_SUPPORTED;
         using (Bitmap image = NativeBitmap.ToBitmap(pBitmap))
         {
            Bitmap output = NativeBitmap.Convert(image, nBitsPerPixel == 0 ? pBitmap.BitsPerPixel : nBitsPerPixel);
            if (output == null)
               return NativeBitmap.ERROR_BITPERPIXEL;
            try
            {
               if (encoder.Equals(DrawingFormat.Jpeg) && nQFactor >= 2 && nQFactor <= 255)
               {
                  EncoderParameters parameters = new EncoderParameters(1);
                  parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)(100 - (nQFactor - 2) * 100 / 253));
                  output.Save(pszFile, Array.Find(ImageCodecInfo.GetImageEncoders(), codec => codec.FormatID == DrawingFormat.Jpeg.Guid), parameters);
               }
               else
                  output.Save(pszFile, encoder);
            }
            catch (Exception)
            {
               return NativeBitmap.ERROR_FILE_OPEN;
            }
            finally
            {
               if (output != image)
                  output.Dispose();
            }
         }
         return SUCCESS;
      }

      public static int L_WriteFileStamp(string pszFile, BitmapHandle pBitmap, byte[] pSaveOptions)
      {
         return NativeBitmap.ERROR_FEATURE_NOT_SUPPORTED;
      }

      /// <summary>
      /// Loads the source page, scales it when a width and height are given, and saves it.
      /// </summary>
      public static int L_FileConvert(string pszFileSrc, string pszFileDst, int nType, int nWidth, int nHeight, int nBitsPerPixel, int nQFactor,
                                      LOADFILEOPTION pLoadOptions, byte[] pSaveOptions, byte[] pFileInfo)
      {
         BitmapHandle bitmap = new BitmapHandle();
         int result = L_LoadFile(pszFileSrc, bitmap, BitmapHandle.SizeOf, 0, (int)Ltkrn.ByteOrder.ORDER_BGR, (uint)LoadFileFlags.LOADFILE_ALLOCATE,
                                 IntPtr.Zero, IntPtr.Zero, pLoadOptions, null);
         if (result == SUCCESS && nWidth > 0 && nHeight > 0 && (nWidth != bitmap.Width || nHeight != bitmap.Height))
            result = NativeBitmap.Resize(bitmap, nWidth, nHeight, Color.Transparent, new Rectangle(0, 0, nWidth, nHeight));
         if (result == SUCCESS)
            result = L_SaveFile(pszFileDst, bitmap, nType, nBitsPerPixel, nQFactor, 0, IntPtr.Zero, IntPtr.Zero, pSaveOptions);
         NativeBitmap.Free(bitmap);
         return result;
      }
      #endregion

      #region Feed loading

      /// <summary>
      /// Starts collecting file bytes; they are decoded into the bitmap when the feed stops.
      /// </summary>
      public static int L_StartFeedLoad(BitmapHandle pBitmap, uint uStructSize, int nBitsPerPixel, int nOrder, uint uFlags,
                                        IntPtr pfnCallback, IntPtr pUserData, out IntPtr phLoad, LOADFILEOPTION pLoadOptions, IntPtr pFileInfo)
      {
         FeedLoadState state = new FeedLoadState { Bitmap = pBitmap, BitsPerPixel = nBitsPerPixel, Order = nOrder, Flags = uFlags, Page = Page(pLoadOptions) };
         phLoad = GCHandle.ToIntPtr(GCHandle.Alloc(state));
         return SUCCESS;
      }

      public static int L_FeedLoad(IntPtr hLoad, IntPtr pBuffer, uint dwBufferSize)
      {
         byte[] bytes = new byte[dwBufferSize];
         Marshal.Copy(pBuffer, bytes, 0, bytes.Length);
         ((FeedLoadState)GCHandle.FromIntPtr(hLoad).Target).Data.Write(bytes, 0, bytes.Length);
         return SUCCESS;
      }

      /// <summary>
      /// Ends the feed and loads what was fed; the handle is released either way.
      /// </summary>
      public static int L_StopFeedLoad(IntPtr hLoad)
      {
         GCHandle handle = GCHandle.FromIntPtr(hLoad);
         FeedLoadState state = (FeedLoadState)handle.Target;
         handle.Free();
         Bitmap image;
         ImageFormat format;
         state.Data.Position = 0;
         _loadStatus = NativeBitmap.Decode(state.Data, state.Page, out image, out format);
         if (_loadStatus == SUCCESS)
         {
            _loadStatus = Load(image, state.Bitmap, state.BitsPerPixel, state.Order, state.Flags);
            image.Dispose();
         }
         return _loadStatus;
      }
      #endregion
   }
}
