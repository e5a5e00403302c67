namespace Leadtools.Codecs
{
   /// <summary>
   /// Quality factor values.
   /// </summary>
   public enum CodecsAbcQualityFactor : int
   {
      /// <summary>
      /// Lossless. If the original image has a black border, it will be removed. The best performance method; result data size depends on various characteristics of the original image. Generally, works better for images with small groups of solid colors. Also, color palettes are often suitable for bitmaps with color data, line graphics, color contrast and sparse objects.
      /// </summary>
      Lossless = 0,
      /// <summary>
      /// Virtually lossless (40% reduction). Parameter settings are generally invisible to the human eye. It is not truly lossless because it produces some artifacts in the subject matter. Visually lossless with no pixel data loss. This is the most suitable level for general images. Pseudo-transparent image data works well with the color-mapping palette for most such data.
      /// </summary>
      VirtualLossless = 1,
      /// <summary>
      /// Removes 1-pixel black border (if one exists): 25% reduction.
      /// </summary>
      RemoveBorder = 2,
      /// <summary>
      /// Enhances sharpness and light/dark contrast of edges: 36% reduction.
      /// </summary>
      Enhance = 3,
      /// <summary>
      /// Default ABC format setting, used if the user has not changed the quality factor through the API or the Quality Factor Options dialog box: 50% reduction.
      /// </summary>
      Modified1 = 4,
      /// <summary>
      /// Slightly more compression than the Default (Modified1) setting with slightly faster performance: 53% reduction.
      /// </summary>
      Modified1Fast = 5,
      /// <summary>
      /// JPEG-like quantization (converts image to YCbCr format): 71% reduction.
      /// </summary>
      Modified2 = 6,
      /// <summary>
      /// Slightly more compression than JPEG-like quantization (Modified2) with slightly faster performance: 74% reduction.
      /// </summary>
      Modified2Fast = 7,
      /// <summary>
      /// JPEG-like quantization at double Q level from JPEG 2, useful for archiving images with fine details: 86% reduction.
      /// </summary>
      Modified3 = 8,
      /// <summary>
      /// Slightly more compression than the Modified3 setting with slightly faster performance: 91% reduction.
      /// </summary>
      Modified3Fast = 9
   }
}
