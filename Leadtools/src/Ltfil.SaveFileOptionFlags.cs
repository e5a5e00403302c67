namespace Leadtools
{
   internal sealed partial class Ltfil
   {
      public const int SUCCESS = Lterr.SUCCESS;

      /// <summary>
      /// Page operations kept in the save options' Flags, next to the SaveOptionsFlags they
      /// stand for.
      /// </summary>
      [System.Flags]
      public enum SaveFileOptionFlags
      {
         FILEOPTION_DELETEPAGE = (int)SaveOptionsFlags.ESO_REPLACEPAGE,
         FILEOPTION_INSERT = (int)SaveOptionsFlags.ESO_INSERTPAGE,
      }
   }
}
