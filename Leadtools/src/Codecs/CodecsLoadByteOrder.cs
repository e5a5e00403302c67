namespace Leadtools.Codecs
{
   /// <summary>
   /// Formats of loading.
   /// </summary>
   public enum CodecsLoadByteOrder
   {
      /// <summary>
      /// Color components ordered red then green then blue.
      /// </summary>
      Rgb = 0,
      /// <summary>
      /// Color components ordered blue then green then red.
      /// </summary>
      Bgr = 1,
      /// <summary>
      /// Gray components ordered black to white.
      /// </summary>
      Gray = 2,
      /// <summary>
      /// If the data is color, then the color components will be ordered red then green then blue. If the data is gray, then the gray components will be ordered black to white.
      /// </summary>
      RgbOrGray = 3,
      /// <summary>
      /// If the data is color, then the color components will be ordered blue then green then red. If the data is gray, then the gray components will be ordered black to white.
      /// </summary>
      BgrOrGray = 4,
      /// <summary>
      /// Color components ordered red then green then blue.
      /// </summary>
      Romm = 5,
      /// <summary>
      /// This is a plain code, not a bit combination. The enum has no [Flags], and 4 | 5 would give
      /// 5 (Romm), so callers must compare whole values rather than test bits.
      /// </summary>
      BgrOrGrayorRomm = 6
   }
}
