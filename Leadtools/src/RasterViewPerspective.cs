namespace Leadtools
{
   /// <summary>
   /// Orientation of the image data in memory.
   /// </summary>
   public enum RasterViewPerspective : int
   {
      TopLeft = 1,
      BottomLeft = 4,
      TopRight = 2,
      /// <summary>
      /// Each alias shares its value with the line above it, so ToString can return either name.
      /// </summary>
      BottomLeft180 = 2,
      BottomRight = 3,
      TopLeft180 = 3,
      RightTop = 6,
      TopLeft90 = 6,
      LeftBottom = 8,
      TopLeft270 = 8,
      LeftTop = 5,
      BottomLeft90 = 5,
      RightBottom = 7,
      BottomLeft270 = 7,
   }
}
