namespace Leadtools.Codecs
{
   /// <summary>
   /// Quality factor values.
   /// </summary>
   public enum CodecsCmpQualityFactorPredefined : int
   {      
      /// <summary>
      /// Perfect quality with 2:1 compression ratio.
      /// </summary>
      PerfectQuality1 = -1,
      /// <summary>
      /// Perfect quality with 3:1 compression ratio.
      /// </summary>
      PerfectQuality2 = -2,
      /// <summary>
      /// Super quality with 7.5:1 compression ratio.
      /// </summary>
      SuperQuality = -3,
      /// <summary>
      /// Very high quality with 10:1 compression ratio.
      /// </summary>
      Quality = -4,
      /// <summary>
      /// High quality with 13:1 compression ratio.
      /// </summary>
      QualityAndSize = -5,
      /// <summary>
      /// Sharp/readability and small size with 15:1 compression ratio.
      /// </summary>
      Sharp = -6,
      /// <summary>
      /// Less tiling with 17:1 compression ratio.
      /// </summary>
      LessTiling = -7,
      /// <summary>
      /// Maximum quality with 25:1 compression ratio.
      /// </summary>
      MaximumQuality = -8,
      /// <summary>
      /// Maximum compression with 35:1 compression ratio.
      /// </summary>
      MaximumCompression = -9,
      /// <summary>
      /// User defined with quality factor values.
      /// </summary>
      Custom = -100
   }
}
