namespace App.Resources {
[System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class ImageResources {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    internal ImageResources() {
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager {
        get {
            if (object.ReferenceEquals(resourceMan, null)) {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(ResourceKeys.GetString(6883), typeof(ImageResources).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture {
        get {
            return resourceCulture;
        }
        set {
            resourceCulture = value;
        }
    }

    internal static global::System.Drawing.Bitmap Image01 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(6954), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image02 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(6967), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image03 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(6980), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image04 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(6999), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image05 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7028), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image06 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7047), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image07 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7076), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image08 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7103), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image09 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7140), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image10 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7165), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image11 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7200), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image12 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7225), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image13 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7260), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image14 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7295), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image15 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7318), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image16 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7345), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image17 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7354), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image18 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7369), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image19 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7394), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image20 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7411), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image21 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7428), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image22 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7443), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image23 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7468), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image24 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7487), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image25 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7506), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image26 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7525), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image27 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7540), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image28 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7555), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image29 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7568), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image30 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7581), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image31 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7600), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image32 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7615), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image33 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7634), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image34 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7657), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image35 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7684), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image36 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7707), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image37 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7728), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image38 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7745), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image39 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7772), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image40 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7789), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image41 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7816), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image42 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7835), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image43 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7856), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image44 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7881), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image45 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7892), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image46 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7911), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image47 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7916), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image48 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7927), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    internal static global::System.Drawing.Bitmap Image49 {
        get {
            object obj = ResourceManager.GetObject(ResourceKeys.GetString(7948), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
}
}
