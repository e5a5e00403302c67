using System.Drawing;
using System.Windows.Forms;

namespace Import
{
    /// <summary>The readers' and the dialog's message boxes, and the choice between answers.</summary>
    internal static class Notifier
    {
        public static void ShowError(string text)
        {
            System.Windows.Forms.MessageBox.Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        public static void Warning(string text)
        {
            System.Windows.Forms.MessageBox.Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        public static void MessageBox(string text)
        {
            System.Windows.Forms.MessageBox.Show(text);
        }

        /// <summary>Offers one button per option; gives the index picked, or -1 when the box is
        /// closed without one.</summary>
        public static int AskChoice(string title, string question, string[] options)
        {
            int scale = Shared.Scale;
            int width = 220 * scale;
            using (Form box = new Form())
            {
                box.Text = title;
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.StartPosition = FormStartPosition.CenterScreen;
                box.MinimizeBox = false;
                box.MaximizeBox = false;
                Label label = new Label();
                label.Text = question;
                label.Bounds = new Rectangle(6 * scale, 6 * scale, width - 12 * scale, 40 * scale);
                box.Controls.Add(label);
                int picked = -1;
                int top = label.Bottom + 4 * scale;
                for (int i = 0; i < options.Length; i++)
                {
                    Button button = new Button();
                    button.Text = options[i];
                    button.Bounds = new Rectangle(6 * scale, top, width - 12 * scale, 24 * scale);
                    int index = i;
                    button.Click += delegate { picked = index; box.Close(); };
                    box.Controls.Add(button);
                    top = button.Bottom + 4 * scale;
                }
                box.ClientSize = new Size(width, top + 2 * scale);
                box.ShowDialog();
                return picked;
            }
        }
    }
}
