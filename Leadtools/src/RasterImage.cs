using System;
using Leadtools.Internal;
using System.Runtime.InteropServices;

namespace Leadtools
{
   public partial class RasterImage
   {
      #region IDispose

      public void Dispose()
      {
         Dispose(true);
         // The bitmap is already freed, so the finalizer does not need to run again.
         System.GC.SuppressFinalize(this);
      }

      ~RasterImage()
      {
         // The finalizer frees the native bitmap when Dispose was never called.
         Dispose(false);
      }

      protected virtual void Dispose(bool disposing)
      {
         // Safe to call more than once. The handle is set to null after the first pass, so the
         // native bitmap is freed at most once.
         if (_bitmapHandle != null)
         {
            // Native memory is freed only when the Allocated flag is set. Handles without it are
            // only wrapped, and their memory is not released here.
            if (_bitmapHandle.IsFlagged(BitmapHandle.FlagsMask.Allocated))
               Ltkrn.L_FreeBitmap(_bitmapHandle);
            _bitmapHandle = null;
         }
      }
      #endregion

      #region Constructor

      internal RasterImage(BitmapHandle bitmapHandle)
      {
         Initialize(bitmapHandle);
      }
      #endregion Constructor

      #region Internal properties

      internal BitmapHandle InternalImage
      {
         get
         {
            return _bitmapHandle;
         }
      }
      #endregion Internal properties

      #region Factory

      public static RasterImage FromInternalHandle(Object obj)
      {
         // A wrong object type becomes a null handle, and most later members would then fail.
         return new RasterImage(obj as BitmapHandle);
      }

      public Object InternalHandle
      {
         get
         {
            return _bitmapHandle;
         }
      }
      #endregion Factory
   
      
      #region Initialize
      
      void Initialize(BitmapHandle bitmapHandle)
      {
         _bitmapHandle = bitmapHandle;
         // A newly wrapped handle has an unknown original format until a loader sets
         // OriginalFormat.
         _originalFormat = RasterImageFormat.Unknown;
         _ignoreEventsCounter = 0;
      }
      #endregion

      #region Events support

      public event RasterImageChangedEventHandler Changed;

      /// <summary>
      /// Raises the Changed event if events are not suspended.
      /// </summary>
      /// <param name="e"></param>
      public virtual void OnChanged(RasterImageChangedEventArgs e)
      {
         // While any DisableEvents is outstanding, notifications are dropped, not queued.
         if (_ignoreEventsCounter == 0)
         {
            if (Changed != null)
               Changed(this, e);
         }
      }
      public virtual void DisableEvents()
      {
         // This is a nesting counter. Every DisableEvents needs exactly one matching EnableEvents,
         // and Changed fires only when the count is back at zero.
         _ignoreEventsCounter++;
      }
      public virtual void EnableEvents()
      {
         // An unmatched call throws instead of letting the counter go negative, which would
         // silence events for good.
         if (_ignoreEventsCounter <= 0)
            throw new InvalidOperationException("EnableEvents is called without a pairing DisableEvents");

         _ignoreEventsCounter--;
      }
      #endregion
      private int _ignoreEventsCounter;

      #region Clone
      
      /// <summary>
      /// Creates a copy of the original image
      /// </summary>
      /// <returns>A copy of the original image</returns>
      public virtual RasterImage Clone()
      {
         BitmapHandle hbmCopy = new BitmapHandle();
         // The copy gets its own native memory, so disposing either image does not affect the
         // other.
         int result = Ltkrn.L_CopyBitmap(hbmCopy, _bitmapHandle, (uint)BitmapHandle.SizeOf);
         if (result == Lterr.SUCCESS)
            return new RasterImage(hbmCopy);
         else
         {
            // The partly filled copy is freed before the error is turned into an exception. The
            // null return is reached only if CheckError does not throw.
            Ltkrn.L_FreeBitmap(hbmCopy);
            Lterr.CheckError(result);
            return null;
         }
      }

      /// <summary>
      /// Creates a copy of a rectangle
      /// </summary>
      /// <param name="rc">The rectangle to copy</param>
      /// <returns>A copy of the requested rectangle</returns>
      public virtual RasterImage Clone(System.Drawing.Rectangle rc)
      {
         // The rectangle is normalized so that Width and Height are non-negative before the
         // unsigned casts. For example, Left=50 and Right=10 become Left=10 and Right=50, giving a
         // width of 40.
         if (rc.Left > rc.Right)
            rc = System.Drawing.Rectangle.FromLTRB(rc.Right, rc.Top, rc.Left, rc.Bottom);

         if (rc.Top > rc.Bottom)
            rc = System.Drawing.Rectangle.FromLTRB(rc.Left, rc.Bottom, rc.Right, rc.Top);

         BitmapHandle hbmCopy = new BitmapHandle();
         int result = Ltkrn.L_CopyBitmapRect(hbmCopy, _bitmapHandle, (uint)BitmapHandle.SizeOf, rc.Left, rc.Top, (uint)rc.Width, (uint)rc.Height);
         if (result == Lterr.SUCCESS)
            return new RasterImage(hbmCopy);
         else
         {
            Ltkrn.L_FreeBitmap(hbmCopy);
            Lterr.CheckError(result);
            return null;
         }
      }
      #endregion
   
      #region Image properties

      /// <summary>
      /// The image's pixel width.
      /// </summary>
      public virtual int Width
      {
         get
         {
            return _bitmapHandle.Width;
         }
      }

      /// <summary>
      /// The image's pixel height.
      /// </summary>
      public virtual int Height
      {
         get
         {
            return _bitmapHandle.Height;
         }
      }

      /// <summary>
      /// The width of of the destination. This width is Height if the image is
      /// rotated 90 or 270 degrees, and it is Width if the image is rotated by
      /// 0 or 180 degrees.
      /// </summary>
      public virtual int ImageWidth
      {
         get
         {
            // The width after the view perspective is applied. A 640x480 bitmap stored with a
            // rotated perspective reports 480.
            return IsRotated ? Height : Width;
         }
      }

      /// <summary>
      /// The height of of the destination. This height is Width if the image is
      /// rotated 90 or 270 degrees, and it is Height if the image is rotated by
      /// 0 or 180 degrees.
      /// </summary>
      public virtual int ImageHeight
      {
         get
         {
            // The height after the view perspective is applied. A 640x480 bitmap stored with a
            // rotated perspective reports 640.
            return IsRotated ? Width : Height;
         }
      }

      /// <summary>
      /// The number of bits per pixel of the image.
      /// </summary>
      public virtual int BitsPerPixel
      {
         get
         {
            return _bitmapHandle.BitsPerPixel;
         }
      }

      /// <summary>
      /// The number of bytes per bitmap line. 
      /// </summary>
      public virtual int BytesPerLine
      {
         get
         {
            return (int)_bitmapHandle.BytesPerLine;
         }
      }

      /// <summary>
      /// The view perspective of the bitmap.
      /// </summary>
      public virtual RasterViewPerspective ViewPerspective
      {
         get
         {
            return (RasterViewPerspective)_bitmapHandle.ViewPerspective;
         }
      }

      /// <summary>
      /// The image's byte order.
      /// </summary>
      public virtual RasterByteOrder Order
      {
         get
         {
            return (RasterByteOrder)_bitmapHandle.Order;
         }
      }

      /// <summary>
      /// Gets the bitmap's palette.
      /// </summary>
      public virtual System.Drawing.Color[] Palette
      {
         get
         {
            // A fixed 256 entries are read from the palette pointer.
            return Tools.PaletteToColors(_bitmapHandle.pPalette, 256);
         }
      }
      #endregion

      #region Setters
      
      public virtual void SetPalette(System.Drawing.Color[] palette, int startIndex, int count)
      {
         // Events are suspended during the update so that only the one Palette notification in the
         // finally block reaches listeners.
         DisableEvents();
         try
         {
            // The count colors of palette go to the entries from startIndex on; the others keep
            // their colors, or black where the image had no palette.
            System.Drawing.Color[] colors = Palette ?? new System.Drawing.Color[256];
            if (palette != null)
               Array.Copy(palette, 0, colors, startIndex, count);
            // The old palette memory is freed and cleared before a new one is attached. A null
            // palette leaves the image with no palette.
            if (_bitmapHandle.pPalette != IntPtr.Zero)
            {
               Windows.LocalFree(_bitmapHandle.pPalette);
               _bitmapHandle.pPalette = IntPtr.Zero;
            }
            if (palette != null)
            {
               IntPtr hPalette = Tools.ColorsToPalettePtr(colors);
               _bitmapHandle.pPalette = hPalette;
            }
         }

         finally
         {
            // EnableEvents comes before OnChanged, so the single Palette notification is actually
            // delivered. It is raised even when freeing or building the palette throws.
            EnableEvents();
            OnChanged(new RasterImageChangedEventArgs(RasterImageChangedFlags.Palette));
         }
      }


      /// <summary>
      /// Gets or sets the X resolution of the bitmap in dots (pixels) per inch.
      /// The X resolution must be greater than or equal to zero.
      /// </summary>
      public virtual int XResolution
      {
         get
         {
            return _bitmapHandle.XResolution;
         }
         set
         {
            // Negative resolutions are rejected before the handle is touched, so no event is
            // raised for them.
            if (value < 0)
               throw new System.ArgumentOutOfRangeException();
            _bitmapHandle.XResolution = value;
            OnChanged(new RasterImageChangedEventArgs(RasterImageChangedFlags.Resolution));
         }
      }

      /// <summary>
      /// Gets or sets the Y resolution of the bitmap in dots (pixels) per inch.
      /// The Y resolution must be greater than or equal to zero.
      /// </summary>
      public virtual int YResolution
      {
         get
         {
            return _bitmapHandle.YResolution;
         }
         set
         {
            if (value < 0)
               throw new System.ArgumentOutOfRangeException();
            _bitmapHandle.YResolution = value;
            OnChanged(new RasterImageChangedEventArgs(RasterImageChangedFlags.Resolution));
         }
      }
      /// <summary>
      /// Gets or sets the output gamma to be applied to the painted palette. If the destination device is a CRT
      /// that has a gamma of 2.2, you want to set a paint gamma of 0.454 i.e (1/2.2). The valid range is 0 -> 1000
      /// within accuracy of 0.001.
      /// </summary>
      public virtual int PaintGamma
      {
         get
         {
            return (int)Ltdis.L_GetPaintGamma(_bitmapHandle);
         }
         set
         {
            // The native call's error is checked inside the try block. Even when it throws, events
            // are re-enabled and PaintParameters listeners are notified.
            DisableEvents();
            try
            {
               int result = Ltdis.L_SetPaintGamma(_bitmapHandle, (uint)value);
               Lterr.CheckError(result);
            }
            finally
            {
               EnableEvents();
               OnChanged(new RasterImageChangedEventArgs(RasterImageChangedFlags.PaintParameters));
            }
         }
      }
      /// <summary>
      /// Gets or sets the output contrast to be applied to the painted palette. If the image is too dark, you should set
      /// a contrast above 0, for example 20 -> 50. If the image is too light, set a contrast to 0 -> (-50).
      /// The valid range is (-255) -> 255.
      /// </summary>
      public virtual int PaintContrast
      {
         get
         {
            return Ltdis.L_GetPaintContrast(_bitmapHandle);
         }
         set
         {
            DisableEvents();
            try
            {
               int result = Ltdis.L_SetPaintContrast(_bitmapHandle, value);
               Lterr.CheckError(result);
            }
            finally
            {
               EnableEvents();
               OnChanged(new RasterImageChangedEventArgs(RasterImageChangedFlags.PaintParameters));
            }
         }
      }
      /// <summary>
      /// Gets or sets the output intensity to be applied to the painted palette. If the image is too dark or light
      /// you should set an intensity above 0, for example 20 -> 50.
      /// The valid range is (-255) -> 255.
      /// </summary>
      public virtual int PaintIntensity
      {
         get
         {
            return Ltdis.L_GetPaintIntensity(_bitmapHandle);
         }
         set
         {
            DisableEvents();
            try
            {
               int result = Ltdis.L_SetPaintIntensity(_bitmapHandle, value);
               Lterr.CheckError(result);
            }
            finally
            {
               EnableEvents();
               OnChanged(new RasterImageChangedEventArgs(RasterImageChangedFlags.PaintParameters));
            }
         }
      }

      #endregion
   
      #region Properties
      /// <summary>
      /// The total size used in bytes by the bitmap data instance. This includes the size of the
      /// bitmap structure, the palette entries, the image data (including the blank space at the end
      /// of the scan lines that do not end on a DWORD (32 bits) boundary), and the blank space at the
      /// end of the bitmap that do not have a multiple of 8 scan lines. When the bitmap data length
      /// is used to call L_SaveBitmap(FILE_LEAD, ...) it is often 54 bytes more than the size of the saved file.
      /// This is because the BMP file format has a different structure than the bitmap format handled by
      /// the LEADTOOLS library.
      /// </summary>
      public virtual int DataSize
      {
         get
         {
            // The value is the native size field cast to int.
            return (int)_bitmapHandle.Size;
         }
      }

      /// <summary>
      /// Indicates whether the bitmap memory was already allocated and this instance is just a
      /// wrapper around the existing instance
      /// </summary>
      public virtual bool IsAllocated
      {
         get
         {
            return _bitmapHandle.IsFlagged(BitmapHandle.FlagsMask.Allocated);
         }
      }

      /// <summary>
      /// Indicates whether the bitmap image data memory is stored in convetional memory block. 
      /// If this flag is present then the bitmap image data memory can be locked, unlocked, or 
      /// moved on the global heap. If this flag is not present, then the image data memory of 
      /// the bitmap is in some type of storage memory and the bitmap's memory handle value is 
      /// typecast to one of the L_STOR .. storage handles used by LEADTOOLS' storage manager 
      /// that allows for storage of large in-memory images. 
      /// </summary>
      public virtual bool IsConventionalMemory
      {
         get
         {
            return _bitmapHandle.IsFlagged(BitmapHandle.FlagsMask.ConventionalMemory); ;
         }
      }

      /// <summary>
      /// Indicates whether or not the bitmap data is compressed. To compress, decompress,
      /// convert, save and load bitmaps with compressed image data, see the L_SaveBitmap, 
      /// L_LoadBitmap, and L_ChangeBitmapCompression functions. 
      /// </summary>
      public virtual bool IsCompressed
      {
         get
         {
            return _bitmapHandle.IsFlagged(BitmapHandle.FlagsMask.Compressed);
         }
      }

      /// <summary>
      /// Indicates whether or not the bitmap data is super compressed. To compress, decompress,
      /// convert, save and load bitmaps with compressed image data, see the L_SaveBitmap, 
      /// L_LoadBitmap, and L_ChangeBitmapCompression functions.
      /// </summary>
      public virtual bool IsSuperCompressed
      {
         get
         {
            return _bitmapHandle.IsFlagged(BitmapHandle.FlagsMask.SuperCompressed);
         }
      }

      /// <summary>
      /// Indicates whether or not the bitmap image data memory is stored in a storage memory, 
      /// called disk-memory. For more information on in-memory and disk-based storage 
      /// functionality, see the L_AllocBitmap and L_AllocBitmapEx functions. 
      /// </summary>
      public virtual bool IsDiskMemory
      {
         get
         {
            return _bitmapHandle.IsFlagged(BitmapHandle.FlagsMask.DiskMemory);
         }
      }

      /// <summary>
      /// Indicates if the bitmap memory is organized in tiled format, defining the image 
      /// using a level-of-detail view architecture. 
      /// </summary>
      public virtual bool IsTiled
      {
         get
         {
            return _bitmapHandle.IsFlagged(BitmapHandle.FlagsMask.Tiled);
         }
      }

      /// <summary>
      /// Indicates if the bitmap is stored in a horizontal mirrored image. If the image is basic
      /// or rotated, then this flag indicates the image is stored in a vertical mirrored image.
      /// </summary>
      public virtual bool IsMirrored
      {
         get
         {
            return _bitmapHandle.IsFlagged(BitmapHandle.FlagsMask.Mirror);
         }
      }

      public virtual bool IsBasic
      {
         get
         {
            // The perspectives that keep rows horizontal, whether read from the top or from the
            // bottom.
            return ViewPerspective == RasterViewPerspective.TopLeft || ViewPerspective == RasterViewPerspective.BottomLeft;
         }
      }

      public virtual bool IsRotated
      {
         get
         {
            // The perspectives whose rows run vertically, where width and height swap on display.
            return ViewPerspective == RasterViewPerspective.RightTop
                || ViewPerspective == RasterViewPerspective.LeftBottom
                || ViewPerspective == RasterViewPerspective.LeftTop
                || ViewPerspective == RasterViewPerspective.RightBottom;
         }
      }

      public virtual bool IsFlipped
      {
         get
         {
            // The perspectives that mirror the image relative to its rotation.
            return ViewPerspective == RasterViewPerspective.BottomLeft
                || ViewPerspective == RasterViewPerspective.LeftTop
                || ViewPerspective == RasterViewPerspective.TopRight
                || ViewPerspective == RasterViewPerspective.RightBottom;
         }
      }

      public virtual bool IsGray
      {
         get
         {
            // The byte order value is compared as the raw unsigned field of the handle.
            return _bitmapHandle.Order == (uint)RasterByteOrder.Gray;
         }
      }
      #endregion

      #region Data access

      public virtual int GetRow(int row, byte[] buffer, int bufferIndex, int bufferCount)
      {
         GCHandle gcHandle = GCHandle.Alloc(buffer);
         try
         {
            unsafe
            {
               // The fixed statement pins the array for the native call. bufferIndex must lie
               // inside the buffer, or the indexer throws before any native call.
               fixed (byte* pBuffer = &(buffer[bufferIndex]))
               {
                  // The native call copies up to bufferCount bytes starting at
                  // buffer[bufferIndex]. The result is returned unchecked, as in SetRow.
                  int result = Ltkrn.L_GetBitmapRow(_bitmapHandle, new IntPtr(pBuffer), row, (uint)bufferCount);
                  return result;
               }
            }
         }
         finally
         {
            gcHandle.Free();
         }
      }

      public virtual int SetRow(int row, byte[] buffer, int bufferIndex, int bufferCount)
      {
         // Events stay suspended while the row is written. One Data notification is raised
         // afterwards, whatever the result code.
         DisableEvents();
         GCHandle gcHandle = GCHandle.Alloc(buffer);
         try
         {
            unsafe
            {
               fixed (byte* pBuffer = &(buffer[bufferIndex]))
               {
                  // The result code is returned to the caller unchecked. A negative value signals
                  // an error and no exception is thrown.
                  int result = Ltkrn.L_PutBitmapRow(_bitmapHandle, new IntPtr(pBuffer), row, (uint)bufferCount);
                  return result;
               }
            }
         }
         finally
         {
            gcHandle.Free();
            EnableEvents();
            OnChanged(new RasterImageChangedEventArgs(RasterImageChangedFlags.Data));
         }

      }

      public virtual int GetRowColumn(int row, int column, byte[] buffer, int bufferIndex, int bufferCount)
      {
         GCHandle gcHandle = GCHandle.Alloc(buffer);
         try
         {
            unsafe
            {
               fixed (byte* pBuffer = &(buffer[bufferIndex]))
               {
                  int result = Ltkrn.L_GetBitmapRowCol(_bitmapHandle, new IntPtr(pBuffer), row, column, (uint)bufferCount);
                  return result;
               }
            }
         }
         finally
         {
            gcHandle.Free();
         }
      }

      public virtual int SetRowColumn(int row, int column, byte[] buffer, int bufferIndex, int bufferCount)
      {
         DisableEvents();
         GCHandle gcHandle = GCHandle.Alloc(buffer);
         try
         {
            unsafe
            {
               fixed (byte* pBuffer = &(buffer[bufferIndex]))
               {
                  int result = Ltkrn.L_PutBitmapRowCol(_bitmapHandle, new IntPtr(pBuffer), row, column, (uint)bufferCount);
                  return result;
               }
            }
         }
         finally
         {
            gcHandle.Free();
            EnableEvents();
            OnChanged(new RasterImageChangedEventArgs(RasterImageChangedFlags.Data));
         }

      }

      #endregion

      #region Image changes

      /// <summary>
      /// Converts the image to the desired compression type.
      /// </summary>
      public virtual void ChangeCompression(RasterCompression compression)
      {
         DisableEvents();
         try
         {
            int result = Ltkrn.L_ChangeBitmapCompression(_bitmapHandle, (int)compression);
            Lterr.CheckError(result);
         }
         finally
         {
            EnableEvents();
            OnChanged(new RasterImageChangedEventArgs(RasterImageChangedFlags.Data));
         }
      }
      #endregion
   
      #region Data access

      public virtual System.Drawing.Color GetPixelColor(int row, int column)
      {
         uint clr = Ltkrn.L_GetPixelColor(_bitmapHandle, row, column);
         // The native color value is a 32-bit Win32 color and is converted to a managed Color
         // here.
         return Tools.ColorFromWin32((int)clr);
      }

      public virtual void SetPixelColor(int row, int column, System.Drawing.Color clr)
      {
         DisableEvents();
         try
         {
            // The Color is turned into its Win32 form before being passed to the native call.
            int result = Ltkrn.L_PutPixelColor(_bitmapHandle, row, column, (uint)Tools.ColorToWin32(clr));
            Lterr.CheckError(result);
         }
         finally
         {
            EnableEvents();
            OnChanged(new RasterImageChangedEventArgs(RasterImageChangedFlags.Data));
         }
      }

      public virtual byte[] GetPixelData(int row, int column)
      {
         // The length is the number of bytes the pixel's bits touch: the byte holding its last
         // bit, minus the bytes wholly before its first bit. At 24 bits per pixel, column 2 gives
         // (72+7)/8 - 48/8 = 9 - 6 = 3 bytes. At 4 bits per pixel, column 3 gives (16+7)/8 - 12/8
         // = 2 - 1 = 1 byte.
         int buffLen = ((column + 1) * BitsPerPixel + 7) / 8 - column * BitsPerPixel / 8;
         byte[] buff = new byte[buffLen];
         GCHandle gcHandle = GCHandle.Alloc(buff);
         try
         {
            unsafe
            {
               fixed (byte* pBuff = &(buff[0]))
               {
                  int result = Ltkrn.L_GetPixelData(_bitmapHandle, new IntPtr(pBuff), row, column, buffLen);
                  Lterr.CheckError(result);
                  return buff;
               }
            }
         }
         finally
         {
            gcHandle.Free();
         }
      }

      public unsafe void SetPixelData(int row, int column, byte[] data)
      {
         DisableEvents();
         GCHandle gcHandle = GCHandle.Alloc(data);
         try
         {
            fixed (byte* pData = &(data[0]))
            {
               int result = Ltkrn.L_PutPixelData(_bitmapHandle, new IntPtr(pData), row, column, data != null ? data.Length : 0);
               Lterr.CheckError(result);
            }
         }
         finally
         {
            gcHandle.Free();
            EnableEvents();
            OnChanged(new RasterImageChangedEventArgs(RasterImageChangedFlags.Data));
         }
      }
      #endregion
   
      #region View perspective
      public virtual void FlipViewPerspective(bool horizontal)
      {
         DisableEvents();
         try
         {
            int result;
            // A horizontal flip reverses the image left to right, while a vertical flip turns it
            // upside down. Both change only the view perspective.
            if (horizontal)
               result = Ltkrn.L_ReverseBitmapViewPerspective(_bitmapHandle);
            else
               result = Ltkrn.L_FlipBitmapViewPerspective(_bitmapHandle);

            Lterr.CheckError(result);
         }
         finally
         {
            EnableEvents();
            OnChanged(new RasterImageChangedEventArgs(RasterImageChangedFlags.ViewPerspective));
         }
      }

      public virtual void RotateViewPerspective(int degrees)
      {
         DisableEvents();
         try
         {

            // Any rotation the native call rejects surfaces as an exception from CheckError.
            int result = Ltkrn.L_RotateBitmapViewPerspective(_bitmapHandle, degrees);
            Lterr.CheckError(result);
         }
         finally
         {
            EnableEvents();
            OnChanged(new RasterImageChangedEventArgs(RasterImageChangedFlags.ViewPerspective));
         }
      }

      public virtual void ChangeViewPerspective(RasterViewPerspective viewPerspective)
      {
         DisableEvents();
         try
         {
            // With a null destination, the perspective is changed on this bitmap in place.
            int result = Ltkrn.L_ChangeBitmapViewPerspective(null, _bitmapHandle, (uint)BitmapHandle.SizeOf, (int)viewPerspective);
            Lterr.CheckError(result);
         }
         finally
         {
            EnableEvents();
            OnChanged(new RasterImageChangedEventArgs(RasterImageChangedFlags.ViewPerspective));
         }
      }
      #endregion

      #region PointFrom/To
      public virtual System.Drawing.Point PointFromImage(RasterViewPerspective viewPerspective, System.Drawing.Point pt)
      {
         int x = pt.X;
         int y = pt.Y;
         // The point is converted in place through ref arguments, and the input Point itself is
         // not changed.
         int result = Ltkrn.L_PointFromBitmap(_bitmapHandle, (int)viewPerspective, ref x, ref y);
         Lterr.CheckError(result);
         return new System.Drawing.Point(x, y);
      }

      public virtual System.Drawing.Point PointToImage(RasterViewPerspective viewPerspective, System.Drawing.Point pt)
      {
         int x = pt.X;
         int y = pt.Y;
         int result = Ltkrn.L_PointToBitmap(_bitmapHandle, (int)viewPerspective, ref x, ref y);
         Lterr.CheckError(result);
         return new System.Drawing.Point(x, y);
      }

      public virtual System.Drawing.Rectangle RectangleFromImage(RasterViewPerspective viewPerspective, System.Drawing.Rectangle rc)
      {
         Windows.RECT rect = new Windows.RECT();
         rect.left = rc.Left;
         rect.top = rc.Top;
         rect.right = rc.Right;
         rect.bottom = rc.Bottom;
         // The converted rectangle is read back from the same RECT structure that was passed in.
         int result = Ltkrn.L_RectFromBitmap(_bitmapHandle, (int)viewPerspective, rect);
         Lterr.CheckError(result);
         return System.Drawing.Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom);
      }

      public virtual System.Drawing.Rectangle RectangleToImage(RasterViewPerspective viewPerspective, System.Drawing.Rectangle rc)
      {
         Windows.RECT rect = Windows.RECT.FromRectangle(rc);
         int result = Ltkrn.L_RectToBitmap(_bitmapHandle, (int)viewPerspective, rect);
         Lterr.CheckError(result);
         return rect.ToRectangle();
      }
      #endregion
   
      #region Painting support

      public virtual void Paint(IntPtr hdc, System.Drawing.Rectangle src, System.Drawing.Rectangle srcClip,
                                System.Drawing.Rectangle dest, System.Drawing.Rectangle destClip, RasterPaintProperties paintProperties)
      {
         DisableEvents();
         try
         {
            // Both handles start as zero so the finally block and the restore step can tell
            // whether a palette was created and selected.
            IntPtr paintPalette = IntPtr.Zero;
            IntPtr hOriginalPalette = IntPtr.Zero;
            try
            {
               uint flags = Ltdis.L_GetDisplayMode();
               // The all-ones mask lets every display mode bit be replaced by the requested flags.
               // The previous mode is saved just above so it can be restored.
               Ltdis.L_SetDisplayMode(0xFFFFFFFF, (uint)paintProperties.PaintDisplayMode);

               // Paint palette stuff
               if (paintProperties.UsePaintPalette)
               {
                  paintPalette = Ltdis.L_CreatePaintPalette(hdc, _bitmapHandle);
                  // A zero handle means no paint palette is needed or available, and painting goes
                  // ahead with the device context's current palette.
                  if (paintPalette != IntPtr.Zero)
                  {
                     hOriginalPalette = Windows.SelectPalette(hdc, paintPalette, false);
                     Windows.RealizePalette(hdc);
                  }
               }

               Windows.RECT rectSrc = Windows.RECT.FromRectangle(src);
               Windows.RECT rectSrcClip = Windows.RECT.FromRectangle(srcClip);
               Windows.RECT rectDst = Windows.RECT.FromRectangle(dest);
               Windows.RECT rectDstClip = Windows.RECT.FromRectangle(destClip);

               int result = Ltdis.L_PaintDC(hdc, _bitmapHandle, rectSrc, rectSrcClip, rectDst, rectDstClip,
                                            (uint)paintProperties.RasterOperation);

               // The original palette is selected back into the device context before the paint
               // palette is deleted below. This way the palette object is no longer selected when
               // DeleteObject runs.
               if (paintPalette != IntPtr.Zero)
               {
                  if (hOriginalPalette != IntPtr.Zero)
                     Windows.SelectPalette(hdc, hOriginalPalette, false);
               }
               // The display mode is put back before the paint result is checked, so a failed
               // paint does not leave the global display mode changed for later callers.
               Ltdis.L_SetDisplayMode(0xFFFFFFFF, flags);
               Lterr.CheckError(result);
            }
            finally
            {
               // The created paint palette is released on every path, including when painting or
               // palette selection throws.
               if (paintPalette != IntPtr.Zero)
                  Windows.DeleteObject(paintPalette);
            }
         }
         finally
         {
            EnableEvents();
         }
      }

      public virtual void Paint(System.Windows.Forms.Control ctrl, System.Drawing.Rectangle src, System.Drawing.Rectangle srcClip,
                                System.Drawing.Rectangle dest, System.Drawing.Rectangle destClip, RasterPaintProperties paintProperties)
      {
         // Windows CE doesnot allow pinvoking into GetDC, we need to set focus onto the control first to get
         // HDC, then restore the original focus after that.
         IntPtr hwndFocus = Windows.GetFocus();
         bool restoreFocus = false;
         if (!ctrl.Focused)
         {
            // Give the focus to the control
            ctrl.Focus();
            restoreFocus = true;
         }
         IntPtr hwndFocus2 = Windows.GetFocus();

         // Get the HDC
         IntPtr hdc = Windows.GetDC(hwndFocus2);
         try
         {
            Paint(hdc, src, srcClip, dest, destClip, paintProperties);
         }
         finally
         {
            // The device context is released before focus is handed back, and focus is restored
            // only if this method moved it.
            Windows.ReleaseDC(hwndFocus2, hdc);

            if (restoreFocus)
               Windows.SetFocus(hwndFocus);
         }
      }

      public virtual void Paint(System.Drawing.Graphics graphics, System.Drawing.Rectangle src, System.Drawing.Rectangle srcClip,
                                System.Drawing.Rectangle dest, System.Drawing.Rectangle destClip, RasterPaintProperties paintProperties)
      {
         IntPtr hdc = graphics.GetHdc();
         try
         {
            Paint(hdc, src, srcClip, dest, destClip, paintProperties);
         }
         finally
         {
            // The HDC is released only if one was obtained, and it must be released before the
            // Graphics object is drawn on again.
            if (hdc != IntPtr.Zero)
               graphics.ReleaseHdc(hdc);
         }
      }
      #endregion
   
      private RasterImageFormat _originalFormat;
      /// <summary>
      /// If the image was loaded from file, this will return the original
      /// file format as enum. Otherise this will return RasterImageFormat.Unknown
      /// </summary>
      public virtual RasterImageFormat OriginalFormat
      {
         get
         {
            return _originalFormat;
         }
         set
         {
            _originalFormat = value;
         }
      }

      #region Constructor

      public RasterImage
            (RasterMemoryFlags flags, int width, int height, 
              int bitsPerPixel, RasterByteOrder order, 
              RasterViewPerspective viewPerspective,
              System.Drawing.Color[] palette, Byte[] userData)
      {
         // The palette and user data are converted to native memory blocks that exist only for
         // this call. The finally block frees them whatever the result.
         BitmapHandle hbmCopy = new BitmapHandle();
         IntPtr hPalette = Tools.ColorsToPalettePtr(palette);
         IntPtr hUserData = Tools.ByteArrayToPtr(userData);
         try
         {
            int result = Ltkrn.L_CreateBitmap(hbmCopy, (uint)BitmapHandle.SizeOf,
               (uint)flags, (uint)width, (uint)height, (uint)bitsPerPixel,
               (uint)order, hPalette, (uint)viewPerspective, 
               hUserData, 
               (uint)(hUserData != IntPtr.Zero ? userData.Length : 0));
            
            Lterr.CheckError(result);

            // The wrapper is initialized only after the bitmap is created. On failure, CheckError
            // throws and the object never holds a handle.
            Initialize(hbmCopy);
         }
         finally
         {
            if (hPalette != IntPtr.Zero)
               Windows.LocalFree(hPalette);
            if (hUserData != IntPtr.Zero)
               Windows.LocalFree(hUserData);
         }
      }
      #endregion
   }
   public class RasterImageChangedEventArgs : System.EventArgs
   {
      private RasterImageChangedFlags _flags;

      public RasterImageChangedEventArgs(RasterImageChangedFlags flags)
      {
         _flags = flags;
      }
      public RasterImageChangedFlags Flags
      {
         get
         {
            return _flags;
         }
      }
   }

   public struct RasterPaintProperties
   {
      /// <summary>
      /// These are the standard Windows raster operation codes used with BitBlt. The chosen one is
      /// passed to painting unchanged.
      /// </summary>
      public static readonly int SourceCopy = 0x00CC0020;      /* dest = source                   */
      public static readonly int SourcePaint = 0x00EE0086;      /* dest = source OR dest           */
      public static readonly int SourceAnd = 0x008800C6;      /* dest = source AND dest          */
      public static readonly int SourceInvert = 0x00660046;      /* dest = source XOR dest          */
      public static readonly int SourceErase = 0x00440328;      /* dest = source AND (NOT dest )   */
      public static readonly int NotSourceCopy = 0x00330008;      /* dest = (NOT source)             */
      public static readonly int NotSourceErase = 0x001100A6;      /* dest = (NOT src) AND (NOT dest) */
      public static readonly int MergeCopy = 0x00C000CA;      /* dest = (source AND pattern)     */
      public static readonly int MergePaint = 0x00BB0226;      /* dest = (NOT source) OR dest     */
      public static readonly int PatternCopy = 0x00F00021;      /* dest = pattern                  */
      public static readonly int PatternPaint = 0x00FB0A09;      /* dest = DPSnoo                   */
      public static readonly int PatternInvert = 0x005A0049;      /* dest = pattern XOR dest         */
      public static readonly int DestinationInvert = 0x00550009;  /* dest = (NOT dest)               */
      public static readonly int Blackness = 0x00000042;      /* dest = BLACK                    */
      public static readonly int Whiteness = 0x00FF0062;     /* dest = WHITE                    */

      private int _rasterOperation;
      private bool _usePaintPalette;
      private RasterPaintDisplayModeFlags _paintDisplayMode;

      public static RasterPaintProperties Default
      {
         get
         {
            // Default uses SourceCopy and the paint palette, with no extra display mode flags. A
            // parameterless struct would give raster operation 0 and no palette.
            return new RasterPaintProperties(0);
         }
      }

      /// <summary>
      /// The argument only exists to tell this constructor apart from the struct's implicit
      /// parameterless one.
      /// </summary>
      private RasterPaintProperties(int dummy)
      {
         _rasterOperation = SourceCopy;
         _usePaintPalette = true;
         _paintDisplayMode = RasterPaintDisplayModeFlags.None;
      }

      public int RasterOperation
      {
         get
         {
            return _rasterOperation;
         }
         set
         {
            _rasterOperation = value;
         }
      }
      public bool UsePaintPalette
      {
         get
         {
            return _usePaintPalette;
         }
         set
         {
            _usePaintPalette = value;
         }
      }
      public RasterPaintDisplayModeFlags PaintDisplayMode
      {
         get
         {
            return _paintDisplayMode;
         }
         set
         {
            _paintDisplayMode = value;
         }
      }
   }
}
