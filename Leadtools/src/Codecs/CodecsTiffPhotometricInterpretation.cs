namespace Leadtools.Codecs
{
   /// <summary>
   /// TIFF Photometric Interpretation.
   /// </summary>
   public enum CodecsTiffPhotometricInterpretation : int
   {
      /// <summary>
      /// Dark pixels (bits) represent high values (ie, white zero)
      /// </summary>
      MinimumIsWhite = 0,
      /// <summary>
      /// Dark pixels (bits) represent low values (ie, black zero)
      /// </summary>
      MinimumIsBlack = 1,
      /// <summary>
      /// Hold red, green, and blue
      /// </summary>
      Rgb = 2,
      /// <summary>
      /// Color palette is used
      /// </summary>
      Palette = 3,
      /// <summary>
      /// Is a mask-holding set of pixels
      /// </summary>
      Mask = 4,
      /// <summary>
      /// Is a separate-colored (usually CMYK) array of bits
      /// </summary>
      Separated = 5,
      /// <summary>
      /// Is a encoded color
      /// </summary>
      YcbCr = 6,
      /// <summary>
      /// Is a encoded color
      /// </summary>
      CieLab = 7
   }
}
