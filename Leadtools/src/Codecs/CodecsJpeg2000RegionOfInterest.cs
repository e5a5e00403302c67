namespace Leadtools.Codecs
{
   /// <summary>
   /// The ROI Handling of Jpeg 2000 codec.
   /// </summary>
   public enum CodecsJpeg2000RegionOfInterest : int
   {
      /// <summary>
      /// Use image region of interest.
      /// </summary>
      UseLeadRegion = 0,
      /// <summary>
      /// Use option region of interest.
      /// </summary>
      UseOptionRectangle = 1
   }
}
