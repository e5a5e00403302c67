/*
 * Defines painting options as combinable bit flags, where each value after None takes its own
 * single bit, from 1 through 1024.
 */
using System;

namespace Leadtools
{
   /// <summary>
   /// Options for painting an image.
   /// </summary>
   [Flags]
   public enum RasterPaintDisplayModeFlags : int
   {
      None = 0,
      OrderedDither = 1,
      FastPaint = 2,
      IndexedPaint = 4,
      DitheredPaint = 8,
      ScaleToGray = 16,
      HalftonePrint = 32,
      FavorBlack = 64,
      FixedPalette = 128,
      NetscapePalette = 256,
      Resample = 512,
      Bicubic = 1024,
   }
}
