namespace Leadtools.Codecs
{
   /// <summary>
   /// Overwrite is 3, so a zero-initialized mode means Append, not a new file.
   /// </summary>
   public enum CodecsSavePageMode : int
   {
      /// <summary>
      /// Append a new page to the multi-page file.
      /// </summary>
      Append = 0,
      /// <summary>
      /// Insert a new page in the multi-page file.
      /// </summary>
      Insert = 1,
      /// <summary>
      /// Replace the current page in the multi-page file with the new page.
      /// </summary>
      Replace = 2,
      /// <summary>
      /// Overwrite the file (i.e. a new file will be created).
      /// </summary>
      Overwrite = 3
   }
}
