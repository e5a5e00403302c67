/*
 * Lazily builds one ResourceManager over this assembly's embedded resources and hands out three
 * bitmaps from it, each looked up by a name fetched through Strings.Get. Manager creates the
 * manager on first access and caches it in a static field. Each image property asks that manager
 * for its object using the culture stored in Culture, so setting Culture before reading an image
 * changes which localized resource is chosen.
 */
namespace App {
        using System.Diagnostics;
        using System.Globalization;
        using System.ComponentModel;
        using System.Resources;
        using System.Reflection;
        using System.Runtime.CompilerServices;
    
    
        #region Class ImageResources3
        /// <summary>
        ///   Provides access to the application resources.
        /// </summary>
        [DebuggerNonUserCode()]
        internal sealed class ImageResources3 {
    	
            private static System.Resources.ResourceManager resourceManager;
    	
            private static System.Globalization.CultureInfo resourceCulture;
    	
            internal ImageResources3() {
            }

            /// <summary>
            ///   Returns the cached ResourceManager instance used by this class.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            internal static System.Resources.ResourceManager Manager {
                get {
                    // Only the first read finds the field null and creates the manager; later
                    // reads return the cached instance.
                    if (object.ReferenceEquals(resourceManager, null)) {
                        // The base name comes from Strings.Get, and resources are read from the
                        // assembly that contains this class.
                        System.Resources.ResourceManager temp_Resource = new global::System.Resources.ResourceManager(Strings.Get(98830), typeof(ImageResources3).Assembly);
                        resourceManager = temp_Resource;
                    }
                    return resourceManager;
                }
            }

            /// <summary>
            ///   Overrides the current thread's CurrentUICulture property for all
            ///   resource lookups using this strongly typed resource class.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Advanced)]
            internal static System.Globalization.CultureInfo Culture {
                get {
                    return resourceCulture;
                }
                set {
                    // Assigning null makes GetObject fall back to the current thread's UI culture.
                    resourceCulture = value;
                }
            }

            internal static System.Drawing.Bitmap Image1 {
                get {
                    object obj = Manager.GetObject(Strings.Get(98778), resourceCulture);
                    // A missing resource gives null, which casts to a null Bitmap; an object of
                    // another type throws InvalidCastException.
                    return ((System.Drawing.Bitmap)(obj));
                }
            }

            internal static System.Drawing.Bitmap Image2 {
                get {
                    // Same lookup as Image1 with a different name; this class caches no result.
                    object obj = Manager.GetObject(Strings.Get(98749), resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }

            internal static System.Drawing.Bitmap Image3 {
                get {
                    object obj = Manager.GetObject(Strings.Get(98724), resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
        }
        #endregion
}
