using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace App
{
    /// <summary>Work that runs on a Channel's background thread, or the handler of its cancel
    /// button.</summary>
    internal delegate void ChannelHandler(Channel channel, object state);

    /// <summary>
    /// A small modal window with a status line and a cancel button, shown while a piece of work
    /// runs on a background thread (StableReadingCollector's readings). The work reports through
    /// SetStatus; the cancel button calls the cancel handler, which asks the work to stop; the
    /// window closes when the work returns.
    /// </summary>
    internal sealed class Channel : Form
    {
        private readonly Label titleLabel = new Label();
        private readonly Label statusLabel = new Label();
        private readonly Button cancelButton = new Button();

        private Channel()
        {
            int factor = DisplayMetrics.Factor;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(220 * factor, 80 * factor);
            titleLabel.Font = DisplayMetrics.TitleFont;
            titleLabel.Bounds = new Rectangle(6 * factor, 6 * factor, 208 * factor, 20 * factor);
            statusLabel.Font = DisplayMetrics.SmallFont;
            statusLabel.Bounds = new Rectangle(6 * factor, 28 * factor, 208 * factor, 18 * factor);
            cancelButton.Bounds = new Rectangle(140 * factor, 52 * factor, 74 * factor, 22 * factor);
            Controls.Add(titleLabel);
            Controls.Add(statusLabel);
            Controls.Add(cancelButton);
        }

        /// <summary>Shows a window captioned caption with title over it, runs work on a
        /// background thread and closes when it returns; the button labelled cancelText calls
        /// cancel. An error the work throws is logged.</summary>
        public static void Run(string caption, string title, string cancelText, ChannelHandler work, ChannelHandler cancel, object state)
        {
            using (Channel channel = new Channel())
            {
                channel.Text = caption;
                channel.titleLabel.Text = title;
                channel.cancelButton.Text = cancelText;
                channel.cancelButton.Click += delegate
                {
                    channel.cancelButton.Enabled = false;
                    if (cancel != null)
                        cancel(channel, state);
                };
                channel.Shown += delegate
                {
                    Thread worker = new Thread(delegate ()
                    {
                        try
                        {
                            work(channel, state);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(title + DisplayMetrics.ErrorSeparator + ex.Message);
                        }
                        channel.BeginInvoke((MethodInvoker)channel.Close);
                    });
                    worker.IsBackground = true;
                    worker.Start();
                };
                channel.ShowDialog();
            }
        }

        /// <summary>Shows text in the status line; may be called from the work's thread.</summary>
        public void SetStatus(string text)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { SetStatus(text); });
                return;
            }
            statusLabel.Text = text;
            statusLabel.Refresh();
        }
    }
}
