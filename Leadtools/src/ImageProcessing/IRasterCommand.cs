namespace Leadtools.ImageProcessing
{
    /// <summary>
    /// Implemented by each command; Run modifies the given image and returns flags telling which
    /// parts of it changed.
    /// </summary>
    public interface IRasterCommand
    {
        /// <summary>
        /// This run functions execute the command and modify the raster image as specified in the command
        /// </summary>
        /// <param name="image">The raster image to execute the command on</param>
        RasterImageChangedFlags Run(RasterImage image);
    }
}
