using System.Drawing.Imaging;
using System.Windows.Forms;
using Leadtools;
using System.Diagnostics.CodeAnalysis;

namespace Leadtools.WinForms
{
   /// <summary>
   /// Defines the size for a RasterImageViewer
   /// </summary>
   public enum RasterViewerSizeMode
   {
      /// <summary>
      /// When this mode is applied to an ImageViewer, the image appears at 100% of its actual size.
      /// </summary>
      Normal         = 0,
      /// <summary>
      /// When this mode is applied to an ImageViewer, the image is stretched or shrunk to fit the control.
      /// </summary>
      Fit            = 1,
      /// <summary>
      /// When this mode is applied to an ImageViewer, the image is stretched or shrunk horizontally to fit the width of the control, but vertically is not cut off in cases where the image is taller than the control.
      /// </summary>
      FitWidth       = 2,
      /// <summary>
      /// When this mode is applied to an ImageViewer, the image display size is stretched to fit the control size. This mode does not preserve the image aspect ratio.
      /// </summary>
      Stretch        = 3,
      /// <summary>
      /// When this mode is applied to an ImageViewer, the image is stretched or shrunk to fit the control as in Fit mode, but will only stretch larger. If the image is larger than the control in any dimension, the image will be shrunk to fit the control.
      /// </summary>
      FitIfLarger    = 4,
   }
}
