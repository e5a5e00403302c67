using System;
using System.Runtime.InteropServices;

namespace Leadtools.ImageProcessing
{
   /// <summary>
   /// <see cref="ColorResolutionCommand"/> mode.
   /// </summary>
   public enum ColorResolutionCommandMode : int
   {
      /// <summary>
      /// Perform in-place conversion if possible, otherwise clone the image.
      /// </summary>
      InPlace = 0,
      /// <summary>
      /// Create a new image.
      /// </summary>
      CreateDestinationImage = 1,
   }

   /// <summary>
   /// <see cref="ColorResolutionCommand"/> palette flags.
   /// </summary>
   [Flags]
   public enum ColorResolutionCommandPaletteFlags : int
   {
      /// <summary>
      /// No flags.
      /// </summary>
      None = 0,
      /// <summary>
      /// Produce a standard MAC, VGA, or VGA stretched palette based on the value of the BitsPerPixel parameter. The FIXEDPALETTE flag is ignored if UsePalette is not 0.
      /// </summary>
      Fixed = 1,
      /// <summary>
      /// Optimize palette based on actual colors used in image.
      /// </summary>
      Optimized = 2,
      /// <summary>
      /// Optimize palette based on theoretical colors used in image.
      /// </summary>
      Identity = 8,
      /// <summary>
      /// Use a user defined palette. When set, UsePalette should contain a pointer to a valid user defined <see cref="RasterPalette"/>. When set, this flag has priority over all other palette creation flags.
      /// </summary>
      UsePalette = 16,
      /// <summary>
      /// Produce a Netscape palette. When set, this flag has priority over the other palette creation flags, with the exception of the USERPALETTE flag.
      /// </summary>
      Netscape = 64,
      /// <summary>
      /// When quantizing down from 24-bit, this uses a slightly better but much slower match than the LRU method. (This seems to work only 75% of the time for small color widths.)
      /// </summary>
      SlowMatch = 512,
      /// <summary>
      /// This flag skew the optimized palette to favor pure colors. By default, the optimized palette allocates more memory for intensity of colors what includes brown and dark shades. In many images, these colors are most likely background texture and they should not be favored.
      /// </summary>
      FavorPureColors = 1024
   }
}
