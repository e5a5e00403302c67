/*
 * Loads images from this form's resources and hands them out through getters, so the form serves
 * as an image store for other code. Four image lists at 16, 32, 36 and 48 pixels hold indexed
 * icons, and fourteen picture boxes each hold one single image. All resources load in the
 * constructor, through the shared static instance. The indexed getters return null for
 * out-of-range indexes.
 */
namespace App.Resources
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public sealed class ImageResourceForm : Form
    {
        private IContainer components;
        /// <summary>
        /// Built when the class is first used, so that first access pays for loading every image.
        /// </summary>
        public static ImageResourceForm Instance = new ImageResourceForm();
        private ImageList iconList32;
        private ImageList iconList16;
        /// <summary>
        /// Filled with 36x36 images; iconList16 never sets ImageSize, so it keeps the ImageList
        /// default of 16x16.
        /// </summary>
        private ImageList iconList36;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private PictureBox pictureBox4;
        private PictureBox pictureBox5;
        private PictureBox pictureBox6;
        private PictureBox pictureBox7;
        private PictureBox pictureBox8;
        private PictureBox pictureBox9;
        private PictureBox pictureBox10;
        private PictureBox pictureBox11;
        private PictureBox pictureBox12;
        private PictureBox pictureBox13;
        private PictureBox pictureBox14;
        private ImageList iconList48;

        public ImageResourceForm()
        {
            this.InitializeComponent();
        }

        public Image GetImage12() =>
            this.pictureBox12.Image;

        public Image GetImage11() =>
            this.pictureBox11.Image;

        /// <summary>
        /// Returns the live list, so anything a caller adds or removes changes what GetIcon32
        /// returns afterwards.
        /// </summary>
        public ImageList GetIconList32() =>
            this.iconList32;

        /// <summary>
        /// Index range is 0 to Count-1: with the ten images loaded, GetIcon36(9) returns the last
        /// one and GetIcon36(10) or GetIcon36(-1) returns null.
        /// </summary>
        public Image GetIcon36(int a)
        {
            if (a < 0)
            {
                return null;
            }
            if (a >= this.iconList36.Images.Count)
            {
                return null;
            }
            return this.iconList36.Images[a];
        }

        public Image GetImage7() =>
            this.pictureBox7.Image;

        public Image GetImage1() =>
            this.pictureBox1.Image;

        public Image GetImage6() =>
            this.pictureBox6.Image;

        public ImageList GetIconList36() =>
            this.iconList36;

        public Image GetImage13() =>
            this.pictureBox13.Image;

        public Image GetImage14() =>
            this.pictureBox14.Image;

        public Image GetIcon32(int a)
        {
            if (a < 0)
            {
                return null;
            }
            if (a >= this.iconList32.Images.Count)
            {
                return null;
            }
            return this.iconList32.Images[a];
        }

        public Image GetImage5() =>
            this.pictureBox5.Image;

        public Image GetIcon48(int a)
        {
            if (a < 0)
            {
                return null;
            }
            if (a >= this.iconList48.Images.Count)
            {
                return null;
            }
            return this.iconList48.Images[a];
        }

        public Image GetImage8() =>
            this.pictureBox8.Image;

        public Image GetImage10() =>
            this.pictureBox10.Image;

        public Image GetImage4() =>
            this.pictureBox4.Image;

        public Image GetImage3() =>
            this.pictureBox3.Image;

        public Image GetImage9() =>
            this.pictureBox9.Image;

        public Image GetImage2() =>
            this.pictureBox2.Image;

        public ImageList GetIconList16() =>
            this.iconList16;

        public Image GetIcon16(int a)
        {
            if (a < 0)
            {
                return null;
            }
            if (a >= this.iconList16.Images.Count)
            {
                return null;
            }
            return this.iconList16.Images[a];
        }

        /// <summary>
        /// The container is released only on an explicit dispose; base.Dispose then handles the
        /// form and its controls.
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
        /// The order of the Add calls sets each image's index, so inserting an image mid-list
        /// shifts every later index that the GetIcon getters rely on. Lists are cleared before
        /// filling, and layout is suspended until the controls are added.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ImageResourceForm));
            this.iconList32 = new ImageList();
            this.iconList16 = new ImageList();
            this.iconList36 = new ImageList();
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.pictureBox3 = new PictureBox();
            this.pictureBox4 = new PictureBox();
            this.pictureBox5 = new PictureBox();
            this.pictureBox6 = new PictureBox();
            this.pictureBox7 = new PictureBox();
            this.pictureBox8 = new PictureBox();
            this.pictureBox9 = new PictureBox();
            this.pictureBox10 = new PictureBox();
            this.pictureBox11 = new PictureBox();
            this.pictureBox12 = new PictureBox();
            this.pictureBox13 = new PictureBox();
            this.pictureBox14 = new PictureBox();
            this.iconList48 = new ImageList();
            base.SuspendLayout();
            this.iconList32.ImageSize = new Size(0x20, 0x20);
            this.iconList32.Images.Clear();
            this.iconList32.Images.Add((Image) resources.GetObject(ResourceKeys.Get(7961)));
            this.iconList32.Images.Add((Image) resources.GetObject(ResourceKeys.Get(7978)));
            this.iconList32.Images.Add((Image) resources.GetObject(ResourceKeys.Get(7997)));
            this.iconList32.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8016)));
            this.iconList32.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8035)));
            this.iconList32.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8054)));
            this.iconList16.Images.Clear();
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8073)));
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8092)));
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8111)));
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8130)));
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8149)));
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8170)));
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8191)));
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8212)));
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8233)));
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8254)));
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8275)));
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8296)));
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8317)));
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8338)));
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8359)));
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8380)));
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8401)));
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8422)));
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8443)));
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8464)));
            this.iconList16.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8485)));
            this.iconList36.ImageSize = new Size(0x24, 0x24);
            this.iconList36.Images.Clear();
            this.iconList36.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8506)));
            this.iconList36.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8527)));
            this.iconList36.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8548)));
            this.iconList36.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8569)));
            this.iconList36.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8590)));
            this.iconList36.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8611)));
            this.iconList36.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8632)));
            this.iconList36.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8653)));
            this.iconList36.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8674)));
            this.iconList36.Images.Add((Image) resources.GetObject(ResourceKeys.Get(8695)));
            this.pictureBox1.Image = (Image) resources.GetObject(ResourceKeys.Get(8716));
            this.pictureBox1.Location = new System.Drawing.Point(0x121, 0x18);
            this.pictureBox1.Name = ResourceKeys.Get(8745);
            this.pictureBox1.Size = new Size(0x36, 0x14);
            this.pictureBox2.Image = (Image) resources.GetObject(ResourceKeys.Get(8762));
            this.pictureBox2.Location = new System.Drawing.Point(0x121, 50);
            this.pictureBox2.Name = ResourceKeys.Get(8801);
            this.pictureBox2.Size = new Size(0x36, 0x14);
            this.pictureBox3.Image = (Image) resources.GetObject(ResourceKeys.Get(8828));
            this.pictureBox3.Location = new System.Drawing.Point(370, 0x18);
            this.pictureBox3.Name = ResourceKeys.Get(8867);
            this.pictureBox3.Size = new Size(50, 0x16);
            this.pictureBox4.Image = (Image) resources.GetObject(ResourceKeys.Get(8894));
            this.pictureBox4.Location = new System.Drawing.Point(370, 0x30);
            this.pictureBox4.Name = ResourceKeys.Get(8935);
            this.pictureBox4.Size = new Size(50, 0x16);
            this.pictureBox5.Image = (Image) resources.GetObject(ResourceKeys.Get(8964));
            this.pictureBox5.Location = new System.Drawing.Point(370, 0x7e);
            this.pictureBox5.Name = ResourceKeys.Get(9009);
            this.pictureBox5.Size = new Size(100, 0x2c);
            this.pictureBox6.Image = (Image) resources.GetObject(ResourceKeys.Get(9042));
            this.pictureBox6.Location = new System.Drawing.Point(370, 0x4c);
            this.pictureBox6.Name = ResourceKeys.Get(9085);
            this.pictureBox6.Size = new Size(100, 0x2c);
            this.pictureBox7.Image = (Image) resources.GetObject(ResourceKeys.Get(9116));
            this.pictureBox7.Location = new System.Drawing.Point(0x103, 0x60);
            this.pictureBox7.Name = ResourceKeys.Get(9151);
            this.pictureBox7.Size = new Size(0x54, 0x18);
            this.pictureBox8.Image = (Image) resources.GetObject(ResourceKeys.Get(9174));
            this.pictureBox8.Location = new System.Drawing.Point(0x103, 0x7e);
            this.pictureBox8.Name = ResourceKeys.Get(9207);
            this.pictureBox8.Size = new Size(0x54, 0x18);
            this.pictureBox9.Image = (Image) resources.GetObject(ResourceKeys.Get(9228));
            this.pictureBox9.Location = new System.Drawing.Point(0x1aa, 0x18);
            this.pictureBox9.Name = ResourceKeys.Get(9273);
            this.pictureBox9.Size = new Size(50, 0x16);
            this.pictureBox10.Image = (Image) resources.GetObject(ResourceKeys.Get(9306));
            this.pictureBox10.Location = new System.Drawing.Point(0x1dc, 0x4c);
            this.pictureBox10.Name = ResourceKeys.Get(9355);
            this.pictureBox10.Size = new Size(100, 0x2c);
            this.pictureBox11.Image = (Image) resources.GetObject(ResourceKeys.Get(9392));
            this.pictureBox11.Location = new System.Drawing.Point(0x1dc, 0x7e);
            this.pictureBox11.Name = ResourceKeys.Get(9443);
            this.pictureBox11.Size = new Size(100, 0x2c);
            this.pictureBox12.Image = (Image) resources.GetObject(ResourceKeys.Get(9482));
            this.pictureBox12.Location = new System.Drawing.Point(0x1dc, 0xb0);
            this.pictureBox12.Name = ResourceKeys.Get(9531);
            this.pictureBox12.Size = new Size(100, 0x2c);
            this.pictureBox13.Image = (Image) resources.GetObject(ResourceKeys.Get(9568));
            this.pictureBox13.Location = new System.Drawing.Point(0x1aa, 0x30);
            this.pictureBox13.Name = ResourceKeys.Get(9615);
            this.pictureBox13.Size = new Size(50, 0x16);
            this.pictureBox14.Image = (Image) resources.GetObject(ResourceKeys.Get(9650));
            this.pictureBox14.Location = new System.Drawing.Point(0x1e2, 0x30);
            this.pictureBox14.Name = ResourceKeys.Get(9695);
            this.pictureBox14.Size = new Size(50, 0x16);
            this.iconList48.ImageSize = new Size(0x30, 0x30);
            this.iconList48.Images.Clear();
            this.iconList48.Images.Add((Image) resources.GetObject(ResourceKeys.Get(9728)));
            this.iconList48.Images.Add((Image) resources.GetObject(ResourceKeys.Get(9749)));
            this.iconList48.Images.Add((Image) resources.GetObject(ResourceKeys.Get(9770)));
            this.iconList48.Images.Add((Image) resources.GetObject(ResourceKeys.Get(9791)));
            this.iconList48.Images.Add((Image) resources.GetObject(ResourceKeys.Get(9812)));
            this.iconList48.Images.Add((Image) resources.GetObject(ResourceKeys.Get(9833)));
            this.iconList48.Images.Add((Image) resources.GetObject(ResourceKeys.Get(9854)));
            this.iconList48.Images.Add((Image) resources.GetObject(ResourceKeys.Get(9875)));
            this.iconList48.Images.Add((Image) resources.GetObject(ResourceKeys.Get(9896)));
            this.iconList48.Images.Add((Image) resources.GetObject(ResourceKeys.Get(9917)));
            this.iconList48.Images.Add((Image) resources.GetObject(ResourceKeys.Get(9938)));
            this.iconList48.Images.Add((Image) resources.GetObject(ResourceKeys.Get(9959)));
            this.iconList48.Images.Add((Image) resources.GetObject(ResourceKeys.Get(9980)));
            this.iconList48.Images.Add((Image) resources.GetObject(ResourceKeys.Get(10001)));
            this.iconList48.Images.Add((Image) resources.GetObject(ResourceKeys.Get(10022)));
            this.iconList48.Images.Add((Image) resources.GetObject(ResourceKeys.Get(10043)));
            this.iconList48.Images.Add((Image) resources.GetObject(ResourceKeys.Get(10064)));
            this.iconList48.Images.Add((Image) resources.GetObject(ResourceKeys.Get(10085)));
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            base.ClientSize = new Size(0x27e, 0x1c7);
            base.Controls.Add(this.pictureBox14);
            base.Controls.Add(this.pictureBox13);
            base.Controls.Add(this.pictureBox12);
            base.Controls.Add(this.pictureBox11);
            base.Controls.Add(this.pictureBox10);
            base.Controls.Add(this.pictureBox9);
            base.Controls.Add(this.pictureBox8);
            base.Controls.Add(this.pictureBox7);
            base.Controls.Add(this.pictureBox5);
            base.Controls.Add(this.pictureBox6);
            base.Controls.Add(this.pictureBox4);
            base.Controls.Add(this.pictureBox3);
            base.Controls.Add(this.pictureBox2);
            base.Controls.Add(this.pictureBox1);
            base.Name = ResourceKeys.Get(10106);
            this.Text = ResourceKeys.Get(10106);
            base.ResumeLayout(false);
        }
    }
}
