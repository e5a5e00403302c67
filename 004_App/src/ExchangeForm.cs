using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Resco.Controls.CommonControls;

namespace App
{
    /// <summary>The format of the files the exchange writes and reads: Default, the program's
    /// own text file (GpsReportWriter).</summary>
    internal enum ExchangeMode
    {
        Default
    }

    /// <summary>
    /// The data exchange of the main screen's menu: the drawing exported to a file (the
    /// context's RemoveFile), or a file imported into the drawing and deleted (its
    /// DeleteFileCallback, under a progress window). The file is named in the data folder,
    /// unless a full path is typed. An empty name, or a file to import that is not there, is
    /// refused; a file to export that is there already is written over only when the screen
    /// said so or the user agrees. The dialog closes with OK once the file is written or read.
    /// </summary>
    internal sealed class ExchangeForm : ScreenBase
    {
        // The dialog's label table: caption, OK text, the captions, the two directions, the
        // refusals, the question and the progress title.
        private const int LabelTable = 182;

        // The directions of the choice.
        private const int ExportIndex = 0;
        private const int ImportIndex = 1;

        // The extension of the exchange file offered.
        private const string FileExtension = ".txt";

        private readonly DataImporter context;
        private readonly bool overwrite;
        private readonly string[] texts;
        private CaptionLabel directionLabel;
        private AmountComboBox directionBox;
        private CaptionLabel fileLabel;
        private InputBox fileBox;

        /// <summary>overwrite: write over an existing file without asking. mode: the files'
        /// format; Default is the only one.</summary>
        public ExchangeForm(DataImporter context, bool overwrite, ExchangeMode mode)
        {
            this.context = context;
            this.overwrite = overwrite;
            this.texts = ResourceStrings.GetTexts(LabelTable);
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            int f = DisplayMetrics.Factor;
            base.Caption = this.texts[0];
            base.Style = WindowStyle.Dialog;
            base.ShowOkButton = true;
            base.OkButtonText = this.texts[1];
            base.OkClick += new EventHandler(this.OnOk);
            this.BackColor = ScreenBase.DefaultBackground;
            Rectangle bounds = base.ClientBounds;
            TouchPanel panel = base.CreateTouchPanel(bounds);
            base.Controls.Add(panel);
            this.directionLabel = new CaptionLabel(true);
            this.directionLabel.Location = new Point(6 * f, 10 * f);
            this.directionLabel.Size = new Size(86 * f, 16 * f);
            this.directionLabel.Text = this.texts[2];
            this.directionBox = new AmountComboBox();
            this.directionBox.Location = new Point(92 * f, 6 * f);
            this.directionBox.Size = new Size(bounds.Width - 98 * f, 24 * f);
            this.directionBox.Items.Add(this.texts[4]);
            this.directionBox.Items.Add(this.texts[5]);
            this.directionBox.SelectedIndex = ExportIndex;
            this.fileLabel = new CaptionLabel(true);
            this.fileLabel.Location = new Point(6 * f, 44 * f);
            this.fileLabel.Size = new Size(86 * f, 16 * f);
            this.fileLabel.Text = this.texts[3];
            this.fileBox = new InputBox(this.fileLabel);
            this.fileBox.Location = new Point(92 * f, 40 * f);
            this.fileBox.Size = new Size(bounds.Width - 98 * f, 24 * f);
            this.fileBox.Text = this.context.GetTitle() + FileExtension;
            panel.Controls.Add(this.directionLabel);
            panel.Controls.Add(this.directionBox);
            panel.Controls.Add(this.fileLabel);
            panel.Controls.Add(this.fileBox);
            base.ResumeLayout();
        }

        /// <summary>The exchange file: the name typed, in the data folder unless it is a full path.</summary>
        private string FilePath
        {
            get { return Path.Combine(this.context.DataFolder, this.fileBox.Text.Trim()); }
        }

        private void OnOk(object sender, EventArgs e)
        {
            if (this.fileBox.Text.Trim().Length == 0)
            {
                Logger.ShowMessage(this.texts[6]);
                this.fileBox.Focus();
                return;
            }
            string path = this.FilePath;
            if (this.directionBox.SelectedIndex == ImportIndex)
            {
                if (!File.Exists(path))
                {
                    Logger.ShowMessage(this.texts[7]);
                    this.fileBox.Focus();
                    return;
                }
                if (!ProgressDialog.Run(this, this.texts[9], new WorkerCallback(this.context.DeleteFileCallback), path))
                {
                    return;
                }
            }
            else
            {
                if (File.Exists(path) && !this.overwrite && Logger.Ask(this.texts[8]) != DialogResult.Yes)
                {
                    return;
                }
                this.context.RemoveFile(path);
            }
            base.DialogResult = DialogResult.OK;
            base.Close();
        }
    }
}
