/*
 * Lists dithering methods as integer codes, with None as zero and the others numbered one through
 * eight.
 */
namespace Leadtools
{
   /// <summary>
   /// Dithering methods.
   /// </summary>
   public enum RasterDitheringMethod : int
   {
      None = 0,
      FloydStein = 1,
      Stucki = 2,
      Burkes = 3,
      Sierra = 4,
      StevensonArce = 5,
      Jarvis = 6,
      Ordered = 7,
      Clustered = 8,
   }
}
