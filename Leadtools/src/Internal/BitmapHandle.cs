using System;
using System.Runtime.InteropServices;

namespace Leadtools.Internal
{
   /// <summary>
   /// The bitmap descriptor the native kernel allocates, fills and frees: size, pixel layout,
   /// palette, resolution, paint settings and state flags. The pixel data itself stays in native
   /// memory at Data.
   /// </summary>
   [StructLayout(LayoutKind.Sequential)]
   internal class BitmapHandle
   {
      /// <summary>
      /// State bits kept in Flags.
      /// </summary>
      [Flags]
      public enum FlagsMask : uint
      {
         Allocated = 0x0001,
         ConventionalMemory = 0x0002,
         Compressed = 0x0004,
         SuperCompressed = 0x0008,
         DiskMemory = 0x0010,
         Tiled = 0x0020,
         Mirror = 0x0040,
      }

      /// <summary>
      /// The marshaled size, passed as the structure size to every native call that takes a
      /// bitmap.
      /// </summary>
      public static readonly uint SizeOf = (uint)Marshal.SizeOf(typeof(BitmapHandle));

      public uint StructSize = SizeOf;
      public IntPtr Data;
      public int Width;
      public int Height;
      public int BitsPerPixel;
      public uint BytesPerLine;
      public uint Size;
      public int ViewPerspective;
      public uint Order;
      public IntPtr pPalette;
      public int XResolution;
      public int YResolution;
      public uint PaintGamma;
      public int PaintContrast;
      public int PaintIntensity;
      public uint Flags;

      public bool IsFlagged(FlagsMask mask)
      {
         return (Flags & (uint)mask) == (uint)mask;
      }
   }
}
