using System;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.CommonControls;

namespace Import
{
    // The controls of the import dialog.

    internal class ContentPanel : Panel
    {
    }

    /// <summary>A check box that switches one import on or off.</summary>
    internal class ActionToggle : CheckBox
    {
    }

    internal interface ITextBoxOptions
    {
        /// <summary>Shows the browse button at the box's right edge.</summary>
        bool ShowButton { get; set; }
    }

    /// <summary>A path box with a browse button that raises ButtonClick.</summary>
    internal class PathTextBox : TouchTextBox, ITextBoxOptions
    {
        bool ITextBoxOptions.ShowButton
        {
            get { return ButtonType != ButtonDisplayMode.None; }
            set { ButtonType = value ? ButtonDisplayMode.EllipsisButton : ButtonDisplayMode.None; }
        }
    }

    /// <summary>
    /// A bar filled to Value out of 100. While ShowText it writes TextOutputFormat on the bar, with
    /// {0} standing for the percentage ("{0}%" until one is set). The readers' progress is an
    /// estimate that may pass 100 or, in very large files, turn negative: the bar shows it within
    /// 0 to 100.
    /// </summary>
    internal class ImportProgressBar : Control
    {
        private int value;
        private string textOutputFormat = "{0}%";

        public ImportProgressBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public int Value
        {
            get { return value; }
            set { this.value = value; Invalidate(); }
        }

        public bool ShowText { get; set; }

        public string TextOutputFormat
        {
            get { return textOutputFormat; }
            set { textOutputFormat = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int percent = Math.Max(0, Math.Min(100, value));
            using (Brush fill = new SolidBrush(SystemColors.Highlight))
            {
                e.Graphics.FillRectangle(fill, 0, 0, Width * percent / 100, Height);
            }
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            if (ShowText)
            {
                TextRenderer.DrawText(e.Graphics, string.Format(textOutputFormat, percent), Font, ClientRectangle, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }

    /// <summary>
    /// Picks one file through the system's file dialog: one to read, or one to write when save is
    /// set, starting in folder, offering the files the filter names ("description|pattern|...").
    /// The system dialog has its own OK text, and always picks a single file.
    /// </summary>
    internal sealed class FileSelectDialog : IDisposable
    {
        private readonly FileDialog dialog;

        public FileSelectDialog(bool save, string okText, string title, string folder, string filter, bool mustExist, bool multiSelect, bool fileDialogFlag)
        {
            dialog = save ? (FileDialog)new SaveFileDialog() : new OpenFileDialog();
            dialog.Title = title;
            dialog.InitialDirectory = folder;
            dialog.Filter = filter;
            dialog.CheckFileExists = mustExist;
        }

        public string SelectedFile
        {
            get { return dialog.FileName; }
        }

        public DialogResult ShowDialog()
        {
            return dialog.ShowDialog();
        }

        public void Dispose()
        {
            dialog.Dispose();
        }
    }
}
