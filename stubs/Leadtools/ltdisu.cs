// Stand-in for the toolkit's native display library ltdisu.dll, which can't be had: paints a bitmap
// onto a device context with System.Drawing (Graphics.FromHdc), applying its view perspective and
// paint gamma, contrast and intensity. Only the source-copy raster operation is drawn; true-color
// surfaces need no paint palette. Compiled into the Leadtools assembly (LEADTOOLS_MANAGED).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Leadtools.Internal;

namespace Leadtools
{
   internal sealed partial class Ltdis
   {
      static uint _displayMode;

      public static uint L_GetPaintGamma(BitmapHandle pBitmap)
      {
         return pBitmap.PaintGamma;
      }

      /// <summary>
      /// The gamma in hundredths: 100 paints unchanged.
      /// </summary>
      public static int L_SetPaintGamma(BitmapHandle pBitmap, uint uValue)
      {
         pBitmap.PaintGamma = uValue;
         return Lterr.SUCCESS;
      }

      public static int L_GetPaintContrast(BitmapHandle pBitmap)
      {
         return pBitmap.PaintContrast;
      }

      public static int L_SetPaintContrast(BitmapHandle pBitmap, int nValue)
      {
         pBitmap.PaintContrast = nValue;
         return Lterr.SUCCESS;
      }

      public static int L_GetPaintIntensity(BitmapHandle pBitmap)
      {
         return pBitmap.PaintIntensity;
      }

      public static int L_SetPaintIntensity(BitmapHandle pBitmap, int nValue)
      {
         pBitmap.PaintIntensity = nValue;
         return Lterr.SUCCESS;
      }

      public static IntPtr L_CreatePaintPalette(IntPtr hDC, BitmapHandle pBitmap)
      {
         return IntPtr.Zero;
      }

      public static uint L_GetDisplayMode()
      {
         return _displayMode;
      }

      /// <summary>
      /// Sets the bits of uFlagPos to those of uFlagSet; returns the previous mode.
      /// </summary>
      public static uint L_SetDisplayMode(uint uFlagPos, uint uFlagSet)
      {
         uint previous = _displayMode;
         _displayMode = (previous & ~uFlagPos) | (uFlagSet & uFlagPos);
         return previous;
      }

      /// <summary>
      /// Draws the source rectangle of the stored pixels, turned to the bitmap's view perspective,
      /// into the destination rectangle; only what lies in both clip rectangles is painted.
      /// </summary>
      public static int L_PaintDC(IntPtr hDC, BitmapHandle pBitmap, Windows.RECT pSrc, Windows.RECT pClipSrc, Windows.RECT pDst, Windows.RECT pClipDst, uint uROP3)
      {
         if (!pBitmap.IsFlagged(BitmapHandle.FlagsMask.Allocated))
            return NativeBitmap.ERROR_NO_BITMAP;
         if (uROP3 != (uint)Windows.RasterOperation.SRCCOPY)
            return NativeBitmap.ERROR_FEATURE_NOT_SUPPORTED;
         // The rectangles are given in stored pixels; the picture is turned to the display first.
         Windows.RECT source = Windows.RECT.FromRectangle(pSrc.ToRectangle()), clip = Windows.RECT.FromRectangle(pClipSrc.ToRectangle());
         Ltkrn.L_RectFromBitmap(pBitmap, (int)Ltkrn.ViewPerspective.TOP_LEFT, source);
         Ltkrn.L_RectFromBitmap(pBitmap, (int)Ltkrn.ViewPerspective.TOP_LEFT, clip);
         Rectangle from = source.ToRectangle(), to = pDst.ToRectangle();
         float xScale = (float)to.Width / Math.Max(from.Width, 1), yScale = (float)to.Height / Math.Max(from.Height, 1);
         using (Bitmap display = NativeBitmap.ToBitmap(pBitmap))
         using (Graphics graphics = Graphics.FromHdc(hDC))
         using (ImageAttributes attributes = new ImageAttributes())
         {
            display.RotateFlip(NativeBitmap.DisplayTurn(NativeBitmap.PerspectiveCode(pBitmap.ViewPerspective)));
            float scale = (255f + pBitmap.PaintContrast) / 255f;
            float offset = pBitmap.PaintIntensity / 255f + (1f - scale) / 2f;
            attributes.SetColorMatrix(new ColorMatrix(new float[][] {
               new float[] { scale, 0, 0, 0, 0 }, new float[] { 0, scale, 0, 0, 0 }, new float[] { 0, 0, scale, 0, 0 },
               new float[] { 0, 0, 0, 1, 0 }, new float[] { offset, offset, offset, 0, 1 } }));
            if (pBitmap.PaintGamma > 0 && pBitmap.PaintGamma != 100)
               attributes.SetGamma(pBitmap.PaintGamma / 100f);
            const uint resample = (uint)(DisplayMode.DISPLAYMODE_RESAMPLE | DisplayMode.DISPLAYMODE_BICUBIC);
            graphics.InterpolationMode = (_displayMode & resample) != 0 ? InterpolationMode.HighQualityBicubic : InterpolationMode.NearestNeighbor;
            graphics.SetClip(pClipDst.ToRectangle());
            graphics.IntersectClip(new RectangleF(to.X + (clip.left - from.X) * xScale, to.Y + (clip.top - from.Y) * yScale,
                                                  (clip.right - clip.left) * xScale, (clip.bottom - clip.top) * yScale));
            graphics.DrawImage(display, to, from.X, from.Y, from.Width, from.Height, GraphicsUnit.Pixel, attributes);
         }
         return Lterr.SUCCESS;
      }
   }
}
