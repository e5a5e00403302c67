#pragma warning disable 1591
namespace App
{
    internal sealed partial class ImageResources4
    {

        internal static global::System.Drawing.Bitmap Image1 {
            get {
                object b = ResourceManager.GetObject("c4e5ef01479c736d9a47bf185ec5b65b6", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }

        internal static global::System.Drawing.Bitmap Image2 {
            get {
                object b = ResourceManager.GetObject("c3a2a081fc3d73353ea48482d22735915", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }

        internal static global::System.Drawing.Bitmap Image3 {
            get {
                object b = ResourceManager.GetObject("c5e4744514467a8aa400255b89c4cebeb", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        internal static global::System.Drawing.Bitmap Image4 {
            get {
                object b = ResourceManager.GetObject("cfed3157203937060b866c67612f0fcea", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        internal static global::System.Drawing.Bitmap Image5 {
            get {
                object b = ResourceManager.GetObject("c471f0ebd0e03158a6bbd289c16a4c0a7", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        internal static global::System.Drawing.Bitmap Image6 {
            get {
                object b = ResourceManager.GetObject("c300b13ade68900dfe21a395a2ac78090", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        internal static global::System.Drawing.Bitmap Image7 {
            get {
                object b = ResourceManager.GetObject("cad32d673e81373e3e9b31909d655ba80", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        internal static global::System.Drawing.Bitmap Image8 {
            get {
                object b = ResourceManager.GetObject("cba4c87fdb7ce90834e361718b7573622", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        internal static global::System.Drawing.Bitmap Image9 {
            get {
                object b = ResourceManager.GetObject("cda83f1b2e44b6f2f212608ccbc707641", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        internal static global::System.Drawing.Bitmap Image10 {
            get {
                object b = ResourceManager.GetObject("c46c945310d2c829faa1feda68ccc040c", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        internal static global::System.Drawing.Bitmap Image11 {
            get {
                object b = ResourceManager.GetObject("cffa853b12f10ed9c6639ea9a511e1d57", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        internal static global::System.Drawing.Bitmap Image12 {
            get {
                object b = ResourceManager.GetObject("c19b9746876d9dadd4358a6be0d857d64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        internal static global::System.Drawing.Bitmap Image13 {
            get {
                object b = ResourceManager.GetObject("c06e71e19c08832e835bde64ef64e899a", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        internal static global::System.Drawing.Bitmap Image14 {
            get {
                object b = ResourceManager.GetObject("c555444b3a43285a65669de9eca57fb00", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        internal static global::System.Drawing.Bitmap Image15 {
            get {
                object b = ResourceManager.GetObject("c8e68b831a05b03569309988cd3199360", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        internal static global::System.Drawing.Bitmap Image16 {
            get {
                object b = ResourceManager.GetObject("c1516f471dcf590c0dbb0250c407a9853", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        internal static global::System.Drawing.Bitmap Image17 {
            get {
                object b = ResourceManager.GetObject("c2de9c206d9cdf004ef6a42a903878e27", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        internal static global::System.Drawing.Bitmap Image18 {
            get {
                object b = ResourceManager.GetObject("c48a07007e4c1e972cfe47f676bef1481", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        internal static global::System.Drawing.Bitmap Image19 {
            get {
                object b = ResourceManager.GetObject("c50e63fd860dca68e2ded8e2cbdc92adc", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        internal static global::System.Drawing.Bitmap Image20 {
            get {
                object b = ResourceManager.GetObject("c7b00ad0a5fbfa910a736c9f7a9f59896", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        internal static global::System.Drawing.Bitmap Image21 {
            get {
                object b = ResourceManager.GetObject("cad8fef1aaa13b032508ea630364e29e2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        internal static global::System.Drawing.Bitmap Image22 {
            get {
                object b = ResourceManager.GetObject("c709de013e02c7d9fc940042f9dde8856", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
        internal static global::System.Drawing.Bitmap Image23 {
            get {
                object b = ResourceManager.GetObject("c68dd99355b0cf740bcf32fef90ebc4f9", resourceCulture);
                return ((global::System.Drawing.Bitmap)(b));
            }
        }
    }
}
#pragma warning restore 1591
