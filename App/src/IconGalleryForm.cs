/*
 * A form that holds five image lists, filled from its embedded resources when it is built, which
 * callers reach through the shared static Instance and the getter methods. The per-index getters
 * return null for any index outside 0 to Count-1 instead of throwing.
 */
namespace App
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public sealed class IconGalleryForm : Form
    {
        private IContainer components;
        private ImageList defaultImageList;
        private ImageList largeImageList;
        private ImageList mediumImageList;
        private ImageList hugeImageList;
        private ImageList images48List;

        public IconGalleryForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Built once during type initialization, so all lists are loaded before any caller reads
        /// them through Instance.
        /// </summary>
        public static IconGalleryForm Instance = new IconGalleryForm();

        public Image GetDefaultImage(int index)
        {
            // With the 46 default images, indexes 0 to 45 return an image, while -1 or 46 return
            // null.
            if ((index >= 0) && (index < this.defaultImageList.Images.Count))
            {
                return this.defaultImageList.Images[index];
            }
            return null;
        }

        /// <summary>
        /// Returns the list object itself, so any change a caller makes is seen by every other user
        /// of Instance.
        /// </summary>
        public ImageList GetDefaultImageList()
        {
            return this.defaultImageList;
        }

        public Image GetLargeImage(int index)
        {
            if ((index >= 0) && (index < this.largeImageList.Images.Count))
            {
                return this.largeImageList.Images[index];
            }
            return null;
        }

        public ImageList GetLargeImageList()
        {
            return this.largeImageList;
        }

        public Image GetMediumImage(int index)
        {
            if ((index >= 0) && (index < this.mediumImageList.Images.Count))
            {
                return this.mediumImageList.Images[index];
            }
            return null;
        }

        public Image GetHugeImage(int index)
        {
            if ((index >= 0) && (index < this.hugeImageList.Images.Count))
            {
                return this.hugeImageList.Images[index];
            }
            return null;
        }

        public ImageList GetHugeImageList()
        {
            return this.hugeImageList;
        }

        public ImageList GetImages48List()
        {
            return this.images48List;
        }

        /// <summary>
        /// InitializeComponent never assigns components, so the null check keeps this call from
        /// running on a null container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each list's ImageSize is set before its images are added, so they are stored at 32, 32,
        /// 64 and 48 pixels, and the default list keeps ImageList's default size.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(IconGalleryForm));
            this.defaultImageList = new ImageList();
            this.largeImageList = new ImageList();
            this.mediumImageList = new ImageList();
            this.hugeImageList = new ImageList();
            this.images48List = new ImageList();
            base.SuspendLayout();
            this.defaultImageList.Images.Clear();
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(91879)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(91896)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(91915)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(91934)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(91953)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(91972)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(91991)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92010)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92029)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92048)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92067)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92088)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92109)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92130)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92151)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92172)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92193)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92214)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92235)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92256)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92277)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92298)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92319)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92340)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92361)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92382)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92403)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92424)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92445)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92466)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92487)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92508)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92529)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92550)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92571)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92592)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92613)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92634)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92655)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92676)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92697)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92718)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92739)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92760)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92781)));
            this.defaultImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92802)));
            this.largeImageList.ImageSize = new Size(0x20, 0x20);
            this.largeImageList.Images.Clear();
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92823)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92844)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92865)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92886)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92907)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92928)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92949)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92970)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(92991)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93012)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93033)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93054)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93075)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93096)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93117)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93138)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93159)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93180)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93201)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93222)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93243)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93264)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93285)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93306)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93327)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93348)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93369)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93390)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93411)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93432)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93453)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93474)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93495)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93516)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93537)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93558)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93579)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93600)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93621)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93642)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93663)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93684)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93705)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93726)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93747)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93768)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93789)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93810)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93831)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93852)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93873)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93894)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93915)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93936)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93957)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(93980)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94003)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94026)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94049)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94072)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94095)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94118)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94141)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94164)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94187)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94210)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94233)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94256)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94279)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94302)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94325)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94348)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94371)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94394)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94417)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94440)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94463)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94486)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94509)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94532)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94555)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94578)));
            this.largeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94601)));
            this.mediumImageList.ImageSize = new Size(0x20, 0x20);
            this.mediumImageList.Images.Clear();
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94624)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94647)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94670)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94693)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94716)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94739)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94762)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94785)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94808)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94831)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94854)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94877)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94900)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94923)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94946)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94969)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(94992)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95015)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95038)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95061)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95084)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95107)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95130)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95153)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95176)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95199)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95222)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95245)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95268)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95291)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95314)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95337)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95360)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95383)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95406)));
            this.mediumImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95429)));
            this.hugeImageList.ImageSize = new Size(0x40, 0x40);
            this.hugeImageList.Images.Clear();
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95452)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95475)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95498)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95521)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95544)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95567)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95590)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95613)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95636)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95659)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95682)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95705)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95728)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95751)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95774)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95797)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95820)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95843)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95866)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95889)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95912)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95935)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95958)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(95981)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96004)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96027)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96050)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96073)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96096)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96119)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96142)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96165)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96188)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96211)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96234)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96257)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96280)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96303)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96326)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96349)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96372)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96395)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96418)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96441)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96464)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96487)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96510)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96533)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96556)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96579)));
            this.hugeImageList.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96602)));
            this.images48List.ImageSize = new Size(0x30, 0x30);
            this.images48List.Images.Clear();
            this.images48List.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96625)));
            this.images48List.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96648)));
            this.images48List.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96671)));
            this.images48List.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96694)));
            this.images48List.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96717)));
            this.images48List.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96740)));
            this.images48List.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96763)));
            this.images48List.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96786)));
            this.images48List.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96809)));
            this.images48List.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96832)));
            this.images48List.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96855)));
            this.images48List.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96878)));
            this.images48List.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96901)));
            this.images48List.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96924)));
            this.images48List.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96947)));
            this.images48List.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96970)));
            this.images48List.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(96993)));
            this.images48List.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(97016)));
            this.images48List.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(97039)));
            this.images48List.Images.Add((Image) resources.GetObject(Strings.c34411597271e32c89fa5d352818c5e6d(97062)));
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.AutoScroll = true;
            base.ClientSize = new Size(0x27e, 0x1c7);
            this.Name = Strings.c34411597271e32c89fa5d352818c5e6d(97085);
            this.Text = Strings.c34411597271e32c89fa5d352818c5e6d(97085);
            base.ResumeLayout(false);
        }
    }
}
