/*
 * Serves bitmaps stored in the assembly's resources through static properties, and paints or
 * refreshes a group of widgets. The image properties all share one lazily created ResourceManager
 * and an optional culture, so setting Culture changes the lookup for every image read after it.
 * WidgetGroup keeps the importer it was built with and walks its base collection in index order,
 * painting only visible widgets but refreshing every one.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
namespace App {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal sealed class ImageResources2 {
        /// <summary>
        /// Stays null until ResourceManager is first read; every later read reuses the instance
        /// stored here.
        /// </summary>
        private static System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// When null, ResourceManager lookups fall back to the current UI culture.
        /// </summary>
        private static System.Globalization.CultureInfo resourceCulture;
        internal ImageResources2() {
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is built on first access instead of in a static constructor, so no
                // resource work happens until an image is actually requested.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name comes from Strings.Get(39986), and resources are searched in
                    // the assembly that holds this class.
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager(Strings.Get(39986), typeof(ImageResources2).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        internal static System.Drawing.Bitmap Image1 {
            get {
                // GetObject returns null for a missing name, and the cast then yields null; an
                // entry that exists but is not a Bitmap makes the cast throw InvalidCastException.
                object obj = ResourceManager.GetObject(Strings.Get(40057), resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }
        internal static System.Drawing.Bitmap Image2 {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(40084), resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }
        internal static System.Drawing.Bitmap Image3 {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(40111), resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }
        internal static System.Drawing.Bitmap Image4 {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(40138), resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }
        internal static System.Drawing.Bitmap Image5 {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(40165), resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }
        internal static System.Drawing.Bitmap Image6 {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(40182), resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }
        internal static System.Drawing.Bitmap Image7 {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(40199), resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }
        internal static System.Drawing.Bitmap Image8 {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(40216), resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }
        internal static System.Drawing.Bitmap Image9 {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(40233), resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }
        internal static System.Drawing.Bitmap Image10 {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(40252), resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }
        /// <summary>
        /// These six properties look up literal names, so renaming an entry in the resource file
        /// makes its property return null.
        /// </summary>
        internal static System.Drawing.Bitmap CheckIcon { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("CheckIcon", resourceCulture); } }
        internal static System.Drawing.Bitmap CheckIconMono { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("CheckIconMono", resourceCulture); } }
        internal static System.Drawing.Bitmap FilterIcon { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("FilterIcon", resourceCulture); } }
        internal static System.Drawing.Bitmap FilterIconMono { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("FilterIconMono", resourceCulture); } }
        internal static System.Drawing.Bitmap SortIcon { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("SortIcon", resourceCulture); } }
        internal static System.Drawing.Bitmap SortIconMono { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("SortIconMono", resourceCulture); } }
    }
    public class WidgetGroup : WidgetBase {
        /// <summary>
        /// Set only by the constructor; it is protected, so derived groups can read it.
        /// </summary>
        protected DataImporter host;
        public WidgetGroup(DataImporter importer) {
            host = importer;
        }
        /// <summary>
        /// Every item in the base collection must be a Widget, or the cast throws. Each visible
        /// widget gets the same list and items, in index order.
        /// </summary>
        public void Paint(ItemListView list, System.Collections.ArrayList items) {
            Widget widget;
            int i = 0;
            // Count is read again on each pass, so the loop uses the collection's current size.
            while (i < base.Count) {
                widget = (Widget)base.GetItem(i);
                if (widget.Visible) {
                    widget.Paint(list, items);
                }
                i++;
            }
        }
        /// <summary>
        /// Refreshes every widget, visible or not, and only then runs the base refresh. Children
        /// are therefore up to date before the group's own refresh runs.
        /// </summary>
        public override void Refresh() {
            Widget widget;
            int i = 0;
            while (i < base.Count) {
                widget = (Widget)base.GetItem(i);
                widget.Refresh();
                i++;
            }
            base.Refresh();
        }
    }
}
