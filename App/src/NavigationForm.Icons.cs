using System.Drawing;

namespace App
{
    public sealed partial class NavigationForm
    {
        /// <summary>The icons the screens' buttons take from the hub.</summary>
        internal static readonly HubIcons Icons = new HubIcons();

        internal sealed class HubIcons
        {
            public Image FirstPage() { return (Image)ImageResources4.ResourceManager.GetObject("FirstPage"); }
            public Image FirstPageLarge() { return (Image)ImageResources4.ResourceManager.GetObject("FirstPageLarge"); }
        }
    }
}
