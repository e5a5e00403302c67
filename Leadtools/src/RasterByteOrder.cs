namespace Leadtools
{
   /// <summary>
   /// Order of the color components of image data.
   /// </summary>
   public enum RasterByteOrder : int
   {
      Rgb = 0,
      Bgr = 1,
      Gray = 2,
      /// <summary>
      /// Romm is 5, which matches CodecsLoadByteOrder.Romm. Values 3 and 4 are unused.
      /// </summary>
      Romm = 5,
   }
}
