/*
 * Lets the user place a raster image in map coordinates. The constructor reads the image's DPI and
 * pixel size, then InitializeLayout builds two origin fields, a scale spinner and read-only width
 * and height fields, and fills them from a sidecar file. GetWorldFilePath finds that file and
 * ReadWorldFile parses it. The shared dpi, pixelWidth and pixelHeight fields drive every
 * conversion between the scale number and the per-pixel size, which is scale / 1000 * 25.4 / dpi.
 * After the accept button closes the dialog with OK, the caller reads the origin and pixel size
 * back through GetMargins.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Resco.Controls.CommonControls;
using Resco.Controls.OutlookControls;

namespace App
{
    internal sealed class PageSetupDialog : ScreenBase
    {
        private GroupPanel groupPanel;
        private CaptionLabel headerLabel;
        private CaptionLabel firstLabel;
        private ValueField firstField;
        private CaptionLabel secondLabel;
        private ValueField secondField;
        private CaptionLabel scaleLabel;
        /// <summary>
        /// Holds the scale number; at 1000 one pixel's printed size in millimetres (25.4 / dpi)
        /// becomes its size in output units.
        /// </summary>
        private IValueEditor scaleInput;
        private CaptionLabel widthLabel;
        private ValueField widthField;
        private CaptionLabel heightLabel;
        private ValueField heightField;

        /// <summary>
        /// Image resolution in dots per inch, divided into 25.4 in every scale conversion.
        /// </summary>
        int dpi;
        int pixelWidth;
        int pixelHeight;
        string imagePath;
        DataImporter importer;
        string[] texts;

        public PageSetupDialog(DataImporter importer, string imagePath)
        {
            //sett
            this.importer = importer;
            this.imagePath = imagePath;
            // Fills dpi and the pixel dimensions before the layout is built, because LoadWorldFile
            // at the end of InitializeLayout and the scale handler both need them.
            bool found = ImagePage.TryReadImageInfo(this.imagePath, out  dpi, out  pixelWidth, out  pixelHeight);

            // A zero DPI would make 25.4 / dpi infinite in every conversion, so 72 is used
            // instead.
            if (dpi == 0)
                dpi = 72;

            //hent tekst
            this.texts = ResourceStrings.GetTexts(76);
               
            InitializeLayout();
        }

        private void InitializeLayout()
        {
            this.SuspendLayout();

            // The dialog reads entries 0 to 6 of texts: title, caption, accept label, the header
            // and the scale, width and height captions.
            this.Title = texts[0];
            this.Caption = texts[1];
            this.ShowAcceptButton = true;
            this.AcceptButtonText = texts[2];
            this.AcceptClicked += new System.EventHandler(this.OnAccept);
           
            // Only used for the panel width; r is then replaced by the group panel's client area,
            // which sets the width of each row's input.
            Rectangle r = this.ContentBounds;

            this.BackColor = ScreenBase.DefaultBackground;

            var w = this.CreateTouchPanel(r);
            Controls.Add(w);            

            groupPanel = new GroupPanel();
            // Every position is a base unit times DisplayMetrics.Factor; rows sit 34 units apart
            // (36, 70, 104, 138, 172) and each input starts 4 units above its label, all inside
            // the 198-unit panel.
            groupPanel.Location = new Point(2 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
            groupPanel.Size = new Size(r.Width - 4 * DisplayMetrics.Factor, 198 * DisplayMetrics.Factor);
            groupPanel.SetRowHeight(27 * DisplayMetrics.Factor);
           
            r = groupPanel.ClientRectangle;

            headerLabel = new CaptionLabel(true);
            headerLabel.Location = new Point(6 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
            headerLabel.Size = new Size(r.Width - 12 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            headerLabel.Text = texts[3];

            firstLabel = new CaptionLabel(true);
            firstLabel.Location = new Point(6 * DisplayMetrics.Factor, 36 * DisplayMetrics.Factor);
            firstLabel.Size = new Size(90 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            // XFirst decides which axis label the top row shows; LoadWorldFile and GetMargins test
            // the same flag, so each value stays beside its label.
            if (this.importer.Items2.Translations.XFirst == true)
                firstLabel.Text = this.importer.Items2.Translations.XText;
            else
                firstLabel.Text = this.importer.Items2.Translations.YText;

            firstField = new ValueField();
            firstField.Location = new Point(96 * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
            firstField.Size = new Size(r.Width - 102 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            firstField.Format = this.importer.Items2.Headings.CoordinateFormat;
            ((IValueEditor)firstField).Decimals = (int) this.importer.Items2.Metrics.CoordinateDecimals;
            ((IValueEditor)firstField).Value = 0;

            secondLabel = new CaptionLabel(true);
            secondLabel.Location = new Point(6 * DisplayMetrics.Factor, 70 * DisplayMetrics.Factor);
            secondLabel.Size = new Size(90 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            if (this.importer.Items2.Translations.XFirst == true)
                secondLabel.Text = this.importer.Items2.Translations.YText;
            else
                secondLabel.Text = this.importer.Items2.Translations.XText;

            secondField = new ValueField();
            secondField.Location = new Point(96 * DisplayMetrics.Factor, 66 * DisplayMetrics.Factor);
            secondField.Size = new Size(r.Width - 102 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            secondField.Format = this.importer.Items2.Headings.CoordinateFormat;
            ((IValueEditor)secondField).Decimals = (int) this.importer.Items2.Metrics.CoordinateDecimals;
            ((IValueEditor)secondField).Value = 0;

            scaleLabel = new CaptionLabel(true);
            scaleLabel.Location = new Point(6 * DisplayMetrics.Factor, 104 * DisplayMetrics.Factor);
            scaleLabel.Size = new Size(120 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            scaleLabel.Text = texts[4];

            // The spinner starts at 1000 and its minimum of 1 keeps the scale, and so the computed
            // pixel size, above zero.
            scaleInput = new IValueEditor();
            scaleInput.Location = new Point(126 * DisplayMetrics.Factor, 100 * DisplayMetrics.Factor);
            scaleInput.Size = new Size(r.Width - 132 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            scaleInput.Decimals = 0;
            scaleInput.Value = 1000;
            scaleInput.Minimum = 1;
            scaleInput.ShowSpinButtons = true;
            // Width and height are recomputed only when the spinner loses focus, not on each
            // change.
            scaleInput.LostFocus += new System.EventHandler(this.OnScaleLostFocus);         
            
            widthLabel = new CaptionLabel(true);
            widthLabel.Location = new Point(6 * DisplayMetrics.Factor, 138 * DisplayMetrics.Factor);
            widthLabel.Size = new Size(120 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            widthLabel.Text = texts[5];

            widthField = new ValueField();
            widthField.Location = new Point(126 * DisplayMetrics.Factor, 134 * DisplayMetrics.Factor);
            widthField.Size = new Size(r.Width - 132 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            widthField.Format = this.importer.Items2.Headings.CoordinateFormat;
            ((IValueEditor)widthField).Decimals = (int) this.importer.Items2.Metrics.LengthDecimals;
            ((IValueEditor)widthField).Value = 0;
            ((ControlExtension)widthField).ReadOnly = true;

            heightLabel = new CaptionLabel(true);
            heightLabel.Location = new Point(6 * DisplayMetrics.Factor, 172 * DisplayMetrics.Factor);
            heightLabel.Size = new Size(120 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            heightLabel.Text = texts[6];

            heightField = new ValueField();
            heightField.Location = new Point(126 * DisplayMetrics.Factor, 168 * DisplayMetrics.Factor);
            heightField.Size = new Size(r.Width - 132 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            heightField.Format = this.importer.Items2.Headings.CoordinateFormat;
            ((IValueEditor)heightField).Decimals = (int) this.importer.Items2.Metrics.LengthDecimals;
            ((IValueEditor)heightField).Value = 0;
            ((ControlExtension)heightField).ReadOnly = true;

            groupPanel.Controls.Add(this.headerLabel);
            groupPanel.Controls.Add(this.firstLabel);
            groupPanel.Controls.Add(this.firstField);
            groupPanel.Controls.Add(this.secondLabel);
            groupPanel.Controls.Add(this.secondField);
            groupPanel.Controls.Add(this.scaleLabel);
            groupPanel.Controls.Add(this.scaleInput);
            groupPanel.Controls.Add(this.widthLabel);
            groupPanel.Controls.Add(this.widthField);
            groupPanel.Controls.Add(this.heightLabel);
            groupPanel.Controls.Add(this.heightField);

            w.Controls.Add(this.groupPanel);

            this.RegisterTouchPanel(w);
            // Must run after all fields exist, since it writes the origin, scale, width and height
            // values.
            this.LoadWorldFile(imagePath);
            this.ResumeLayout();
        }

        private void OnScaleLostFocus(object sender, EventArgs e)
        {
            // Example: dpi 72 and scale 1000 give 0.35278 per pixel, so an 800-pixel-wide image
            // gets a width of about 282.2.
            double pixelSize = (double)scaleInput.Value / 1000.0 * ((25.4 / dpi));
            ((IValueEditor)widthField).Value = pixelSize * pixelWidth;
            ((IValueEditor)heightField).Value = pixelSize * pixelHeight;
        }

        private void OnAccept(object sender, EventArgs e)
        {
            // Signals OK so the caller knows to read the values back through GetMargins.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void LoadWorldFile(string path)
        {
            double originX, originY, rotationY, rotationX, pixelSize, pixelSizeY;
            // The out arguments follow the file's line order as returned by ReadWorldFile, not the
            // order the values are used.
            bool exists = this.ReadWorldFile(this.GetWorldFilePath(path), out  originX, out  originY, out  rotationY, out  rotationX, out  pixelSize, out  pixelSizeY);

            if (exists == true)
            {
                if (this.importer.Items2.Translations.XFirst == true)
                {
                    ((IValueEditor)this.firstField).Value
                        = originX;
                    ((IValueEditor)this.secondField).Value
                        = originY;
                }
                else
                {
                    ((IValueEditor)this.firstField).Value
                        = originY;
                    ((IValueEditor)this.secondField).Value
                        = originX;
                }
                // A first line that is blank or parses to zero would give a scale of 0, below the
                // spinner's minimum, so 1 is used.
                if (pixelSize == 0)
                    pixelSize = 1;
                // This inverts the pixel-size formula: pixelSize 0.5 at dpi 72 gives 1000 * 0.5 *
                // 72 / 25.4, about 1417.3.
                this.scaleInput.Value = (1000) * pixelSize * dpi / 25.4;
                ((IValueEditor)this.widthField).Value = pixelSize * pixelWidth;
                ((IValueEditor)this.heightField).Value = pixelSize * pixelHeight;
            }
            else
            {
                // With no usable file the origin stays 0 and scale 1000 gives a pixel size of 25.4
                // / dpi, which these widths match.
                this.scaleInput.Value = 1000;
                ((IValueEditor)this.widthField).Value = (25.4 / dpi) * pixelWidth;
                ((IValueEditor)this.heightField).Value = (25.4 / dpi) * pixelHeight;
            }
        }

        public void GetMargins(out double first, out double second, out double scale)
        {

            // The first output is always the X value and the second the Y value, whatever the
            // display order; when XFirst is false the top row holds Y, so the two fields are
            // swapped back.
            if (this.importer.Items2.Translations.XFirst == true)
            {
                first
                  = ((IValueEditor)this.firstField).Value;
                second
                  = ((IValueEditor)this.secondField).Value;
            }
            else
            {
                first
                  = ((IValueEditor)this.secondField).Value;
                second
                  = ((IValueEditor)this.firstField).Value;
            }
            // The scale output is the per-pixel size, computed from the spinner with the same
            // formula as OnScaleLostFocus, not the scale number itself.
            scale = (double)scaleInput.Value / 1000.0 * ((25.4 / dpi));
        }

        private string GetWorldFilePath(string path)
        {
            // GetExtension keeps the leading dot, so ".tif" has length 4 and takes the else
            // branch.
            string et = Path.GetExtension(path);
            // Extensions of three characters or fewer, such as ".jp", just get "_ini" appended;
            // with no extension the result is "_ini" and ChangeExtension adds the dot.
            if (et.Length <= 3)
            {
                et += "_ini";
            }
            else
            {
                // Keeps the dot, first letter and fourth character: ".tif" becomes ".tf_ini" and
                // ".jpeg" becomes ".je_ini".
                et = et.Substring(0, 2) + et[3] + "_ini";
            }
            return Path.ChangeExtension(path, et);
        }

        private bool ReadWorldFile(string path, out double originX, out double originY, out double rotationY, out double rotationX, out double pixelSize, out double pixelSizeY)
        {
            bool retVal = false;
            originX = 0;
            originY = 0;
            rotationY = 0;
            rotationX = 0;
            pixelSize = 0;
            pixelSizeY = 0;
            // If the file is missing, every output stays 0 and false is returned.
            if (File.Exists(path) == true)
            {
                StreamReader sr = new StreamReader(path);
                int i = 0;
                string read = sr.ReadLine();
                // i counts the lines read, blank ones included, and the loop stops once six have
                // been read.
                while (read != null && i <= 5)
                {
                    i++;
                    // A blank line leaves its value at 0 but still counts toward the six.
                    if (read.Length > 0)
                    {
                        // The lines are taken in order: pixel size, Y rotation, X rotation, Y
                        // pixel size, X origin, Y origin.
                        if (i == 1)
                            pixelSize = DisplayMetrics.ParseDouble(read);
                        else if (i == 3)
                            rotationX = DisplayMetrics.ParseDouble(read);
                        else if (i == 5)
                            originX = DisplayMetrics.ParseDouble(read);
                        else if (i == 2)
                            rotationY = DisplayMetrics.ParseDouble(read);
                        else if (i == 4)
                            pixelSizeY = DisplayMetrics.ParseDouble(read);
                        else if (i == 6)
                            originY = DisplayMetrics.ParseDouble(read);
                    }
                    read = sr.ReadLine();
                }
                sr.Close();
                sr.Dispose();
                // Returns true only when six lines were read; a shorter file returns false even
                // though some outputs were set, and LoadWorldFile then uses its defaults.
                retVal = (i == 6);

            }
            return retVal;
        }        
    }
}
