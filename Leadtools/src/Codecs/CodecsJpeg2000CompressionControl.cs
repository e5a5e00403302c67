namespace Leadtools.Codecs
{
   /// <summary>
   /// JPEG 2000 compression codes.
   /// </summary>
   public enum CodecsJpeg2000CompressionControl : int
   {
      /// <summary>
      /// Loss-less compression.
      /// </summary>
      Lossless = 0,
      /// <summary>
      /// Ratio control.
      /// </summary>
      Ratio = 1,
      /// <summary>
      /// Target size control.
      /// </summary>
      TargetSize = 2,
      /// <summary>
      /// Quality factor control.
      /// </summary>
      QualityFactor = 3
   }
}
