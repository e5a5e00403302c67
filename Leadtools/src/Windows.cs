using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Leadtools
{
   /// <summary>
   /// Native device API declarations.
   /// </summary>
   internal sealed partial class Windows
   {
      /// <summary>
      /// Every import in this class binds to the device's core library.
      /// </summary>
      private const string CORE_DLL = "coredll";

      public const uint LMEM_FIXED = 0u;
      public const uint LMEM_ZEROINIT = 64u;
      /// <summary>
      /// LPTR equals LMEM_FIXED | LMEM_ZEROINIT (0 | 64), so LPTR allocations are fixed and
      /// zero-filled. Free them with LocalFree.
      /// </summary>
      public const uint LPTR = 64u;

#if !LEADTOOLS_MANAGED
      [DllImport(CORE_DLL, EntryPoint = "LocalAlloc", CharSet = CharSet.Unicode)]
      public static extern IntPtr LocalAlloc(uint uFlags, uint dwBytes);

      [DllImport(CORE_DLL, EntryPoint = "LocalFree", CharSet = CharSet.Unicode)]
      public static extern IntPtr LocalFree(IntPtr hMem);

      /// <summary>
      /// Each handle returned here must be given back through ReleaseDC with the same window
      /// handle.
      /// </summary>
      [DllImport(CORE_DLL, EntryPoint = "GetDC", CharSet = CharSet.Unicode)]
      public static extern IntPtr GetDC(IntPtr hWnd);

      [DllImport(CORE_DLL, EntryPoint = "ReleaseDC", CharSet = CharSet.Unicode)]
      public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

      [DllImport(CORE_DLL, EntryPoint = "GetCapture", CharSet = CharSet.Unicode)]
      public static extern IntPtr GetCapture();

      [DllImport(CORE_DLL, EntryPoint = "DeleteObject", CharSet = CharSet.Unicode)]
      public static extern bool DeleteObject(IntPtr hObject);

      [DllImport(CORE_DLL, EntryPoint = "RealizePalette", CharSet = CharSet.Unicode)]
      public static extern uint RealizePalette(IntPtr hdc);

      /// <summary>
      /// The previous palette is returned. Select it back into the context before releasing it.
      /// </summary>
      [DllImport(CORE_DLL, EntryPoint = "SelectPalette", CharSet = CharSet.Unicode)]
      public static extern IntPtr SelectPalette(IntPtr hdc, IntPtr hpal, bool bForceBackground);

      [DllImport(CORE_DLL, EntryPoint = "GetFocus", CharSet = CharSet.Unicode)]
      public static extern IntPtr GetFocus();

      [DllImport(CORE_DLL, EntryPoint = "SetFocus", CharSet = CharSet.Unicode)]
      public static extern IntPtr SetFocus(IntPtr hWnd);
#endif

      /// <summary>
      /// The private constructor blocks instances, because the class holds only static members and
      /// nested types.
      /// </summary>
      private Windows()
      {
      }

      /// <summary>
      /// Sequential layout keeps the field order blue, green, red, reserved, which is the native
      /// byte layout. Reordering the fields breaks marshaling.
      /// </summary>
      [StructLayout(LayoutKind.Sequential)]
      public class RGBQUAD
      {
         public byte rgbBlue;
         public byte rgbGreen;
         public byte rgbRed;
         public byte rgbReserved;

         public RGBQUAD()
         {
            rgbBlue = 0;
            rgbGreen = 0;
            rgbRed = 0;
            rgbReserved = 0;
         }
      }

      [StructLayout(LayoutKind.Sequential)]
      public class RECT
      {
         public int left;
         public int top;
         public int right;
         public int bottom;

         public RECT()
         {
            left = 0;
            top = 0;
            right = 0;
            bottom = 0;
         }

         /// <summary>
         /// FromLTRB takes width as right minus left. For example, (10, 20, 110, 70) gives a 100 x
         /// 50 rectangle.
         /// </summary>
         public Rectangle ToRectangle()
         {
            return Rectangle.FromLTRB(left, top, right, bottom);
         }

         public static Windows.RECT FromRectangle(Rectangle rc)
         {
            Windows.RECT rect = new Windows.RECT();
            rect.left = rc.Left;
            rect.top = rc.Top;
            rect.right = rc.Right;
            rect.bottom = rc.Bottom;
            return rect;
         }
      }

      [StructLayout(LayoutKind.Sequential)]
      public class POINT
      {
         public int x;
         public int y;

         public POINT()
         {
            x = 0;
            y = 0;
         }

         public Point ToPoint()
         {
            return new Point(x, y);
         }

         public static Windows.POINT FromPoint(Point pt)
         {
            Windows.POINT point = new Windows.POINT();
            point.x = pt.X;
            point.y = pt.Y;
            return point;
         }
      }

      /// <summary>
      /// These values must match the device API's raster operation codes exactly, because they are
      /// passed through unchanged.
      /// </summary>
      public enum RasterOperation : int
      {
         SRCCOPY = 13369376,
         SRCPAINT = 15597702,
         SRCAND = 8913094,
         SRCINVERT = 6684742,
         SRCERASE = 4457256,
         NOTSRCCOPY = 3342344,
         NOTSRCERASE = 1114278,
         MERGECOPY = 12583114,
         MERGEPAINT = 12255782,
         PATCOPY = 15728673,
         PATPAINT = 16452105,
         PATINVERT = 5898313,
         DSTINVERT = 5570569,
         BLACKNESS = 66,
         WHITENESS = 16711778,
      }
   }
}
