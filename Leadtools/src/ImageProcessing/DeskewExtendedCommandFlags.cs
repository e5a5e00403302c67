using System;
using Leadtools;

namespace Leadtools.ImageProcessing
{
   /// <summary>
   /// Flags to be used with Deskew Extended command.
   /// </summary>
   /// <remarks>
   /// This enumeration type is used with the <see cref="DeskewExtendedCommand"/> class.
   /// </remarks>
   [Flags]
   public enum DeskewExtendedCommandFlags : int
   {
      /// <summary>
      /// Deskew actual image. If this flag is used on a color image, no threshold is applied before deskewing so that more color information is preserved. If greater accuracy is required, the <see cref="Threshold"/> flag should be used.
      /// </summary>
      DeskewImage = 0,
      /// <summary>
      /// Calculate the skew angle only.
      /// </summary>
      ReturnAngleOnly = 1,
      /// <summary>
      /// Fill areas exposed by deskewing with a white background color.
      /// </summary>
      FillExposedArea = 0,
      /// <summary>
      /// Deskew but do not fill the changed area with a white background.
      /// </summary>
      DoNotFillExposedArea = 16,
      /// <summary>
      /// Do not apply a threshold before deskewing if the image is color.
      /// </summary>
      NoThreshold = 0,
      /// <summary>
      /// Apply a threshold before deskewing if the image is non-monochrome (applies to color, grayscale, data that has more than one bit per pixel). This is the default when deskewing color data.
      /// </summary>
      Threshold = 256,
      /// <summary>
      /// Do linear rotation.
      /// </summary>
      RotateLinear = 0,

      /// <summary>
      /// Do advanced rotation for 1 bit images
      /// </summary>
      RotateResample = 4096,

      /// <summary>
      /// Do advanced rotation for 8 and 24 bit images
      /// </summary>
      RotateBicubic = 8192,

      /// <summary>
      /// The image is a document image. When calculating the skew angle, it is assumed that it is a skewed document image (i.e. lines on the document are horizontal). This flags is the default method. This flag must not be set together with DocumentAndPicture.
      /// </summary>
      DocumentImage = 0,

      /// <summary>
      ///  The image has a document and picture(s). When calculating the skew angle, it is assumed that it is picture(s) with a document(s). This flag must not be set together with DocumentImage.
      /// </summary>
      DocumentAndPicture = 65536
   }
}
