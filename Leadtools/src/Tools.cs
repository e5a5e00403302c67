using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Leadtools
{
   /// <summary>
   /// Conversions between managed colors and buffers and their native forms. Native palettes are
   /// arrays of RGBQUAD (blue, green, red, reserved); native colors are Win32 COLORREF values.
   /// </summary>
   internal static class Tools
   {
      /// <summary>
      /// Reads count palette entries from native memory; a null pointer gives a null array.
      /// </summary>
      public static Color[] PaletteToColors(IntPtr palette, int count)
      {
         if (palette == IntPtr.Zero)
            return null;
         byte[] bytes = new byte[count * 4];
         Marshal.Copy(palette, bytes, 0, bytes.Length);
         return PaletteToColors(bytes);
      }

      public static Color[] PaletteToColors(byte[] palette)
      {
         if (palette == null)
            return null;
         Color[] colors = new Color[palette.Length / 4];
         for (int i = 0; i < colors.Length; i++)
            colors[i] = Color.FromArgb(palette[i * 4 + 2], palette[i * 4 + 1], palette[i * 4]);
         return colors;
      }

      /// <summary>
      /// Copies the colors into a zero-filled native palette of at least 256 entries, so readers
      /// of a full palette stay inside it. The caller frees it with Windows.LocalFree. A null
      /// array gives a null pointer.
      /// </summary>
      public static IntPtr ColorsToPalettePtr(Color[] colors)
      {
         if (colors == null)
            return IntPtr.Zero;
         IntPtr palette = Windows.LocalAlloc(Windows.LPTR, (uint)(Math.Max(colors.Length, 256) * 4));
         for (int i = 0; i < colors.Length; i++)
            Marshal.WriteInt32(palette, i * 4, colors[i].B | colors[i].G << 8 | colors[i].R << 16);
         return palette;
      }

      public static Color ColorFromWin32(int color)
      {
         return ColorTranslator.FromWin32(color);
      }

      public static int ColorToWin32(Color color)
      {
         return ColorTranslator.ToWin32(color);
      }

      /// <summary>
      /// Copies the bytes into native memory the caller frees with Windows.LocalFree. A null or
      /// empty array gives a null pointer.
      /// </summary>
      public static IntPtr ByteArrayToPtr(byte[] data)
      {
         if (data == null || data.Length == 0)
            return IntPtr.Zero;
         IntPtr ptr = Windows.LocalAlloc(Windows.LMEM_FIXED, (uint)data.Length);
         Marshal.Copy(data, 0, ptr, data.Length);
         return ptr;
      }
   }
}
