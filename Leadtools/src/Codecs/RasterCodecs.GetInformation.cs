namespace Leadtools.Codecs
{
   public partial class RasterCodecs
   {
      /// <summary>
      /// Reads the information of the file's first page; with totalPages the page count is
      /// filled in too.
      /// </summary>
      public CodecsImageInfo GetInformation(string fileName, bool totalPages)
      {
         Ltfil.FileInfoFlags infoFlags = totalPages ? Ltfil.FileInfoFlags.FILEINFO_TOTALPAGES : Ltfil.FileInfoFlags.None;
         _options.LoadFileOption.PageNumber = 1;

         FileInfo info = new FileInfo();
         byte[] buffer = info.StructBuffer;
         int result = Ltfil.L_FileInfo(fileName, buffer, (uint)info.StructSize, (uint)infoFlags, _options.LoadFileOption);
         info = new FileInfo(buffer);
         Lterr.CheckError(result);
         return new CodecsImageInfo(info);
      }
   }
}
