using System.Windows.Forms;

namespace App
{
    public sealed partial class NavigationForm
    {
        /// <summary>The waypoint columns past the first seven that the text export names in its
        /// RT5 line (none).</summary>
        public static string WaypointColumns = "";

        /// <summary>The device profile the hub lays its dialogs out for.</summary>
        internal DeviceModel GetDisplayMode()
        {
            return DisplayMetrics.Mode;
        }

        /// <summary>Asks for the file to save to; on OK options.FileName holds it. Tests put
        /// their own answer here.</summary>
        internal static System.Func<SaveFileOptions, DialogResult> SaveDialog = ShowSaveFileDialog;

        internal static DialogResult ShowSaveDialog(SaveFileOptions options)
        {
            return SaveDialog(options);
        }

        /// <summary>The file dialog; the file types are offered when the filter is a
        /// "name|pattern" list.</summary>
        private static DialogResult ShowSaveFileDialog(SaveFileOptions options)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = options.Title;
                dialog.FileName = options.FileName;
                dialog.InitialDirectory = options.Folder;
                dialog.OverwritePrompt = options.ConfirmOverwrite;
                if (options.Filter.IndexOf('|') > 0)
                {
                    dialog.Filter = options.Filter;
                }
                DialogResult result = dialog.ShowDialog(MainWindow);
                if (result == DialogResult.OK)
                {
                    options.FileName = dialog.FileName;
                }
                return result;
            }
        }
    }
}
