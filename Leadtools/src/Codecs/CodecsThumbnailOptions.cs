/*
 * Holds thumbnail settings for a native THUMBOPTIONS record and produces that record on demand.
 * Size, bit depth and the yes/no settings live directly in the record, with the yes/no settings
 * stored as 1 or 0. Byte order, dithering method and palette flags are kept in separate fields,
 * and GetFlags packs them into the record's uCRFlags only when ThumbOptions is read. The starting
 * values come from the private constructor reached through Default.
 */
using System.Drawing;
using Leadtools;
using Leadtools.ImageProcessing;

namespace Leadtools.Codecs
{
   public struct CodecsThumbnailOptions
   {
      /// <summary>
      /// Byte order uses separate bits. The dithering methods are consecutive values in the
      /// 0x000F0000 range, so only one method fits at a time.
      /// </summary>
      const uint CRF_BYTEORDERBGR = 0x00000004;
      const uint CRF_BYTEORDERGRAY = 0x00000080;
      const uint CRF_BYTEORDERROMM = 0x00000800;
      const uint CRF_FLOYDSTEINBERG = 0x00010000;
      const uint CRF_STUCKI = 0x00020000;
      const uint CRF_BURKES = 0x00030000;
      const uint CRF_SIERRA = 0x00040000;
      const uint CRF_STEVENSONARCE = 0x00050000;
      const uint CRF_JARVIS = 0x00060000;
      const uint CRF_ORDERED = 0x00070000;
      const uint CRF_CLUSTER = 0x00080000;

      Ltfil.THUMBOPTIONS _thumbOptions;
      RasterByteOrder _order;
      RasterDitheringMethod _ditheringMethod;
      ColorResolutionCommandPaletteFlags _paletteFlags;

      /// <summary>
      /// The int argument only selects this constructor. A struct made any other way does not run
      /// it, so Default is how callers get these starting values (80 by 80, 24 bits, aspect kept,
      /// stamp loaded, BGR order, no dithering).
      /// </summary>
      CodecsThumbnailOptions (int dummy)
      {
         _thumbOptions = new Ltfil.THUMBOPTIONS();
         _thumbOptions.nWidth = 80;
         _thumbOptions.nHeight = 80;
         _thumbOptions.nBits = 24;
         // Set to 0 here because ThumbOptions rebuilds it from Order, DitheringMethod and
         // PaletteFlags on every read.
         _thumbOptions.uCRFlags = 0;
         _thumbOptions.bMaintainAspect = 1;
         _thumbOptions.bForceSize = 0;
         _thumbOptions.crBackColor = 0;
         _thumbOptions.bLoadStamp = 1;
         _thumbOptions.bResample = 0;
         _order = RasterByteOrder.Bgr;
         _ditheringMethod = RasterDitheringMethod.None;
         _paletteFlags = ColorResolutionCommandPaletteFlags.None;
      }

      internal Ltfil.THUMBOPTIONS ThumbOptions
      {
         get
         {
            // Refreshes uCRFlags before handing out the record, so the record reflects the current
            // enum properties.
            _thumbOptions.uCRFlags = GetFlags();
            return _thumbOptions;
         }
      }

      uint GetFlags()
      {
         // Example: Order Gray with DitheringMethod Stucki and no palette flags gives 0x80 |
         // 0x20000 = 0x00020080. Rgb, None and any value not listed add no bits.
         uint f = 0;
         switch (Order)
         {
            case RasterByteOrder.Bgr:
               f |= CRF_BYTEORDERBGR;
               break;
            case RasterByteOrder.Rgb:
               break;
            case RasterByteOrder.Gray:
               f |= CRF_BYTEORDERGRAY;
               break;
            case RasterByteOrder.Romm:
               f |= CRF_BYTEORDERROMM;
               break;
         }
         switch (DitheringMethod)
         {
            case RasterDitheringMethod.None:
               break;
            case RasterDitheringMethod.FloydStein:
               f |= CRF_FLOYDSTEINBERG;
               break;
            case RasterDitheringMethod.Stucki:
               f |= CRF_STUCKI;
               break;
            case RasterDitheringMethod.Burkes:
               f |= CRF_BURKES;
               break;
            case RasterDitheringMethod.Sierra:
               f |= CRF_SIERRA;
               break;
            case RasterDitheringMethod.StevensonArce:
               f |= CRF_STEVENSONARCE;
               break;
            case RasterDitheringMethod.Jarvis:
               f |= CRF_JARVIS;
               break;
            case RasterDitheringMethod.Ordered:
               f |= CRF_ORDERED;
               break;
            case RasterDitheringMethod.Clustered:
               f |= CRF_CLUSTER;
               break;
         }
         // The enum value is ORed in unchanged, so it shares the same word with the order and
         // dithering bits.
         f |= (uint)PaletteFlags;
         return f;
      }

      public static CodecsThumbnailOptions Default
      {
         get { return new CodecsThumbnailOptions(0); }
      }

      /// <summary>
      /// Width and Height are stored as given, with no range check.
      /// </summary>
      public int Width
      {
         get { return _thumbOptions.nWidth; }
         set { _thumbOptions.nWidth = value; }
      }

      public int Height
      {
         get { return _thumbOptions.nHeight; }
         set { _thumbOptions.nHeight = value; }
      }

      public int BitsPerPixel
      {
         get { return _thumbOptions.nBits; }
         set { _thumbOptions.nBits = value; }
      }

      public RasterByteOrder Order
      {
         get { return _order; }
         set { _order = value; }
      }

      public RasterDitheringMethod DitheringMethod
      {
         get { return _ditheringMethod; }
         set { _ditheringMethod = value; }
      }

      public ColorResolutionCommandPaletteFlags PaletteFlags
      {
         get { return _paletteFlags; }
         set { _paletteFlags = value; }
      }

      public bool MaintainAspectRatio
      {
         get { return _thumbOptions.bMaintainAspect != 0; }
         // The getters treat any nonzero stored value as true.
         set { _thumbOptions.bMaintainAspect = value ? 1 : 0; }
      }

      public bool ForceSize
      {
         get { return _thumbOptions.bForceSize != 0; }
         set { _thumbOptions.bForceSize = value ? 1 : 0; }
      }

      public Color BackColor
      {
         // The record keeps the color as an unsigned Win32 value, and the casts to and from int
         // let Tools do the conversion.
         get { return Tools.ColorFromWin32((int)_thumbOptions.crBackColor); }
         set { _thumbOptions.crBackColor = (uint)Tools.ColorToWin32(value); }
      }

      public bool LoadStamp
      {
         get { return _thumbOptions.bLoadStamp != 0; }
         set { _thumbOptions.bLoadStamp = value ? 1 : 0; }
      }

      public bool Resample
      {
         get { return _thumbOptions.bResample != 0; }
         set { _thumbOptions.bResample = value ? 1 : 0; }
      }

   }
}
