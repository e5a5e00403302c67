// The ResourceManager part of ImageResources4, which no other part declares, and the properties its
// callers read that no other part declares. The images are not in the repository and no resource set
// for this class ships: a key with no resource gets the one shared blank bitmap, never null.
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace App
{
    internal sealed partial class ImageResources4
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        /// <summary>
        /// The placeholder handed out for every image that has no resource. It is shared, so no
        /// caller may dispose it.
        /// </summary>
        internal static readonly Bitmap Blank = new Bitmap(16, 16);

        internal static ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new BlankFallbackResourceManager();
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Reads the neutral set "App.ImageResources4.resources" when the assembly holds one, and
        /// answers the blank bitmap for a key that set lacks or when there is no set.
        /// </summary>
        private sealed class BlankFallbackResourceManager : ResourceManager
        {
            internal BlankFallbackResourceManager()
                : base("App.ImageResources4", typeof(ImageResources4).Assembly) {
            }

            public override object GetObject(string name) {
                return GetObject(name, null);
            }

            public override object GetObject(string name, CultureInfo culture) {
                ResourceSet set = GetResourceSet(CultureInfo.InvariantCulture, true, false);
                object obj = (set == null) ? null : set.GetObject(name);
                return obj ?? Blank;
            }
        }
        internal static Bitmap ActionImage { get { return (Bitmap)ResourceManager.GetObject("ActionImage", resourceCulture); } }
        internal static Bitmap ActionImageSmall { get { return (Bitmap)ResourceManager.GetObject("ActionImageSmall", resourceCulture); } }
        internal static Bitmap ActiveIcon { get { return (Bitmap)ResourceManager.GetObject("ActiveIcon", resourceCulture); } }
        internal static Bitmap ActiveIconLarge { get { return (Bitmap)ResourceManager.GetObject("ActiveIconLarge", resourceCulture); } }
        internal static Bitmap AddHuge { get { return (Bitmap)ResourceManager.GetObject("AddHuge", resourceCulture); } }
        internal static Bitmap AddMedium { get { return (Bitmap)ResourceManager.GetObject("AddMedium", resourceCulture); } }
        internal static Bitmap ArrowLeft { get { return (Bitmap)ResourceManager.GetObject("ArrowLeft", resourceCulture); } }
        internal static Bitmap BackImage { get { return (Bitmap)ResourceManager.GetObject("BackImage", resourceCulture); } }
        internal static Bitmap BackImageLowRes { get { return (Bitmap)ResourceManager.GetObject("BackImageLowRes", resourceCulture); } }
        internal static Bitmap Cancel { get { return (Bitmap)ResourceManager.GetObject("Cancel", resourceCulture); } }
        internal static Bitmap CancelDisabled { get { return (Bitmap)ResourceManager.GetObject("CancelDisabled", resourceCulture); } }
        internal static Bitmap CancelLarge { get { return (Bitmap)ResourceManager.GetObject("CancelLarge", resourceCulture); } }
        internal static Bitmap CancelLargeDisabled { get { return (Bitmap)ResourceManager.GetObject("CancelLargeDisabled", resourceCulture); } }
        internal static Bitmap CancelLargePressed { get { return (Bitmap)ResourceManager.GetObject("CancelLargePressed", resourceCulture); } }
        internal static Bitmap CancelPressed { get { return (Bitmap)ResourceManager.GetObject("CancelPressed", resourceCulture); } }
        internal static Bitmap CenterIcon { get { return (Bitmap)ResourceManager.GetObject("CenterIcon", resourceCulture); } }
        internal static Bitmap CenterIconDisabled { get { return (Bitmap)ResourceManager.GetObject("CenterIconDisabled", resourceCulture); } }
        internal static Bitmap CenterIconDisabledLarge { get { return (Bitmap)ResourceManager.GetObject("CenterIconDisabledLarge", resourceCulture); } }
        internal static Bitmap CenterIconLarge { get { return (Bitmap)ResourceManager.GetObject("CenterIconLarge", resourceCulture); } }
        internal static Bitmap CenterIconPressed { get { return (Bitmap)ResourceManager.GetObject("CenterIconPressed", resourceCulture); } }
        internal static Bitmap CenterIconPressedLarge { get { return (Bitmap)ResourceManager.GetObject("CenterIconPressedLarge", resourceCulture); } }
        internal static Bitmap ChartHuge { get { return (Bitmap)ResourceManager.GetObject("ChartHuge", resourceCulture); } }
        internal static Bitmap ChartMedium { get { return (Bitmap)ResourceManager.GetObject("ChartMedium", resourceCulture); } }
        internal static Bitmap CheckBoxChecked { get { return (Bitmap)ResourceManager.GetObject("CheckBoxChecked", resourceCulture); } }
        internal static Bitmap CheckBoxUnchecked { get { return (Bitmap)ResourceManager.GetObject("CheckBoxUnchecked", resourceCulture); } }
        internal static Bitmap Close { get { return (Bitmap)ResourceManager.GetObject("Close", resourceCulture); } }
        internal static Bitmap CloseVga { get { return (Bitmap)ResourceManager.GetObject("CloseVga", resourceCulture); } }
        internal static Bitmap Cover { get { return (Bitmap)ResourceManager.GetObject("Cover", resourceCulture); } }
        internal static Bitmap DetailViewHuge { get { return (Bitmap)ResourceManager.GetObject("DetailViewHuge", resourceCulture); } }
        internal static Bitmap DetailViewMedium { get { return (Bitmap)ResourceManager.GetObject("DetailViewMedium", resourceCulture); } }
        internal static Bitmap Down { get { return (Bitmap)ResourceManager.GetObject("Down", resourceCulture); } }
        internal static Bitmap DownDisabled { get { return (Bitmap)ResourceManager.GetObject("DownDisabled", resourceCulture); } }
        internal static Bitmap DownLarge { get { return (Bitmap)ResourceManager.GetObject("DownLarge", resourceCulture); } }
        internal static Bitmap DownLargeDisabled { get { return (Bitmap)ResourceManager.GetObject("DownLargeDisabled", resourceCulture); } }
        internal static Bitmap DownLargePressed { get { return (Bitmap)ResourceManager.GetObject("DownLargePressed", resourceCulture); } }
        internal static Bitmap DownPressed { get { return (Bitmap)ResourceManager.GetObject("DownPressed", resourceCulture); } }
        internal static Bitmap Encode { get { return (Bitmap)ResourceManager.GetObject("Encode", resourceCulture); } }
        internal static Bitmap EncodeLarge { get { return (Bitmap)ResourceManager.GetObject("EncodeLarge", resourceCulture); } }
        internal static Bitmap ExchangeHuge { get { return (Bitmap)ResourceManager.GetObject("ExchangeHuge", resourceCulture); } }
        internal static Bitmap ExchangeMedium { get { return (Bitmap)ResourceManager.GetObject("ExchangeMedium", resourceCulture); } }
        internal static Bitmap ExtentIcon { get { return (Bitmap)ResourceManager.GetObject("ExtentIcon", resourceCulture); } }
        internal static Bitmap FirstButtonLarge { get { return (Bitmap)ResourceManager.GetObject("FirstButtonLarge", resourceCulture); } }
        internal static Bitmap FirstButtonLargeDisabled { get { return (Bitmap)ResourceManager.GetObject("FirstButtonLargeDisabled", resourceCulture); } }
        internal static Bitmap FirstButtonLargePressed { get { return (Bitmap)ResourceManager.GetObject("FirstButtonLargePressed", resourceCulture); } }
        internal static Bitmap FirstButtonSmall { get { return (Bitmap)ResourceManager.GetObject("FirstButtonSmall", resourceCulture); } }
        internal static Bitmap FirstButtonSmallDisabled { get { return (Bitmap)ResourceManager.GetObject("FirstButtonSmallDisabled", resourceCulture); } }
        internal static Bitmap FirstButtonSmallPressed { get { return (Bitmap)ResourceManager.GetObject("FirstButtonSmallPressed", resourceCulture); } }
        internal static Bitmap FirstItemLarge { get { return (Bitmap)ResourceManager.GetObject("FirstItemLarge", resourceCulture); } }
        internal static Bitmap FirstItemSmall { get { return (Bitmap)ResourceManager.GetObject("FirstItemSmall", resourceCulture); } }
        internal static Bitmap FourthItemLarge { get { return (Bitmap)ResourceManager.GetObject("FourthItemLarge", resourceCulture); } }
        internal static Bitmap FourthItemSmall { get { return (Bitmap)ResourceManager.GetObject("FourthItemSmall", resourceCulture); } }
        internal static Bitmap GeodeticImage { get { return (Bitmap)ResourceManager.GetObject("GeodeticImage", resourceCulture); } }
        internal static Bitmap GpsRed { get { return (Bitmap)ResourceManager.GetObject("GpsRed", resourceCulture); } }
        internal static Bitmap GpsRedCompact { get { return (Bitmap)ResourceManager.GetObject("GpsRedCompact", resourceCulture); } }
        internal static Bitmap GraphLarge { get { return (Bitmap)ResourceManager.GetObject("GraphLarge", resourceCulture); } }
        internal static Bitmap GraphSmall { get { return (Bitmap)ResourceManager.GetObject("GraphSmall", resourceCulture); } }
        internal static Bitmap Icon { get { return (Bitmap)ResourceManager.GetObject("Icon", resourceCulture); } }
        internal static Bitmap ImportHuge { get { return (Bitmap)ResourceManager.GetObject("ImportHuge", resourceCulture); } }
        internal static Bitmap ImportMedium { get { return (Bitmap)ResourceManager.GetObject("ImportMedium", resourceCulture); } }
        internal static Bitmap InactiveIcon { get { return (Bitmap)ResourceManager.GetObject("InactiveIcon", resourceCulture); } }
        internal static Bitmap InactiveIconLarge { get { return (Bitmap)ResourceManager.GetObject("InactiveIconLarge", resourceCulture); } }
        internal static Bitmap ListBackground { get { return (Bitmap)ResourceManager.GetObject("ListBackground", resourceCulture); } }
        internal static Bitmap ListViewHuge { get { return (Bitmap)ResourceManager.GetObject("ListViewHuge", resourceCulture); } }
        internal static Bitmap ListViewMedium { get { return (Bitmap)ResourceManager.GetObject("ListViewMedium", resourceCulture); } }
        internal static Bitmap LocationIcon { get { return (Bitmap)ResourceManager.GetObject("LocationIcon", resourceCulture); } }
        internal static Bitmap Logo { get { return (Bitmap)ResourceManager.GetObject("Logo", resourceCulture); } }
        internal static Bitmap Map { get { return (Bitmap)ResourceManager.GetObject("Map", resourceCulture); } }
        internal static Bitmap MapIconLarge { get { return (Bitmap)ResourceManager.GetObject("MapIconLarge", resourceCulture); } }
        internal static Bitmap MapIconSmall { get { return (Bitmap)ResourceManager.GetObject("MapIconSmall", resourceCulture); } }
        internal static Bitmap MapLarge { get { return (Bitmap)ResourceManager.GetObject("MapLarge", resourceCulture); } }
        internal static Bitmap MeasureImage { get { return (Bitmap)ResourceManager.GetObject("MeasureImage", resourceCulture); } }
        internal static Bitmap MenuIcon10Huge { get { return (Bitmap)ResourceManager.GetObject("MenuIcon10Huge", resourceCulture); } }
        internal static Bitmap MenuIcon10Medium { get { return (Bitmap)ResourceManager.GetObject("MenuIcon10Medium", resourceCulture); } }
        internal static Bitmap MenuIcon2Huge { get { return (Bitmap)ResourceManager.GetObject("MenuIcon2Huge", resourceCulture); } }
        internal static Bitmap MenuIcon2Medium { get { return (Bitmap)ResourceManager.GetObject("MenuIcon2Medium", resourceCulture); } }
        internal static Bitmap MenuIcon4Huge { get { return (Bitmap)ResourceManager.GetObject("MenuIcon4Huge", resourceCulture); } }
        internal static Bitmap MenuIcon4Medium { get { return (Bitmap)ResourceManager.GetObject("MenuIcon4Medium", resourceCulture); } }
        internal static Bitmap MenuIcon5Huge { get { return (Bitmap)ResourceManager.GetObject("MenuIcon5Huge", resourceCulture); } }
        internal static Bitmap MenuIcon5Medium { get { return (Bitmap)ResourceManager.GetObject("MenuIcon5Medium", resourceCulture); } }
        internal static Bitmap MenuIcon6Huge { get { return (Bitmap)ResourceManager.GetObject("MenuIcon6Huge", resourceCulture); } }
        internal static Bitmap MenuIcon6Medium { get { return (Bitmap)ResourceManager.GetObject("MenuIcon6Medium", resourceCulture); } }
        internal static Bitmap MenuIcon7Huge { get { return (Bitmap)ResourceManager.GetObject("MenuIcon7Huge", resourceCulture); } }
        internal static Bitmap MenuIcon7Medium { get { return (Bitmap)ResourceManager.GetObject("MenuIcon7Medium", resourceCulture); } }
        internal static Bitmap MenuIcon8Huge { get { return (Bitmap)ResourceManager.GetObject("MenuIcon8Huge", resourceCulture); } }
        internal static Bitmap MenuIcon8Medium { get { return (Bitmap)ResourceManager.GetObject("MenuIcon8Medium", resourceCulture); } }
        internal static Bitmap MenuIcon9Huge { get { return (Bitmap)ResourceManager.GetObject("MenuIcon9Huge", resourceCulture); } }
        internal static Bitmap MenuIcon9Medium { get { return (Bitmap)ResourceManager.GetObject("MenuIcon9Medium", resourceCulture); } }
        internal static Bitmap MiddleButton { get { return (Bitmap)ResourceManager.GetObject("MiddleButton", resourceCulture); } }
        internal static Bitmap MiddleButtonDisabled { get { return (Bitmap)ResourceManager.GetObject("MiddleButtonDisabled", resourceCulture); } }
        internal static Bitmap MiddleButtonLarge { get { return (Bitmap)ResourceManager.GetObject("MiddleButtonLarge", resourceCulture); } }
        internal static Bitmap MiddleButtonLargeDisabled { get { return (Bitmap)ResourceManager.GetObject("MiddleButtonLargeDisabled", resourceCulture); } }
        internal static Bitmap MiddleButtonLargePressed { get { return (Bitmap)ResourceManager.GetObject("MiddleButtonLargePressed", resourceCulture); } }
        internal static Bitmap MiddleButtonPressed { get { return (Bitmap)ResourceManager.GetObject("MiddleButtonPressed", resourceCulture); } }
        internal static Bitmap NewItemLarge { get { return (Bitmap)ResourceManager.GetObject("NewItemLarge", resourceCulture); } }
        internal static Bitmap NewItemSmall { get { return (Bitmap)ResourceManager.GetObject("NewItemSmall", resourceCulture); } }
        internal static Bitmap Next { get { return (Bitmap)ResourceManager.GetObject("Next", resourceCulture); } }
        internal static Bitmap NextLarge { get { return (Bitmap)ResourceManager.GetObject("NextLarge", resourceCulture); } }
        internal static Bitmap Points { get { return (Bitmap)ResourceManager.GetObject("Points", resourceCulture); } }
        internal static Bitmap PointsBar { get { return (Bitmap)ResourceManager.GetObject("PointsBar", resourceCulture); } }
        internal static Bitmap PointsBarLarge { get { return (Bitmap)ResourceManager.GetObject("PointsBarLarge", resourceCulture); } }
        internal static Bitmap PointsLarge { get { return (Bitmap)ResourceManager.GetObject("PointsLarge", resourceCulture); } }
        internal static Bitmap ReportLarge { get { return (Bitmap)ResourceManager.GetObject("ReportLarge", resourceCulture); } }
        internal static Bitmap ReportSmall { get { return (Bitmap)ResourceManager.GetObject("ReportSmall", resourceCulture); } }
        internal static Bitmap RouteIconLarge { get { return (Bitmap)ResourceManager.GetObject("RouteIconLarge", resourceCulture); } }
        internal static Bitmap RouteIconSmall { get { return (Bitmap)ResourceManager.GetObject("RouteIconSmall", resourceCulture); } }
        internal static Bitmap SatelliteIconLarge { get { return (Bitmap)ResourceManager.GetObject("SatelliteIconLarge", resourceCulture); } }
        internal static Bitmap SatelliteIconSmall { get { return (Bitmap)ResourceManager.GetObject("SatelliteIconSmall", resourceCulture); } }
        internal static Bitmap ScrollIcon { get { return (Bitmap)ResourceManager.GetObject("ScrollIcon", resourceCulture); } }
        internal static Bitmap ScrollIconDisabled { get { return (Bitmap)ResourceManager.GetObject("ScrollIconDisabled", resourceCulture); } }
        internal static Bitmap ScrollIconDisabledLarge { get { return (Bitmap)ResourceManager.GetObject("ScrollIconDisabledLarge", resourceCulture); } }
        internal static Bitmap ScrollIconLarge { get { return (Bitmap)ResourceManager.GetObject("ScrollIconLarge", resourceCulture); } }
        internal static Bitmap ScrollIconPressed { get { return (Bitmap)ResourceManager.GetObject("ScrollIconPressed", resourceCulture); } }
        internal static Bitmap ScrollIconPressedLarge { get { return (Bitmap)ResourceManager.GetObject("ScrollIconPressedLarge", resourceCulture); } }
        internal static Bitmap SecondButtonLarge { get { return (Bitmap)ResourceManager.GetObject("SecondButtonLarge", resourceCulture); } }
        internal static Bitmap SecondButtonLargeDisabled { get { return (Bitmap)ResourceManager.GetObject("SecondButtonLargeDisabled", resourceCulture); } }
        internal static Bitmap SecondButtonLargePressed { get { return (Bitmap)ResourceManager.GetObject("SecondButtonLargePressed", resourceCulture); } }
        internal static Bitmap SecondButtonSmall { get { return (Bitmap)ResourceManager.GetObject("SecondButtonSmall", resourceCulture); } }
        internal static Bitmap SecondButtonSmallDisabled { get { return (Bitmap)ResourceManager.GetObject("SecondButtonSmallDisabled", resourceCulture); } }
        internal static Bitmap SecondButtonSmallPressed { get { return (Bitmap)ResourceManager.GetObject("SecondButtonSmallPressed", resourceCulture); } }
        internal static Bitmap SecondItemCompact { get { return (Bitmap)ResourceManager.GetObject("SecondItemCompact", resourceCulture); } }
        internal static Bitmap SecondItemCompactVga { get { return (Bitmap)ResourceManager.GetObject("SecondItemCompactVga", resourceCulture); } }
        internal static Bitmap SecondItemLarge { get { return (Bitmap)ResourceManager.GetObject("SecondItemLarge", resourceCulture); } }
        internal static Bitmap SecondItemSmall { get { return (Bitmap)ResourceManager.GetObject("SecondItemSmall", resourceCulture); } }
        internal static Bitmap SeeImage { get { return (Bitmap)ResourceManager.GetObject("SeeImage", resourceCulture); } }
        internal static Bitmap SeeImageLowRes { get { return (Bitmap)ResourceManager.GetObject("SeeImageLowRes", resourceCulture); } }
        internal static Bitmap SmallTabImage { get { return (Bitmap)ResourceManager.GetObject("SmallTabImage", resourceCulture); } }
        internal static Bitmap SmallTabImageVga { get { return (Bitmap)ResourceManager.GetObject("SmallTabImageVga", resourceCulture); } }
        internal static Bitmap SplitImage { get { return (Bitmap)ResourceManager.GetObject("SplitImage", resourceCulture); } }
        internal static Bitmap StatusIcon { get { return (Bitmap)ResourceManager.GetObject("StatusIcon", resourceCulture); } }
        internal static Bitmap SyncIconLarge { get { return (Bitmap)ResourceManager.GetObject("SyncIconLarge", resourceCulture); } }
        internal static Bitmap SyncIconSmall { get { return (Bitmap)ResourceManager.GetObject("SyncIconSmall", resourceCulture); } }
        internal static Bitmap Tab1Image { get { return (Bitmap)ResourceManager.GetObject("Tab1Image", resourceCulture); } }
        internal static Bitmap Tab2Image { get { return (Bitmap)ResourceManager.GetObject("Tab2Image", resourceCulture); } }
        internal static Bitmap TableLarge { get { return (Bitmap)ResourceManager.GetObject("TableLarge", resourceCulture); } }
        internal static Bitmap TableSmall { get { return (Bitmap)ResourceManager.GetObject("TableSmall", resourceCulture); } }
        internal static Bitmap ThirdButtonLarge { get { return (Bitmap)ResourceManager.GetObject("ThirdButtonLarge", resourceCulture); } }
        internal static Bitmap ThirdButtonLargeDisabled { get { return (Bitmap)ResourceManager.GetObject("ThirdButtonLargeDisabled", resourceCulture); } }
        internal static Bitmap ThirdButtonLargePressed { get { return (Bitmap)ResourceManager.GetObject("ThirdButtonLargePressed", resourceCulture); } }
        internal static Bitmap ThirdButtonSmall { get { return (Bitmap)ResourceManager.GetObject("ThirdButtonSmall", resourceCulture); } }
        internal static Bitmap ThirdButtonSmallDisabled { get { return (Bitmap)ResourceManager.GetObject("ThirdButtonSmallDisabled", resourceCulture); } }
        internal static Bitmap ThirdButtonSmallPressed { get { return (Bitmap)ResourceManager.GetObject("ThirdButtonSmallPressed", resourceCulture); } }
        internal static Bitmap ThirdItemLarge { get { return (Bitmap)ResourceManager.GetObject("ThirdItemLarge", resourceCulture); } }
        internal static Bitmap ThirdItemSmall { get { return (Bitmap)ResourceManager.GetObject("ThirdItemSmall", resourceCulture); } }
        internal static Bitmap ToggleOff { get { return (Bitmap)ResourceManager.GetObject("ToggleOff", resourceCulture); } }
        internal static Bitmap ToggleOffLarge { get { return (Bitmap)ResourceManager.GetObject("ToggleOffLarge", resourceCulture); } }
        internal static Bitmap ToggleOn { get { return (Bitmap)ResourceManager.GetObject("ToggleOn", resourceCulture); } }
        internal static Bitmap ToggleOnLarge { get { return (Bitmap)ResourceManager.GetObject("ToggleOnLarge", resourceCulture); } }
        internal static Bitmap TopButton { get { return (Bitmap)ResourceManager.GetObject("TopButton", resourceCulture); } }
        internal static Bitmap TopButtonDisabled { get { return (Bitmap)ResourceManager.GetObject("TopButtonDisabled", resourceCulture); } }
        internal static Bitmap TopButtonLarge { get { return (Bitmap)ResourceManager.GetObject("TopButtonLarge", resourceCulture); } }
        internal static Bitmap TopButtonLargeDisabled { get { return (Bitmap)ResourceManager.GetObject("TopButtonLargeDisabled", resourceCulture); } }
        internal static Bitmap TopButtonLargePressed { get { return (Bitmap)ResourceManager.GetObject("TopButtonLargePressed", resourceCulture); } }
        internal static Bitmap TopButtonPressed { get { return (Bitmap)ResourceManager.GetObject("TopButtonPressed", resourceCulture); } }
        internal static Bitmap Up { get { return (Bitmap)ResourceManager.GetObject("Up", resourceCulture); } }
        internal static Bitmap UpDisabled { get { return (Bitmap)ResourceManager.GetObject("UpDisabled", resourceCulture); } }
        internal static Bitmap UpLarge { get { return (Bitmap)ResourceManager.GetObject("UpLarge", resourceCulture); } }
        internal static Bitmap UpLargeDisabled { get { return (Bitmap)ResourceManager.GetObject("UpLargeDisabled", resourceCulture); } }
        internal static Bitmap UpLargePressed { get { return (Bitmap)ResourceManager.GetObject("UpLargePressed", resourceCulture); } }
        internal static Bitmap UpPressed { get { return (Bitmap)ResourceManager.GetObject("UpPressed", resourceCulture); } }
        internal static Bitmap c59f851d9851faf625c554bd4be83e505 { get { return (Bitmap)ResourceManager.GetObject("c59f851d9851faf625c554bd4be83e505", resourceCulture); } }
        internal static Bitmap cd5e0469e85e25690a48bcf1fe0eac75c { get { return (Bitmap)ResourceManager.GetObject("cd5e0469e85e25690a48bcf1fe0eac75c", resourceCulture); } }
    }
}
