using System;
using Leadtools.Internal;

namespace Leadtools
{
   public partial class RasterImage : IDisposable
   {
      /// <summary>
      /// The native bitmap this image wraps; null once the image is disposed.
      /// </summary>
      private BitmapHandle _bitmapHandle;
   }
}
