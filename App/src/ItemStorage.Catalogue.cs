using System;
using System.Collections;
using System.Xml;

namespace App
{
    /// <summary>
    /// The rest of ItemStorage: the catalogue's codes and texts, the kind constants the screens
    /// compare with, the grid options, the page lists and the typed items' writer.
    /// </summary>
    internal sealed partial class ItemStorage
    {
        /// <summary>
        /// An element or attribute name of the settings file. The names are hidden strings; the
        /// string table's stand-in gives tokens such as "[83446]", which are no XML names, so a
        /// name is encoded as XML asks (XmlConvert.EncodeLocalName leaves a valid name as it is).
        /// </summary>
        private static string XmlName(int id)
        {
            return XmlConvert.EncodeLocalName(Strings.Get(id));
        }

        // The catalogue's codes. Nothing gives their numbers, so each gets its own; -1 stays
        // "not found" (FindCode) and None is 0, the kind of a record nobody has set.
        internal const int None = 0;
        internal const int ced3b364a2c8239d0fd6c0a9ebe6b6058 = 1;
        internal const int cebb14699b336224a526fff88bf0ea111 = 2;
        internal const int c6ddde67390463e1dfc160f49fd8f796e = 3;
        internal const int c8b1480bf8714b25d0d830ae878230af4 = 4;
        internal const int c579ae006c29c8d4f4cc529507c5ce520 = 5;
        internal const int c88c5f2239971a58eaaa6a407a5fa2f30 = 6;
        internal const int cfbb193dfced87fe00bbd01a2696a0172 = 7;
        internal const int caa720ef7452cce89c51dff52460c7865 = 8;
        internal const int cacf80c70026c01d95971c50e77945eb2 = 9;
        internal const int c2aa75f308f3bfbfc60b7483b0dcecea3 = 10;
        internal const int ce5b0ab9cb92e7dbef834f25a54f2f9eb = 11;
        internal const int c38281658122138daf5f0b90bc1536de4 = 12;
        internal const int cf36a7b845ad9256fe82a50b143021e53 = 13;
        internal const int c5289817ef4771cf27cb0383e9a9abc3f = 14;
        internal const int c8820fe07fc2ce876cd91fa0e736b53d6 = 15;
        internal const int c3487edf01388a6a8ebe5f0b770553a89 = 16;
        internal const int c9339e76c1ef7d795af981e1b91ba8537 = 17;
        internal const int c149ce7b9b940f0c7d9f81246c438a405 = 18;
        internal const int c568447c729751f0032e6b3fb1ba7caf2 = 19;
        internal const int caae7c51182fc441d21a31227a390205e = 20;
        internal const int cc23012615cefe993ee6eb0ba69671584 = 21;
        internal const int c29917f0b5074fb65d1d666c626c6c77e = 22;
        internal const int c0c38a06670cefe2ce1c0bd7c84b13418 = 23;
        internal const int c1205b8eac32e3893b7d89695c33237a1 = 24;
        internal const int cffa8c1133a31ea6626f567ef7207c544 = 25;
        internal const int c5bff5d910b8b6a3c8e19c88a4aad48d5 = 26;
        internal const int c5305f1cad187e119dfd83fc722c5f7d7 = 27;
        internal const int c1e655ca4f5d9427f4ed925ccbba7a414 = 28;
        internal const int c15bd8740ccdb34b54aba7a8dd550f629 = 29;
        internal const int ccb6fcbc45a80440deef3ab2d23534ee2 = 30;
        internal const int c3376bf094ce32fc64bcfcda6cf8df6a3 = 31;
        internal const int cace2dece942c13dde70ee90a66e3a213 = 32;
        internal const int c26cee70d20c299d0d0a2359083b76c62 = 33;
        internal const int cbf27ad3e4b4742907020f27bf6c6f7bc = 34;
        internal const int c9f34bc89047614f6cfb0eca24d12ca12 = 35;
        internal const int c272bc71416783faad788c69ea68f2b3c = 36;
        internal const int c99e2d59aa7240ddcac8e3d88e6636004 = 37;
        internal const int c6ec78e988f4ff352fdb1d239c51d752a = 38;
        internal const int c498097154c23a7de93768e2769cd012d = 39;
        internal const int c547dc0cea37e2637926cf4968c5b9629 = 40;
        internal const int cad8e9d0b34ef1c3f15466398fcd1597f = 41;
        internal const int c3022005e239f8e0bab8ebc951c87854e = 42;
        internal const int c6dc225c51338d5c668725eb216be2170 = 43;
        internal const int cb97aaeb8a85b0ebe85f228e66ec13e22 = 44;
        internal const int cdd4b10c0d60c8635e46e1ed9f83d4085 = 45;
        internal const int c37fa50a657c46e93650f255a5c36c9a7 = 46;

        // The kinds the wizards route a catalogue code by. The catalogue's texts are hidden
        // strings, so which device is which kind cannot be read from them; each kind is tied to
        // the code of the catalogue entry (or entries) whose place in the tables fits its route:
        // - the connection wizard (AudioOptionsForm) finds its codes in the Gamma table: the
        //   single device of its first category (9) needs no connection (standalone); a network
        //   device and its alternate (configured) variant are the two of Category11 (37, 38), a
        //   serial one and its variant those of Category7 (28, 29) and of Category9 (30, 31); the
        //   single devices of Category5 (36) and Category8 (39) and the first of Category10 (32)
        //   are the network and serial devices that have no variant. A stored variant is shown as
        //   its device with the alternate session chosen.
        // - the channel wizard (ChannelWizardForm) finds its codes in the Alpha and Beta tables,
        //   whose other listed devices are in the four groups (IsGroupOne..Four): the two devices
        //   of Category2 (1, 2) are the internal and the external receiver (primary, secondary);
        //   the devices FindCode knows under Alpha but the lists do not offer (7, 35) are the
        //   basic (with the angle offset) and the compact receiver.
        internal const int PrimaryKind = ced3b364a2c8239d0fd6c0a9ebe6b6058;
        internal const int SecondaryKind = cebb14699b336224a526fff88bf0ea111;
        internal const int BasicKind = cfbb193dfced87fe00bbd01a2696a0172;
        internal const int CompactKind = c9f34bc89047614f6cfb0eca24d12ca12;
        internal const int NetworkKind = c99e2d59aa7240ddcac8e3d88e6636004;
        internal const int NetworkAltKind = c6ec78e988f4ff352fdb1d239c51d752a;
        internal const int NetworkKind2 = c272bc71416783faad788c69ea68f2b3c;
        internal const int SerialKind = c1e655ca4f5d9427f4ed925ccbba7a414;
        internal const int SerialAltKind = c15bd8740ccdb34b54aba7a8dd550f629;
        internal const int SerialKind2 = c498097154c23a7de93768e2769cd012d;
        internal const int SerialKind3 = ccb6fcbc45a80440deef3ab2d23534ee2;
        internal const int SerialKind3Alt = c3376bf094ce32fc64bcfcda6cf8df6a3;
        internal const int SerialKind4 = cace2dece942c13dde70ee90a66e3a213;
        internal const int StandaloneKind = cacf80c70026c01d95971c50e77945eb2;
        internal const int Internal = PrimaryKind;
        internal const int External = SecondaryKind;
        internal const int Angular = BasicKind;
        internal const int GroupFive = CompactKind;

        // The page list sources and item types that are no catalogue entry: numbers of their
        // own, apart from the catalogue's.
        internal const int TypeCached = 115;
        internal const int TypeArchive = 116;
        internal const int PrimaryType = 117;
        internal const int SecondaryType = 118;

        /// <summary>The angle of a measured extent whose file gives none (ReadBounds).</summary>
        internal const double DefaultValue = 0.0;

        // The catalogue's category and device texts, hidden strings read from the string table.
        internal static readonly string c71d482a4d8dffd665a8443eb0cff544a = Strings.Get(100001);
        internal static readonly string c644394e51a380e30b435970d3872b691 = Strings.Get(100002);
        internal static readonly string c1bac3fc842cbd15ef1a3a7361a43384f = Strings.Get(100003);
        internal static readonly string cb4ff8e38d121888661c990aabc45f7a4 = Strings.Get(100004);
        internal static readonly string caf38cd32ba6a2ae22264cfcc486cec19 = Strings.Get(100005);
        internal static readonly string cb078b6d157bf707348c9bf621d1ab4bf = Strings.Get(100006);
        internal static readonly string cbf7602a09c4542027f03da6e7f8a21cc = Strings.Get(100007);
        internal static readonly string c0de1cf743d9e45669c3596e60b5f0bc2 = Strings.Get(100008);
        internal static readonly string cdd917da046eca097d65214da3a641a50 = Strings.Get(100009);
        internal static readonly string cb90cdc5b9d5b761cb643d9db0c946d16 = Strings.Get(100010);
        internal static readonly string c4aac52f43189a51ce9b34d411fd7134c = Strings.Get(100011);
        internal static readonly string cff1572ce1bc6dcde44974abfb1a3dd52 = Strings.Get(100012);
        internal static readonly string c5e9fe3e2b791a09f28540a27c54009ec = Strings.Get(100013);
        internal static readonly string c91db92d079c0b7706069711356cf8fb4 = Strings.Get(100014);
        internal static readonly string c8792b09c3a0cd64e12eff170ec749e56 = Strings.Get(100015);
        internal static readonly string c1124c1e3beb0ff262be2bba2e9590178 = Strings.Get(100016);
        internal static readonly string c46d7829cac25148710321682e122d26f = Strings.Get(100017);
        internal static readonly string c3e0d70e1a4f35a8516faed02a83172f6 = Strings.Get(100018);
        internal static readonly string c68e51c9304ecfd996792962c074010a4 = Strings.Get(100019);
        internal static readonly string cc6c94ada42a9e59263db52ce9156bdde = Strings.Get(100020);
        internal static readonly string cd0cd0c3f9e05d97ece900a7ae22852ab = Strings.Get(100021);
        internal static readonly string cbe238a2a45ff2341a24f114289d3eb7f = Strings.Get(100022);
        internal static readonly string c80015de8cdf2f07b3f3b92f0a48a41f7 = Strings.Get(100023);
        internal static readonly string cad712d3809c515b3f1340f71592bcb6f = Strings.Get(100024);
        internal static readonly string c51b9beaae559e16264887fc50ba78831 = Strings.Get(100025);
        internal static readonly string c2363ae70d73032ae24d8d2d84632d322 = Strings.Get(100026);
        internal static readonly string cbcac4585553cb23827d601e74f3e3bb4 = Strings.Get(100027);
        internal static readonly string c402e9f24c5887a4ba647ca0c8428ccce = Strings.Get(100028);
        internal static readonly string cd1d517073ab525a880320dec40eddfaf = Strings.Get(100029);
        internal static readonly string cc43f4fb84cbe8185115da5a75a3fabd7 = Strings.Get(100030);
        internal static readonly string c32c91ab70945a6a439193ea118b776a0 = Strings.Get(100031);
        internal static readonly string ca787e0e16483a79c6670881a4be6033e = Strings.Get(100032);
        internal static readonly string c190fc1f4a876169fd9826caac6e64c05 = Strings.Get(100033);
        internal static readonly string c77bd95425dc965b7988d4e55e15cecdf = Strings.Get(100034);
        internal static readonly string cfb4ca85983a64c8aa7be7eddc20ab681 = Strings.Get(100035);
        internal static readonly string cc37bf20194bee9736495d5e43605cc86 = Strings.Get(100036);
        internal static readonly string c09a88aecfd42532dd80cbae6d7fb6093 = Strings.Get(100037);
        internal static readonly string ce13d30d93c350df79f846dec9ab24d8c = Strings.Get(100038);
        internal static readonly string c024e0788b5cc93e0e5df5ea9d9f68e55 = Strings.Get(100039);
        internal static readonly string cc5ca02eb9554395be09544308ab33f41 = Strings.Get(100040);
        internal static readonly string c4871b26f8e9ebaf1b483d44106c8bb8a = Strings.Get(100041);
        internal static readonly string c0791757e3bfd5bc8d4125fafd4dfa449 = Strings.Get(100042);
        internal static readonly string cd71ffe1279eea53b092f538ab378624a = Strings.Get(100043);
        internal static readonly string c6b066e65484cbf6b2f326b67f33b6666 = Strings.Get(100044);
        internal static readonly string c1c60d776efb43050997bbf1005805ac2 = Strings.Get(100045);
        internal static readonly string cc6d65d891f51ccd4bc63e81f2cdacff2 = Strings.Get(100046);
        internal static readonly string ca67072b3ddc6fb86266160a8a687db32 = Strings.Get(100047);
        internal static readonly string ce4fdfd1d811ec86322bce26e9700ce1d = Strings.Get(100048);
        internal static readonly string cda255e075c2b1db5c408e6365d6ca1d8 = Strings.Get(100049);
        internal static readonly string c4cb28eba4a57b7f7f9cee1eab5e45761 = Strings.Get(100050);
        internal static readonly string cf184d69b10e238b27fff2bac1b522212 = Strings.Get(100051);
        internal static readonly string c36fac4c788202d6bad2e599c08a3df05 = Strings.Get(100052);
        internal static readonly string c076eebcdb7ed18bd9542a7637ac45459 = Strings.Get(100053);
        internal static readonly string c6b4a12af87822b6d661921f67436b97e = Strings.Get(100054);
        internal static readonly string caf1668db620b6f65e73e19d2dab17b92 = Strings.Get(100055);
        internal static readonly string c3914c90414a95992ef65cb76a92bdc30 = Strings.Get(100056);
        internal static readonly string c47fb86f6e26e6b4618f5c0879b5f464e = Strings.Get(100057);
        internal static readonly string cdcbaf0e560d2820fc81143324936012f = Strings.Get(100058);
        internal static readonly string c260149681d63e958b239ec574a65bc4b = Strings.Get(100059);
        internal static readonly string c400cb435941ee452fb36bf8873c0fb95 = Strings.Get(100060);
        internal static readonly string c52e8932b0dbbd207acb5d25aedb21a7c = Strings.Get(100061);
        internal static readonly string c5666a1865bdaafb9baa93db8ec7ca6a6 = Strings.Get(100062);

        // AddItemsForKind and AddItemsForKey name the same categories and devices that
        // GetNamePair and FindCode use. Each category is joined to the one that holds the same
        // number of devices under the same kinds; where two fit, and for the devices within a
        // category, the order of both tables decides.
        internal static readonly string Category1 = cb4ff8e38d121888661c990aabc45f7a4;
        internal static readonly string Category2 = c71d482a4d8dffd665a8443eb0cff544a;
        internal static readonly string Category3 = cb078b6d157bf707348c9bf621d1ab4bf;
        internal static readonly string Category4 = c5e9fe3e2b791a09f28540a27c54009ec;
        internal static readonly string Category5 = c1c60d776efb43050997bbf1005805ac2;
        internal static readonly string Category6 = c402e9f24c5887a4ba647ca0c8428ccce;
        internal static readonly string Category7 = c77bd95425dc965b7988d4e55e15cecdf;
        internal static readonly string Category8 = c4cb28eba4a57b7f7f9cee1eab5e45761;
        internal static readonly string Category9 = c09a88aecfd42532dd80cbae6d7fb6093;
        internal static readonly string Category10 = cc5ca02eb9554395be09544308ab33f41;
        internal static readonly string Category11 = ca67072b3ddc6fb86266160a8a687db32;
        internal static readonly string Category12 = c076eebcdb7ed18bd9542a7637ac45459;
        internal static readonly string Category13 = c400cb435941ee452fb36bf8873c0fb95;
        internal static readonly string Category1Item1 = c8792b09c3a0cd64e12eff170ec749e56;
        internal static readonly string Category1Item2 = cc6c94ada42a9e59263db52ce9156bdde;
        internal static readonly string Category1Item3 = cd0cd0c3f9e05d97ece900a7ae22852ab;
        internal static readonly string Category1Item4 = c1124c1e3beb0ff262be2bba2e9590178;
        internal static readonly string Category1Item5 = c46d7829cac25148710321682e122d26f;
        internal static readonly string Category1Item6 = c3e0d70e1a4f35a8516faed02a83172f6;
        internal static readonly string Category1Item7 = c68e51c9304ecfd996792962c074010a4;
        internal static readonly string Category1Item8 = cbe238a2a45ff2341a24f114289d3eb7f;
        internal static readonly string Category1Item9 = c80015de8cdf2f07b3f3b92f0a48a41f7;
        internal static readonly string Category1Item10 = cad712d3809c515b3f1340f71592bcb6f;
        internal static readonly string Category1Item11 = c0de1cf743d9e45669c3596e60b5f0bc2;
        internal static readonly string Category1Item12 = cdd917da046eca097d65214da3a641a50;
        internal static readonly string Category1Item13 = caf38cd32ba6a2ae22264cfcc486cec19;
        internal static readonly string Category1Item14 = cb90cdc5b9d5b761cb643d9db0c946d16;
        internal static readonly string Category1Item15 = c51b9beaae559e16264887fc50ba78831;
        internal static readonly string Category1Item16 = c2363ae70d73032ae24d8d2d84632d322;
        internal static readonly string Category1Item17 = cbcac4585553cb23827d601e74f3e3bb4;
        internal static readonly string Category2Item1 = c644394e51a380e30b435970d3872b691;
        internal static readonly string Category2Item2 = c1bac3fc842cbd15ef1a3a7361a43384f;
        internal static readonly string Category3Item1 = cbf7602a09c4542027f03da6e7f8a21cc;
        internal static readonly string Category3Item2 = caf1668db620b6f65e73e19d2dab17b92;
        internal static readonly string Category4Item1 = c91db92d079c0b7706069711356cf8fb4;
        internal static readonly string Category5Item1 = cc6d65d891f51ccd4bc63e81f2cdacff2;
        internal static readonly string Category6Item1 = c5666a1865bdaafb9baa93db8ec7ca6a6;
        internal static readonly string Category6Item2 = cc43f4fb84cbe8185115da5a75a3fabd7;
        internal static readonly string Category6Item3 = c32c91ab70945a6a439193ea118b776a0;
        internal static readonly string Category6Item4 = ca787e0e16483a79c6670881a4be6033e;
        internal static readonly string Category6Item5 = c190fc1f4a876169fd9826caac6e64c05;
        internal static readonly string Category6Item6 = cd1d517073ab525a880320dec40eddfaf;
        internal static readonly string Category6Item7 = c36fac4c788202d6bad2e599c08a3df05;
        internal static readonly string Category7Item1 = cfb4ca85983a64c8aa7be7eddc20ab681;
        internal static readonly string Category7Item2 = cc37bf20194bee9736495d5e43605cc86;
        internal static readonly string Category8Item1 = cf184d69b10e238b27fff2bac1b522212;
        internal static readonly string Category9Item1 = ce13d30d93c350df79f846dec9ab24d8c;
        internal static readonly string Category9Item2 = c024e0788b5cc93e0e5df5ea9d9f68e55;
        internal static readonly string Category10Item1 = c4871b26f8e9ebaf1b483d44106c8bb8a;
        internal static readonly string Category10Item2 = c0791757e3bfd5bc8d4125fafd4dfa449;
        internal static readonly string Category10Item3 = cd71ffe1279eea53b092f538ab378624a;
        internal static readonly string Category10Item4 = c6b066e65484cbf6b2f326b67f33b6666;
        internal static readonly string Category11Item1 = ce4fdfd1d811ec86322bce26e9700ce1d;
        internal static readonly string Category11Item2 = cda255e075c2b1db5c408e6365d6ca1d8;
        internal static readonly string Category12Item1 = c6b4a12af87822b6d661921f67436b97e;
        internal static readonly string Category13Item1 = c52e8932b0dbbd207acb5d25aedb21a7c;

        // Names in the settings file that only the code below uses: the root of a new file, the
        // grid options, the page lists and the typed items' list.
        private const int RootElement = 100101;
        private const int OptionsElement = 100102;
        private const int PagesElement = 100103;
        private const int PageElement = 100104;
        private const int ChannelAttribute = 100105;
        private const int NameAttribute = 100106;
        private const int PathAttribute = 100107;
        private const int SizeAttribute = 100108;
        private const int CreatedAttribute = 100109;
        private const int ModifiedAttribute = 100110;
        private const int OptionAttributes = 100111;
        private const int OptionsLoadError = 100121;
        private const int OptionsSaveError = 100122;
        private const int PagesLoadError = 100123;
        private const int PagesSaveError = 100124;
        private const int TypedItemsElement = 100112;
        private const int TypedItemsSaveError = 100125;

        /// <summary>
        /// Reads the grid options from the settings file in folder. A missing file, element or
        /// attribute leaves the value at 0; a damaged file is logged and gives the defaults.
        /// </summary>
        public static void Load(string folder, out CurrencyOptions options)
        {
            options = new CurrencyOptions();
            if (!System.IO.File.Exists(folder + Strings.Get(80711)))
            {
                return;
            }
            try
            {
                XmlDocument document = OpenSettings(folder);
                XmlNode node = document.GetElementsByTagName(XmlName(OptionsElement)).Item(0);
                if (node != null)
                {
                    int[] values = new int[9];
                    for (int index = 0; index < values.Length; index++)
                    {
                        XmlNode attribute = node.Attributes.GetNamedItem(XmlName(OptionAttributes + index));
                        if (attribute != null)
                        {
                            values[index] = DisplayMetrics.ParseInt(attribute.Value);
                        }
                    }
                    options.Standard = values[0];
                    options.Rotation = values[1];
                    options.ScaleAmount = values[2];
                    options.NorthingAmount = values[3];
                    options.HorizontalAmount = values[4];
                    options.HeightAmount = values[5];
                    options.LengthAmount = values[6];
                    options.DeformationAmount = values[7];
                    options.HorizontalScaleAmount = values[8];
                }
            }
            catch (Exception exception)
            {
                Logger.Log(Strings.Get(OptionsLoadError) + DisplayMetrics.ErrorSeparator + exception.Message);
            }
        }

        /// <summary>
        /// Writes the grid options into the settings file in folder, making the file first when
        /// there is none. A failure is logged, and the file stays as it was.
        /// </summary>
        public static void Save(string folder, CurrencyOptions options)
        {
            try
            {
                XmlDocument document = OpenSettings(folder);
                XmlNode node = document.GetElementsByTagName(XmlName(OptionsElement)).Item(0);
                if (node == null)
                {
                    node = document.DocumentElement.AppendChild(document.CreateElement(XmlName(OptionsElement)));
                }
                int[] values = new int[] { options.Standard, options.Rotation, options.ScaleAmount, options.NorthingAmount, options.HorizontalAmount, options.HeightAmount, options.LengthAmount, options.DeformationAmount, options.HorizontalScaleAmount };
                for (int index = 0; index < values.Length; index++)
                {
                    ((XmlElement)node).SetAttribute(XmlName(OptionAttributes + index), values[index].ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
                document.Save(folder + Strings.Get(80711));
            }
            catch (Exception exception)
            {
                Logger.Log(Strings.Get(OptionsSaveError) + DisplayMetrics.ErrorSeparator + exception.Message);
            }
        }

        /// <summary>
        /// Appends the pages last saved for the channel to items, without clearing it first. A
        /// missing file or channel adds nothing; a damaged file is logged.
        /// </summary>
        public static void LoadPages(string folder, string channel, ArrayList items)
        {
            if (!System.IO.File.Exists(folder + Strings.Get(80711)))
            {
                return;
            }
            try
            {
                XmlDocument document = OpenSettings(folder);
                XmlElement list = FindPages(document, channel);
                if (list == null)
                {
                    return;
                }
                foreach (XmlNode node in list.GetElementsByTagName(XmlName(PageElement)))
                {
                    XmlElement element = (XmlElement)node;
                    PageEntry2 page = new PageEntry2();
                    page.Name = element.GetAttribute(XmlName(NameAttribute));
                    page.Path = element.GetAttribute(XmlName(PathAttribute));
                    page.Size = element.GetAttribute(XmlName(SizeAttribute));
                    page.Created = element.GetAttribute(XmlName(CreatedAttribute));
                    page.Modified = element.GetAttribute(XmlName(ModifiedAttribute));
                    items.Add(page);
                }
            }
            catch (Exception exception)
            {
                Logger.Log(Strings.Get(PagesLoadError) + DisplayMetrics.ErrorSeparator + exception.Message);
            }
        }

        /// <summary>
        /// Replaces the pages kept for the channel by items (PageEntry2 records) in the settings
        /// file, making the file first when there is none. Other channels' pages stay.
        /// </summary>
        public static void SavePages(string folder, string channel, ArrayList items)
        {
            try
            {
                XmlDocument document = OpenSettings(folder);
                XmlElement list = FindPages(document, channel);
                if (list != null)
                {
                    list.ParentNode.RemoveChild(list);
                }
                list = document.CreateElement(XmlName(PagesElement));
                list.SetAttribute(XmlName(ChannelAttribute), channel);
                foreach (PageEntry2 page in items)
                {
                    XmlElement element = document.CreateElement(XmlName(PageElement));
                    element.SetAttribute(XmlName(NameAttribute), page.Name);
                    element.SetAttribute(XmlName(PathAttribute), page.Path);
                    element.SetAttribute(XmlName(SizeAttribute), page.Size);
                    element.SetAttribute(XmlName(CreatedAttribute), page.Created);
                    element.SetAttribute(XmlName(ModifiedAttribute), page.Modified);
                    list.AppendChild(element);
                }
                document.DocumentElement.AppendChild(list);
                document.Save(folder + Strings.Get(80711));
            }
            catch (Exception exception)
            {
                Logger.Log(Strings.Get(PagesSaveError) + DisplayMetrics.ErrorSeparator + exception.Message);
            }
        }

        /// <summary>
        /// Replaces the typed items kept in the settings file in folder by items (PageEntry
        /// records), written as LoadTypedItems reads them, making the file first when there is
        /// none. A failure is logged, and the file stays as it was.
        /// </summary>
        public static void SaveTypedItems(string folder, ArrayList items)
        {
            try
            {
                XmlDocument document = OpenSettings(folder);
                XmlNode list = document.GetElementsByTagName(XmlName(TypedItemsElement)).Item(0);
                if (list == null)
                {
                    list = document.DocumentElement.AppendChild(document.CreateElement(XmlName(TypedItemsElement)));
                }
                list.RemoveAll();
                System.Globalization.CultureInfo invariant = System.Globalization.CultureInfo.InvariantCulture;
                foreach (PageEntry item in items)
                {
                    XmlElement element = document.CreateElement(XmlName(83820));
                    element.SetAttribute(XmlName(13839), item.Name);
                    element.SetAttribute(XmlName(83843), item.Caption);
                    element.SetAttribute(XmlName(83848), item.Target);
                    element.SetAttribute(XmlName(83630), item.FileName);
                    element.SetAttribute(XmlName(83643), item.Folder);
                    element.SetAttribute(XmlName(83857), ((int)item.Kind).ToString(invariant));
                    element.SetAttribute(XmlName(83866), item.X.ToString(invariant));
                    element.SetAttribute(XmlName(83875), item.Y.ToString(invariant));
                    element.SetAttribute(XmlName(83886), item.Size.ToString(invariant));
                    element.SetAttribute(XmlName(83895), item.Extra);
                    list.AppendChild(element);
                }
                document.Save(folder + Strings.Get(80711));
            }
            catch (Exception exception)
            {
                Logger.Log(Strings.Get(TypedItemsSaveError) + DisplayMetrics.ErrorSeparator + exception.Message);
            }
        }

        private static XmlElement FindPages(XmlDocument document, string channel)
        {
            foreach (XmlNode node in document.GetElementsByTagName(XmlName(PagesElement)))
            {
                if (((XmlElement)node).GetAttribute(XmlName(ChannelAttribute)) == channel)
                {
                    return (XmlElement)node;
                }
            }
            return null;
        }

        /// <summary>
        /// Loads the settings file in folder, or makes a new one: a root holding the empty item
        /// and flag-item containers that SaveItems and SaveFlagItems fill.
        /// </summary>
        private static XmlDocument OpenSettings(string folder)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            if (System.IO.File.Exists(folder + Strings.Get(80711)))
            {
                document.Load(folder + Strings.Get(80711));
                return document;
            }
            XmlElement root = document.CreateElement(XmlName(RootElement));
            root.AppendChild(document.CreateElement(XmlName(83536)));
            root.AppendChild(document.CreateElement(XmlName(83738)));
            document.AppendChild(root);
            return document;
        }
    }
}
