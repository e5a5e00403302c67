/*
 * Rotate options as distinct bits, so values combine with bitwise OR; None sets no bit.
 */
using System;
using Leadtools;

namespace Leadtools.ImageProcessing
{
   [Flags]
   public enum RotateCommandFlags
   {
      None     = 0,
      Resize   = 1,
      Resample = 2,
      Bicubic  = 4,
   }
}
