using System;

namespace Leadtools
{
   /// <summary>
   /// Options for resizing an image.
   /// </summary>
   [Flags]
   public enum RasterSizeFlags : int
   {
      /// <summary>
      /// Normal is zero. Test for it by equality, because masking with zero always yields zero.
      /// </summary>
      Normal = 0,
      FavorBlack = 1,
      Resample = 2,
      Bicubic = 4,
   }
}
