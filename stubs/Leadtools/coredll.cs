// Stand-in for the device's system library coredll.dll, which Linux and Mono don't have: local memory
// through Marshal, device contexts through System.Drawing (Graphics.FromHwnd), focus through
// Windows Forms. No GDI palette objects exist here, so the palette calls have nothing to do.
// Compiled into the Leadtools assembly (LEADTOOLS_MANAGED).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Leadtools
{
   internal sealed partial class Windows
   {
      static readonly Dictionary<IntPtr, Graphics> _deviceContexts = new Dictionary<IntPtr, Graphics>();

      public static IntPtr LocalAlloc(uint uFlags, uint dwBytes)
      {
         IntPtr memory = Marshal.AllocHGlobal((int)Math.Max(dwBytes, 1));
         if ((uFlags & LMEM_ZEROINIT) != 0)
            Marshal.Copy(new byte[dwBytes], 0, memory, (int)dwBytes);
         return memory;
      }

      /// <summary>
      /// Returns zero, as on success.
      /// </summary>
      public static IntPtr LocalFree(IntPtr hMem)
      {
         if (hMem != IntPtr.Zero)
            Marshal.FreeHGlobal(hMem);
         return IntPtr.Zero;
      }

      public static IntPtr GetDC(IntPtr hWnd)
      {
         Graphics graphics = Graphics.FromHwnd(hWnd);
         IntPtr hdc = graphics.GetHdc();
         _deviceContexts[hdc] = graphics;
         return hdc;
      }

      public static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
      {
         Graphics graphics;
         if (!_deviceContexts.TryGetValue(hDC, out graphics))
            return 0;
         _deviceContexts.Remove(hDC);
         graphics.ReleaseHdc(hDC);
         graphics.Dispose();
         return 1;
      }

      public static bool DeleteObject(IntPtr hObject)
      {
         return false;
      }

      public static uint RealizePalette(IntPtr hdc)
      {
         return 0;
      }

      public static IntPtr SelectPalette(IntPtr hdc, IntPtr hpal, bool bForceBackground)
      {
         return IntPtr.Zero;
      }

      /// <summary>
      /// The window of the focused control of the open forms, or zero.
      /// </summary>
      public static IntPtr GetFocus()
      {
         foreach (Form form in Application.OpenForms)
         {
            Control control = form;
            while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null)
               control = ((ContainerControl)control).ActiveControl;
            if (control.Focused)
               return control.Handle;
         }
         return IntPtr.Zero;
      }

      public static IntPtr SetFocus(IntPtr hWnd)
      {
         IntPtr previous = GetFocus();
         Control control = Control.FromHandle(hWnd);
         if (control != null)
            control.Focus();
         return previous;
      }
   }
}
