using System;

namespace Leadtools
{
   /// <summary>
   /// Memory allocation options for image data.
   /// </summary>
   [Flags]
   public enum RasterMemoryFlags : int
   {
      None = 0,
      Conventional = 1,
      User = 2,
      /// <summary>
      /// Tiled and NoTiled are separate bits, so both can be set together.
      /// </summary>
      Tiled = 4,
      NoTiled = 8,
      Disk = 128,
      NoDisk = 256,
      Compressed = 512,
      SuperCompressed = 1024,
   }
}
