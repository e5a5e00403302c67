using System;
using System.Runtime.InteropServices;

namespace Leadtools
{
   using Internal;

   /// <summary>
   /// This class is a static holder for the native display entry points. The private constructor
   /// prevents instances from being created.
   /// </summary>
   internal sealed partial class Ltdis
   {
      private Ltdis()
      {
      }
      /// <summary>
      /// The display mode values are single bits, so they can be combined with OR.
      /// </summary>
      [Flags]
      public enum DisplayMode: int
      {
         None = 0x00000000,
         DISPLAYMODE_ORDEREDDITHER =  0x00000001,
         DISPLAYMODE_FASTPAINT     =  0x00000002,
         DISPLAYMODE_INDEXEDPAINT  =  0x00000004,
         DISPLAYMODE_DITHEREDPAINT =  0x00000008,
         DISPLAYMODE_SCALETOGRAY   =  0x00000010,
         DISPLAYMODE_HALFTONEPRINT =  0x00000020,
         DISPLAYMODE_FAVORBLACK    =  0x00000040,
         DISPLAYMODE_FIXEDPALETTE  =  0x00000080,
         DISPLAYMODE_NETSCAPEPALETTE  =  0x00000100,
         DISPLAYMODE_RESAMPLE  =  0x00000200,
         DISPLAYMODE_BICUBIC  =  0x00000400,
         /// <summary>
         /// All 32 bits are set. The unchecked cast is needed because 0xFFFFFFFF does not fit in a
         /// signed int.
         /// </summary>
         DISPLAYMODE_RESETPOSITIONS = unchecked((int)0xFFFFFFFF),
      }


#if !LEADTOOLS_MANAGED
      [DllImport("ltdisu.dll", CharSet = CharSet.Unicode)]
	   public extern static uint L_GetPaintGamma([In, Out] BitmapHandle pBitmap);
      [DllImport("ltdisu.dll", CharSet = CharSet.Unicode)]
	   public extern static int L_SetPaintGamma([In, Out] BitmapHandle pBitmap, uint uValue);
      [DllImport("ltdisu.dll", CharSet = CharSet.Unicode)]
	   public extern static int L_GetPaintContrast([In, Out] BitmapHandle pBitmap);
      [DllImport("ltdisu.dll", CharSet = CharSet.Unicode)]
	   public extern static int L_SetPaintContrast([In, Out] BitmapHandle pBitmap, int nValue);
      [DllImport("ltdisu.dll", CharSet = CharSet.Unicode)]
	   public extern static int L_GetPaintIntensity([In, Out] BitmapHandle pBitmap);
      [DllImport("ltdisu.dll", CharSet = CharSet.Unicode)]
	   public extern static int L_SetPaintIntensity([In, Out] BitmapHandle pBitmap, int nValue);
      [DllImport("ltdisu.dll", CharSet = CharSet.Unicode)]
	   public extern static IntPtr L_CreatePaintPalette(IntPtr hDC, [In, Out] BitmapHandle pBitmap);
      /// <summary>
      /// Each rectangle is passed by reference, and the last argument is a raster-operation code.
      /// </summary>
      [DllImport("ltdisu.dll", CharSet = CharSet.Unicode)]
	   public extern static int L_PaintDC(IntPtr hDC, 
		   [In, Out] BitmapHandle pBitmap, 
		   [In, Out] Windows.RECT pSrc, 
		   [In, Out] Windows.RECT pClipSrc, 
		   [In, Out] Windows.RECT pDst, 
		   [In, Out] Windows.RECT pClipDst, 
		   uint uROP3);
      [DllImport("ltdisu.dll", CharSet = CharSet.Unicode)]
	   public extern static uint L_GetDisplayMode();
      /// <summary>
      /// The position and set arguments are both bit masks taken from DisplayMode.
      /// </summary>
      [DllImport("ltdisu.dll", CharSet = CharSet.Unicode)]
	   public extern static uint L_SetDisplayMode(uint uFlagPos, uint uFlagSet);
#endif
   }
}
