namespace App {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal sealed class ImageResources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal ImageResources()
        {
        }
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((object.ReferenceEquals(resourceMan, null)))
                {
                    global::System.Resources.ResourceManager b = new global::System.Resources.ResourceManager("A.Resources", typeof(ImageResources).Assembly);
                    resourceMan = b;
                }
                return resourceMan;
            }
        }
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        
        internal static global::System.Drawing.Bitmap Image1
        {
            get
            {
                object b = ResourceManager.GetObject("c8b4cc6346004c6e7b67fcf8f96c9915d", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image2
        {
            get
            {
                object b = ResourceManager.GetObject("cd3e736c6a4ca672e13eee3ac973db243", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image3
        {
            get
            {
                object b = ResourceManager.GetObject("cfa9c26692c78e717b1f5e15e9c252bf5", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image4
        {
            get
            {
                object b = ResourceManager.GetObject("ce9874ed7e8c46d9c768e7e7e386e59f7", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image5
        {
            get
            {
                object b = ResourceManager.GetObject("cae23d5c9048c6df6b5fd8e66680ecafc", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image6
        {
            get
            {
                object b = ResourceManager.GetObject("c8bee8041b741888a303254c0253b926d", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
    }
}
