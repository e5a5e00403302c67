namespace Leadtools
{
   /// <summary>
   /// Handles notification that an image has changed.
   /// </summary>
   public delegate void RasterImageChangedEventHandler(object sender, RasterImageChangedEventArgs e);
}
