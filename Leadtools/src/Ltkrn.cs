using System;
using System.Runtime.InteropServices;
using System.Text;
using Leadtools.Internal;

using RECT = Leadtools.Windows.RECT;

namespace Leadtools
{
   /// <summary>
   /// Holds only P/Invoke declarations and the enums whose numeric values are passed to them. Every
   /// enum value must match the native side's numbering exactly, because the values cross the
   /// boundary as plain integers.
   /// </summary>
   internal sealed partial class Ltkrn
   {
      /// <summary>
      /// This constant is not referenced by the DllImport attributes below. Each of those names the
      /// library file "ltkrnu.dll" directly, so changing this value does not change which library
      /// is loaded.
      /// </summary>
      internal const string LEAD_DLL_VERSION = "u.dll";

#if !LEADTOOLS_MANAGED
      #region L_IsSupportLocked

      /// <summary>
      /// The bool return uses the default P/Invoke marshaling, a 4-byte Win32 BOOL. Any nonzero
      /// value from the native side reads as true.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_IsSupportLocked", CharSet = CharSet.Unicode)]
      public static extern bool L_IsSupportLocked(uint uType);
      #endregion

      #region L_UnlockSupport

      /// <summary>
      /// CharSet.Unicode marshals the key as a UTF-16 string. No status is returned, so success can
      /// only be observed by calling L_IsSupportLocked afterwards.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_UnlockSupport", CharSet = CharSet.Unicode)]
      public static extern void L_UnlockSupport(uint uType, string pKey);
      #endregion

      #region L_CreateBitmap

      /// <summary>
      /// uMemory takes MemoryType bits and uOrder a ByteOrder value, both cast to uint. pPalette
      /// and pData may be IntPtr.Zero only where the native call accepts it. dwSize gives the byte
      /// length of pData.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CreateBitmap", CharSet = CharSet.Unicode)]
      public static extern int L_CreateBitmap([In, Out] BitmapHandle pBitmap, uint uStructSize, uint uMemory, uint uWidth, uint uHeight, uint uBitsPerPixel, uint uOrder, IntPtr pPalette, uint uViewPerspective, IntPtr pData, uint dwSize);
      #endregion

      #region L_FreeBitmap

      /// <summary>
      /// After this call the handle's native memory is released. The managed BitmapHandle object
      /// still exists, so it must not be passed to the other calls again unless it is recreated.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_FreeBitmap", CharSet = CharSet.Unicode)]
      public static extern void L_FreeBitmap([In, Out] BitmapHandle pBitmap);
      #endregion

      #region L_CopyBitmap

      /// <summary>
      /// The destination is filled by the native call. uStructSize is passed alongside, for the
      /// native side to use as the size of the BitmapHandle structure.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CopyBitmap", CharSet = CharSet.Unicode)]
      public static extern int L_CopyBitmap([In, Out] BitmapHandle pBitmapDst, [In, Out] BitmapHandle pBitmapSrc, uint uStructSize);
      #endregion

      #region L_CopyBitmapRect

      /// <summary>
      /// The column and row offsets are signed ints, while the width and height are uint. A
      /// negative width computed in C# and then cast wraps to a very large uint.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CopyBitmapRect", CharSet = CharSet.Unicode)]
      public static extern int L_CopyBitmapRect([In, Out] BitmapHandle pBitmapDst, [In, Out] BitmapHandle pBitmapSrc, uint uStructSize, int nCol, int nRow, uint uWidth, uint uHeight);
      #endregion

      #region L_GetBitmapRow

      /// <summary>
      /// pBuffer must point to at least uBytes writable bytes. The native side is told only uBytes,
      /// not the real buffer length. The int result is the status or byte count reported by the
      /// library.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_GetBitmapRow", CharSet = CharSet.Unicode)]
      public static extern int L_GetBitmapRow([In, Out] BitmapHandle pBitmap, IntPtr pBuffer, int nRow, uint uBytes);
      #endregion

      #region L_GetBitmapRowCol

      /// <summary>
      /// This is the same as L_GetBitmapRow but starts at column nCol of row nRow. The buffer still
      /// needs at least uBytes bytes.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_GetBitmapRowCol", CharSet = CharSet.Unicode)]
      public static extern int L_GetBitmapRowCol([In, Out] BitmapHandle pBitmap, IntPtr pBuffer, int nRow, int nCol, uint uBytes);
      #endregion

      #region L_PutBitmapRow

      /// <summary>
      /// This reads uBytes bytes from pBuffer into row nRow. A buffer shorter than uBytes makes the
      /// native side read past its end.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_PutBitmapRow", CharSet = CharSet.Unicode)]
      public static extern int L_PutBitmapRow([In, Out] BitmapHandle pBitmap, IntPtr pBuffer, int nRow, uint uBytes);
      #endregion

      #region L_PutBitmapRowCol

      /// <summary>
      /// This writes uBytes bytes from pBuffer into row nRow, starting at column nCol.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_PutBitmapRowCol", CharSet = CharSet.Unicode)]
      public static extern int L_PutBitmapRowCol([In, Out] BitmapHandle pBitmap, IntPtr pBuffer, int nRow, int nCol, uint uBytes);
      #endregion

      #region L_ChangeBitmapCompression

      /// <summary>
      /// nComp takes a CompressionType value. Per the enum's notes, RLE and SUPER are valid only
      /// for some bit depths.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_ChangeBitmapCompression", CharSet = CharSet.Unicode)]
      public static extern int L_ChangeBitmapCompression([In, Out] BitmapHandle pBitmap, int nComp);
      #endregion

      #region L_GetPixelColor

      /// <summary>
      /// The color comes back as a packed uint, with no separate error code. Out-of-range
      /// coordinates cannot be told apart from a real color here.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_GetPixelColor", CharSet = CharSet.Unicode)]
      public static extern uint L_GetPixelColor([In, Out] BitmapHandle pBitmap, int nRow, int nCol);
      #endregion

      #region L_PutPixelColor

      [DllImport("ltkrnu.dll", EntryPoint = "L_PutPixelColor", CharSet = CharSet.Unicode)]
      public static extern int L_PutPixelColor([In, Out] BitmapHandle pBitmap, int nRow, int nCol, uint crColor);
      #endregion

      #region L_GetPixelData

      /// <summary>
      /// nBytes is a signed int. pData must hold at least that many bytes.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_GetPixelData", CharSet = CharSet.Unicode)]
      public static extern int L_GetPixelData([In, Out] BitmapHandle pBitmap, IntPtr pData, int nRow, int nCol, int nBytes);
      #endregion

      #region L_PutPixelData

      [DllImport("ltkrnu.dll", EntryPoint = "L_PutPixelData", CharSet = CharSet.Unicode)]
      public static extern int L_PutPixelData([In, Out] BitmapHandle pBitmap, IntPtr pData, int nRow, int nCol, int nBytes);
      #endregion

      #region L_ChangeBitmapViewPerspective

      /// <summary>
      /// ViewPerspective takes a ViewPerspective value. Because aliases share values, any of the
      /// paired names yields the same result.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_ChangeBitmapViewPerspective", CharSet = CharSet.Unicode)]
      public static extern int L_ChangeBitmapViewPerspective([In, Out] BitmapHandle pDstBitmap, [In, Out] BitmapHandle pSrcBitmap, uint uStructSize, int ViewPerspective);
      #endregion

      #region L_FlipBitmapViewPerspective

      [DllImport("ltkrnu.dll", EntryPoint = "L_FlipBitmapViewPerspective", CharSet = CharSet.Unicode)]
      public static extern int L_FlipBitmapViewPerspective([In, Out] BitmapHandle pBitmap);
      #endregion

      #region L_ReverseBitmapViewPerspective

      [DllImport("ltkrnu.dll", EntryPoint = "L_ReverseBitmapViewPerspective", CharSet = CharSet.Unicode)]
      public static extern int L_ReverseBitmapViewPerspective([In, Out] BitmapHandle pBitmap);
      #endregion

      #region L_RotateBitmapViewPerspective

      /// <summary>
      /// nAngle is passed through unchanged. Only the native side decides which angles are
      /// accepted.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_RotateBitmapViewPerspective", CharSet = CharSet.Unicode)]
      public static extern int L_RotateBitmapViewPerspective([In, Out] BitmapHandle pBitmap, int nAngle);
      #endregion

      #region L_PointFromBitmap

      /// <summary>
      /// px and py are in/out. The converted point overwrites the caller's variables, so keep a
      /// copy if the original values are needed.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_PointFromBitmap", CharSet = CharSet.Unicode)]
      public static extern int L_PointFromBitmap([In, Out] BitmapHandle pBitmap, int ViewPerspective, ref int px, ref int py);
      #endregion

      #region L_PointToBitmap

      /// <summary>
      /// This works like L_PointFromBitmap, converting in the other direction. The inputs are
      /// replaced in place.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_PointToBitmap", CharSet = CharSet.Unicode)]
      public static extern int L_PointToBitmap([In, Out] BitmapHandle pBitmap, int ViewPerspective, ref int px, ref int py);
      #endregion

      #region L_RectFromBitmap

      /// <summary>
      /// The rectangle is converted in place, and [In, Out] returns the native changes through
      /// lprc.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_RectFromBitmap", CharSet = CharSet.Unicode)]
      public static extern int L_RectFromBitmap([In, Out] BitmapHandle pBitmap, int ViewPerspective, [In, Out] RECT lprc);
      #endregion

      #region L_RectToBitmap

      [DllImport("ltkrnu.dll", EntryPoint = "L_RectToBitmap", CharSet = CharSet.Unicode)]
      public static extern int L_RectToBitmap([In, Out] BitmapHandle pBitmap, int nViewPerspective, [In, Out] RECT lprc);
      #endregion

      #region L_CFHelperGetFileInfoSize

      /// <summary>
      /// Use this size to allocate the byte[] passed to the FileInfo helpers below. The struct is
      /// handled only as an opaque byte buffer, so a smaller array lets native writes go past its
      /// end.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperGetFileInfoSize", CharSet = CharSet.Unicode)]
      public static extern int L_CFHelperGetFileInfoSize();
      #endregion

      #region L_CFHelperGetFileInfoMemberInt

      /// <summary>
      /// member selects a field by its FILEINFO_INT_MEMBERS index. The buffer must come from
      /// L_CFHelperGetFileInfoSize.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperGetFileInfoMemberInt", CharSet = CharSet.Unicode)]
      public static extern int L_CFHelperGetFileInfoMemberInt([In, Out] byte[] pStruct, FILEINFO_INT_MEMBERS member);
      #endregion

      #region L_CFHelperSetFileInfoMemberInt

      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperSetFileInfoMemberInt", CharSet = CharSet.Unicode)]
      public static extern void L_CFHelperSetFileInfoMemberInt([In, Out] byte[] pStruct, FILEINFO_INT_MEMBERS member, int value);
      #endregion

      #region L_CFHelperGetFileInfoName

      /// <summary>
      /// The StringBuilder must be created with enough capacity before the call, because the native
      /// side writes into its existing buffer as UTF-16 (CharSet.Unicode). Its length is not
      /// passed.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperGetFileInfoName", CharSet = CharSet.Unicode)]
      public static extern void L_CFHelperGetFileInfoName([In, Out] byte[] pStruct, StringBuilder pszName);
      #endregion

      #region L_CFHelperGetFileInfoCompression

      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperGetFileInfoCompression", CharSet = CharSet.Unicode)]
      public static extern void L_CFHelperGetFileInfoCompression([In, Out] byte[] pStruct, StringBuilder pszCompression);
      #endregion

      #region L_CFHelperGetFileInfoGlobalPalette

      /// <summary>
      /// pPalette is written by the native side. It must be allocated large enough for the palette
      /// held in pStruct.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperGetFileInfoGlobalPalette", CharSet = CharSet.Unicode)]
      public static extern void L_CFHelperGetFileInfoGlobalPalette([In, Out] byte[] pStruct, [In, Out] byte[] pPalette);
      #endregion

      #region L_CFHelperGetSaveFileOptionSize

      /// <summary>
      /// This size is for the save-option byte[] buffers used by the SaveFileOption helpers.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperGetSaveFileOptionSize", CharSet = CharSet.Unicode)]
      public static extern int L_CFHelperGetSaveFileOptionSize();
      #endregion

      #region L_CFHelperGetSaveFileOptionMemberInt

      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperGetSaveFileOptionMemberInt", CharSet = CharSet.Unicode)]
      public static extern int L_CFHelperGetSaveFileOptionMemberInt([In, Out] byte[] pStruct, SAVEFILEOPTION_INT_MEMBERS member);
      #endregion

      #region L_CFHelperSetSaveFileOptionMemberInt

      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperSetSaveFileOptionMemberInt", CharSet = CharSet.Unicode)]
      public static extern void L_CFHelperSetSaveFileOptionMemberInt([In, Out] byte[] pStruct, SAVEFILEOPTION_INT_MEMBERS member, int value);
      #endregion

      #region L_CFHelperGetSaveFileOptionPassword

      /// <summary>
      /// The capacity of the StringBuilder limits how much can be received. Its length is not
      /// passed, so it must be preallocated.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperGetSaveFileOptionPassword", CharSet = CharSet.Unicode)]
      public static extern void L_CFHelperGetSaveFileOptionPassword([In, Out] byte[] pStruct, StringBuilder pszPassword);
      #endregion

      #region L_CFHelperSetSaveFileOptionPassword

      /// <summary>
      /// The text of the StringBuilder is sent as UTF-16.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperSetSaveFileOptionPassword", CharSet = CharSet.Unicode)]
      public static extern void L_CFHelperSetSaveFileOptionPassword([In, Out] byte[] pStruct, StringBuilder pszPassword);
      #endregion

      #region L_CFHelperGetSaveFileOptionGlobalPalette

      /// <summary>
      /// Here the palette is a raw IntPtr, unlike the byte[] used by the FileInfo palette call. The
      /// caller owns that memory and must keep it valid for the whole call.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperGetSaveFileOptionGlobalPalette", CharSet = CharSet.Unicode)]
      public static extern void L_CFHelperGetSaveFileOptionGlobalPalette([In, Out] byte[] pStruct, IntPtr pPalette);
      #endregion

      #region L_CFHelperSetSaveFileOptionGlobalPalette

      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperSetSaveFileOptionGlobalPalette", CharSet = CharSet.Unicode)]
      public static extern void L_CFHelperSetSaveFileOptionGlobalPalette([In, Out] byte[] pStruct, IntPtr pPalette);

      #endregion

      #region L_CFHelperGetFileJ2KOptionsSize

      /// <summary>
      /// This size is for the byte[] used by every FILEJ2KOPTIONS helper.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperGetFileJ2KOptionsSize", CharSet = CharSet.Unicode)]
      public static extern int L_CFHelperGetFileJ2KOptionsSize();
      
      #endregion

      #region L_CFHelperGetFileJ2KOptionsMemberInt

      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperGetFileJ2KOptionsMemberInt", CharSet = CharSet.Unicode)]
      public static extern int L_CFHelperGetFileJ2KOptionsMemberInt([In, Out] byte[] pStruct, FILEJ2KOPTIONS_INT_MEMBERS member);
      
      #endregion
      
      #region L_CFHelperSetFileJ2KOptionsMemberInt

      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperSetFileJ2KOptionsMemberInt", CharSet = CharSet.Unicode)]
      public static extern void L_CFHelperSetFileJ2KOptionsMemberInt([In, Out] byte[] pStruct, FILEJ2KOPTIONS_INT_MEMBERS member, int value);
      
      #endregion

      #region L_CFHelperGetFileJ2KOptionsMemberFloat

      /// <summary>
      /// The float arrives as raw bytes in value. The caller converts them, for example with
      /// BitConverter.ToSingle, so value must be large enough for the field.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperGetFileJ2KOptionsMemberFloat", CharSet = CharSet.Unicode)]
      public static extern void L_CFHelperGetFileJ2KOptionsMemberFloat([In, Out] byte[] pStruct, FILEJ2KOPTIONS_FLOAT_MEMBERS member, [In, Out] byte[] value);
      
      #endregion
      
      #region L_CFHelperSetFileJ2KOptionsMemberFloat

      /// <summary>
      /// value carries the raw bytes of the float to store.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperSetFileJ2KOptionsMemberFloat", CharSet = CharSet.Unicode)]
      public static extern void L_CFHelperSetFileJ2KOptionsMemberFloat([In, Out] byte[] pStruct, FILEJ2KOPTIONS_FLOAT_MEMBERS member, [In, Out] byte[] value);

      #endregion

      #region L_CFHelperGetFileJ2KOptionsXRsiz

      /// <summary>
      /// pValues receives one int per entry. The array length is not passed, so it must already be
      /// long enough for what the native side writes.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperGetFileJ2KOptionsXRsiz", CharSet = CharSet.Unicode)]
      public static extern void L_CFHelperGetFileJ2KOptionsXRsiz([In, Out] byte[] pStruct, [In, Out] int[] pValues);

      #endregion

      #region L_CFHelperSetFileJ2KOptionsXRsiz

      /// <summary>
      /// All of pValues is sent. The array length is not passed, so it must match what the native
      /// side expects.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperSetFileJ2KOptionsXRsiz", CharSet = CharSet.Unicode)]
      public static extern void L_CFHelperSetFileJ2KOptionsXRsiz([In, Out] byte[] pStruct, [In, Out] int[] pValues);

      #endregion

      #region L_CFHelperGetFileJ2KOptionsYRsiz

      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperGetFileJ2KOptionsYRsiz", CharSet = CharSet.Unicode)]
      public static extern void L_CFHelperGetFileJ2KOptionsYRsiz([In, Out] byte[] pStruct, [In, Out] int[] pValues);

      #endregion

      #region L_CFHelperSetFileJ2KOptionsYRsiz

      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperSetFileJ2KOptionsYRsiz", CharSet = CharSet.Unicode)]
      public static extern void L_CFHelperSetFileJ2KOptionsYRsiz([In, Out] byte[] pStruct, [In, Out] int[] pValues);

      #endregion
      
      #region L_CFHelperGetFileJ2KOptionsROI

      /// <summary>
      /// The ROI is written into pValue through [In, Out].
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperGetFileJ2KOptionsROI", CharSet = CharSet.Unicode)]
      public static extern void L_CFHelperGetFileJ2KOptionsROI([In, Out] byte[] pStruct, [In, Out] RECT pValue);

      #endregion
      
      #region L_CFHelperSetFileJ2KOptionsROI

      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperSetFileJ2KOptionsROI", CharSet = CharSet.Unicode)]
      public static extern void L_CFHelperSetFileJ2KOptionsROI([In, Out] byte[] pStruct, [In, Out] RECT pValue);
      
      #endregion

      #region L_CFHelperGetFileJBIG2OptionsSize

      /// <summary>
      /// This size is for the byte[] used by the JBIG2 option helpers.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperGetFileJBIG2OptionsSize", CharSet = CharSet.Unicode)]
      public static extern int L_CFHelperGetFileJBIG2OptionsSize();
      #endregion

      #region L_CFHelperGetFileJBIG2OptionsMemberInt

      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperGetFileJBIG2OptionsMemberInt", CharSet = CharSet.Unicode)]
      public static extern int L_CFHelperGetFileJBIG2OptionsMemberInt([In, Out] byte[] pStruct, FILEJBIG2OPTIONS_INT_MEMBERS member);
      #endregion

      #region L_CFHelperSetFileJBIG2OptionsMemberInt

      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperSetFileJBIG2OptionsMemberInt", CharSet = CharSet.Unicode)]
      public static extern void L_CFHelperSetFileJBIG2OptionsMemberInt([In, Out] byte[] pStruct, FILEJBIG2OPTIONS_INT_MEMBERS member, int value);
      #endregion

      #region L_CFHelperGetFileJBIG2OptionsMemberByte

      /// <summary>
      /// This reads one byte-sized field chosen by a FILEJBIG2OPTIONS_BYTE_MEMBERS index. Byte
      /// indexes and int indexes are separate numberings.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperGetFileJBIG2OptionsMemberByte", CharSet = CharSet.Unicode)]
      public static extern Byte L_CFHelperGetFileJBIG2OptionsMemberByte([In, Out] byte[] pStruct, FILEJBIG2OPTIONS_BYTE_MEMBERS member);
      #endregion

      #region L_CFHelperSetFileJBIG2OptionsMemberByte

      [DllImport("ltkrnu.dll", EntryPoint = "L_CFHelperSetFileJBIG2OptionsMemberByte", CharSet = CharSet.Unicode)]
      public static extern void L_CFHelperSetFileJBIG2OptionsMemberByte([In, Out] byte[] pStruct, FILEJBIG2OPTIONS_BYTE_MEMBERS member, Byte value);
      #endregion

      #region L_ResizeBitmap

      /// <summary>
      /// The source comes first here, unlike L_CopyBitmap, where the destination comes first.
      /// uFlags takes SizeFlags bits.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_ResizeBitmap", CharSet = CharSet.Unicode)]
      public static extern int L_ResizeBitmap([In, Out] BitmapHandle pBitmapSrc, [In, Out] BitmapHandle pDestBitmap, uint uFlags);
      #endregion

      #region L_ColorResBitmap

      /// <summary>
      /// nBitsPerPixel is the target depth. uFlags packs ColorResolutionFlags, with one dithering
      /// value in the 0x00FF0000 field. pPalette, hPalette and uColors describe a user palette.
      /// pfnCallback and pUserData are raw pointers, and any delegate behind pfnCallback must stay
      /// alive for the whole call.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_ColorResBitmap", CharSet = CharSet.Unicode)]
      public static extern int L_ColorResBitmap([In, Out] BitmapHandle pBitmapSrc, [In, Out] BitmapHandle pBitmapDst, uint uStructSize, int nBitsPerPixel, uint uFlags, IntPtr pPalette, IntPtr hPalette, uint uColors, IntPtr pfnCallback, IntPtr pUserData);
      #endregion

      #region L_ClearBitmap

      [DllImport("ltkrnu.dll", EntryPoint = "L_ClearBitmap", CharSet = CharSet.Unicode)]
      public static extern int L_ClearBitmap([In, Out] BitmapHandle pBitmap);
      #endregion

      #region L_CombineBitmap

      /// <summary>
      /// uFlags takes a CombineFlags value built one member per field. The width and height give
      /// the area combined, starting at the destination and source offsets.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CombineBitmap", CharSet = CharSet.Unicode)]
      public static extern int L_CombineBitmap([In, Out] BitmapHandle pBitmapDst, int nXDst, int nYDst, int nWidth, int nHeight, [In, Out] BitmapHandle pBitmapSrc, int nXSrc, int nYSrc, uint uFlags);
      #endregion

      #region L_CopyBitmap2

      /// <summary>
      /// uMemory takes MemoryType bits for the copy, and comes before uStructSize in the argument
      /// order. L_CopyBitmapRect2 uses the opposite order.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CopyBitmap2", CharSet = CharSet.Unicode)]
      public static extern int L_CopyBitmap2([In, Out] BitmapHandle pBitmapDst, [In, Out] BitmapHandle pBitmapSrc, uint uMemory, uint uStructSize);
      #endregion

      #region L_CopyBitmapData

      [DllImport("ltkrnu.dll", EntryPoint = "L_CopyBitmapData", CharSet = CharSet.Unicode)]
      public static extern int L_CopyBitmapData([In, Out] BitmapHandle pBitmapDst, [In, Out] BitmapHandle pBitmapSrc);
      #endregion

      #region L_CopyBitmapRect2

      /// <summary>
      /// uMemory is the last argument here, after the rectangle.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_CopyBitmapRect2", CharSet = CharSet.Unicode)]
      public static extern int L_CopyBitmapRect2([In, Out] BitmapHandle pBitmapDst, [In, Out] BitmapHandle pBitmapSrc, uint uStructSize, int nCol, int nRow, uint uWidth, uint uHeight, uint uMemory);
      #endregion

      #region L_FillBitmap

      /// <summary>
      /// crFill is a packed uint color, the same type returned by L_GetPixelColor.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_FillBitmap", CharSet = CharSet.Unicode)]
      public static extern int L_FillBitmap([In, Out] BitmapHandle pBitmap, uint crFill);
      #endregion

      #region L_GrayScaleBitmap

      [DllImport("ltkrnu.dll", EntryPoint = "L_GrayScaleBitmap", CharSet = CharSet.Unicode)]
      public static extern int L_GrayScaleBitmap([In, Out] BitmapHandle pBitmap, int nBitsPerPixel);
      #endregion

      #region L_RotateBitmap

      /// <summary>
      /// uFlags takes RotateFlags. crFill is the color used for the area the rotation exposes.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_RotateBitmap", CharSet = CharSet.Unicode)]
      public static extern int L_RotateBitmap([In, Out] BitmapHandle pBitmap, int nAngle, uint uFlags, uint crFill);
      #endregion

      #region L_SizeBitmap

      /// <summary>
      /// uFlags takes SizeFlags. The new width and height are signed ints here, while L_TrimBitmap
      /// uses uint sizes.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_SizeBitmap", CharSet = CharSet.Unicode)]
      public static extern int L_SizeBitmap([In, Out] BitmapHandle pBitmap, int nWidth, int nHeight, uint uFlags);
      #endregion

      #region L_TrimBitmap

      /// <summary>
      /// The trim rectangle uses signed offsets and unsigned sizes, as in L_CopyBitmapRect.
      /// </summary>
      [DllImport("ltkrnu.dll", EntryPoint = "L_TrimBitmap", CharSet = CharSet.Unicode)]
      public static extern int L_TrimBitmap([In, Out] BitmapHandle pBitmap, int nCol, int nRow, uint uWidth, uint uHeight);
      #endregion

      #region L_FlipBitmap

      [DllImport("ltkrnu.dll", EntryPoint = "L_FlipBitmap", CharSet = CharSet.Unicode)]
      public static extern int L_FlipBitmap([In, Out] BitmapHandle pBitmap);
      #endregion

      #region L_ReverseBitmap

      [DllImport("ltkrnu.dll", EntryPoint = "L_ReverseBitmap", CharSet = CharSet.Unicode)]
      public static extern int L_ReverseBitmap([In, Out] BitmapHandle pBitmap);
      #endregion
#endif

      /// <summary>
      /// The private constructor prevents instances. All members are static externs or nested
      /// types.
      /// </summary>
      private Ltkrn()
      {
      }

      #region CompressionType enum
      /// <summary>
      /// Compression types available when the file format supports multiple
      /// compression types. Each file format has its own set of compression
      /// types available.
      /// Note that not all compression types are supported for all bits per pixel
      /// Bitmaps with a bits per pixel of 1 and Monochrome Images can always be
      /// compressed.
      /// Note that bitmaps with other bits per pixel cannot be compressed using COMP_RLE or COMP_SUPER.
      /// </summary>
      public enum CompressionType
      {
         /// <summary>
         /// These values are passed as nComp of L_ChangeBitmapCompression.
         /// </summary>
         COMP_NONE = 0, // No compression
         COMP_RLE = 1, // Run length encoding compression, available only for 24-bit or less, bitonal, or 8-bit gray (cmp and msk bitmaps only)
         COMP_SUPER = 2, // Our fast compression for 16- and 32-bit RGB files (cmp and msk bitmaps only)
      }
      #endregion

      #region DitheringMethod enum
      /// <summary>
      /// Dithering method to use in conversions to 8-bit or less. The different
      /// methods only apply to color or pseudo-color images. Gray scale is not
      /// affected by these methods.
      /// </summary>
      public enum DitheringMethod
      {
         /// <summary>
         /// The values 0 to 8 match the dithering field of ColorResolutionFlags after a shift of 16
         /// bits.
         /// </summary>
         NO_DITHERING = 0,                 // No dithering
         FLOYD_STEIN_DITHERING = 1,        // Floyd-Steinberg error diffusion dithering
         STUCKI_DITHERING = 2,             // Stucki error diffusion dithering
         BURKES_DITHERING = 3,             // Burkes error diffusion dithering
         SIERRA_DITHERING = 4,             // Sierra error diffusion dithering
         STEVENSON_ARCE_DITHERING = 5,     // Stevenson-Arce error diffusion dithering
         JARVIS_DITHERING = 6,             // Jarvis error diffusion dithering
         ORDERED_DITHERING = 7,            // Bayer dot dither, faster than the others methods
         CLUSTERED_DITHERING = 8           // Bayer circular dither, faster that the other method
      }
      #endregion

      #region ColorResolutionFlags enum
      /// <summary>
      /// Flags used to specify the type of bit per pixel conversion for
      /// color resolution. The flags also specify the dithering methods.
      /// </summary>
      [Flags]
      public enum ColorResolutionFlags
      {
         None = 0,

         CRF_FIXEDPALETTE = 0x00000001,   // Descriptor to set the type of palette to be built. CRF_FIXEDPALETTE set the palette that will be fixed and will be built by the user.
         CRF_OPTIMIZEDPALETTE = 0x00000002,   // Descriptor to set the type of palette to be built. CRF_OPTIMIZEDPALETTE is the default value, the dll will build this type of palette for you.
         CRF_IDENTITYPALETTE = 0x00000008,   // Descriptor to set the type of palette to be built. CRF_IDENTITYPALETTE this is a fixed type of palette which have 256 colors where 2/3 of them is the Intel Identity palette (20 colors) and the rest of the colors will be shifted 4 times to the left (RGB 0x40,0x80,0xC0).
         CRF_USERPALETTE = 0x00000010,   // Descriptor to set the type of palette to be built. CRF_USERPALETTE the palette that will be built using the user defined palette.
         CRF_FASTMATCHPALETTE = 0x00000020,   // While using CRF_FASTMATCHPALETTE flag, it will use a non-precise palette matching when building the palette.
         /// <summary>
         /// BGR, GRAY and ROMM are separate bits. Setting more than one of them gives a combination
         /// that none of the names describes.
         /// </summary>
         CRF_BYTEORDERBGR = 0x00000004,   // Descriptor for ByteOrder of resulting bitmap. CRF_BYTEORDERBGR the output bitmap's order is BGR.
         /// <summary>
         /// This value is 0, like None and CRF_NODITHERING. HasFlag with a zero value always
         /// returns true, so test for RGB by checking that the BGR, GRAY and ROMM bits are clear.
         /// </summary>
         CRF_BYTEORDERRGB = 0x00000000,   // Descriptor for ByteOrder of resulting bitmap. CRF_BYTEORDERRGB the output bitmap's order is RGB (default value for color resolution).
         CRF_BYTEORDERGRAY = 0x00000080,   // Descriptor for ByteOrder of resulting bitmap. CRF_BYTEORDERGRAY the output bitmap's order is Gray.
         CRF_BYTEORDERROMM = 0x00000800,   // Descriptor for ByteOrder of resulting bitmap. CRF_BYTEORDERROMM the output bitmap's order is ROMM.

         /// <summary>
         /// This is a mask over bits 0x001 to 0x200. It covers the palette kinds, and also
         /// CRF_BYTEORDERBGR (0x4), CRF_NETSCAPEPALETTE (0x40), CRF_BYTEORDERGRAY (0x80),
         /// CRF_USERHPALETTE (0x100) and CRF_SLOWMATCH (0x200). It does not cover
         /// CRF_FAVORPURECOLORS (0x400) or CRF_BYTEORDERROMM (0x800). So "flags &amp;
         /// CRF_PALETTEOPTIONS" keeps the byte-order bits as well.
         /// </summary>
         CRF_PALETTEOPTIONS = 0x000003FF,   // Mask to get the palette flags
         CRF_USERHPALETTE = 0x00000100,   // Will use a user pre-built HPALETTE as the destination palette
         CRF_SLOWMATCH = 0x00000200,   // Use the slow, but more precise, color matching algorithm. Only applicable when generating palette colors or colors that exceed the actual color counts (like a 10-bit per channel color model)

         CRF_FAVORPURECOLORS = 0x00000400, // Favor pure colors in the destination palette

         /// <summary>
         /// The dithering values 0x1 to 0x8 in the third byte are an ordinal field, not independent
         /// bits. OR-ing two of them produces a different method: Stucki 0x20000 | Burkes 0x30000
         /// gives 0x30000. Clear the field with ~CRF_DITHERINGOPTIONS before setting a value.
         /// </summary>
         CRF_NODITHERING = 0x00000000,   // No dithering
         CRF_FLOYDSTEINDITHERING = 0x00010000,   // Floyd-Steinberg error diffusion dithering
         CRF_STUCKIDITHERING = 0x00020000,   // Stucki error diffusion dithering
         CRF_BURKESDITHERING = 0x00030000,   // Burkes error diffusion dithering
         CRF_SIERRADITHERING = 0x00040000,   // Sierra error diffusion dithering
         CRF_STEVENSONARCEDITHERING = 0x00050000,   // Stevenson-Arce error diffusion dithering
         CRF_JARVISDITHERING = 0x00060000,   // Jarvis error diffusion dithering
         CRF_ORDEREDDITHERING = 0x00070000,   // Bayer dot dither, faster than all others
         CRF_CLUSTEREDDITHERING = 0x00080000,   // Bayer circular dither, faster than all others except ordered dithering
         /// <summary>
         /// This masks the whole third byte, 0x00FF0000. Shift the masked value right by 16 to get
         /// 0 to 8, which lines up with the DitheringMethod numbering (for example, 0x70000
         /// &gt;&gt; 16 = 7 = ORDERED_DITHERING).
         /// </summary>
         CRF_DITHERINGOPTIONS = 0x00FF0000,   // Mask to get the dithering flags

         /// <summary>
         /// The comment says this should not be set by the user. It is still inside
         /// CRF_PALETTEOPTIONS, so masking with that value can carry it along.
         /// </summary>
         CRF_NETSCAPEPALETTE = 0x00000040,    // Should not be set by the user

      }
      #endregion

      #region SizeFlags enum
      /// <summary>
      /// Flags used to specify different algorithms for size conversion.
      /// </summary>
      [Flags]
      public enum SizeFlags
      {
         /// <summary>
         /// SIZE_NORMAL is 0, so it is the result when no other bits are set.
         /// </summary>
         SIZE_NORMAL = 0x00000000,   // use simple algorithm for sizing
         SIZE_FAVORBLACK = 0x00000001,   // favors black pixel when sizing to less size
         SIZE_RESAMPLE = 0x00000002,   // use resample algorithm when sizing
         SIZE_BICUBIC = 0x00000004    // use bicubic algorithm
      }
      #endregion

      #region RotateFlags enum
      /// <summary>
      /// Flags to use in rotate operations.
      /// </summary>
      [Flags]
      public enum RotateFlags
      {
         /// <summary>
         /// None (0) gives the default rotation without resizing or resampling.
         /// </summary>
         None = 0,
         ROTATE_RESIZE = 0x00000001,   // resize bitmap when rotating
         ROTATE_RESAMPLE = 0x00000002,   // use resample algorithm
         ROTATE_BICUBIC = 0x00000004    // use bicubic algorithm
      }
      #endregion

      #region CombineFlagsBitmap enum
      /// <summary>
      /// Flags to use to combine bitmaps with L_CombineBitmap() function.
      /// </summary>
      [Flags]
      public enum CombineFlags
      {
         /// <summary>
         /// All the NOP members and CB_OP_AND are 0. Passing 0 means AND with no complementing, and
         /// that cannot be detected with HasFlag.
         /// </summary>
         CB_SRC_NOP = 0x0000,                  // Don't complement the source
         CB_SRC_NOT = 0x0001,                  // Complement the source
         /// <summary>
         /// Values 2 and 3 in the source nibble are not separate bits from CB_SRC_NOT (1). CB_SRC_1
         /// already includes the 0x1 bit.
         /// </summary>
         CB_SRC_0 = 0x0002,                    // Combine source with a bitmap of all 0's
         CB_SRC_1 = 0x0003,                    // Combine source with a bitmap of all 1's
         CB_DST_NOP = 0x0000,                  // Don't complement the destination
         CB_DST_NOT = 0x0010,                  // Complement the destination
         CB_DST_0 = 0x0020,                    // Combine destination with a bitmap of all 0's
         CB_DST_1 = 0x0030,                    // Combine destination with a bitmap of all 1's
         CB_OP_AND = 0x0000,                   // AND source against dest
         /// <summary>
         /// The operation values 0x1 to 0xB in the third nibble are ordinals. OR-ing two operations
         /// yields a third: OR 0x100 | XOR 0x200 = ADD 0x300.
         /// </summary>
         CB_OP_OR = 0x0100,                    // Union - OR source against dest
         CB_OP_XOR = 0x0200,                   // XOR source against dest
         CB_OP_ADD = 0x0300,                   // Add the source and destination
         CB_OP_SUBSRC = 0x0400,                // Subtract source from dest
         CB_OP_SUBDST = 0x0500,                // Subtract dest from source
         CB_OP_MUL = 0x0600,                   // Multiply source by dest
         CB_OP_DIVSRC = 0x0700,                // Divide by the source
         CB_OP_DIVDST = 0x0800,                // Divide by the dest
         CB_OP_AVG = 0x0900,                   // Average source with dest
         CB_OP_MIN = 0x0A00,                   // Minimum of source and dest
         CB_OP_MAX = 0x0B00,                   // Maximum of source and dest
         CB_RES_NOP = 0x0000,                  // Don't complement the result
         CB_RES_NOT = 0x1000,                  // Complement the result
         CB_RES_0 = 0x2000,                    // Black result
         CB_RES_1 = 0x3000                     // White result
      }
      #endregion

      #region MemoryType enum
      /// <summary>
      /// Flags to get type from bitmap using L_GetBitmapMemory
      /// and to create bitmap
      /// </summary>
      [Flags]
      public enum MemoryType
      {
         TYPE_CONV = 0x00000001,  // From global memory
         TYPE_USER = 0x00000002,  // User memory
         TYPE_TILED = 0x00000004,  // Tiled
         TYPE_NOTILED = 0x00000008,  // Not Tiled
         TYPE_DISK = 0x00000080,  // Support disk bitmap
         TYPE_NODISK = 0x00000100,  // Do not support disk bitmap
         TYPE_COMPRESSED = 0x00000200,  // Compressed bitmap
         TYPE_SUPERCOMPRESSED = 0x00000400,  // Super compressed bitmap
      }
      #endregion

      #region ByteOrder enum
      /// <summary>
      /// These values are passed as the uOrder of L_CreateBitmap and read through
      /// FILEINFO_INT_MEMBERS.ORDER.
      /// </summary>
      public enum ByteOrder
      {
         ORDER_RGB = 0,      // RGB byte order - 8, 12, 15, 16, 24, and 32-bit
         ORDER_BGR = 1,      // BGR byte order - 8, 12, 15, 16, 24, and 32-bit
         ORDER_GRAY = 2,     // Gray byte order
         ORDER_RGBORGRAY = 3,    // RGB or Gray byte order depending on the bits per pixel - 8, 12, 15, 16, 24, 32 and 48-bit
         ORDER_BGRORGRAY = 4,    // BGR or Gray byte order depending on the bits per pixel - 8, 12, 15, 16, 24, 32 and 48-bit
         ORDER_ROMM = 5,     // ROMM byte order
         ORDER_BGRORGRAYORROMM = 6,  // BGR, Gray or ROMM byte order depending on the bits per pixel - 8, 12, 15, 16, 24, 32, and 48-bit
      }
      #endregion

      #region FILEINFO_INT_MEMBERS enum
      /// <summary>
      /// Each value is an index passed to the native FileInfo accessors, so values must not be
      /// renumbered or reordered. Adding one requires a matching field on the native side.
      /// </summary>
      public enum FILEINFO_INT_MEMBERS
      {
         STRUCTSIZE = 0,   // Size of the structure
         FORMAT = 1,   // Format of the file (FILE_LEAD, FILE_BITMAP, etc)
         WIDTH = 2,   // Width of the image
         HEIGHT = 3,   // Height of the image
         BITSPERPIXEL = 4,   // Bits per pixel of the image
         SIZEDISK = 5,   // Size of the data on disk o file
         SIZEMEM = 6,   // Memory space needed to load the file
         VIEWPERSPECTIVE = 7,   // Desired view perspective to be loaded
         ORDER = 8,   // Byte ordering to use when the image is loaded
         PAGENUMBER = 9,   // Current page to be loaded
         TOTALPAGES = 10,   // Number of pages in the image
         XRESOLUTION = 11,   // X resolution of the image being loaded
         YRESOLUTION = 12,   // Y resolution of the image being loaded
         FLAGS = 13,   // Sum of any special flags to be used
         GLOBALLOOP = 14,   // For animated gif files, this is the number of times to repeat
         GLOBALWIDTH = 15,   // For animated gif files, this is the width of the global screen
         GLOBALHEIGHT = 16,   // For animated gif files, this is the height of the global screen
         GLOBALBACKGROUND = 17,   // For animated gif files, this is the background color
         IFD = 18,   // TIFF file format Image File Directory, this is set automatically
         LAYERS = 19,
         COLORSPACE = 20,
         CHANNELS = 21,
      }
      #endregion

      #region SAVEFILEOPTION_INT_MEMBERS enum

      /// <summary>
      /// This uses a separate index space from FILEINFO_INT_MEMBERS, even where names match. FLAGS
      /// is 3 here but 13 there, so each helper must get the enum of its own type.
      /// </summary>
      public enum SAVEFILEOPTION_INT_MEMBERS
      {
         STRUCTSIZE = 0,   // Size of the structure
         RESERVED1 = 1,   // Reserved1
         RESERVED2 = 2,   // Reserved2
         FLAGS = 3,   // Sum of any special flags to be used
         PASSES = 4,   // Number of passes
         PAGENUMBER = 5,   // Current page to be loaded
         GLOBALWIDTH = 6,   // Animated GIF global width
         GLOBALHEIGHT = 7,   // Animated GIF global height
         GLOBALLOOP = 8,   // Animated GIF global loop
         GLOBALBACKGROUND = 9,   // Animated Gif global background color
         STAMPWIDTH = 10,   // Stamp Width
         STAMPHEIGHT = 11,   // Stamp Height
         STAMPBITS = 12,   // Stamp Bits Per Pixel
         IFD = 13,   // TIFF file format Image File Directory, this is set automatically

         PHOTOMETRICINTERPRETATION = 14,   // TiffUsePhotometric
         TILEWIDTH = 15,
         TILEHEIGHT = 16,
         FLAGS2 = 17,

      }

      #endregion

      #region FILEJ2KOPTIONS_INT_MEMBERS enum

      /// <summary>
      /// These indexes are for the int accessors only. ROIWEIGHT also appears in
      /// FILEJ2KOPTIONS_FLOAT_MEMBERS with the value 1, and the two must not be mixed.
      /// </summary>
      public enum FILEJ2KOPTIONS_INT_MEMBERS
      {
         STRUCTSIZE = 0, //Size of the structure.
         USECOLORTRANSFORM = 1, //True if color transformation must be applied on the encoded image. 
                                  //The transformation is an approximately non-linear invertible transformation of the RGB color space 
                                  //that substantially outperforms the conventional non-linear transformation on standard image sets.
                                  //This option is only supported if the encoded image is RGB (cnclCSsRGB in the CNBITMAPCOLORSPACE Enumeration).
         DERIVEDQUANTIZATION = 2, //True if the quantization step size is derived from the image and not from the quantization layers and expounders marker segment.
         COMPRESSIONCONTROL = 3, //Selects whether the compression ratio percentage or the target size is the main driven parameter of the encoder. See CNBITMAPJ2KCOMPRESSIONCONTROL Enumeration for possible values.
         TARGETFILESIZE = 4, //The target size in bytes for the compressed output file if compression ratio control is selected for the main encoder.
                              //Valid range is [0, 4294967296].
         XOSIZ = 5, //The x-coordinate of the top-left image vertex.
         YOSIZ = 6, //The y-coordinate of the top-left image vertex.
         XTSIZ = 7, //The width (x-dimension) of the reference grid on which the image vertices (x-dimension) are placed.
         YTSIZ = 8, //The height (y-dimension) of the reference grid on which the image vertices (y-dimension) are placed.
         XTOSIZ = 9, //The x-ccordinate of the first tile horizontal position in the reference grid relatively to the horizontal position (x-axis) of the image XOSIZ.
         YTOSIZ = 10, //The y-ccordinate of the first tile vertical position in the reference grid relatively to the horizontal position (y-axis) of the image YOSIZ.
         DECOMPLEVEL = 11, //The number of wavelet decomposition levels.
                           //Valid range is [0, 32]. Note that the higher the value is the slower the process is. Also note that in order to use lossy mode 
                           //this value must be no more than 18.
         PROGRESSORDER = 12, //The progression order naming convention for progression sequences. See CNBITMAPJ2KPROGRESSIVEORDER Enumeration for possible values.
         CODBLOCKWIDTH = 13, //The nominal code block width in pixels.Valid range is [4, 1024].
         CODBLOCKHEIGHT = 14, //The nominal code block height in pixels.Valid range is [4, 1024].
         SELECTIVEACBYPASS = 15, //True if selective arithmetic coding bypass is to be used on code blocks.The default value is False.
                                   //This is also known as selective bypass or lazy coding.
         RESETCONTEXTONBOUNDARIES = 16, //True if all contexts are reset on coding pass boundaries. The default value is False.
         TERMINATIONONEACHPASS = 17, //True if arithmetic coding termination can be selected where each coding pass is terminated and the probabilities models are reset.
                                       //The default value is False.
         VERTICALLYCAUSALCONTEXT = 18, //True if alternate context formation for pixels on the lower border of code blocks is performed. The default value is False.
         PREDICTABLETERMINATION = 19, //True if predictable termination procedure is to be used. The default value is False.
         ERRORRESILIENCESYMBOL = 20, //True if a symbol pattern must be placed at the end of each cleanup pass.
                                       //The appended symbol starts with four decision bits (1, 0, 1, 0) being decoded with the uniform context.
         GUARDBITS = 21, //The number of most-significant bit planes that are 0 for all samples.
                           //Valid range is [0, 7].
         DERIVEDBASEMANTISSA = 22, //The quantizer mantisa if derived quantization is activated.
                                     //Valid range is [0, 2047].
         DERIVEDBASEEXPONENT = 23, //The quantizer exponent if derived quantization is activated.
                                     //Valid range is [0, 31].
         USESOPMARKER = 24, //True if secondary packet partition locations are signaled with SOP (Start Of Packet) markers in the bitstream.
                              //The start of each packet contains a packet number that is one greater than the previous packet.The packet number
                              //is stored in the Nsop field. The marker is therefore called a SOP marker.
         USEEPHMARKER = 25, //True if secondary packet partition locations are signaled with EPH (End Packet Header) markers. The marker is placed 
                              //at the end of the packet header or after the length indicators in fast coding mode.
         ROICONTROL = 26, //Controls whether the ROI option will be applied on the original image or on the compressed image.Please check the  
                            // CNBITMAPJ2KROICONTROL Enumeration for options available.
         USEROI = 27, //True if ROI based decoding is to be used. The default value is False.
         /// <summary>
         /// The stated range [0,1) is fractional. Through the int accessor this field can only hold
         /// whole numbers, and the float accessor reaches ROIWEIGHT through its own enum.
         /// </summary>
         ROIWEIGHT = 28, //The weight to be applied on the ROI when compressing an image with the ROI option. Valid range is [0,1).
         ALPHACHANNELLOSSLESS = 29, //True if the amount of lossy and lossless compression is to be applied on the alpha channel. The
                                      //amount is specified by the ALPHACHANNELACTIVEBITS. Valid only on images with alpha channel. The default value is True.
         ALPHACHANNELACTIVEBITS = 30, //The bit mask used to specify the lossy and lossless compression to be applied on the alpha channel. Valid range 
                                     //is [0, 16384]. Valid only on images with alpha channel. The default value is 16320.
         PRECINCTSIZE = 31, //The dimensions of the precincts in log2 size.

      }

      /// <summary>
      /// ROIWEIGHT takes the implicit value 1, following COMPRESSIONRATIO at 0. Inserting a member
      /// between them shifts it.
      /// </summary>
      public enum FILEJ2KOPTIONS_FLOAT_MEMBERS
      {
         COMPRESSIONRATIO = 0,
         ROIWEIGHT,
      }
      #endregion

      #region FILEJBIG2OPTIONS_INT_MEMBERS enum

      /// <summary>
      /// The FILEJBIG2OPTIONS_INT_ prefix repeats the enum's name. Values are indexes into the
      /// native structure and must stay in sync.
      /// </summary>
      public enum FILEJBIG2OPTIONS_INT_MEMBERS
      {
         FILEJBIG2OPTIONS_INT_STRUCTSIZE = 0, //Size of the structure.
         FILEJBIG2OPTIONS_INT_IMAGEFLAGS = 1, //Flags used to control the bit symbol encoding process.
         FILEJBIG2OPTIONS_INT_IMAGEQFACTOR = 2, //Compression quality factor. Values range between 0 and 100.
         FILEJBIG2OPTIONS_INT_TEXTFLAGS = 3, //Flags used to control the text encoding process.
         FILEJBIG2OPTIONS_INT_TEXTMINSYMAREA = 4, //Minimum symbol area to be considered valid.
         FILEJBIG2OPTIONS_INT_TEXTMINSYMWIDTH = 5, //Symbols with smaller width than this value will be encoded using the bitmap symbol encoding technique.
         FILEJBIG2OPTIONS_INT_TEXTMINSYMHEIGHT = 6, //Symbols with smaller height than this value will be encoded using the bitmap symbol encoding technique.
         FILEJBIG2OPTIONS_INT_TEXTMAXSYMAREA = 7, //Maximum symbol area to be considered valid.
         FILEJBIG2OPTIONS_INT_TEXTMAXSYMWIDTH = 8, //Symbols with greater width than this value will be torn into pieces and encoded as multiple symbols.
         FILEJBIG2OPTIONS_INT_TEXTMAXSYMHEIGHT = 9, //Symbols with greater height than this value will be torn into pieces and encoded as multiple symbols.
         FILEJBIG2OPTIONS_INT_TEXTDIFTHRESHOLD = 10, //Similarity threshold value used for text substitution compression. The lower this value is the more accurate the process is.
         FILEJBIG2OPTIONS_INT_TEXTQFACTOR = 11, //Text quality factor. Values range between 0 and 100.
         FILEJBIG2OPTIONS_INT_XRESOLUTION = 12, //X resolution represented in pixels per meter.
         FILEJBIG2OPTIONS_INT_YRESOLUTION = 13, //Y resolution represented in pixels per meter.
         FILEJBIG2OPTIONS_INT_FLAGS = 14, //Controls the threshold and optimisation technique used in bitonal conversion.
      }

      /// <summary>
      /// These indexes are counted separately from FILEJBIG2OPTIONS_INT_MEMBERS and are used only
      /// with the byte accessors.
      /// </summary>
      public enum FILEJBIG2OPTIONS_BYTE_MEMBERS
      {
         FILEJBIG2OPTIONS_BYTE_IMAGETEMPLATETYPE = 0, //Template type for the bitmap symbol encoding technique.
         FILEJBIG2OPTIONS_BYTE_IMAGEGBATX1 = 1, //X coordinate of the first adaptive pixel used by the bitmap symbol encoding technique.
         FILEJBIG2OPTIONS_BYTE_IMAGEGBATY1 = 2, //Y coordinate of the first adaptive pixel used by the bitmap symbol encoding technique.
         FILEJBIG2OPTIONS_BYTE_IMAGEGBATX2 = 3, //X coordinate of the second adaptive pixel used by the bitmap symbol encoding technique.
         FILEJBIG2OPTIONS_BYTE_IMAGEGBATY2 = 4, //Y coordinate of the second adaptive pixel used by the bitmap symbol encoding technique.
         FILEJBIG2OPTIONS_BYTE_IMAGEGBATX3 = 5, //X coordinate of the third adaptive pixel used by the bitmap symbol encoding technique.
         FILEJBIG2OPTIONS_BYTE_IMAGEGBATY3 = 6, //Y coordinate of the third adaptive pixel used by the bitmap symbol encoding technique.
         FILEJBIG2OPTIONS_BYTE_IMAGEGBATX4 = 7, //X coordinate of the fourth adaptive pixel used by the bitmap symbol encoding technique.
         FILEJBIG2OPTIONS_BYTE_IMAGEGBATY4 = 8, //Y coordinate of the fourth adaptive pixel used by the bitmap symbol encoding technique.
         FILEJBIG2OPTIONS_BYTE_TEXTTEMPLATETYPE = 9, //Template type for the substitution symbol encoding technique.
         FILEJBIG2OPTIONS_BYTE_TEXTGBATX1 = 10, //X coordinate of the first adaptive pixel used by the substitution symbol encoding technique.
         FILEJBIG2OPTIONS_BYTE_TEXTGBATY1 = 11, //Y coordinate of the first adaptive pixel used by the substitution symbol encoding technique.
         FILEJBIG2OPTIONS_BYTE_TEXTGBATX2 = 12, //X coordinate of the second adaptive pixel used by the substitution symbol encoding technique.
         FILEJBIG2OPTIONS_BYTE_TEXTGBATY2 = 13, //Y coordinate of the second adaptive pixel used by the substitution symbol encoding technique.
         FILEJBIG2OPTIONS_BYTE_TEXTGBATX3 = 14, //X coordinate of the third adaptive pixel used by the substitution symbol encoding technique.
         FILEJBIG2OPTIONS_BYTE_TEXTGBATY3 = 15, //Y coordinate of the third adaptive pixel used by the substitution symbol encoding technique.
         FILEJBIG2OPTIONS_BYTE_TEXTGBATX4 = 16, //X coordinate of the fourth adaptive pixel used by the substitution symbol encoding technique.
         FILEJBIG2OPTIONS_BYTE_TEXTGBATY4 = 17, //Y coordinate of the fourth adaptive pixel used by the substitution symbol encoding technique.
      }
      #endregion

      #region ViewPerspective enum
      /// <summary>
      /// Several names share one value: TOP_RIGHT and BOTTOM_LEFT180 are both 2, BOTTOM_RIGHT and
      /// TOP_LEFT180 are both 3, and so on. Each pair is two names for the same perspective.
      /// Enum.ToString and switch statements cannot tell aliases apart, and a switch listing both
      /// names of a pair will not compile.
      /// </summary>
      public enum ViewPerspective
      {
         /// <summary>
         /// Values start at 1, so 0 is not a named perspective. A default(ViewPerspective) passed
         /// to the perspective calls is not one of these names.
         /// </summary>
         TOP_LEFT = 1,
         BOTTOM_LEFT = 4,
         TOP_RIGHT = 2,
         /// <summary>
         /// This is an alias of TOP_RIGHT, not a separate orientation.
         /// </summary>
         BOTTOM_LEFT180 = 2,
         BOTTOM_RIGHT = 3,
         TOP_LEFT180 = 3,
         RIGHT_TOP = 6,
         TOP_LEFT90 = 6,
         LEFT_BOTTOM = 8,
         TOP_LEFT270 = 8,
         LEFT_TOP = 5,
         BOTTOM_LEFT90 = 5,
         RIGHT_BOTTOM = 7,
         BOTTOM_LEFT270 = 7,
      }
      #endregion

      #region SupportType

      /// <summary>
      /// These values are passed as the uint uType of L_IsSupportLocked and L_UnlockSupport, after
      /// a cast from this int-based enum.
      /// </summary>
      public enum SupportType
      {
         L_SUPPORT_DOCUMENT = 0,
         L_SUPPORT_RESERVED1 = 1,
         L_SUPPORT_RESERVED2 = 2,
         L_SUPPORT_OCR = 3,
         L_SUPPORT_MEDICAL = 4,
         L_SUPPORT_VECTOR = 5,
         L_SUPPORT_MEDICAL_NET = 6,
         L_SUPPORT_BARCODES_1D = 7,
         L_SUPPORT_BARCODES_2D_READ = 8,
         L_SUPPORT_BARCODES_2D_WRITE = 9,
         L_SUPPORT_BARCODES_PDF_READ = 10,
         L_SUPPORT_BARCODES_PDF_WRITE = 11,
         L_SUPPORT_PDF = 12,
         L_SUPPORT_J2K = 13,
         L_SUPPORT_CMW = 14,
         L_SUPPORT_DICOM = 15,
         L_SUPPORT_EXTGRAY = 16,
         L_SUPPORT_BITONAL = 17,
         L_SUPPORT_PDF_SAVE = 18,
         L_SUPPORT_OCR_PDF_OUTPUT = 19,
         L_SUPPORT_BARCODES_DATAMATRIX_READ = 20,
         L_SUPPORT_BARCODES_DATAMATRIX_WRITE = 21,
         L_SUPPORT_LTPRO = 22,
         L_SUPPORT_OCR_ASIAN = 23,
         L_SUPPORT_ICR = 24,
         L_SUPPORT_OMR = 25,
         L_SUPPORT_ABC = 26,
         L_SUPPORT_BARCODES_QR_READ = 27,
         L_SUPPORT_BARCODES_QR_WRITE = 28,
         L_SUPPORT_BARCODES_1D_SILVER = 29,
         L_SUPPORT_MOBILE = 30,
         L_SUPPORT_JBIG2 = 31,
         L_SUPPORT_ABIC_READ = 32,
         L_SUPPORT_ABIC_SAVE = 33,
         L_SUPPORT_PDF_READ = 34,
         L_SUPPORT_PDF_ADVANCED = 35,
         L_SUPPORT_NITF = 36,
         L_SUPPORT_OCR_ARABIC = 37,

         // add all new features here after L_SUPPORT_START_V16_OR_LATER, with the below index number + 1 than the previous item
         L_SUPPORT_START_V16_OR_LATER = 38,
         /// <summary>
         /// This has the same value as L_SUPPORT_START_V16_OR_LATER, so both names lock or unlock
         /// the same feature.
         /// </summary>
         L_SUPPORT_JPIP = 38,

         /// <summary>
         /// This alias reuses the OCR value 3. Checking or unlocking the PLUS name acts on the same
         /// support bit as the plain OCR name.
         /// </summary>
         L_SUPPORT_OCR_PLUS = L_SUPPORT_OCR,//Not supporting extended OCR engines
         /// <summary>
         /// This is an alias of the value 19, the same as L_SUPPORT_OCR_PDF_OUTPUT.
         /// </summary>
         L_SUPPORT_OCR_PLUS_PDF_OUTPUT = L_SUPPORT_OCR_PDF_OUTPUT,//Not supporting extended OCR engines
         /// <summary>
         /// This is an alias of the value 24.
         /// </summary>
         L_SUPPORT_ICR_PLUS = L_SUPPORT_ICR,
         /// <summary>
         /// This is an alias of the value 25.
         /// </summary>
         L_SUPPORT_OMR_PLUS = L_SUPPORT_OMR,
         /// <summary>
         /// This is 38 + 1 = 39. Offsets must stay consecutive, because L_SUPPORT_MAX is derived
         /// from the last one.
         /// </summary>
         L_SUPPORT_OCR_PLUS_PDF_LEAD_OUTPUT = L_SUPPORT_START_V16_OR_LATER + 1, // Extended OCR engines only
         L_SUPPORT_OCR_PROFESSIONAL = L_SUPPORT_START_V16_OR_LATER + 2,
         L_SUPPORT_OCR_PROFESSIONAL_PDF_OUTPUT = L_SUPPORT_START_V16_OR_LATER + 3,
         L_SUPPORT_ICR_PROFESSIONAL = L_SUPPORT_START_V16_OR_LATER + 4,
         L_SUPPORT_OMR_PROFESSIONAL = L_SUPPORT_START_V16_OR_LATER + 5,
         L_SUPPORT_OCR_PROFESSIONAL_PDF_LEAD_OUTPUT = L_SUPPORT_START_V16_OR_LATER + 6, // Extended OCR engines only
         L_SUPPORT_OCR_ADVANTAGE = L_SUPPORT_START_V16_OR_LATER + 7,
         L_SUPPORT_OCR_ADVANTAGE_PDF_LEAD_OUTPUT = L_SUPPORT_START_V16_OR_LATER + 8, // Extended OCR engines only
         L_SUPPORT_FORMS = L_SUPPORT_START_V16_OR_LATER + 9,

         /// <summary>
         /// This equals L_SUPPORT_FORMS, 47. Adding a feature after FORMS without moving this alias
         /// leaves the maximum pointing at the old last entry.
         /// </summary>
         L_SUPPORT_MAX = L_SUPPORT_FORMS,
      }

      #endregion
   }
}
