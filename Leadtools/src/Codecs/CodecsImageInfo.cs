/*
 * Wraps a FileInfo record that describes one image file and turns its raw fields into typed
 * read-only properties. Numeric fields are cast to enums, and yes/no facts are read from the
 * record's Flags bit mask through IsFlagged. The constructor also builds four small format views
 * (GIF, JPEG, TIFF, fax). Each keeps a reference back to this object and reads the same FileInfo
 * and flags through it. The palette is the one value held apart from FileInfo, and it is set
 * through SetPalette.
 */
using System;
using System.Drawing;
using Leadtools;
using Leadtools.ImageProcessing;

namespace Leadtools.Codecs
{
   public class CodecsImageInfo
   {
      FileInfo _fileInfo;
      CodecsGifImageInfo _gif;
      CodecsJpegImageInfo _jpeg;
      CodecsTiffImageInfo _tiff;
      CodecsFaxImageInfo _fax;
      Color[] _palette;

      internal FileInfo FileInfo
      {
         get { return _fileInfo; }
      }

      internal CodecsImageInfo(FileInfo fi)
      {
         _fileInfo = fi;
         RasterImageFormat f = (RasterImageFormat)_fileInfo.Format;
         _gif = new CodecsGifImageInfo(this);
         _jpeg = new CodecsJpegImageInfo(this);
         _tiff = new CodecsTiffImageInfo(this);
         _fax = new CodecsFaxImageInfo(this);
      }

      internal bool IsFlagged(Ltfil.ImageInfoFlags flag)
      {
         // True only when every bit of flag is set in Flags. A multi-bit flag needs all of its
         // bits, and a zero flag always yields true.
         return ((_fileInfo.Flags & (long)flag) == (long)flag);
      }

      public RasterImageFormat Format
      {
         get { return (RasterImageFormat)_fileInfo.Format; }
      }

      public string Name
      {
         get { return _fileInfo.Name; }
      }

      public int Width
      {
         get { return _fileInfo.Width; }
      }

      public int Height
      {
         get { return _fileInfo.Height; }
      }

      public int BitsPerPixel
      {
         get { return _fileInfo.BitsPerPixel; }
      }

      public int BytesPerLine
      {
         // Rounds the row size up to a multiple of 4 bytes. For example, Width 10 at 24 bits gives
         // 240 bits, (240+31)>>3 = 33, and 33 & ~3 = 32 bytes. The product is computed in int, so
         // a very large width times bit depth overflows.
         get { return ( ((Width * BitsPerPixel + 31) >> 3) & ~3); }
      }

      public long SizeDisk
      {
         get { return _fileInfo.SizeDisk; }
      }

      public int SizeMemory
      {
         get { return _fileInfo.SizeMemory; }
      }

      public string Compression
      {
         get { return _fileInfo.Compression; }
      }

      public RasterViewPerspective ViewPerspective
      {
         get { return (RasterViewPerspective)_fileInfo.ViewPerspective; }
      }

      public RasterByteOrder Order
      {
         get { return (RasterByteOrder)_fileInfo.Order; }
      }

      public int PageNumber
      {
         get { return _fileInfo.PageNumber; }
      }

      public int TotalPages
      {
         get { return _fileInfo.TotalPages; }
      }

      public bool HasResolution
      {
         // XResolution and YResolution do not check this flag themselves.
         get { return !IsFlagged(Ltfil.ImageInfoFlags.FILEINFO_NO_RESOLUTION); }
      }

      public int XResolution
      {
         get { return _fileInfo.XResolution; }
      }

      public int YResolution
      {
         get { return _fileInfo.YResolution; }
      }

      public bool IsRotated
      {
         get { return IsFlagged(Ltfil.ImageInfoFlags.FILEINFO_ROTATED); }
      }

      public Color[] Palette
      {
         // Returns the stored array itself, not a copy, and is null until SetPalette receives a
         // non-null array.
         get { return _palette; }
      }

      internal void SetPalette(Color[] palette)
      {
         // Cloning means later changes to the caller's own array do not reach this object. Passing
         // null clears the palette.
         if (palette != null) _palette = palette.Clone() as Color[];
         else _palette = null;
      }

      public CodecsGifImageInfo Gif
      {
         get { return _gif; }
      }

      public CodecsFaxImageInfo Fax
      {
         get { return _fax; }
      }

      public CodecsJpegImageInfo Jpeg
      {
         get { return _jpeg; }
      }

      public CodecsTiffImageInfo Tiff
      {
         get { return _tiff; }
      }

   }

   /// <summary>
   /// Reports a GIF file's global animation settings. The Has... properties read flags, while the
   /// matching value properties read FileInfo fields without consulting those flags.
   /// </summary>
   public class CodecsGifImageInfo
   {

      CodecsImageInfo _owner;
      internal CodecsGifImageInfo(CodecsImageInfo owner)
      {
         _owner = owner;
      }

      public bool HasAnimationLoop
      {
         get { return _owner.IsFlagged(Ltfil.ImageInfoFlags.FILEINFO_HAS_GLOBALLOOP); }
      }

      public int AnimationLoop
      {
         get { return _owner.FileInfo.GlobalLoop; }
      }

      public int AnimationWidth
      {
         get { return _owner.FileInfo.GlobalWidth; }
      }

      public int AnimationHeight
      {
         get { return _owner.FileInfo.GlobalHeight; }
      }

      public bool HasAnimationBackground
      {
         get { return _owner.IsFlagged(Ltfil.ImageInfoFlags.FILEINFO_HAS_GLOBALBACKGROUND); }
      }

      public Color AnimationBackground
      {
         get { return Tools.ColorFromWin32(_owner.FileInfo.GlobalBackground); }
            
      }

      public bool HasAnimationPalette
      {
         get { return _owner.IsFlagged(Ltfil.ImageInfoFlags.FILEINFO_HAS_GLOBALPALETTE); }
      }

      public Color[] AnimationPalette
      {
         // Converts the record's GlobalPalette on every read rather than caching the result.
         get { return Tools.PaletteToColors(_owner.FileInfo.GlobalPalette); }
      }

      public bool IsInterlaced { get { return _owner.IsFlagged(Ltfil.ImageInfoFlags.FILEINFO_INTERLACED); } }
   }

   public class CodecsFaxImageInfo
   {
      CodecsImageInfo _owner;
      internal CodecsFaxImageInfo(CodecsImageInfo owner)
      {
         _owner = owner;
      }

      public bool IsCompressed { get { return _owner.IsFlagged(Ltfil.ImageInfoFlags.FILEINFO_COMPRESSED);  } }
   }

   public class CodecsTiffImageInfo
   {
      CodecsImageInfo _owner;
      internal CodecsTiffImageInfo(CodecsImageInfo owner)
      {
         _owner = owner;
      }

      public bool HasNoPalette { get { return _owner.IsFlagged(Ltfil.ImageInfoFlags.FILEINFO_NOPALETTE); } }

      public bool IsImageFileDirectoryOffsetValid { get { return _owner.IsFlagged(Ltfil.ImageInfoFlags.FILEINFO_IFDVALID); } }

      /// <summary>
      /// Returns the Ifd field without checking the FILEINFO_IFDVALID flag that
      /// IsImageFileDirectoryOffsetValid reads.
      /// </summary>
      public long ImageFileDirectoryOffset { get { return _owner.FileInfo.Ifd; } }
   }

   public class CodecsJpegImageInfo
   {
      CodecsImageInfo _owner;
      internal CodecsJpegImageInfo(CodecsImageInfo owner)
      {
         _owner = owner;
      }

      public bool IsProgressive { get { return _owner.IsFlagged(Ltfil.ImageInfoFlags.FILEINFO_PROGRESSIVE); } }

      public bool IsLossless { get { return _owner.IsFlagged(Ltfil.ImageInfoFlags.FILEINFO_LOSSLESSJPEG); } }

      public bool HasStamp { get { return _owner.IsFlagged(Ltfil.ImageInfoFlags.FILEINFO_HAS_STAMP); } }
   }

}
