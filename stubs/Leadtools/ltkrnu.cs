// Stand-in for the toolkit's native kernel library ltkrnu.dll, which can't be had: the support lock
// (it takes no key, so every feature stays locked), bitmap memory, pixel and row access, view
// perspectives and the structure-buffer helpers, done in managed code over NativeBitmap. Compiled
// into the Leadtools assembly (LEADTOOLS_MANAGED).
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using Leadtools.Internal;
using RECT = Leadtools.Windows.RECT;

namespace Leadtools
{
   internal sealed partial class Ltkrn
   {
      // Layout of the structure buffers: the int members first, then the rest.
      internal const int FILEINFO_NAME_OFFSET = 22 * 4;
      const int FILEINFO_COMPRESSION_OFFSET = FILEINFO_NAME_OFFSET + Ltfil.FILEINFO_NAME_SIZE * 2;
      const int FILEINFO_PALETTE_OFFSET = FILEINFO_COMPRESSION_OFFSET + Ltfil.FILEINFO_COMPRESSION_SIZE * 2;
      const int FILEINFO_SIZE = FILEINFO_PALETTE_OFFSET + Ltfil.FILEINFO_PALETTE_SIZE;
      const int SAVEFILEOPTION_PALETTE_OFFSET = 18 * 4;
      const int SAVEFILEOPTION_SIZE = SAVEFILEOPTION_PALETTE_OFFSET + Ltfil.FILEINFO_PALETTE_SIZE;
      const int J2K_FLOAT_OFFSET = 32 * 4;
      const int J2K_XRSIZ_OFFSET = J2K_FLOAT_OFFSET + 2 * 4;
      const int J2K_YRSIZ_OFFSET = J2K_XRSIZ_OFFSET + Ltfil.J2K_MAX_COMPONENTS_NUM * 4;
      const int J2K_ROI_OFFSET = J2K_YRSIZ_OFFSET + Ltfil.J2K_MAX_COMPONENTS_NUM * 4;
      const int J2K_SIZE = J2K_ROI_OFFSET + 4 * 4;
      const int JBIG2_BYTE_OFFSET = 15 * 4;
      const int JBIG2_SIZE = JBIG2_BYTE_OFFSET + 18;

      #region Support

      /// <summary>
      /// The toolkit's licence check stays in force: no key unlocks a feature here.
      /// </summary>
      public static bool L_IsSupportLocked(uint uType)
      {
         return true;
      }

      public static void L_UnlockSupport(uint uType, string pKey)
      {
      }
      #endregion

      #region Bitmaps

      /// <summary>
      /// uMemory and uStructSize are ignored in this stub: the memory always comes from
      /// NativeBitmap.Allocate, and pData, if given, is copied into it, up to dwSize or the
      /// bitmap's size, whichever is less. The toolkit's own call instead picks the kind of memory
      /// from uMemory, and with user memory it keeps pData itself as the bitmap's buffer.
      /// </summary>
      public static int L_CreateBitmap(BitmapHandle pBitmap, uint uStructSize, uint uMemory, uint uWidth, uint uHeight, uint uBitsPerPixel, uint uOrder, IntPtr pPalette, uint uViewPerspective, IntPtr pData, uint dwSize)
      {
         int result = NativeBitmap.Allocate(pBitmap, (int)uWidth, (int)uHeight, (int)uBitsPerPixel, (int)uOrder, (int)uViewPerspective);
         if (result != NativeBitmap.SUCCESS)
            return result;
         if (pPalette != IntPtr.Zero && pBitmap.pPalette != IntPtr.Zero)
         {
            byte[] palette = new byte[(1 << (int)uBitsPerPixel) * 4];
            Marshal.Copy(pPalette, palette, 0, palette.Length);
            Marshal.Copy(palette, 0, pBitmap.pPalette, palette.Length);
         }
         if (pData != IntPtr.Zero)
         {
            byte[] data = new byte[Math.Min(dwSize, pBitmap.Size)];
            Marshal.Copy(pData, data, 0, data.Length);
            Marshal.Copy(data, 0, pBitmap.Data, data.Length);
         }
         return result;
      }

      public static void L_FreeBitmap(BitmapHandle pBitmap)
      {
         NativeBitmap.Free(pBitmap);
      }

      public static int L_CopyBitmap(BitmapHandle pBitmapDst, BitmapHandle pBitmapSrc, uint uStructSize)
      {
         if (!pBitmapSrc.IsFlagged(BitmapHandle.FlagsMask.Allocated))
            return NativeBitmap.ERROR_NO_BITMAP;
         int result = NativeBitmap.AllocateLike(pBitmapSrc, pBitmapDst, pBitmapSrc.Width, pBitmapSrc.Height, pBitmapSrc.ViewPerspective);
         if (result != NativeBitmap.SUCCESS)
            return result;
         byte[] data = new byte[pBitmapSrc.Size];
         Marshal.Copy(pBitmapSrc.Data, data, 0, data.Length);
         Marshal.Copy(data, 0, pBitmapDst.Data, data.Length);
         return result;
      }

      /// <summary>
      /// Copies the stored pixels of the rectangle into a new bitmap.
      /// </summary>
      public static int L_CopyBitmapRect(BitmapHandle pBitmapDst, BitmapHandle pBitmapSrc, uint uStructSize, int nCol, int nRow, uint uWidth, uint uHeight)
      {
         if (!pBitmapSrc.IsFlagged(BitmapHandle.FlagsMask.Allocated))
            return NativeBitmap.ERROR_NO_BITMAP;
         if (!NativeBitmap.Contains(pBitmapSrc, nRow, nCol) || !NativeBitmap.Contains(pBitmapSrc, nRow + (int)uHeight - 1, nCol + (int)uWidth - 1))
            return NativeBitmap.ERROR_INV_PARAMETER;
         int result = NativeBitmap.AllocateLike(pBitmapSrc, pBitmapDst, (int)uWidth, (int)uHeight, pBitmapSrc.ViewPerspective);
         for (int y = 0; result == NativeBitmap.SUCCESS && y < uHeight; y++)
            for (int x = 0; x < uWidth; x++)
               NativeBitmap.PutBits(pBitmapDst, y, x, NativeBitmap.GetBits(pBitmapSrc, nRow + y, nCol + x));
         return result;
      }

      public static int L_ChangeBitmapCompression(BitmapHandle pBitmap, int nComp)
      {
         // Bitmaps are kept uncompressed here.
         return nComp == (int)CompressionType.COMP_NONE ? NativeBitmap.SUCCESS : NativeBitmap.ERROR_FEATURE_NOT_SUPPORTED;
      }
      #endregion

      #region Rows and pixels

      public static int L_GetBitmapRow(BitmapHandle pBitmap, IntPtr pBuffer, int nRow, uint uBytes)
      {
         return CopyRow(pBitmap, pBuffer, nRow, 0, (int)uBytes, false);
      }

      public static int L_PutBitmapRow(BitmapHandle pBitmap, IntPtr pBuffer, int nRow, uint uBytes)
      {
         return CopyRow(pBitmap, pBuffer, nRow, 0, (int)uBytes, true);
      }

      /// <summary>
      /// Copies up to uBytes of the stored row from the column on; returns the bytes copied. The
      /// column must start on a byte.
      /// </summary>
      public static int L_GetBitmapRowCol(BitmapHandle pBitmap, IntPtr pBuffer, int nRow, int nCol, uint uBytes)
      {
         if (nCol * pBitmap.BitsPerPixel % 8 != 0)
            return NativeBitmap.ERROR_INV_PARAMETER;
         return CopyRow(pBitmap, pBuffer, nRow, nCol, (int)uBytes, false);
      }

      public static int L_PutBitmapRowCol(BitmapHandle pBitmap, IntPtr pBuffer, int nRow, int nCol, uint uBytes)
      {
         if (nCol * pBitmap.BitsPerPixel % 8 != 0)
            return NativeBitmap.ERROR_INV_PARAMETER;
         return CopyRow(pBitmap, pBuffer, nRow, nCol, (int)uBytes, true);
      }

      /// <summary>
      /// The bytes that hold the pixel, from the byte where it starts.
      /// </summary>
      public static int L_GetPixelData(BitmapHandle pBitmap, IntPtr pData, int nRow, int nCol, int nBytes)
      {
         int result = CopyRow(pBitmap, pData, nRow, nCol, nBytes, false);
         return result < 0 ? result : NativeBitmap.SUCCESS;
      }

      public static int L_PutPixelData(BitmapHandle pBitmap, IntPtr pData, int nRow, int nCol, int nBytes)
      {
         int result = CopyRow(pBitmap, pData, nRow, nCol, nBytes, true);
         return result < 0 ? result : NativeBitmap.SUCCESS;
      }

      /// <summary>
      /// Copies up to the given bytes of the row, from the byte the column starts in, to the
      /// buffer or (put) from it; returns the bytes copied or an error code.
      /// </summary>
      static int CopyRow(BitmapHandle bitmap, IntPtr buffer, int row, int column, int bytes, bool put)
      {
         if (!bitmap.IsFlagged(BitmapHandle.FlagsMask.Allocated))
            return NativeBitmap.ERROR_NO_BITMAP;
         if (!NativeBitmap.Contains(bitmap, row, column) || bytes < 0)
            return NativeBitmap.ERROR_INV_PARAMETER;
         int start = column * bitmap.BitsPerPixel / 8;
         byte[] copy = new byte[Math.Min(bytes, (int)bitmap.BytesPerLine - start)];
         IntPtr pixels = new IntPtr(NativeBitmap.Row(bitmap, row).ToInt64() + start);
         Marshal.Copy(put ? buffer : pixels, copy, 0, copy.Length);
         Marshal.Copy(copy, 0, put ? pixels : buffer, copy.Length);
         return copy.Length;
      }

      /// <summary>
      /// The pixel as a Win32 color (0x00BBGGRR); palette pixels give their palette color.
      /// </summary>
      public static uint L_GetPixelColor(BitmapHandle pBitmap, int nRow, int nCol)
      {
         if (!pBitmap.IsFlagged(BitmapHandle.FlagsMask.Allocated) || !NativeBitmap.Contains(pBitmap, nRow, nCol))
            return 0;
         int value = NativeBitmap.GetBits(pBitmap, nRow, nCol);
         if (pBitmap.BitsPerPixel <= 8)
            return (uint)Tools.ColorToWin32(Tools.PaletteToColors(new IntPtr(pBitmap.pPalette.ToInt64() + value * 4), 1)[0]);
         if (pBitmap.Order == (uint)ByteOrder.ORDER_RGB)
            return (uint)value & 0xFFFFFF;
         return (uint)((value >> 16 & 0xFF) | (value & 0xFF00) | (value & 0xFF) << 16);
      }

      /// <summary>
      /// Sets the pixel to the Win32 color; a palette pixel gets the nearest palette color.
      /// </summary>
      public static int L_PutPixelColor(BitmapHandle pBitmap, int nRow, int nCol, uint crColor)
      {
         if (!pBitmap.IsFlagged(BitmapHandle.FlagsMask.Allocated))
            return NativeBitmap.ERROR_NO_BITMAP;
         if (!NativeBitmap.Contains(pBitmap, nRow, nCol))
            return NativeBitmap.ERROR_INV_PARAMETER;
         Color color = Tools.ColorFromWin32((int)crColor);
         int value;
         if (pBitmap.BitsPerPixel <= 8)
         {
            Color[] palette = Tools.PaletteToColors(pBitmap.pPalette, 1 << pBitmap.BitsPerPixel);
            value = 0;
            for (int i = 1; i < palette.Length; i++)
               if (Distance(palette[i], color) < Distance(palette[value], color))
                  value = i;
         }
         else if (pBitmap.Order == (uint)ByteOrder.ORDER_RGB)
            value = color.R | color.G << 8 | color.B << 16 | 0xFF << 24;
         else
            value = color.B | color.G << 8 | color.R << 16 | 0xFF << 24;
         NativeBitmap.PutBits(pBitmap, nRow, nCol, value);
         return NativeBitmap.SUCCESS;
      }

      static int Distance(Color a, Color b)
      {
         return (a.R - b.R) * (a.R - b.R) + (a.G - b.G) * (a.G - b.G) + (a.B - b.B) * (a.B - b.B);
      }

      #endregion

      #region View perspective

      /// <summary>
      /// Rearranges the pixels so the bitmap, given the new perspective, displays as before. A
      /// null destination changes the source in place.
      /// </summary>
      public static int L_ChangeBitmapViewPerspective(BitmapHandle pDstBitmap, BitmapHandle pSrcBitmap, uint uStructSize, int ViewPerspective)
      {
         if (!pSrcBitmap.IsFlagged(BitmapHandle.FlagsMask.Allocated))
            return NativeBitmap.ERROR_NO_BITMAP;
         int from = NativeBitmap.PerspectiveCode(pSrcBitmap.ViewPerspective), to = NativeBitmap.PerspectiveCode(ViewPerspective);
         if (to < 0)
            return NativeBitmap.ERROR_INV_PARAMETER;
         Size size = NativeBitmap.StoredSize(pSrcBitmap, to);
         BitmapHandle changed = new BitmapHandle();
         int result = NativeBitmap.AllocateLike(pSrcBitmap, changed, size.Width, size.Height, ViewPerspective);
         if (result != NativeBitmap.SUCCESS)
            return result;
         for (int row = 0; row < pSrcBitmap.Height; row++)
            for (int column = 0; column < pSrcBitmap.Width; column++)
            {
               int x = column, y = row;
               NativeBitmap.ToDisplay(from, pSrcBitmap.Width, pSrcBitmap.Height, ref x, ref y);
               NativeBitmap.FromDisplay(to, size.Width, size.Height, ref x, ref y);
               NativeBitmap.PutBits(changed, y, x, NativeBitmap.GetBits(pSrcBitmap, row, column));
            }
         if (pDstBitmap == null)
            NativeBitmap.Free(pSrcBitmap);
         NativeBitmap.MoveTo(changed, pDstBitmap ?? pSrcBitmap);
         return result;
      }

      /// <summary>
      /// Turns the display upside down by changing only the perspective.
      /// </summary>
      public static int L_FlipBitmapViewPerspective(BitmapHandle pBitmap)
      {
         return Turn(pBitmap, code => code ^ 1);
      }

      /// <summary>
      /// Mirrors the display left to right by changing only the perspective.
      /// </summary>
      public static int L_ReverseBitmapViewPerspective(BitmapHandle pBitmap)
      {
         return Turn(pBitmap, code => code ^ 2);
      }

      /// <summary>
      /// Rotates the display clockwise by a multiple of 90 degrees by changing only the perspective.
      /// </summary>
      public static int L_RotateBitmapViewPerspective(BitmapHandle pBitmap, int nAngle)
      {
         if (nAngle % 90 != 0)
            return NativeBitmap.ERROR_INV_PARAMETER;
         int turns = (nAngle / 90 % 4 + 4) % 4;
         return Turn(pBitmap, code =>
         {
            for (int i = 0; i < turns; i++)
               code = ((code & 4) ^ 4) | ((code & 1) == 0 ? 2 : 0) | ((code & 2) != 0 ? 1 : 0);
            return code;
         });
      }

      static int Turn(BitmapHandle bitmap, Func<int, int> change)
      {
         int code = NativeBitmap.PerspectiveCode(bitmap.ViewPerspective);
         if (code < 0)
            return NativeBitmap.ERROR_INV_PARAMETER;
         bitmap.ViewPerspective = NativeBitmap.Perspective(change(code));
         return NativeBitmap.SUCCESS;
      }

      /// <summary>
      /// A point of the bitmap in the coordinates of a bitmap with the given perspective that
      /// displays the same.
      /// </summary>
      public static int L_PointFromBitmap(BitmapHandle pBitmap, int ViewPerspective, ref int px, ref int py)
      {
         int own = NativeBitmap.PerspectiveCode(pBitmap.ViewPerspective), other = NativeBitmap.PerspectiveCode(ViewPerspective);
         if (own < 0 || other < 0)
            return NativeBitmap.ERROR_INV_PARAMETER;
         Size size = NativeBitmap.StoredSize(pBitmap, other);
         NativeBitmap.ToDisplay(own, pBitmap.Width, pBitmap.Height, ref px, ref py);
         NativeBitmap.FromDisplay(other, size.Width, size.Height, ref px, ref py);
         return NativeBitmap.SUCCESS;
      }

      /// <summary>
      /// The reverse of L_PointFromBitmap.
      /// </summary>
      public static int L_PointToBitmap(BitmapHandle pBitmap, int ViewPerspective, ref int px, ref int py)
      {
         int own = NativeBitmap.PerspectiveCode(pBitmap.ViewPerspective), other = NativeBitmap.PerspectiveCode(ViewPerspective);
         if (own < 0 || other < 0)
            return NativeBitmap.ERROR_INV_PARAMETER;
         Size size = NativeBitmap.StoredSize(pBitmap, other);
         NativeBitmap.ToDisplay(other, size.Width, size.Height, ref px, ref py);
         NativeBitmap.FromDisplay(own, pBitmap.Width, pBitmap.Height, ref px, ref py);
         return NativeBitmap.SUCCESS;
      }

      public static int L_RectFromBitmap(BitmapHandle pBitmap, int ViewPerspective, RECT lprc)
      {
         return MapRect(lprc, (ref int x, ref int y) => L_PointFromBitmap(pBitmap, ViewPerspective, ref x, ref y));
      }

      public static int L_RectToBitmap(BitmapHandle pBitmap, int nViewPerspective, RECT lprc)
      {
         return MapRect(lprc, (ref int x, ref int y) => L_PointToBitmap(pBitmap, nViewPerspective, ref x, ref y));
      }

      delegate int PointMap(ref int x, ref int y);

      /// <summary>
      /// Maps the rectangle's first and last pixels and spans them again.
      /// </summary>
      static int MapRect(RECT rect, PointMap map)
      {
         int left = rect.left, top = rect.top, right = rect.right - 1, bottom = rect.bottom - 1;
         int result = map(ref left, ref top);
         if (result == NativeBitmap.SUCCESS)
            result = map(ref right, ref bottom);
         if (result != NativeBitmap.SUCCESS)
            return result;
         rect.left = Math.Min(left, right);
         rect.top = Math.Min(top, bottom);
         rect.right = Math.Max(left, right) + 1;
         rect.bottom = Math.Max(top, bottom) + 1;
         return result;
      }
      #endregion

      #region File information buffer

      public static int L_CFHelperGetFileInfoSize()
      {
         return FILEINFO_SIZE;
      }

      public static int L_CFHelperGetFileInfoMemberInt(byte[] pStruct, FILEINFO_INT_MEMBERS member)
      {
         return NativeBitmap.GetInt(pStruct, (int)member);
      }

      public static void L_CFHelperSetFileInfoMemberInt(byte[] pStruct, FILEINFO_INT_MEMBERS member, int value)
      {
         NativeBitmap.SetInt(pStruct, (int)member, value);
      }

      public static void L_CFHelperGetFileInfoName(byte[] pStruct, StringBuilder pszName)
      {
         pszName.Append(NativeBitmap.GetText(pStruct, FILEINFO_NAME_OFFSET, Ltfil.FILEINFO_NAME_SIZE));
      }

      public static void L_CFHelperGetFileInfoCompression(byte[] pStruct, StringBuilder pszCompression)
      {
         pszCompression.Append(NativeBitmap.GetText(pStruct, FILEINFO_COMPRESSION_OFFSET, Ltfil.FILEINFO_COMPRESSION_SIZE));
      }

      public static void L_CFHelperGetFileInfoGlobalPalette(byte[] pStruct, byte[] pPalette)
      {
         Array.Copy(pStruct, FILEINFO_PALETTE_OFFSET, pPalette, 0, Math.Min(pPalette.Length, Ltfil.FILEINFO_PALETTE_SIZE));
      }
      #endregion

      #region Save options buffer

      public static int L_CFHelperGetSaveFileOptionSize()
      {
         return SAVEFILEOPTION_SIZE;
      }

      public static int L_CFHelperGetSaveFileOptionMemberInt(byte[] pStruct, SAVEFILEOPTION_INT_MEMBERS member)
      {
         return NativeBitmap.GetInt(pStruct, (int)member);
      }

      public static void L_CFHelperSetSaveFileOptionMemberInt(byte[] pStruct, SAVEFILEOPTION_INT_MEMBERS member, int value)
      {
         NativeBitmap.SetInt(pStruct, (int)member, value);
      }

      public static void L_CFHelperGetSaveFileOptionGlobalPalette(byte[] pStruct, IntPtr pPalette)
      {
         Marshal.Copy(pStruct, SAVEFILEOPTION_PALETTE_OFFSET, pPalette, Ltfil.FILEINFO_PALETTE_SIZE);
      }

      public static void L_CFHelperSetSaveFileOptionGlobalPalette(byte[] pStruct, IntPtr pPalette)
      {
         Marshal.Copy(pPalette, pStruct, SAVEFILEOPTION_PALETTE_OFFSET, Ltfil.FILEINFO_PALETTE_SIZE);
      }
      #endregion

      #region JPEG 2000 options buffer

      public static int L_CFHelperGetFileJ2KOptionsSize()
      {
         return J2K_SIZE;
      }

      public static int L_CFHelperGetFileJ2KOptionsMemberInt(byte[] pStruct, FILEJ2KOPTIONS_INT_MEMBERS member)
      {
         return NativeBitmap.GetInt(pStruct, (int)member);
      }

      public static void L_CFHelperSetFileJ2KOptionsMemberInt(byte[] pStruct, FILEJ2KOPTIONS_INT_MEMBERS member, int value)
      {
         NativeBitmap.SetInt(pStruct, (int)member, value);
      }

      public static void L_CFHelperGetFileJ2KOptionsMemberFloat(byte[] pStruct, FILEJ2KOPTIONS_FLOAT_MEMBERS member, byte[] value)
      {
         Array.Copy(pStruct, J2K_FLOAT_OFFSET + (int)member * 4, value, 0, 4);
      }

      public static void L_CFHelperSetFileJ2KOptionsMemberFloat(byte[] pStruct, FILEJ2KOPTIONS_FLOAT_MEMBERS member, byte[] value)
      {
         Array.Copy(value, 0, pStruct, J2K_FLOAT_OFFSET + (int)member * 4, 4);
      }

      public static void L_CFHelperGetFileJ2KOptionsXRsiz(byte[] pStruct, int[] pValues)
      {
         Buffer.BlockCopy(pStruct, J2K_XRSIZ_OFFSET, pValues, 0, Math.Min(pValues.Length, Ltfil.J2K_MAX_COMPONENTS_NUM) * 4);
      }

      public static void L_CFHelperSetFileJ2KOptionsXRsiz(byte[] pStruct, int[] pValues)
      {
         Buffer.BlockCopy(pValues, 0, pStruct, J2K_XRSIZ_OFFSET, Math.Min(pValues.Length, Ltfil.J2K_MAX_COMPONENTS_NUM) * 4);
      }

      public static void L_CFHelperGetFileJ2KOptionsYRsiz(byte[] pStruct, int[] pValues)
      {
         Buffer.BlockCopy(pStruct, J2K_YRSIZ_OFFSET, pValues, 0, Math.Min(pValues.Length, Ltfil.J2K_MAX_COMPONENTS_NUM) * 4);
      }

      public static void L_CFHelperSetFileJ2KOptionsYRsiz(byte[] pStruct, int[] pValues)
      {
         Buffer.BlockCopy(pValues, 0, pStruct, J2K_YRSIZ_OFFSET, Math.Min(pValues.Length, Ltfil.J2K_MAX_COMPONENTS_NUM) * 4);
      }

      public static void L_CFHelperGetFileJ2KOptionsROI(byte[] pStruct, RECT pValue)
      {
         pValue.left = BitConverter.ToInt32(pStruct, J2K_ROI_OFFSET);
         pValue.top = BitConverter.ToInt32(pStruct, J2K_ROI_OFFSET + 4);
         pValue.right = BitConverter.ToInt32(pStruct, J2K_ROI_OFFSET + 8);
         pValue.bottom = BitConverter.ToInt32(pStruct, J2K_ROI_OFFSET + 12);
      }

      public static void L_CFHelperSetFileJ2KOptionsROI(byte[] pStruct, RECT pValue)
      {
         NativeBitmap.SetInt(pStruct, J2K_ROI_OFFSET / 4, pValue.left);
         NativeBitmap.SetInt(pStruct, J2K_ROI_OFFSET / 4 + 1, pValue.top);
         NativeBitmap.SetInt(pStruct, J2K_ROI_OFFSET / 4 + 2, pValue.right);
         NativeBitmap.SetInt(pStruct, J2K_ROI_OFFSET / 4 + 3, pValue.bottom);
      }
      #endregion

      #region JBIG2 options buffer

      public static int L_CFHelperGetFileJBIG2OptionsSize()
      {
         return JBIG2_SIZE;
      }

      public static int L_CFHelperGetFileJBIG2OptionsMemberInt(byte[] pStruct, FILEJBIG2OPTIONS_INT_MEMBERS member)
      {
         return NativeBitmap.GetInt(pStruct, (int)member);
      }

      public static void L_CFHelperSetFileJBIG2OptionsMemberInt(byte[] pStruct, FILEJBIG2OPTIONS_INT_MEMBERS member, int value)
      {
         NativeBitmap.SetInt(pStruct, (int)member, value);
      }

      public static byte L_CFHelperGetFileJBIG2OptionsMemberByte(byte[] pStruct, FILEJBIG2OPTIONS_BYTE_MEMBERS member)
      {
         return pStruct[JBIG2_BYTE_OFFSET + (int)member];
      }

      public static void L_CFHelperSetFileJBIG2OptionsMemberByte(byte[] pStruct, FILEJBIG2OPTIONS_BYTE_MEMBERS member, byte value)
      {
         pStruct[JBIG2_BYTE_OFFSET + (int)member] = value;
      }
      #endregion
   }
}
