using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>Work that runs while a ProgressForm is shown.</summary>
    public delegate void WorkCallback(ProgressForm progress, object state);

    /// <summary>Work that runs while a ProgressDialog is shown.</summary>
    public delegate void WorkerCallback(ProgressDialog progress, object state);

    /// <summary>Tells how far a piece of work has come, in percent.</summary>
    public delegate void ProgressCallback(int percent);

    /// <summary>
    /// A small modal window with a title, a status line and a progress bar, shown while a piece
    /// of work runs on the window's thread. The work reports through SetStatus and
    /// ReportProgress; the window closes when the work returns.
    /// </summary>
    public class ProgressForm : Form
    {
        private readonly Label titleLabel = new Label();
        private readonly Label statusLabel = new Label();
        private readonly ProgressBar bar = new ProgressBar();

        protected ProgressForm()
        {
            int factor = DisplayMetrics.Factor;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(220 * factor, 76 * factor);
            titleLabel.Font = DisplayMetrics.TitleFont;
            titleLabel.Bounds = new Rectangle(6 * factor, 6 * factor, 208 * factor, 20 * factor);
            statusLabel.Font = DisplayMetrics.SmallFont;
            statusLabel.Bounds = new Rectangle(6 * factor, 28 * factor, 208 * factor, 18 * factor);
            bar.Bounds = new Rectangle(6 * factor, 50 * factor, 208 * factor, 18 * factor);
            Controls.Add(titleLabel);
            Controls.Add(statusLabel);
            Controls.Add(bar);
        }

        /// <summary>Shows the window over owner, runs work in it and closes it. True when the
        /// work ran to its end; an error it throws is logged and gives false.</summary>
        public static bool Run(IWin32Window owner, string title, WorkCallback work, object state)
        {
            ProgressForm form = new ProgressForm();
            return form.RunWork(owner, title, delegate { work(form, state); });
        }

        protected bool RunWork(IWin32Window owner, string title, MethodInvoker work)
        {
            bool completed = false;
            titleLabel.Text = title;
            Shown += delegate
            {
                Refresh();
                try
                {
                    work();
                    completed = true;
                }
                catch (Exception ex)
                {
                    Logger.Error(title + DisplayMetrics.ErrorSeparator + ex.Message);
                }
                Close();
            };
            using (this)
            {
                ShowDialog(owner);
            }
            return completed;
        }

        public void SetStatus(string text)
        {
            statusLabel.Text = text;
            statusLabel.Refresh();
        }

        public void ReportProgress(int percent)
        {
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, percent));
            bar.Refresh();
        }
    }

    /// <summary>ProgressForm under the name the connection and download screens use; its work
    /// gets a ProgressDialog.</summary>
    public sealed class ProgressDialog : ProgressForm
    {
        public static bool Run(IWin32Window owner, string title, WorkerCallback work, object state)
        {
            ProgressDialog dialog = new ProgressDialog();
            return dialog.RunWork(owner, title, delegate { work(dialog, state); });
        }

        /// <summary>Runs work under a window of its own, captioned caption, with text as its
        /// title.</summary>
        public static bool Run(string caption, string title, WorkerCallback work, object state)
        {
            ProgressDialog dialog = new ProgressDialog();
            dialog.Text = caption;
            return dialog.RunWork(null, title, delegate { work(dialog, state); });
        }
    }
}
