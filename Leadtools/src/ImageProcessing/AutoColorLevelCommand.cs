using System;

namespace Leadtools.ImageProcessing
{
   /// <summary>
   /// <see cref="AutoColorLevelCommand"/> flags.
   /// </summary>
   [Flags]
   public enum AutoColorLevelCommandFlags : int
   {
      /// <summary>
      /// No flag.
      /// </summary>
      None = 0,
      /// <summary>
      /// Do not process the image.
      /// </summary>
      NoProcess = 4
   }

   /// <summary>
   /// <see cref="AutoColorLevelCommand"/> type.
   /// </summary>
   [Flags]
   public enum AutoColorLevelCommandType : int
   {
      /// <summary>
      /// No flag.
      /// </summary>
      None = 0,
      /// <summary>
      /// Normal auto color level (default).
      /// </summary>
      Level = 1,
      /// <summary>
      /// Normal auto color contrast.
      /// </summary>
      Contrast = 2,
      /// <summary>
      /// Normal auto color intensity.
      /// </summary>
      Intensity = 3
   }
}
