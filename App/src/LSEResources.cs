namespace App {
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute(), System.Diagnostics.DebuggerNonUserCodeAttribute(), System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal sealed class LSEResources {

        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal LSEResources() {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                // Two threads can both see null here and each create a manager; either result
                // works the same way.
                if ((object.ReferenceEquals(resourceMan, null))) {
                    // Created on first use and cached. The name is the manifest resource base name
                    // and must match the embedded resources exactly.
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("GeoForce.cd2b2d19e443da7cc3cca855c6531f36f", typeof(LSEResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                // Null means lookups use the thread's current UI culture.
                return resourceCulture;
            }
            set {
                // Affects every later lookup of every property in this class.
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap ApplicationIcon2
        {
            get  {
                // The lookup key is the resource name, not the property name, so renaming a
                // property leaves the key unchanged. A missing key gives null, and a stored object
                // that is not a Bitmap throws InvalidCastException.
                object temp = ResourceManager.GetObject("ApplicationIcon (2)", resourceCulture);
                // Every access loads a new Bitmap from the resources, so a caller that reads a
                // property repeatedly keeps separate copies and owns disposing them.
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap ApplicationIcon20_48
        {
            get  {
                object temp = ResourceManager.GetObject("ApplicationIcon20_48", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap ApplicationIcon30_48
        {
            get  {
                object temp = ResourceManager.GetObject("ApplicationIcon30_48", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap ApplicationIcon50_48
        {
            get  {
                object temp = ResourceManager.GetObject("ApplicationIcon50_48", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap Check16
        {
            get  {
                // Keys are case sensitive as stored in the resources, and several use lower case
                // or hyphens that differ from the property name.
                object temp = ResourceManager.GetObject("check16", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap Check24
        {
            get  {
                object temp = ResourceManager.GetObject("check24", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap Check48
        {
            get  {
                object temp = ResourceManager.GetObject("check48", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap Deactive
        {
            get  {
                object temp = ResourceManager.GetObject("deactive", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap GreenWarningLight
        {
            get  {
                object temp = ResourceManager.GetObject("GreenWarningLight", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap LeftIcon
        {
            get  {
                // Hyphenated key: the property name cannot contain the hyphen, so the two must be
                // kept in step by hand.
                object temp = ResourceManager.GetObject("left-icon", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap Logo
        {
            get  {
                object temp = ResourceManager.GetObject("logo", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap MenuButton_Image
        {
            get  {
                object temp = ResourceManager.GetObject("MenuButton_Image", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap MenuDisabled_Image
        {
            get  {
                object temp = ResourceManager.GetObject("MenuDisabled_Image", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap MenuEnabled_Image
        {
            get  {
                object temp = ResourceManager.GetObject("MenuEnabled_Image", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap Next
        {
            get  {
                object temp = ResourceManager.GetObject("next", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap NoData
        {
            get  {
                object temp = ResourceManager.GetObject("nodata", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap Off
        {
            get  {
                object temp = ResourceManager.GetObject("off", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap OnTrackDisabled_Image1
        {
            get  {
                object temp = ResourceManager.GetObject("OnTrackDisabled_Image1", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap OnTrackEnabled_Image
        {
            get  {
                // The key starts with lower-case "ontrack" while the property uses "OnTrack", so a
                // search by property name will not find it.
                object temp = ResourceManager.GetObject("ontrackEnabled_Image", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap RedWarningLight
        {
            get  {
                object temp = ResourceManager.GetObject("RedWarningLight", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap RightIcon
        {
            get  {
                object temp = ResourceManager.GetObject("right-icon", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap SplashDisplay_L
        {
            get  {
                object temp = ResourceManager.GetObject("SplashDisplay_L", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap SplashDisplay_P
        {
            get  {
                object temp = ResourceManager.GetObject("SplashDisplay_P", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap Target_Data
        {
            get  {
                object temp = ResourceManager.GetObject("target_data", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap Target_Disabled
        {
            get  {
                object temp = ResourceManager.GetObject("target_disabled", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap Target_Enabled
        {
            get  {
                object temp = ResourceManager.GetObject("target_enabled", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap Target_NoData
        {
            get  {
                object temp = ResourceManager.GetObject("target_nodata", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }

        internal static System.Drawing.Bitmap Throwing
        {
            get  {
                object temp = ResourceManager.GetObject("throwing", resourceCulture);
                return ((System.Drawing.Bitmap)temp);
            }
        }
    }
}
