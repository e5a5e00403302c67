using System;

namespace Leadtools
{
   /// <summary>
   /// Describes which parts of an image have changed.
   /// </summary>
   [Flags]
   public enum RasterImageChangedFlags : int
   {
      None = 0,
      Data = 1,
      Size = 2,
      BitsPerPixel = 4,
      ViewPerspective = 8,
      Order = 16,
      Palette = 32,
      /// <summary>
      /// Value 64 has no member. Resolution skips straight to 128.
      /// </summary>
      Resolution = 128,
      PaintParameters = 256,
   }
}
