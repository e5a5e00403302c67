using System;
using System.IO;
using System.Windows.Forms;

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
            base.SetUpDialog(this.texts[0], this.texts[1], new EventHandler(this.OnOk));
            this.directionLabel = base.AddCaption(this.texts[2], 10);
            this.directionBox = base.AddField(new AmountComboBox(), 6);
            this.directionBox.Items.Add(this.texts[4]);
            this.directionBox.Items.Add(this.texts[5]);
            this.directionBox.SelectedIndex = ExportIndex;
            this.fileLabel = base.AddCaption(this.texts[3], 44);
            this.fileBox = base.AddField(new InputBox(this.fileLabel), 40);
            this.fileBox.Text = this.context.GetTitle() + FileExtension;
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
