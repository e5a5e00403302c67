namespace Geometry
{
    public sealed partial class Marker
    {
        /// <summary>
        /// The key under which this image's reactor is filed, in the reader's table and in its
        /// definition's Providers: the image's own handle, which the reactor names as its owner.
        /// </summary>
        internal string ProviderName => this.Handle;
    }
}
