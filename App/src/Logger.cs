using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The program's log file and its message boxes. Log, Write, Error, Warn, WriteDebug and
    /// WriteError add a line to the log; Show*, Notify and Report show a message; Ask* ask a
    /// question; AskChoice, Choose and GetDxfFiles let the user pick one of several answers.
    /// </summary>
    internal static class Logger
    {
        /// <summary>The log file; the program's folder unless the start points it elsewhere.</summary>
        public static string FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LorviVel.log");

        /// <summary>Shows a message box; tests put their own answer here.</summary>
        internal static Func<string, string, MessageBoxButtons, MessageBoxIcon, DialogResult> Box = MessageBox.Show;

        /// <summary>Offers one button per answer and gives the index picked, or -1 when the box is
        /// closed without one; tests put their own answer here.</summary>
        internal static Func<string, string, string[], int> Choice = ShowChoice;

        private static readonly object fileLock = new object();

        public static void Log(string text)
        {
            lock (fileLock)
            {
                try
                {
                    File.AppendAllText(FilePath, DateTime.Now.ToString("s") + " " + text + Environment.NewLine);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        public static void Write(string text) { Log(text); }
        public static void Error(string text) { Log(text); }
        public static void Warn(string text) { Log(text); }
        public static void WriteDebug(string text) { Log(text); }
        public static void WriteError(string text) { Log(text); }

        public static void ShowMessage(string text) { Box(text, "", MessageBoxButtons.OK, MessageBoxIcon.None); }
        public static void Show(string text) { ShowMessage(text); }
        public static void ShowInfo(string text) { Box(text, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); }
        public static void Notify(string text) { ShowInfo(text); }
        public static void ShowWarning(string text) { Box(text, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation); }
        public static void ShowError(string text) { Box(text, "", MessageBoxButtons.OK, MessageBoxIcon.Hand); }
        public static void Report(string text) { ShowError(text); }

        public static DialogResult Ask(string text) { return Box(text, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question); }
        public static DialogResult AskQuestion(string text) { return Ask(text); }
        public static DialogResult ShowQuestion(string text) { return Ask(text); }

        public static DialogResult AskYesNoCancel(string text)
        {
            return Box(text, "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        public static int AskChoice(string text, string caption, string[] answers) { return Choice(text, caption, answers); }
        public static int Choose(string caption, string text, string[] answers) { return Choice(text, caption, answers); }
        public static int GetDxfFiles(string text, string caption, string[] answers) { return Choice(text, caption, answers); }

        private static int ShowChoice(string text, string caption, string[] answers)
        {
            int factor = DisplayMetrics.Factor;
            int width = 220 * factor;
            using (Form box = new Form())
            {
                box.Text = caption;
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.StartPosition = FormStartPosition.CenterScreen;
                box.MinimizeBox = false;
                box.MaximizeBox = false;
                Label label = new Label();
                label.Text = text;
                label.Font = DisplayMetrics.NormalFont;
                label.Bounds = new Rectangle(6 * factor, 6 * factor, width - 12 * factor, 40 * factor);
                box.Controls.Add(label);
                int picked = -1;
                int top = label.Bottom + 4 * factor;
                for (int i = 0; i < answers.Length; i++)
                {
                    Button button = new Button();
                    button.Text = answers[i];
                    button.Font = DisplayMetrics.NormalFont;
                    button.Bounds = new Rectangle(6 * factor, top, width - 12 * factor, 24 * factor);
                    int index = i;
                    button.Click += delegate { picked = index; box.Close(); };
                    box.Controls.Add(button);
                    top = button.Bottom + 4 * factor;
                }
                box.ClientSize = new Size(width, top + 2 * factor);
                box.ShowDialog();
                return picked;
            }
        }
    }
}
