using System.Collections.Generic;
using System.Drawing;
using Leadtools;

namespace Leadtools.Codecs
{
   /// <summary>
   /// General load settings of a RasterCodecs.
   /// </summary>
   public class CodecsLoadOptions
   {
      bool _allocateImage;
      bool _storeDataInImage;
      RasterImageFormat _format;
      Dictionary<RasterImageFormat, Size> _resolutions;

      internal CodecsLoadOptions()
      {
         // A load has to allocate the image, or RasterCodecs.Load reports an error.
         _allocateImage = true;
         _storeDataInImage = true;
         // Unknown lets the loader detect the format.
         _format = RasterImageFormat.Unknown;
         _resolutions = new Dictionary<RasterImageFormat, Size>();
      }

      /// <summary>
      /// Whether a load allocates the image it loads into.
      /// </summary>
      public bool AllocateImage
      {
         get { return _allocateImage; }
         set { _allocateImage = value; }
      }

      /// <summary>
      /// Whether a load stores the file data in the image.
      /// </summary>
      public bool StoreDataInImage
      {
         get { return _storeDataInImage; }
         set { _storeDataInImage = value; }
      }

      /// <summary>
      /// The format a load uses instead of detecting it; Unknown detects it.
      /// </summary>
      public RasterImageFormat Format
      {
         get { return _format; }
         set { _format = value; }
      }

      /// <summary>
      /// The resolution last set for the format, or an empty size.
      /// </summary>
      internal Size GetLoadResolution(RasterImageFormat format)
      {
         Size size;
         return _resolutions.TryGetValue(format, out size) ? size : Size.Empty;
      }

      /// <summary>
      /// Sets the resolution loads of the format use, in the library and here.
      /// </summary>
      internal void SetLoadResolution(RasterImageFormat format, Size size)
      {
         int result = Ltfil.L_SetLoadResolution((int)format, (uint)size.Width, (uint)size.Height);
         Lterr.CheckError(result);
         _resolutions[format] = size;
      }
   }
}
