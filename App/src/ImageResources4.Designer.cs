#pragma warning disable 1591

namespace App {
    internal sealed partial class ImageResources4 {
        internal static global::System.Drawing.Bitmap Image48942 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(48942), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image48983 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(48983), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49010 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49010), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49039 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49039), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49072 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49072), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49101 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49101), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49130 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49130), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49165 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49165), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49200 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49200), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49243 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49243), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49282 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49282), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49323 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49323), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49354 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49354), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49401 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49401), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49450 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49450), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49493 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49493), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49538 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49538), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49581 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49581), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49626 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49626), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49667 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49667), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49710 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49710), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49743 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49743), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49792 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49792), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49843 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49843), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49888 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49888), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49935 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49935), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49980 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49980), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image49997 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(49997), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50014 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50014), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50035 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50035), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50056 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50056), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50081 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50081), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50110 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50110), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50123 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50123), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50136 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50136), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50147 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50147), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50170 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50170), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50191 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50191), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50202 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50202), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50217 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50217), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50232 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50232), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50237 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50237), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50246 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50246), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50261 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50261), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50280 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50280), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50303 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50303), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50336 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50336), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50349 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50349), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50360 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50360), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50373 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50373), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50392 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50392), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50431 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50431), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50456 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50456), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50501 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50501), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50520 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50520), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50559 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50559), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50566 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50566), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50591 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50591), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50616 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50616), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50635 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50635), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50654 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50654), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50673 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50673), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50692 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50692), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50717 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50717), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50742 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50742), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50755 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50755), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50768 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50768), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50791 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50791), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50814 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50814), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50845 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50845), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50876 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50876), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50907 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50907), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Image50930 {
            get {
                object obj = global::App.ImageResources4.ResourceManager.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(50930), global::App.ImageResources4.resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}

#pragma warning restore 1591
