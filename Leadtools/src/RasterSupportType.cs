namespace Leadtools
{
   /// <summary>
   /// Optional features that can be unlocked.
   /// </summary>
   public enum RasterSupportType : int
   {
      /// <summary>
      /// The values are neither ordered nor contiguous. Mobile (30) is the highest.
      /// </summary>
      Mobile = 30,
      CadViewPro = (int)Ltkrn.SupportType.L_SUPPORT_VECTOR, // vector (CAD) formats such as DXF and PDF
      Barcodes1d = 7,
      Barcodes2dRead = 8,
      Barcodes2dWrite = 9,
      BarcodesPdfRead = 10,
      BarcodesPdfWrite = 11,
      BarcodesDatamatrixRead = 20,
      BarcodesDatamatrixWrite = 21,
      BarcodesQRRead = 27,
      BarcodesQRWrite = 28,
   }
}
