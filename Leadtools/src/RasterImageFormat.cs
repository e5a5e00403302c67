namespace Leadtools
{
   /// <summary>
   /// The file formats the codecs read and write. Each value is the native format code of
   /// Ltfil.ImageFormat, so a code read from a file converts to this type and back unchanged.
   /// </summary>
   public enum RasterImageFormat : int
   {
      Unknown = (int)Ltfil.ImageFormat.FILE_UNKNOWN,
      Gif = (int)Ltfil.ImageFormat.FILE_GIF,
      Tif = (int)Ltfil.ImageFormat.FILE_TIF,
      Bmp = (int)Ltfil.ImageFormat.FILE_BMP,
      Jpeg = (int)Ltfil.ImageFormat.FILE_JPEG,
      Abc = (int)Ltfil.ImageFormat.FILE_ABC,
      Png = (int)Ltfil.ImageFormat.FILE_PNG,
      Exif = (int)Ltfil.ImageFormat.FILE_EXIF,
      Jp2 = (int)Ltfil.ImageFormat.FILE_JP2,
      J2k = (int)Ltfil.ImageFormat.FILE_J2K,
      Cmw = (int)Ltfil.ImageFormat.FILE_CMW,
      TifAbc = (int)Ltfil.ImageFormat.FILE_TIF_ABC,
      Jbig2 = (int)Ltfil.ImageFormat.FILE_JBIG2,
   }
}
