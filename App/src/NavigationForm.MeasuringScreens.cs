using System.Drawing;

namespace App
{
    /// <summary>
    /// What the hub gives the measuring screens beyond its context: the images of their store
    /// button (the antenna's height over the point is stored with each point), and the hub's map
    /// view, which points stored elsewhere would be drawn in.
    /// </summary>
    public sealed partial class NavigationForm
    {
        private static readonly ButtonImages images = new ButtonImages();
        private readonly HubMapView mapView = new HubMapView();

        /// <summary>The store button's images in the sizes the screens show.</summary>
        internal static ButtonImages Images { get { return images; } }

        /// <summary>The image of the button that stores the point under the antenna.</summary>
        internal Image CenterImage()
        {
            return (Image)ImageResources4.ResourceManager.GetObject("CenterImage");
        }

        internal Image CenterImageCompact()
        {
            return (Image)ImageResources4.ResourceManager.GetObject("CenterImageCompact");
        }

        /// <summary>The hub's map view: never active, the hub shows no map of its own (a screen that stores a point draws it in its own view).</summary>
        internal HubMapView MapView { get { return this.mapView; } }

        internal sealed class ButtonImages
        {
            public Image GetLargeImage()
            {
                return (Image)ImageResources4.ResourceManager.GetObject("OffsetImage");
            }

            public Image GetSmallImage()
            {
                return (Image)ImageResources4.ResourceManager.GetObject("OffsetImageSmall");
            }
        }

        internal sealed class HubMapView
        {
            public bool IsActive { get { return false; } }

            public void AddPoint(double x, double y, double z)
            {
            }
        }
    }
}
