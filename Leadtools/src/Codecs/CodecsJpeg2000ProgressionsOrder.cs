namespace Leadtools.Codecs
{
   /// <summary>
   /// JPEG 2000 progressions order.
   /// </summary>
   public enum CodecsJpeg2000ProgressionsOrder : int
   {
      /// <summary>
      /// Layer-Resolution-Component-Position progression.
      /// </summary>
      LayerResolutionComponentPosition = 0,
      /// <summary>
      /// Resolution-Layer-Component-Position progression.
      /// </summary>
      ResolutionLayerComponentPosition = 1,
      /// <summary>
      /// Resolution-Position-Component-Layer progression.
      /// </summary>
      ResolutionPositionComponentLayer = 2,
      /// <summary>
      /// Position-Component-Resolution-Layer progression.
      /// </summary>
      PositionComponentResolutionLayer = 3,
      /// <summary>
      /// Component-Position-Resolution-Layer progression.
      /// </summary>
      ComponentPositionResolutionLayer = 4
   }
}
