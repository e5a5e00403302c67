namespace App {
    /// <summary>
    ///   Třída prostředku pro vyhledávání lokalizovaných řetězců atd.
    /// </summary>
    internal sealed partial class ImageResources4 {
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cec664aa68b5592c2ea8c916eee4e783a {
            get {
                object obj = ResourceManager.GetObject("cec664aa68b5592c2ea8c916eee4e783a", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c3b2e45188084aeeaf9f1b80d7977c402 {
            get {
                object obj = ResourceManager.GetObject("c3b2e45188084aeeaf9f1b80d7977c402", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c97f5c53b0b4c775b00dec932e588a173 {
            get {
                object obj = ResourceManager.GetObject("c97f5c53b0b4c775b00dec932e588a173", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cc125df8c3a182d5324dbea2835a9f6d1 {
            get {
                object obj = ResourceManager.GetObject("cc125df8c3a182d5324dbea2835a9f6d1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c6413ddefd4b9166b926d4f155ef8f0e1 {
            get {
                object obj = ResourceManager.GetObject("c6413ddefd4b9166b926d4f155ef8f0e1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c8217068204e1fff517252f03b155a477 {
            get {
                object obj = ResourceManager.GetObject("c8217068204e1fff517252f03b155a477", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cc4e6aa17b5e5b27aea4f9bf1df1c6978 {
            get {
                object obj = ResourceManager.GetObject("cc4e6aa17b5e5b27aea4f9bf1df1c6978", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c15a3d5e0eb104f21de931aa638474b8b {
            get {
                object obj = ResourceManager.GetObject("c15a3d5e0eb104f21de931aa638474b8b", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ce662cfc1a47a9491c850a2ad1a0e7b02 {
            get {
                object obj = ResourceManager.GetObject("ce662cfc1a47a9491c850a2ad1a0e7b02", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c1fdfa1b1c798caa9a197f3c6298dea5a {
            get {
                object obj = ResourceManager.GetObject("c1fdfa1b1c798caa9a197f3c6298dea5a", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c10f9ee461a123d56c48c98b64b80ceda {
            get {
                object obj = ResourceManager.GetObject("c10f9ee461a123d56c48c98b64b80ceda", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cbf778a87880d1a37e97d01d3a99778dd {
            get {
                object obj = ResourceManager.GetObject("cbf778a87880d1a37e97d01d3a99778dd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c82cc658fed6cae81950157444cc72976 {
            get {
                object obj = ResourceManager.GetObject("c82cc658fed6cae81950157444cc72976", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c3891aa082d5e17f66879c5b3115484b3 {
            get {
                object obj = ResourceManager.GetObject("c3891aa082d5e17f66879c5b3115484b3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cfafd53369a6a324e3c1af40b13200009 {
            get {
                object obj = ResourceManager.GetObject("cfafd53369a6a324e3c1af40b13200009", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c9d4142a54b3e295922bc3e1590bb80b6 {
            get {
                object obj = ResourceManager.GetObject("c9d4142a54b3e295922bc3e1590bb80b6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cb7c2a55a5e632f93c4e6328677e7deb7 {
            get {
                object obj = ResourceManager.GetObject("cb7c2a55a5e632f93c4e6328677e7deb7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ce00e0e415af19310eb187dd41776e7ed {
            get {
                object obj = ResourceManager.GetObject("ce00e0e415af19310eb187dd41776e7ed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c2585bf4fa4845c702ac85fa35dd5e079 {
            get {
                object obj = ResourceManager.GetObject("c2585bf4fa4845c702ac85fa35dd5e079", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cc437b6b5829835bf25316e5ee4021023 {
            get {
                object obj = ResourceManager.GetObject("cc437b6b5829835bf25316e5ee4021023", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c799dd897a1a8c4f64f0acc92d012ae47 {
            get {
                object obj = ResourceManager.GetObject("c799dd897a1a8c4f64f0acc92d012ae47", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c14656da442e2a6801881b3f83e4923dd {
            get {
                object obj = ResourceManager.GetObject("c14656da442e2a6801881b3f83e4923dd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cbc20d2ea538aeb7164124e922a032289 {
            get {
                object obj = ResourceManager.GetObject("cbc20d2ea538aeb7164124e922a032289", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c2e8cfaa9f996aedb81b19e34fbe4290e {
            get {
                object obj = ResourceManager.GetObject("c2e8cfaa9f996aedb81b19e34fbe4290e", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c26b771b675d9f412b2ec69ab8676c5fb {
            get {
                object obj = ResourceManager.GetObject("c26b771b675d9f412b2ec69ab8676c5fb", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c89d7b04ee6f01067dc3487c01177e9d7 {
            get {
                object obj = ResourceManager.GetObject("c89d7b04ee6f01067dc3487c01177e9d7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c98f00903dcaa82fd63fb1c2649f4cdb9 {
            get {
                object obj = ResourceManager.GetObject("c98f00903dcaa82fd63fb1c2649f4cdb9", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cb2a67db1be07dd228e3e4b90ab17504f {
            get {
                object obj = ResourceManager.GetObject("cb2a67db1be07dd228e3e4b90ab17504f", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c1922b2253ab134e8c6c0f2fecc229978 {
            get {
                object obj = ResourceManager.GetObject("c1922b2253ab134e8c6c0f2fecc229978", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c24490c6ee9a638c6f76d9695257b909f {
            get {
                object obj = ResourceManager.GetObject("c24490c6ee9a638c6f76d9695257b909f", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c1a6fcf5b61f973912ccb84603d1204bc {
            get {
                object obj = ResourceManager.GetObject("c1a6fcf5b61f973912ccb84603d1204bc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ce1a2c27e3dc2485f9777c08064e996c8 {
            get {
                object obj = ResourceManager.GetObject("ce1a2c27e3dc2485f9777c08064e996c8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cb435d88874d222a91752b2fc6b70ddd2 {
            get {
                object obj = ResourceManager.GetObject("cb435d88874d222a91752b2fc6b70ddd2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c4b48e04d463be6ecba458b1d22659b67 {
            get {
                object obj = ResourceManager.GetObject("c4b48e04d463be6ecba458b1d22659b67", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c0d3a80cae6804dbfdf2e28c21f72c785 {
            get {
                object obj = ResourceManager.GetObject("c0d3a80cae6804dbfdf2e28c21f72c785", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c4a84f1edec00c61cc5ab81845937a59c {
            get {
                object obj = ResourceManager.GetObject("c4a84f1edec00c61cc5ab81845937a59c", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cc68917892d43f2416f3e964ca56fd0a6 {
            get {
                object obj = ResourceManager.GetObject("cc68917892d43f2416f3e964ca56fd0a6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c3e3c8c61e1606481deada2437579a46a {
            get {
                object obj = ResourceManager.GetObject("c3e3c8c61e1606481deada2437579a46a", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cb8662b106f230cfd61b43f3d55da99c1 {
            get {
                object obj = ResourceManager.GetObject("cb8662b106f230cfd61b43f3d55da99c1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c097535918f7a12f5971bf9eecbf5835f {
            get {
                object obj = ResourceManager.GetObject("c097535918f7a12f5971bf9eecbf5835f", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c3498e29d5dfc0e3951e18c55f98cc907 {
            get {
                object obj = ResourceManager.GetObject("c3498e29d5dfc0e3951e18c55f98cc907", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c722396febceb61fe973c1656cdbeab53 {
            get {
                object obj = ResourceManager.GetObject("c722396febceb61fe973c1656cdbeab53", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cef566c8aad1e35467dbe8c6b317efc7f {
            get {
                object obj = ResourceManager.GetObject("cef566c8aad1e35467dbe8c6b317efc7f", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c9aa3c8cbc172908f1dd6b73c94978121 {
            get {
                object obj = ResourceManager.GetObject("c9aa3c8cbc172908f1dd6b73c94978121", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ca8b7c11e6db4d9860faf716967b6c09b {
            get {
                object obj = ResourceManager.GetObject("ca8b7c11e6db4d9860faf716967b6c09b", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c82e4c65d1862cb497ceb8e54589200a0 {
            get {
                object obj = ResourceManager.GetObject("c82e4c65d1862cb497ceb8e54589200a0", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cc6e7cc6bd656c0924b20ac6d49fcea49 {
            get {
                object obj = ResourceManager.GetObject("cc6e7cc6bd656c0924b20ac6d49fcea49", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ca32a5f809c55324d754625ed7d14f520 {
            get {
                object obj = ResourceManager.GetObject("ca32a5f809c55324d754625ed7d14f520", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cbc1db6c9c2c17d9c11752c07ddf824d0 {
            get {
                object obj = ResourceManager.GetObject("cbc1db6c9c2c17d9c11752c07ddf824d0", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c3f655038cefc802ac2582f7830c7107a {
            get {
                object obj = ResourceManager.GetObject("c3f655038cefc802ac2582f7830c7107a", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cc425b1d0fbf8bd5b4239410ef36394fb {
            get {
                object obj = ResourceManager.GetObject("cc425b1d0fbf8bd5b4239410ef36394fb", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c6f7accd960ac5bebd0b35bfaf1ebcb41 {
            get {
                object obj = ResourceManager.GetObject("c6f7accd960ac5bebd0b35bfaf1ebcb41", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ca2f6442e51bbb3464a7383e94ef7b6cc {
            get {
                object obj = ResourceManager.GetObject("ca2f6442e51bbb3464a7383e94ef7b6cc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c85cefe7e6974a05cbe04e679049f0e7e {
            get {
                object obj = ResourceManager.GetObject("c85cefe7e6974a05cbe04e679049f0e7e", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cb5c92e7e1f840ecd42c958795ba84d7c {
            get {
                object obj = ResourceManager.GetObject("cb5c92e7e1f840ecd42c958795ba84d7c", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cc46aae807a134b8706cd59b382f59b82 {
            get {
                object obj = ResourceManager.GetObject("cc46aae807a134b8706cd59b382f59b82", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cc442d317d292a89646e566211adf8037 {
            get {
                object obj = ResourceManager.GetObject("cc442d317d292a89646e566211adf8037", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c5d0e9a843d1c20eaf42b739a8cc55518 {
            get {
                object obj = ResourceManager.GetObject("c5d0e9a843d1c20eaf42b739a8cc55518", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c4372d00688ef6addc8f8af90a2106b55 {
            get {
                object obj = ResourceManager.GetObject("c4372d00688ef6addc8f8af90a2106b55", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c0f7c8e2eeca2038c716b3b5ec3c2518d {
            get {
                object obj = ResourceManager.GetObject("c0f7c8e2eeca2038c716b3b5ec3c2518d", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c4b05ec545559f122ff38fb4fa569d97d {
            get {
                object obj = ResourceManager.GetObject("c4b05ec545559f122ff38fb4fa569d97d", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cf6a9491ccfc6f364298f7cb6b9d8e142 {
            get {
                object obj = ResourceManager.GetObject("cf6a9491ccfc6f364298f7cb6b9d8e142", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cc805c7a46ea256281545a23befe05324 {
            get {
                object obj = ResourceManager.GetObject("cc805c7a46ea256281545a23befe05324", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c07f1aac08655f1aa38d2289de4fb3e7f {
            get {
                object obj = ResourceManager.GetObject("c07f1aac08655f1aa38d2289de4fb3e7f", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c486b02a2a602bedabd22a982981f2daf {
            get {
                object obj = ResourceManager.GetObject("c486b02a2a602bedabd22a982981f2daf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c234e2243aef53a37c2a36050034d00e1 {
            get {
                object obj = ResourceManager.GetObject("c234e2243aef53a37c2a36050034d00e1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cc07eaddce08283d8d32ec2af966a3c1c {
            get {
                object obj = ResourceManager.GetObject("cc07eaddce08283d8d32ec2af966a3c1c", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c86c9292432cabc8c474d3efab5ff2087 {
            get {
                object obj = ResourceManager.GetObject("c86c9292432cabc8c474d3efab5ff2087", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c5ec1c2db3871e93bcb8f8a1d05d24be4 {
            get {
                object obj = ResourceManager.GetObject("c5ec1c2db3871e93bcb8f8a1d05d24be4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c8bce02b66d233e0e8f70d221371b4c1c {
            get {
                object obj = ResourceManager.GetObject("c8bce02b66d233e0e8f70d221371b4c1c", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cda47ca4e82bfa54ef012eeec5983f7a7 {
            get {
                object obj = ResourceManager.GetObject("cda47ca4e82bfa54ef012eeec5983f7a7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap c5c667dad1a121ba04e9bc6523d82c879 {
            get {
                object obj = ResourceManager.GetObject("c5c667dad1a121ba04e9bc6523d82c879", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Vyhledá prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cc0f9f228440591cb2d6438fee2da16da {
            get {
                object obj = ResourceManager.GetObject("cc0f9f228440591cb2d6438fee2da16da", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
