namespace Leadtools
{
   /// <summary>
   /// Compression used to keep image data in memory.
   /// </summary>
   public enum RasterCompression : int
   {
      /// <summary>
      /// None is zero, so a default-initialized value means no compression.
      /// </summary>
      None = 0,
      Rle = 1,
      Super = 2,
   }
}
