using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace App
{
    // The hub's part that opens the raster map dialog on an image of the data folder.
    public sealed partial class NavigationForm
    {
        private static readonly string[] ImagePatterns = { "*.png", "*.jpg", "*.jpeg", "*.bmp", "*.gif", "*.tif", "*.tiff" };

        /// <summary>
        /// Lets the user pick one of the data folder's raster images (SelectionDialog) and gives its
        /// path; an empty path when none is picked, which the dialog then shows with no size.
        /// </summary>
        private static string ChooseImage(NavigationForm hub)
        {
            List<string> images = new List<string>();
            foreach (string pattern in ImagePatterns)
            {
                images.AddRange(Array.ConvertAll(Directory.GetFiles(hub.Importer.DataFolder, pattern), Path.GetFileName));
            }
            using (SelectionDialog pick = new SelectionDialog(images, SelectionDialog.PickMode.Single))
            {
                if (ScreenBase.ShowModal(pick) == DialogResult.OK && pick.SelectedItems.Count > 0)
                {
                    return Path.Combine(hub.Importer.DataFolder, pick.SelectedItems[0]);
                }
            }
            return "";
        }
    }
}
