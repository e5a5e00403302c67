using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The hub as the caller of the dialogs whose answer it hands on: each opens on the value
    /// kept, and after OK its answer goes where the program reads it (the session's recording
    /// mode, the store-point dialog, the drawing's style, the typed items of ItemStorage's file,
    /// the DXF reader, the drawing's raster images).
    /// </summary>
    public sealed partial class NavigationForm
    {
        /// <summary>The track recording choice becomes the recording mode of the hub's session,
        /// kept in its settings.</summary>
        private static ChoiceDialog ChooseRecording(NavigationForm hub)
        {
            SessionSettings session = hub.CurrentContext.Settings;
            ChoiceDialog dialog = new ChoiceDialog(hub.Settings.RouteName);
            dialog.Mode = session.Options.RecordMode;
            dialog.FormClosed += delegate
            {
                session.Options.RecordMode = dialog.Mode;
                session.Save();
            };
            return dialog;
        }

        /// <summary>
        /// The offset point: on OK the offsets (across, along the north axis, height) are added to
        /// the receiver's last position, as the dialog's preview places the target from the
        /// station, and the point is stored through the store-point dialog; none on cancel. The
        /// receiver is asked for its position while the offsets are typed.
        /// </summary>
        private static Snapshot StoreOffsetPoint(NavigationForm hub)
        {
            DataSource source = hub.PositionSource;
            double along, across, height;
            using (PlotDialog dialog = new PlotDialog(false))
            {
                if (ScreenBase.ShowModal(dialog) != DialogResult.OK)
                {
                    return null;
                }
                dialog.GetValues(out along, out across, out height);
            }
            BoundsInfo accuracy;
            bool placed;
            Point2D position;
            bool known = source.TryGetLastPosition(out accuracy, out placed, out position);
            position.X += across;
            position.Y += along;
            if (position.Z.IsSet)
            {
                position.Z.Value += height;
            }
            return Snapshot.ForPoint(hub.Importer, known && placed, position);
        }

        /// <summary>The drawing colour: the style new entries of the drawing take, kept with the
        /// profile's display options in the settings file.</summary>
        private static ColorPaletteDialog ChooseColor(NavigationForm hub)
        {
            ColorPaletteDialog dialog = new ColorPaletteDialog(DisplayMetrics.DefaultStyle);
            dialog.FormClosed += delegate
            {
                if (dialog.DialogResult == DialogResult.OK)
                {
                    DisplayMetrics.DefaultStyle = hub.Importer.Items2.Display.DefaultStyle = dialog.ksnSelectedColor;
                    hub.Importer.Items2.Save(hub.Importer.SettingsFile);
                }
            };
            return dialog;
        }

        /// <summary>The first typed item of ItemStorage's file (a new one while there is none);
        /// on OK it is written back with the others.</summary>
        private static EntryDialog EditTypedItem(NavigationForm hub)
        {
            string folder = hub.Importer.DataFolder;
            ArrayList items = new ArrayList();
            ItemStorage.LoadTypedItems(folder, items);
            EntryDialog dialog = new EntryDialog(items.Count > 0 ? (PageEntry)items[0] : null, 0);
            dialog.FormClosed += delegate
            {
                if (dialog.DialogResult == DialogResult.OK)
                {
                    PageEntry entry = dialog.GetEntry();
                    if (!items.Contains(entry))
                    {
                        items.Add(entry);
                    }
                    ItemStorage.SaveTypedItems(folder, items);
                }
            };
            return dialog;
        }

        /// <summary>
        /// The drawings ticked are read as DXF drawings (Geometry's CacheHost); a drawing that
        /// can't be read is reported as the drawing's own reading reports it, and the rest are
        /// left unread.
        /// </summary>
        private static SelectionDialog LoadDrawings(NavigationForm hub, SelectionDialog dialog)
        {
            dialog.FormClosed += delegate
            {
                if (dialog.DialogResult != DialogResult.OK)
                {
                    return;
                }
                foreach (string name in dialog.SelectedItems)
                {
                    try
                    {
                        global::Geometry.CacheHost.Load(Path.Combine(hub.Importer.DataFolder, name));
                    }
                    catch (Exception exception)
                    {
                        string text = Strings.Get(57531) + DisplayMetrics.ErrorSeparator + exception.Message;
                        Logger.Write(text);
                        Logger.ShowError(text);
                        return;
                    }
                }
            };
            return dialog;
        }

        /// <summary>The raster image picked: on OK it is placed by the dialog's corner and scale as
        /// an image layer of the drawing, which the map draws and the drawing saves. With no image
        /// picked nothing opens.</summary>
        private static PageSetupDialog PlaceImage(NavigationForm hub, string path)
        {
            if (path.Length == 0)
            {
                return null;
            }
            PageSetupDialog dialog = new PageSetupDialog(hub.Importer, path);
            dialog.FormClosed += delegate
            {
                if (dialog.DialogResult != DialogResult.OK)
                {
                    return;
                }
                ImagePage image = new ImagePage(hub.Importer, path);
                dialog.GetMargins(out image.origin.x, out image.origin.y, out image.scale);
                hub.Importer.Items.Add(image);
            };
            return dialog;
        }
    }
}
