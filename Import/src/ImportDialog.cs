/*
 * Shows a form for choosing up to three text files (an alignment, a vertical profile and a set of
 * cross sections) and imports each checked one through delegates passed in by the caller, which do
 * all of the storing. The ImportMode given at construction picks the file format. Primary mode
 * reads comma-separated files that open with a header line. Secondary mode reads fixed-width
 * report files whose table starts after a marker line. Browsing fills the path fields, after a
 * format check in secondary mode. Pressing OK swaps the path fields for progress bars and runs the
 * alignment, profile and section imports in that order on the UI thread, and all of them share the
 * alignmentId field.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Resco.Controls.CommonControls;
using System.Threading;

namespace Import {
    public sealed class ImportDialog : BaseForm {
        /// <summary>
        /// Marks an absent point in the column layout. ParseSectionLine writes (MissingValue,
        /// MissingValue) for a column that is missing or unreadable, and TakeNextGroup breaks runs
        /// on any point whose X or Y equals it, so a parsed coordinate of exactly 9999 is treated
        /// as a gap as well.
        /// </summary>
        private const int MissingValue = 9999;
        private ContentPanel contentPanel;
        private ActionToggle alignmentToggle;
        private PathTextBox alignmentTextBox;
        /// <summary>
        /// Each progress bar is given the same location and size as its path text box and stays
        /// hidden until OK, when it takes the box's place.
        /// </summary>
        private ImportProgressBar alignmentProgress;
        private ActionToggle profileToggle;
        private PathTextBox profileTextBox;
        private ImportProgressBar profileProgress;
        private ActionToggle sectionToggle;
        private PathTextBox sectionTextBox;
        private ImportProgressBar sectionProgress;
        private TouchPanel touchPanel;
        /// <summary>
        /// Passed unchanged as the last argument of every FileSelectDialog this form opens.
        /// </summary>
        private bool fileDialogFlag;
        /// <summary>
        /// Starting folder for the file dialogs. Each confirmed selection replaces it with that
        /// file's folder, even when the file then fails the format check, so the next browse opens
        /// where the last one ended.
        /// </summary>
        private string initialDirectory;
        /// <summary>
        /// The full paths chosen for the three imports. An empty string means nothing usable is
        /// set; the matching import method then does nothing, because File.Exists is false for it.
        /// </summary>
        private string alignmentPath;
        private string profilePath;
        private string sectionPath;
        /// <summary>
        /// Chosen once in the constructor; every caption, label, dialog filter, validation and
        /// import routine branches on it.
        /// </summary>
        private ImportMode mode;
        /// <summary>
        /// Id of the alignment that the current OK press imports into, with zero meaning none yet.
        /// OnOkClick resets it. The first import that reads a usable row fills it from
        /// getAlignmentId, and the later imports reuse it, so the profile and the sections attach
        /// to the alignment the alignment import created whenever that import ran.
        /// </summary>
        private uint alignmentId;
        /// <summary>
        /// Called with a name (a file name without extension) and a start station; the id it
        /// returns is passed to every later delegate call.
        /// </summary>
        private GetAlignmentId getAlignmentId;
        /// <summary>
        /// Called once per alignment element, with the element's start point, start azimuth,
        /// length, start and end radius and clothoid value.
        /// </summary>
        private DeviationCalculator deviationCalculator;
        private ProfileVertexHandler profileVertexHandler;
        private StationPointFactory createStation;
        private SectionNameResolver resolveSection;
        private PointCodeHandler addSectionPoint;
        private VertexListHandler addProfileVertices;
        private SurfaceAction finishSection;
        private LookupNamesHandler lookupTexts;
        /// <summary>
        /// Localized strings from lookupTexts, read by fixed index. Indices 0 to 7 serve primary
        /// mode and the shared texts, 8 to 15 serve secondary mode, so the array has to hold at
        /// least 16 entries.
        /// </summary>
        private string[] texts;

        /// <summary>
        /// Stores the delegates, starts with all three paths empty and builds the controls at once.
        /// lookupTexts is called here, so it must already work when the form is created.
        /// </summary>
        public ImportDialog(string initialDirectory, bool fileDialogFlag, GetAlignmentId getAlignmentId, DeviationCalculator deviationCalculator, ProfileVertexHandler profileVertexHandler, StationPointFactory createStation, SectionNameResolver resolveSection, PointCodeHandler addSectionPoint, VertexListHandler addProfileVertices, SurfaceAction finishSection, LookupNamesHandler lookupTexts, ImportMode mode) {
            this.initialDirectory = initialDirectory;
            this.fileDialogFlag = fileDialogFlag;
            this.getAlignmentId = getAlignmentId;
            this.deviationCalculator = deviationCalculator;
            this.profileVertexHandler = profileVertexHandler;
            this.createStation = createStation;
            this.resolveSection = resolveSection;
            this.addSectionPoint = addSectionPoint;
            this.addProfileVertices = addProfileVertices;
            this.finishSection = finishSection;
            this.lookupTexts = lookupTexts;
            alignmentPath = "";
            profilePath = "";
            sectionPath = "";
            this.mode = mode;
            texts = this.lookupTexts(139);
            // Runs last because BuildLayout reads mode and texts to pick the caption and labels.
            BuildLayout();
        }

        /// <summary>
        /// Lays out three rows of toggle plus path box inside a content panel, with every
        /// coordinate multiplied by Shared.Scale. The toggles sit at 6, 74 and 142 and the boxes at
        /// 40, 108 and 176, each 24 high, giving a 34-unit step inside a row and a 68-unit step
        /// between rows.
        /// </summary>
        private void BuildLayout() {
            SuspendLayout();
            // Mode None matches neither branch, so the caption and the three toggle labels stay
            // unset.
            if (mode == ImportMode.Primary) {
                Caption = texts[0];
            } else if (mode == ImportMode.Secondary) {
                Caption = texts[8];
            }
            OkButtonText = texts[1];
            OkButtonVisible = true;
            OkClick += OnOkClick;
            Rectangle area = WorkArea;
            BackColor = BackgroundColor;
            touchPanel = CreateTouchPanel(area);
            Controls.Add(touchPanel);
            contentPanel = new ContentPanel();
            contentPanel.Location = new Point(2 * Shared.Scale, 2 * Shared.Scale);
            // A height of 206 fits the three rows: the last path box starts at 176 and is 24 high,
            // so it ends at 200, and 6 more gives the bottom margin.
            contentPanel.Size = new Size(area.Width - 4 * Shared.Scale, 206 * Shared.Scale);
            // From here on widths come from the panel's client area, so each control is the panel
            // width less 6 on each side.
            area = contentPanel.ClientRectangle;

            alignmentToggle = new ActionToggle();
            alignmentToggle.Location = new Point(6 * Shared.Scale, 6 * Shared.Scale);
            alignmentToggle.Size = new Size(area.Width - 12 * Shared.Scale, 24 * Shared.Scale);
            if (mode == ImportMode.Primary) {
                alignmentToggle.Text = texts[2];
            } else if (mode == ImportMode.Secondary) {
                alignmentToggle.Text = texts[9];
            }
            // All three toggles start checked, so by default OK runs all three imports for
            // whatever paths are set.
            alignmentToggle.Checked = true;
            alignmentToggle.CheckedChanged += OnAlignmentToggleChanged;
            alignmentTextBox = new PathTextBox();
            alignmentTextBox.Location = new Point(6 * Shared.Scale, 40 * Shared.Scale);
            alignmentTextBox.Size = new Size(area.Width - 12 * Shared.Scale, 24 * Shared.Scale);
            ((ITextBoxOptions)alignmentTextBox).ShowButton = true;
            alignmentTextBox.ButtonClick += OnAlignmentBrowse;
            alignmentProgress = new ImportProgressBar();
            // Same rectangle as alignmentTextBox, so when OK swaps visibility the bar appears
            // exactly where the path was.
            alignmentProgress.Location = new Point(6 * Shared.Scale, 40 * Shared.Scale);
            alignmentProgress.Size = new Size(area.Width - 12 * Shared.Scale, 24 * Shared.Scale);
            alignmentProgress.Value = 0;
            alignmentProgress.Visible = false;
            alignmentProgress.ShowText = true;
            alignmentProgress.Font = Shared.SmallFont;

            profileToggle = new ActionToggle();
            profileToggle.Location = new Point(6 * Shared.Scale, 74 * Shared.Scale);
            profileToggle.Size = new Size(area.Width - 12 * Shared.Scale, 24 * Shared.Scale);
            if (mode == ImportMode.Primary) {
                profileToggle.Text = texts[3];
            } else if (mode == ImportMode.Secondary) {
                profileToggle.Text = texts[10];
            }
            profileToggle.Checked = true;
            profileToggle.CheckedChanged += OnProfileToggleChanged;
            profileTextBox = new PathTextBox();
            profileTextBox.Location = new Point(6 * Shared.Scale, 108 * Shared.Scale);
            profileTextBox.Size = new Size(area.Width - 12 * Shared.Scale, 24 * Shared.Scale);
            ((ITextBoxOptions)profileTextBox).ShowButton = true;
            profileTextBox.ButtonClick += OnProfileBrowse;
            profileProgress = new ImportProgressBar();
            profileProgress.Location = new Point(6 * Shared.Scale, 108 * Shared.Scale);
            profileProgress.Size = new Size(area.Width - 12 * Shared.Scale, 24 * Shared.Scale);
            profileProgress.Value = 0;
            profileProgress.Visible = false;
            profileProgress.ShowText = true;
            profileProgress.Font = Shared.SmallFont;

            sectionToggle = new ActionToggle();
            sectionToggle.Location = new Point(6 * Shared.Scale, 142 * Shared.Scale);
            sectionToggle.Size = new Size(area.Width - 12 * Shared.Scale, 24 * Shared.Scale);
            if (mode == ImportMode.Primary) {
                sectionToggle.Text = texts[4];
            } else if (mode == ImportMode.Secondary) {
                sectionToggle.Text = texts[11];
            }
            sectionToggle.Checked = true;
            sectionToggle.CheckedChanged += OnSectionToggleChanged;
            sectionTextBox = new PathTextBox();
            sectionTextBox.Location = new Point(6 * Shared.Scale, 176 * Shared.Scale);
            sectionTextBox.Size = new Size(area.Width - 12 * Shared.Scale, 24 * Shared.Scale);
            ((ITextBoxOptions)sectionTextBox).ShowButton = true;
            sectionTextBox.ButtonClick += OnSectionBrowse;
            sectionProgress = new ImportProgressBar();
            sectionProgress.Location = new Point(6 * Shared.Scale, 176 * Shared.Scale);
            sectionProgress.Size = new Size(area.Width - 12 * Shared.Scale, 24 * Shared.Scale);
            sectionProgress.Value = 0;
            sectionProgress.Visible = false;
            sectionProgress.ShowText = true;
            sectionProgress.Font = Shared.SmallFont;

            contentPanel.Controls.Add(alignmentToggle);
            contentPanel.Controls.Add(alignmentTextBox);
            contentPanel.Controls.Add(alignmentProgress);
            contentPanel.Controls.Add(profileToggle);
            contentPanel.Controls.Add(profileTextBox);
            contentPanel.Controls.Add(profileProgress);
            contentPanel.Controls.Add(sectionToggle);
            contentPanel.Controls.Add(sectionTextBox);
            contentPanel.Controls.Add(sectionProgress);
            touchPanel.Controls.Add(contentPanel);
            // The touch panel, already holding the content panel, is handed to the base form to
            // finish the layout.
            FinishLayout(touchPanel);
            ResumeLayout();
        }

        private void OnAlignmentToggleChanged(object sender, EventArgs e) {
            alignmentTextBox.Enabled = alignmentToggle.Enabled;
        }

        private void OnProfileToggleChanged(object sender, EventArgs e) {
            profileTextBox.Enabled = profileToggle.Enabled;
        }

        private void OnSectionToggleChanged(object sender, EventArgs e) {
            sectionTextBox.Enabled = sectionToggle.Enabled;
        }

        private void OnAlignmentBrowse(object sender, TouchTextBoxButtonEventArgs e) {
            // An unchecked toggle makes the browse button do nothing.
            if (alignmentToggle.Checked) {
                FileSelectDialog dialog = null;
                if (mode == ImportMode.Primary) {
                    // Only the title and filter strings differ between the two modes; both dialogs
                    // start in initialDirectory.
                    dialog = new FileSelectDialog(false, texts[1], StringTable.GetString(87), initialDirectory, StringTable.GetString(106), true, false, fileDialogFlag);
                } else if (mode == ImportMode.Secondary) {
                    dialog = new FileSelectDialog(false, texts[1], StringTable.GetString(153), initialDirectory, StringTable.GetString(180), true, false, fileDialogFlag);
                }
                if (dialog != null) {
                    if (dialog.ShowDialog() == DialogResult.OK) {
                        // Keeps the selected file's folder for the next browse.
                        initialDirectory = Path.GetDirectoryName(Path.GetFullPath(dialog.SelectedFile));
                        // In primary mode any chosen file is accepted here and its header is
                        // checked only when it is imported. Secondary mode needs the marker string
                        // at the start of one of the first 20 lines.
                        bool valid = false;
                        if (mode == ImportMode.Primary) {
                            valid = AcceptAnyFile(dialog.SelectedFile);
                        } else if (mode == ImportMode.Secondary) {
                            valid = ContainsLinePrefix(dialog.SelectedFile, StringTable.GetString(291), 20);
                        }
                        if (valid) {
                            alignmentTextBox.Text = Path.GetFileName(dialog.SelectedFile);
                            alignmentPath = dialog.SelectedFile;
                        } else {
                            // A rejected file shows texts[5] and clears both the stored path and
                            // the visible name, so OK skips this import.
                            Notifier.ShowError(texts[5]);
                            alignmentPath = "";
                            alignmentTextBox.Text = "";
                        }
                        // In primary mode a valid alignment file also pulls in files of the same
                        // base name with the profile and section extensions, when such files
                        // exist.
                        if (mode == ImportMode.Primary) {
                            if (valid) {
                                string companion = dialog.SelectedFile;
                                companion = Path.ChangeExtension(companion, StringTable.GetString(314));
                                // When no such file exists, the profile path and box keep whatever
                                // they held before.
                                if (File.Exists(companion)) {
                                    profileTextBox.Text = Path.GetFileName(companion);
                                    profilePath = companion;
                                }
                                // ChangeExtension replaces whatever extension companion carries
                                // now, so the section file name still comes from the alignment
                                // file's base name.
                                companion = Path.ChangeExtension(companion, StringTable.GetString(323));
                                if (File.Exists(companion)) {
                                    sectionTextBox.Text = Path.GetFileName(companion);
                                    sectionPath = companion;
                                }
                            }
                        }
                    }
                }
                // Runs whether or not the user confirmed a file.
                dialog.Dispose();
            }
        }

        private void OnProfileBrowse(object sender, TouchTextBoxButtonEventArgs e) {
            // Same flow as OnAlignmentBrowse, with its own filter strings and marker string, and
            // no companion files are looked up.
            if (profileToggle.Checked) {
                FileSelectDialog dialog = null;
                if (mode == ImportMode.Primary) {
                    dialog = new FileSelectDialog(false, texts[1], StringTable.GetString(332), initialDirectory, StringTable.GetString(351), true, false, fileDialogFlag);
                } else if (mode == ImportMode.Secondary) {
                    dialog = new FileSelectDialog(false, texts[1], StringTable.GetString(398), initialDirectory, StringTable.GetString(425), true, false, fileDialogFlag);
                }
                if (dialog != null) {
                    if (dialog.ShowDialog() == DialogResult.OK) {
                        initialDirectory = Path.GetDirectoryName(Path.GetFullPath(dialog.SelectedFile));
                        bool valid = false;
                        if (mode == ImportMode.Primary) {
                            valid = AcceptAnyFile(dialog.SelectedFile);
                        } else if (mode == ImportMode.Secondary) {
                            valid = ContainsLinePrefix(dialog.SelectedFile, StringTable.GetString(536), 20);
                        }
                        if (valid) {
                            profileTextBox.Text = Path.GetFileName(dialog.SelectedFile);
                            profilePath = dialog.SelectedFile;
                        } else {
                            Notifier.ShowError(texts[5]);
                            profilePath = "";
                            profileTextBox.Text = "";
                        }
                    }
                }
                dialog.Dispose();
            }
        }

        private void OnSectionBrowse(object sender, TouchTextBoxButtonEventArgs e) {
            // Same flow as OnProfileBrowse, applied to the section path and box.
            if (sectionToggle.Checked) {
                FileSelectDialog dialog = null;
                if (mode == ImportMode.Primary) {
                    dialog = new FileSelectDialog(false, texts[1], StringTable.GetString(599), initialDirectory, StringTable.GetString(632), true, false, fileDialogFlag);
                } else if (mode == ImportMode.Secondary) {
                    dialog = new FileSelectDialog(false, texts[1], StringTable.GetString(693), initialDirectory, StringTable.GetString(726), true, false, fileDialogFlag);
                }
                if (dialog != null) {
                    if (dialog.ShowDialog() == DialogResult.OK) {
                        initialDirectory = Path.GetDirectoryName(Path.GetFullPath(dialog.SelectedFile));
                        bool valid = false;
                        if (mode == ImportMode.Primary) {
                            valid = AcceptAnyFile(dialog.SelectedFile);
                        } else if (mode == ImportMode.Secondary) {
                            valid = ContainsLinePrefix(dialog.SelectedFile, StringTable.GetString(787), 20);
                        }
                        if (valid) {
                            sectionTextBox.Text = Path.GetFileName(dialog.SelectedFile);
                            sectionPath = dialog.SelectedFile;
                        } else {
                            Notifier.ShowError(texts[5]);
                            sectionPath = "";
                            sectionTextBox.Text = "";
                        }
                    }
                }
                dialog.Dispose();
            }
        }

        /// <summary>
        /// The primary-mode check used by the three browse handlers; it always returns true.
        /// </summary>
        public bool AcceptAnyFile(string path) {
            return true;
        }

        /// <summary>
        /// Reports whether any of the first maxLines lines of the file starts with prefix, stopping
        /// at the first match. A file that does not exist, or that ends before a match, gives
        /// false.
        /// </summary>
        public bool ContainsLinePrefix(string path, string prefix, int maxLines) {
            bool found = false;
            int count = 0;
            string line = "";
            if (File.Exists(path)) {
                StreamReader reader = new StreamReader(path);
                line = reader.ReadLine();
                while (line != null) {
                    if (count == maxLines) {
                        break;
                    }
                    if (line.StartsWith(prefix)) {
                        found = true;
                        break;
                    }
                    count++;
                    line = reader.ReadLine();
                }
                reader.Close();
                reader.Dispose();
            }
            return found;
        }

        private void OnOkClick(object sender, EventArgs e) {
            // mergeColumns only matters in secondary mode with sections checked. proceed turns
            // false only when the user cancels the choice below.
            bool mergeColumns = false;
            bool proceed = true;
            if (mode == ImportMode.Secondary) {
                if (sectionToggle.Checked) {
                    string title = texts[12];
                    string question = texts[13];
                    int choice;
                    string[] options = new string[] { texts[14], texts[15] };
                    // Option 0 (texts[14]) imports each station's points as one section, and
                    // option 1 (texts[15]) splits each column into separate sections. A negative
                    // result cancels the whole OK press, and the dialog stays open with nothing
                    // imported.
                    choice = Notifier.AskChoice(title, question, options);
                    if (choice >= 0) {
                        mergeColumns = choice == 0;
                    } else {
                        proceed = false;
                    }
                }
            }
            if (proceed) {
                // The path boxes are hidden and the progress bars shown in the same places for the
                // rest of the dialog's life.
                alignmentTextBox.Visible = false;
                profileTextBox.Visible = false;
                sectionTextBox.Visible = false;
                alignmentProgress.Visible = true;
                profileProgress.Visible = true;
                sectionProgress.Visible = true;
                // Lets the swap paint before the imports start. The imports run synchronously on
                // this thread and keep the form updating only through their own DoEvents calls.
                Application.DoEvents();
                Thread.Sleep(1000);
                // Starts each OK press with no alignment, so the first import that reads a usable
                // row asks getAlignmentId for a fresh id.
                alignmentId = 0;
                // Alignment runs before profile and sections so that, when it runs, its id is the
                // one the other two reuse.
                if (alignmentToggle.Checked) {
                    if (mode == ImportMode.Primary) {
                        ImportPrimaryAlignment();
                    } else if (mode == ImportMode.Secondary) {
                        ImportSecondaryAlignment();
                    }
                }
                if (profileToggle.Checked) {
                    if (mode == ImportMode.Primary) {
                        ImportPrimaryProfile();
                    } else if (mode == ImportMode.Secondary) {
                        ImportSecondaryProfile();
                    }
                }
                if (sectionToggle.Checked) {
                    if (mode == ImportMode.Primary) {
                        ImportPrimarySections();
                    } else if (mode == ImportMode.Secondary) {
                        // The merged reader feeds all points of a station into one section. The
                        // split reader builds a section per unbroken run in each of the four
                        // columns.
                        if (mergeColumns) {
                            ImportSecondarySections();
                        } else {
                            ImportSecondarySectionsSplit();
                        }
                    }
                }
                // The pause keeps the final bar states on screen. The dialog then closes with OK
                // even if an import failed, because failures are reported only through Notifier
                // and the bar's status text.
                Thread.Sleep(1000);
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Reads the comma-separated alignment file: a header line, then one row per element
        /// boundary holding station, X, Y, azimuth, radius and clothoid. Each accepted row after
        /// the first closes the element that began at the previous accepted row.
        /// </summary>
        private void ImportPrimaryAlignment() {
            if (File.Exists(alignmentPath)) {
                bool failed = false;
                string line;
                string message = "";
                StreamReader reader = null;
                try {
                    FileInfo info = new FileInfo(alignmentPath);
                    // The file size in bytes is the denominator for the progress estimate.
                    long length = info.Length;
                    int read = 0;
                    reader = new StreamReader(alignmentPath);
                    line = reader.ReadLine();
                    // The first line must begin with the header string. Otherwise nothing is
                    // imported, and failure is reported with message texts[5].
                    if (line != null && line.IndexOf(StringTable.GetString(796)) == 0) {
                        // The +2 counts a two-character line break for each line. For example, a
                        // 48-character line adds 50, and with 500 counted in a 1000-byte file the
                        // bar shows 50. A file of zero length has no lines, so the division is
                        // never reached.
                        read = read + line.Length + 2;
                        bool stationError, xError, yError, azimuthError, radiusError, clothoidError;
                        double station, azimuth, radius, clothoid, elementLength, deviation, previousStation, previousRadius, previousAzimuth;
                        Coordinate point = new Coordinate();
                        Coordinate previousPoint = new Coordinate();
                        previousPoint.X = 0;
                        previousPoint.Y = 0;
                        previousStation = 0;
                        previousRadius = 0;
                        previousAzimuth = 0;
                        line = reader.ReadLine();
                        while (line != null) {
                            read = read + line.Length + 2;
                            // 100L makes the product long before the division, so large files do
                            // not overflow int.
                            alignmentProgress.Value = (int)(100L * read / length);
                            Application.DoEvents();
                            // Lines that do not split into exactly six fields, including blank
                            // lines, are passed over.
                            string[] columns = line.Split(new char[] { ',' });
                            if (columns.Length == 6) {
                                station = Shared.ParseDouble(columns[0], out stationError);
                                point.X = Shared.ParseDouble(columns[1], out xError);
                                point.Y = Shared.ParseDouble(columns[2], out yError);
                                // The azimuth column goes through MathUtil.ConvertAngle before it
                                // is stored or passed on.
                                azimuth = MathUtil.ConvertAngle(Shared.ParseDouble(columns[3], out azimuthError));
                                radius = Shared.ParseDouble(columns[4], out radiusError);
                                clothoid = Shared.ParseDouble(columns[5], out clothoidError);
                                // All six fields must parse. A rejected row leaves the previous
                                // values as they were, so the next accepted row's element starts
                                // from the last accepted row.
                                if (!stationError && !xError && !yError && !azimuthError && !radiusError && !clothoidError) {
                                    // The first accepted row only gets the alignment id (unless
                                    // another import already set it) and records its values as the
                                    // first element's start.
                                    if (alignmentId == 0) {
                                        alignmentId = getAlignmentId(Path.GetFileNameWithoutExtension(alignmentPath), station);
                                    } else {
                                        // The element spans the two stations; for example,
                                        // previous station 100 and current station 150 give a
                                        // length of 50.
                                        elementLength = station - previousStation;
                                        // With a clothoid of zero (within 0.00001), the start
                                        // radius passed becomes the current row's radius, so the
                                        // element has a constant radius.
                                        if (MathUtil.IsZero(clothoid, 0.00001)) {
                                            previousRadius = radius;
                                        }
                                        // The start point, azimuth and start radius come from the
                                        // previous accepted row; the end radius and clothoid come
                                        // from the current row.
                                        deviationCalculator(alignmentId, new ReadOptions(0, false), previousPoint.X, previousPoint.Y, previousAzimuth, elementLength, previousRadius, radius, clothoid, out deviation);
                                    }
                                    // Every accepted row becomes the start of the next element,
                                    // including the first one.
                                    previousPoint = point;
                                    previousStation = station;
                                    previousRadius = radius;
                                    previousAzimuth = azimuth;
                                }
                            }
                            line = reader.ReadLine();
                        }
                    } else {
                        failed = true;
                        message = texts[5];
                    }
                } catch (Exception ex) {
                    message = ex.Message;
                    failed = true;
                } finally {
                    if (reader != null) {
                        reader.Close();
                        reader.Dispose();
                    }
                    // The bar is forced to 100 on every outcome, since the byte estimate need not
                    // reach it exactly.
                    alignmentProgress.Value = 100;
                    alignmentProgress.ForeColor = Color.White;
                }
                if (failed) {
                    // texts[6] marks a failed import on the bar and texts[7] a finished one, and a
                    // failure also shows an error box built from the exception or header message.
                    alignmentProgress.TextOutputFormat = texts[6];
                    Notifier.ShowError(StringTable.GetString(60) + Shared.NewLine + message);
                } else {
                    alignmentProgress.TextOutputFormat = texts[7];
                }
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Reads the comma-separated profile file: a header line, then rows of station, level and
        /// curve, each ending in a letter that says how to read it. Accepted rows are handed to
        /// addProfileVertices in one call at the end.
        /// </summary>
        private void ImportPrimaryProfile() {
            TrackEntry entry = new TrackEntry();
            if (File.Exists(profilePath)) {
                bool failed = false;
                string line;
                string message = "";
                StreamReader reader = null;
                try {
                    FileInfo info = new FileInfo(profilePath);
                    long length = info.Length;
                    int read = 0;
                    List<TrackEntry> entries = new List<TrackEntry>();
                    reader = new StreamReader(profilePath);
                    line = reader.ReadLine();
                    // Same header rule as the alignment file, with its own header string.
                    if (line != null && line.IndexOf(StringTable.GetString(805)) == 0) {
                        read = read + line.Length + 2;
                        line = reader.ReadLine();
                        while (line != null) {
                            read = read + line.Length + 2;
                            profileProgress.Value = (int)(100L * read / length);
                            Application.DoEvents();
                            string[] columns = line.Split(new char[] { ',' });
                            if (columns.Length == 3) {
                                // Trimming leaves the type letter as the last character of each
                                // field.
                                columns[1] = columns[1].Trim();
                                columns[2] = columns[2].Trim();
                                bool stationError = false, levelError = false, curveError = false;
                                double grade;
                                entry.X = Shared.ParseDouble(columns[0], out stationError);
                                // A trailing 'C' means the number is the level itself.
                                if (columns[1].Length > 0 && columns[1][columns[1].Length - 1] == 'C') {
                                    columns[1] = columns[1].Substring(0, columns[1].Length - 1);
                                    entry.Y = Shared.ParseDouble(columns[1], out levelError);
                                } else if (columns[1].Length > 0 && columns[1][columns[1].Length - 1] == 'P' && entries.Count >= 1) {
                                    columns[1] = columns[1].Substring(0, columns[1].Length - 1);
                                    grade = Shared.ParseDouble(columns[1], out levelError) / 100;
                                    TrackEntry previous = entries[entries.Count - 1];
                                    entry.Y = previous.Y + grade * (entry.X - previous.X);
                                } else {
                                    entry.Y = 0;
                                    levelError = true;
                                }
                                // A trailing 'T' sets the curve value with IsTangent true, a
                                // trailing 'R' sets it with IsTangent false, and anything else
                                // rejects the row.
                                if (columns[2].Length > 0 && columns[2][columns[2].Length - 1] == 'T') {
                                    columns[2] = columns[2].Substring(0, columns[2].Length - 1);
                                    entry.Curve.Value = Shared.ParseDouble(columns[2], out curveError);
                                    entry.Curve.IsTangent = true;
                                } else if (columns[2].Length > 0 && columns[2][columns[2].Length - 1] == 'R') {
                                    columns[2] = columns[2].Substring(0, columns[2].Length - 1);
                                    entry.Curve.Value = Shared.ParseDouble(columns[2], out curveError);
                                    entry.Curve.IsTangent = false;
                                } else {
                                    entry.Curve.Value = 0;
                                    entry.Curve.IsTangent = false;
                                    curveError = true;
                                }
                                // Only rows where station, level and curve all parsed are kept.
                                if (!stationError && !levelError && !curveError) {
                                    entries.Add(entry);
                                }
                            }
                            line = reader.ReadLine();
                        }
                    } else {
                        failed = true;
                        message = texts[5];
                    }
                    // At least two entries are needed. The id comes from the file name and the
                    // first entry's station when no earlier import set it.
                    if (entries.Count > 1) {
                        if (alignmentId == 0) {
                            alignmentId = getAlignmentId(Path.GetFileNameWithoutExtension(profilePath), entries[0].X);
                        }
                        addProfileVertices(alignmentId, entries, true);
                    }
                } catch (Exception ex) {
                    message = ex.Message;
                    failed = true;
                } finally {
                    if (reader != null) {
                        reader.Close();
                        reader.Dispose();
                    }
                    profileProgress.Value = 100;
                    profileProgress.ForeColor = Color.White;
                }
                if (failed) {
                    profileProgress.TextOutputFormat = texts[6];
                    Notifier.ShowError(StringTable.GetString(60) + Shared.NewLine + message);
                } else {
                    profileProgress.TextOutputFormat = texts[7];
                }
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Reads the comma-separated section file: a header line, one more line that is skipped,
        /// then blocks made of a "station,count" line followed by count lines of "x,y,code". Each
        /// accepted block becomes one section at its station.
        /// </summary>
        private void ImportPrimarySections() {
            if (File.Exists(sectionPath)) {
                bool failed = false;
                string message = "";
                StreamReader reader = null;
                try {
                    bool firstError, secondError;
                    double station, x, y;
                    int pointCount;
                    string line, code;
                    FileInfo info = new FileInfo(sectionPath);
                    long length = info.Length;
                    int read = 0;
                    reader = new StreamReader(sectionPath);
                    line = reader.ReadLine();
                    // The line after the header is read only to count its length for the progress
                    // bar.
                    if (line != null && line.IndexOf(StringTable.GetString(814)) == 0) {
                        read = read + line.Length + 2;
                        line = reader.ReadLine();
                        read = read + line.Length + 2;
                        line = reader.ReadLine();
                        while (line != null) {
                            read = read + line.Length + 2;
                            sectionProgress.Value = (int)(100L * read / length);
                            Application.DoEvents();
                            string[] columns = line.Split(new char[] { ',' });
                            // A block header must have exactly two fields, a station and a whole
                            // number of points.
                            if (columns.Length == 2) {
                                station = Shared.ParseDouble(columns[0], out firstError);
                                pointCount = Shared.ParseInt(columns[1], out secondError);
                                // Blocks of fewer than two points, or with an unreadable header,
                                // are not opened.
                                if (!firstError && !secondError && pointCount > 1) {
                                    if (alignmentId == 0) {
                                        alignmentId = getAlignmentId(Path.GetFileNameWithoutExtension(sectionPath), station);
                                    }
                                    // createStation makes the station point on the alignment, and
                                    // resolveSection gives the section at that point for this
                                    // file's name.
                                    object stationPoint = createStation(alignmentId, station, "");
                                    object section = resolveSection(stationPoint, Path.GetFileNameWithoutExtension(sectionPath));
                                    // Exactly pointCount following lines belong to the block,
                                    // whether or not each one parses.
                                    for (int index = 0; index < pointCount; index++) {
                                        line = reader.ReadLine();
                                        // When the file ends inside a block, the section is still
                                        // finished with the points read so far.
                                        if (line == null) {
                                            break;
                                        }
                                        read = read + line.Length + 2;
                                        sectionProgress.Value = (int)(100L * read / length);
                                        Application.DoEvents();
                                        string[] values = line.Split(new char[] { ',' });
                                        // A point line needs x, y and a code; the code is passed
                                        // through as written.
                                        if (values.Length == 3) {
                                            x = Shared.ParseDouble(values[0], out firstError);
                                            y = Shared.ParseDouble(values[1], out secondError);
                                            code = values[2];
                                            if (!firstError && !secondError) {
                                                addSectionPoint(section, x, y, code, false);
                                            }
                                        }
                                    }
                                    // Each opened block is finished once, after all of its point
                                    // lines are consumed.
                                    finishSection(section);
                                }
                            }
                            // Point lines of a block that was not opened come back here; with
                            // three fields they fail the two-field test and are passed over one by
                            // one.
                            line = reader.ReadLine();
                        }
                    } else {
                        failed = true;
                        message = texts[5];
                    }
                } catch (Exception ex) {
                    message = ex.Message;
                    failed = true;
                } finally {
                    if (reader != null) {
                        reader.Close();
                        reader.Dispose();
                    }
                    sectionProgress.Value = 100;
                    sectionProgress.ForeColor = Color.White;
                }
                if (failed) {
                    sectionProgress.TextOutputFormat = texts[6];
                    Notifier.ShowError(StringTable.GetString(60) + Shared.NewLine + message);
                } else {
                    sectionProgress.TextOutputFormat = texts[7];
                }
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Reads the fixed-width alignment report. Lines are ignored until one contains the marker
        /// string, and the table that follows runs until a line with fewer than three non-blank
        /// characters or the end of the file.
        /// </summary>
        private void ImportSecondaryAlignment() {
            bool failed = false;
            bool inTable = false;
            bool reading = true;
            string message = "";
            if (File.Exists(alignmentPath)) {
                string line;
                StreamReader reader = null;
                try {
                    FileInfo info = new FileInfo(alignmentPath);
                    long length = info.Length;
                    int read = 0;
                    reader = new StreamReader(alignmentPath);
                    bool stationError, xError, yError, azimuthError, radiusError, clothoidError;
                    double station, azimuth, radius, clothoid, elementLength, deviation, previousStation, previousRadius, previousAzimuth, previousClothoid;
                    Coordinate point = new Coordinate();
                    Coordinate previousPoint = new Coordinate();
                    List<string> fields = new List<string>();
                    previousPoint.X = 0;
                    previousPoint.Y = 0;
                    previousStation = 0;
                    previousRadius = 0;
                    previousAzimuth = 0;
                    previousClothoid = 0;
                    line = reader.ReadLine();
                    while (line != null && reading != false) {
                        if (inTable) {
                            // A blank or near-blank line ends the table; nothing after it is read.
                            if (line.Trim().Length < 3) {
                                reading = false;
                                break;
                            }
                        }
                        if (inTable) {
                            fields.Clear();
                            // Only table rows count toward progress, so the bar climbs unevenly
                            // and is set to 100 at the end.
                            read = read + line.Length + 2;
                            alignmentProgress.Value = (int)(100L * read / length);
                            Application.DoEvents();
                            // Twelve-character fields at offsets 22, 35, 48, 61, 74 and 87 hold
                            // station, X, Y, radius, clothoid and azimuth. A row shorter than 99
                            // characters makes Substring throw, which ends the import in the
                            // catch.
                            fields.Add(line.Substring(22, 12).Trim());
                            fields.Add(line.Substring(35, 12).Trim());
                            fields.Add(line.Substring(48, 12).Trim());
                            fields.Add(line.Substring(61, 12).Trim());
                            fields.Add(line.Substring(74, 12).Trim());
                            fields.Add(line.Substring(87, 12).Trim());
                            for (int index = 0; index < fields.Count; index++) {
                                // An empty field is replaced by a fixed string from the table
                                // before parsing.
                                if (string.IsNullOrEmpty(fields[index])) {
                                    fields[index] = StringTable.GetString(823);
                                }
                            }
                            if (fields.Count == 6) {
                                station = Shared.ParseDouble(fields[0], out stationError);
                                point.X = Shared.ParseDouble(fields[1], out xError);
                                point.Y = Shared.ParseDouble(fields[2], out yError);
                                radius = Shared.ParseDouble(fields[3], out radiusError);
                                clothoid = Shared.ParseDouble(fields[4], out clothoidError);
                                azimuth = MathUtil.ConvertAngle(Shared.ParseDouble(fields[5], out azimuthError));
                                // radiusRead keeps the row's own radius, because radius itself may
                                // be overwritten below.
                                double radiusRead = radius;
                                if (!stationError && !xError && !yError && !azimuthError && !radiusError && !clothoidError) {
                                    if (alignmentId == 0) {
                                        alignmentId = getAlignmentId(Path.GetFileNameWithoutExtension(alignmentPath), station);
                                    } else {
                                        // Here the element runs from the previous accepted row to
                                        // this one and takes its clothoid from the previous row,
                                        // whereas the primary format uses the current row's
                                        // clothoid.
                                        elementLength = station - previousStation;
                                        // When the previous row had no clothoid, the end radius
                                        // equals its start radius, which gives a constant-radius
                                        // element.
                                        if (MathUtil.IsZero(previousClothoid, 0.00001)) {
                                            radius = previousRadius;
                                        }
                                        deviationCalculator(alignmentId, new ReadOptions(0, false), previousPoint.X, previousPoint.Y, previousAzimuth, elementLength, previousRadius, radius, previousClothoid, out deviation);
                                    }
                                    previousPoint = point;
                                    previousStation = station;
                                    // For example, take row A with clothoid 0 and radius 500, then
                                    // row B with clothoid 200 and radius 0. A stores 500 and B
                                    // stores 500 as well, because B's radius was replaced by A's.
                                    // The element closed at the next row therefore runs from
                                    // radius 500 to that row's radius with clothoid 200.
                                    previousRadius = MathUtil.IsZero(clothoid, 0.00001) ? radiusRead : radius;
                                    previousAzimuth = azimuth;
                                    previousClothoid = clothoid;
                                }
                            }
                        } else if (line.Contains(StringTable.GetString(826))) {
                            inTable = true;
                        }
                        line = reader.ReadLine();
                    }
                } catch (Exception ex) {
                    message = ex.Message;
                    failed = true;
                } finally {
                    if (reader != null) {
                        reader.Close();
                        reader.Dispose();
                    }
                    alignmentProgress.Value = 100;
                    alignmentProgress.ForeColor = Color.White;
                }
                if (failed) {
                    alignmentProgress.TextOutputFormat = texts[6];
                    Notifier.ShowError(StringTable.GetString(60) + Shared.NewLine + message);
                } else {
                    alignmentProgress.TextOutputFormat = texts[7];
                }
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Reads the fixed-width profile report. After the marker line the next two lines are
        /// skipped, then rows are read until a near-blank line, and each row gives one vertex taken
        /// from one of three column pairs.
        /// </summary>
        private void ImportSecondaryProfile() {
            bool failed = false;
            bool inTable = false;
            bool reading = true;
            string message = "";
            if (File.Exists(profilePath)) {
                string line;
                StreamReader reader = null;
                try {
                    FileInfo info = new FileInfo(profilePath);
                    long length = info.Length;
                    int read = 0;
                    List<TrackEntry> entries = new List<TrackEntry>();
                    reader = new StreamReader(profilePath);
                    List<string> fields = new List<string>();
                    line = reader.ReadLine();
                    while (line != null && reading != false) {
                        if (inTable) {
                            if (line.Trim().Length < 3) {
                                reading = false;
                                break;
                            }
                        }
                        if (inTable) {
                            fields.Clear();
                            bool parseError = false;
                            read = read + line.Length + 2;
                            profileProgress.Value = (int)(100L * read / length);
                            Application.DoEvents();
                            // Offsets 32, 45, 58, 67 and 80 give five fields, of widths 12, 12, 8,
                            // 12 and 8. A row shorter than 88 characters makes Substring throw,
                            // which ends the import in the catch.
                            fields.Add(line.Substring(32, 12).Trim());
                            fields.Add(line.Substring(45, 12).Trim());
                            fields.Add(line.Substring(58, 8).Trim());
                            fields.Add(line.Substring(67, 12).Trim());
                            fields.Add(line.Substring(80, 8).Trim());
                            // Rows longer than 89 characters carry a sixth and seventh field at
                            // offsets 89 and 102.
                            if (line.Length > 89) {
                                fields.Add(line.Substring(89, 12).Trim());
                                fields.Add(line.Substring(102, 8).Trim());
                            }
                            TrackEntry entry = new TrackEntry();
                            // The first non-empty station field decides the row: field 1 with
                            // level field 2 and curve value from field 0, else field 3 with level
                            // field 4, else fields 5 and 6 when present. Both later choices get a
                            // curve value of 0.
                            if (!string.IsNullOrEmpty(fields[1])) {
                                entry.X = Shared.ParseDouble(fields[1], out parseError);
                                entry.Y = Shared.ParseDouble(fields[2], out parseError);
                                entry.Curve.Value = Shared.ParseDouble(fields[0], out parseError);
                                entry.Curve.IsTangent = false;
                            } else if (!string.IsNullOrEmpty(fields[3])) {
                                entry.X = Shared.ParseDouble(fields[3], out parseError);
                                entry.Y = Shared.ParseDouble(fields[4], out parseError);
                                entry.Curve.Value = 0;
                                entry.Curve.IsTangent = false;
                            } else if (fields.Count > 6) {
                                entry.X = Shared.ParseDouble(fields[5], out parseError);
                                entry.Y = Shared.ParseDouble(fields[6], out parseError);
                                entry.Curve.Value = 0;
                                entry.Curve.IsTangent = false;
                            } else {
                                // A row with no station in any of the three places is dropped.
                                parseError = true;
                            }
                            if (!parseError) {
                                entries.Add(entry);
                            }
                        } else if (line.Contains(StringTable.GetString(826))) {
                            inTable = true;
                            // The two lines after the marker are read and discarded without
                            // counting toward progress.
                            reader.ReadLine();
                            reader.ReadLine();
                        }
                        line = reader.ReadLine();
                    }
                    // As in the primary format, at least two vertices are needed, and the id falls
                    // back to the file name with the first vertex's station.
                    if (entries.Count > 1) {
                        if (alignmentId == 0) {
                            alignmentId = getAlignmentId(Path.GetFileNameWithoutExtension(profilePath), entries[0].X);
                        }
                        addProfileVertices(alignmentId, entries, true);
                    }
                } catch (Exception ex) {
                    message = ex.Message;
                    failed = true;
                } finally {
                    if (reader != null) {
                        reader.Close();
                        reader.Dispose();
                    }
                    profileProgress.Value = 100;
                    profileProgress.ForeColor = Color.White;
                }
                if (failed) {
                    profileProgress.TextOutputFormat = texts[6];
                    Notifier.ShowError(StringTable.GetString(60) + Shared.NewLine + message);
                } else {
                    profileProgress.TextOutputFormat = texts[7];
                }
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Reads the fixed-width section report into one section per station. A marker line gives
        /// the station, nine lines are skipped, blank lines are passed over, and the following rows
        /// each hold up to four x/y pairs, all of which go into the same section.
        /// </summary>
        private void ImportSecondarySections() {
            bool failed = false;
            bool inSection = false;
            string message = "";
            if (File.Exists(sectionPath)) {
                StreamReader reader = null;
                try {
                    bool parseError;
                    double station = -1, x, y;
                    string line, xText, yText;
                    FileInfo info = new FileInfo(sectionPath);
                    long length = info.Length;
                    int read = 0;
                    List<Coordinate> points = new List<Coordinate>();
                    reader = new StreamReader(sectionPath);
                    line = reader.ReadLine();
                    while (line != null) {
                        read = read + line.Length + 2;
                        sectionProgress.Value = (int)(100L * read / length);
                        Application.DoEvents();
                        // After a marker line, blank lines are passed over; the first non-empty
                        // line begins that station's rows.
                        if (inSection && line.Length > 0) {
                            inSection = false;
                            // The point list is emptied for each station, so points never carry
                            // over between sections.
                            points.Clear();
                            if (alignmentId == 0) {
                                alignmentId = getAlignmentId(Path.GetFileNameWithoutExtension(sectionPath), station);
                            }
                            object stationPoint = createStation(alignmentId, station, "");
                            object section = resolveSection(stationPoint, Path.GetFileNameWithoutExtension(sectionPath));
                            // Rows continue until a line of three characters or fewer, or the end
                            // of the file. Every row must have at least 17 characters for the
                            // first pair.
                            while (line != null && line.Length > 3) {
                                read = read + line.Length + 2;
                                sectionProgress.Value = (int)(100L * read / length);
                                Application.DoEvents();
                                // The pairs sit at x 1..7 with y 9..16, x 25..31 with y 33..40, x
                                // 43..49 with y 51..58, and x 77..83 with y 85..92. The length
                                // tests below read a pair only when the row reaches its last
                                // character.
                                xText = line.Substring(1, 7).Trim();
                                yText = line.Substring(9, 8).Trim();
                                x = Shared.ParseDouble(xText, out parseError);
                                y = Shared.ParseDouble(yText, out parseError);
                                if (!parseError) {
                                    points.Add(new Coordinate(x, y));
                                }
                                if (line.Length >= 41) {
                                    xText = line.Substring(25, 7).Trim();
                                    yText = line.Substring(33, 8).Trim();
                                    x = Shared.ParseDouble(xText, out parseError);
                                    y = Shared.ParseDouble(yText, out parseError);
                                    if (!parseError) {
                                        points.Add(new Coordinate(x, y));
                                    }
                                    if (line.Length >= 59) {
                                        xText = line.Substring(43, 7).Trim();
                                        yText = line.Substring(51, 8).Trim();
                                        x = Shared.ParseDouble(xText, out parseError);
                                        y = Shared.ParseDouble(yText, out parseError);
                                        if (!parseError) {
                                            points.Add(new Coordinate(x, y));
                                        }
                                        if (line.Length >= 93) {
                                            xText = line.Substring(77, 7).Trim();
                                            yText = line.Substring(85, 8).Trim();
                                            x = Shared.ParseDouble(xText, out parseError);
                                            y = Shared.ParseDouble(yText, out parseError);
                                            if (!parseError) {
                                                points.Add(new Coordinate(x, y));
                                            }
                                        }
                                    }
                                }
                                line = reader.ReadLine();
                            }
                            // Distinct drops repeated coordinates using Coordinate's own equality
                            // and keeps the first occurrence of each in order.
                            points = points.Distinct().ToList();
                            foreach (Coordinate point in points) {
                                // Points are added with an empty code.
                                addSectionPoint(section, point.X, point.Y, "", false);
                            }
                            finishSection(section);
                        } else if (line.Trim().StartsWith(StringTable.GetString(847))) {
                            inSection = true;
                            string[] parts = line.Split(new char[] { ':' });
                            station = Shared.ParseDouble(parts[1].Trim().Substring(0, 5));
                            // The nine lines after a marker are read and discarded without being
                            // checked.
                            for (int skip = 0; skip < 9; skip++) {
                                reader.ReadLine();
                            }
                        }
                        // The short line that ended the rows is replaced here without being tested
                        // as a marker, so a marker directly after the rows is not recognised.
                        line = reader.ReadLine();
                    }
                } catch (Exception ex) {
                    failed = true;
                    message = ex.Message;
                } finally {
                    if (reader != null) {
                        reader.Close();
                        reader.Dispose();
                    }
                    sectionProgress.Value = 100;
                    sectionProgress.ForeColor = Color.White;
                }
                if (failed) {
                    sectionProgress.TextOutputFormat = texts[6];
                    Notifier.ShowError(StringTable.GetString(60) + Shared.NewLine + message);
                } else {
                    sectionProgress.TextOutputFormat = texts[7];
                }
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Reads the same report as ImportSecondarySections, but keeps the four x/y column
        /// positions apart. Each column is split at its missing entries into separate runs, and
        /// each run becomes its own section at the station.
        /// </summary>
        private bool ImportSecondarySectionsSplit() {
            bool failed = false;
            bool inSection = false;
            string message = "";
            if (File.Exists(sectionPath)) {
                StreamReader reader = null;
                try {
                    double station = -1;
                    string line;
                    FileInfo info = new FileInfo(sectionPath);
                    long length = info.Length;
                    int read = 0;
                    List<Coordinate> linePoints = new List<Coordinate>();
                    // One starting name per column. The list goes by reference to
                    // AddSectionGroups, which advances a column's name for every section it
                    // creates, so names keep advancing across stations.
                    List<string> names = new List<string>() { StringTable.GetString(854), StringTable.GetString(869), StringTable.GetString(884), StringTable.GetString(905) };
                    // Points collect here row by row, one list per column. AddSectionGroups
                    // empties each list completely, so no clearing is needed between stations.
                    List<Coordinate> firstColumn = new List<Coordinate>();
                    List<Coordinate> secondColumn = new List<Coordinate>();
                    List<Coordinate> thirdColumn = new List<Coordinate>();
                    List<Coordinate> fourthColumn = new List<Coordinate>();
                    reader = new StreamReader(sectionPath);
                    line = reader.ReadLine();
                    while (line != null) {
                        read = read + line.Length + 2;
                        sectionProgress.Value = (int)(100L * read / length);
                        Application.DoEvents();
                        if (inSection && line.Length > 0) {
                            inSection = false;
                            if (alignmentId == 0) {
                                alignmentId = getAlignmentId(Path.GetFileNameWithoutExtension(sectionPath), station);
                            }
                            // One station point is shared by all the sections built for this
                            // station.
                            object stationPoint = createStation(alignmentId, station, "");
                            while (line != null && line.Length > 3) {
                                read = read + line.Length + 2;
                                sectionProgress.Value = (int)(100L * read / length);
                                Application.DoEvents();
                                // ParseSectionLine gives either four points or none, so when the
                                // list is not empty, indexes 0 to 3 are present.
                                linePoints = ParseSectionLine(line);
                                if (linePoints.Count > 0) {
                                    firstColumn.Add(linePoints[0]);
                                    secondColumn.Add(linePoints[1]);
                                    thirdColumn.Add(linePoints[2]);
                                    fourthColumn.Add(linePoints[3]);
                                }
                                line = reader.ReadLine();
                            }
                            // Column order fixes which starting name each column's sections take.
                            AddSectionGroups(stationPoint, firstColumn, ref names, 0);
                            AddSectionGroups(stationPoint, secondColumn, ref names, 1);
                            AddSectionGroups(stationPoint, thirdColumn, ref names, 2);
                            AddSectionGroups(stationPoint, fourthColumn, ref names, 3);
                        } else if (line.Trim().StartsWith(StringTable.GetString(847))) {
                            inSection = true;
                            string[] parts = line.Split(new char[] { ':' });
                            station = Shared.ParseDouble(parts[1].Trim().Substring(0, 5));
                            for (int skip = 0; skip < 9; skip++) {
                                reader.ReadLine();
                            }
                        }
                        line = reader.ReadLine();
                    }
                } catch (Exception ex) {
                    failed = true;
                    message = ex.Message;
                } finally {
                    if (reader != null) {
                        reader.Close();
                        reader.Dispose();
                    }
                    sectionProgress.Value = 100;
                    sectionProgress.ForeColor = Color.White;
                }
                if (failed) {
                    sectionProgress.TextOutputFormat = texts[6];
                    Notifier.ShowError(StringTable.GetString(60) + Shared.NewLine + message);
                } else {
                    sectionProgress.TextOutputFormat = texts[7];
                }
                Application.DoEvents();
            }
            // True unless an exception was caught, including when the file does not exist.
            return !failed;
        }

        /// <summary>
        /// Turns one column's points into sections by taking runs from TakeNextGroup until the list
        /// is empty. Each run gets a fresh section named after the column's current name, and that
        /// name is then advanced with Shared.NextName. For example, [A, B, gap, gap, C] gives a
        /// section holding A and B, then one holding C under the next name.
        /// </summary>
        private void AddSectionGroups(object stationPoint, List<Coordinate> points, ref List<string> names, int index) {
            bool more = true;
            List<Coordinate> group = new List<Coordinate>();
            while (more) {
                group = TakeNextGroup(points, out more);
                if (group != null) {
                    // The column's current name is passed through GetFileNameWithoutExtension
                    // before it is handed to resolveSection.
                    object section = resolveSection(stationPoint, Path.GetFileNameWithoutExtension(names[index]));
                    names[index] = Shared.NextName(names[index]);
                    foreach (Coordinate point in group) {
                        addSectionPoint(section, point.X, point.Y, "", false);
                    }
                    // Each run's section is finished right after its points are added.
                    finishSection(section);
                }
            }
        }

        /// <summary>
        /// Removes and returns the next run of non-missing points from the front of points, or null
        /// when no such point remains. more tells the caller whether points still holds anything.
        /// </summary>
        private List<Coordinate> TakeNextGroup(List<Coordinate> points, out bool more) {
            List<Coordinate> group = new List<Coordinate>();
            // Skips every point whose X or Y is MissingValue, the same points that end a run below.
            while (points.Count > 0 && (points[0].X == MissingValue || points[0].Y == MissingValue)) {
                points.RemoveAt(0);
            }
            // A run ends at the next point with X or Y equal to MissingValue, or at the end of the
            // list.
            while (points.Count > 0 && points[0].X != MissingValue && points[0].Y != MissingValue) {
                group.Add(points[0]);
                points.RemoveAt(0);
            }
            // Anything left after the run begins with a MissingValue point, which the next call
            // skips.
            more = points.Count > 0;
            if (group.Count > 0) {
                return group;
            }
            return null;
        }

        /// <summary>
        /// Splits one fixed-width line of the column layout into exactly four points when the line
        /// is not cut short, one per column, in column order; a cut line with a column that fails
        /// to parse gives none. Otherwise a column that is missing or fails to
        /// parse becomes a (MissingValue, MissingValue) placeholder. This keeps the four column
        /// lists aligned row by row and lets gaps split a column into separate groups.
        /// </summary>
        private List<Coordinate> ParseSectionLine(string line) {
            bool parseError;
            bool lineEnded = false;
            double x, y;
            string xText, yText;
            List<Coordinate> points = new List<Coordinate>();
            // Column one reads up to index 16, so it needs at least 17 characters; a shorter line
            // becomes four placeholders.
            if (line.Length > 16) {
                xText = line.Substring(1, 7).Trim();
                yText = line.Substring(9, 8).Trim();
                x = Shared.ParseDouble(xText, out parseError);
                y = Shared.ParseDouble(yText, out parseError);
                // A parse failure on a line whose length is exactly 40, 75 or 110 sets lineEnded
                // instead of adding a placeholder. That line then returns no points, and the
                // caller skips it.
                if (parseError) {
                    if (IsFullWidthLine(line)) {
                        lineEnded = true;
                    } else {
                        points.Add(new Coordinate(MissingValue, MissingValue));
                    }
                } else {
                    points.Add(new Coordinate(x, y));
                }
                // Column two reads y at 33..40, so it needs at least 41 characters; a shorter line
                // pads three placeholders.
                if (line.Length > 40) {
                    xText = line.Substring(25, 7).Trim();
                    yText = line.Substring(33, 8).Trim();
                    x = Shared.ParseDouble(xText, out parseError);
                    y = Shared.ParseDouble(yText, out parseError);
                    if (parseError) {
                        if (IsFullWidthLine(line)) {
                            lineEnded = true;
                        } else {
                            points.Add(new Coordinate(MissingValue, MissingValue));
                        }
                    } else {
                        points.Add(new Coordinate(x, y));
                    }
                    // Column three reads x at 43..49 and y at 51..58, so it needs at least 59
                    // characters.
                    if (line.Length >= 59) {
                        xText = line.Substring(43, 7).Trim();
                        yText = line.Substring(51, 8).Trim();
                        x = Shared.ParseDouble(xText, out parseError);
                        y = Shared.ParseDouble(yText, out parseError);
                        if (parseError) {
                            if (IsFullWidthLine(line)) {
                                lineEnded = true;
                            } else {
                                points.Add(new Coordinate(MissingValue, MissingValue));
                            }
                        } else {
                            points.Add(new Coordinate(x, y));
                        }
                        // Column four reads up to index 92, so it needs at least 93 characters.
                        if (line.Length >= 93) {
                            xText = line.Substring(77, 7).Trim();
                            yText = line.Substring(85, 8).Trim();
                            x = Shared.ParseDouble(xText, out parseError);
                            y = Shared.ParseDouble(yText, out parseError);
                            if (parseError) {
                                if (IsFullWidthLine(line)) {
                                    lineEnded = true;
                                } else {
                                    points.Add(new Coordinate(MissingValue, MissingValue));
                                }
                            } else {
                                points.Add(new Coordinate(x, y));
                            }
                        } else if (!lineEnded) {
                            // Each shorter branch pads the missing columns with placeholders so
                            // that the result still holds four points.
                            points.Add(new Coordinate(MissingValue, MissingValue));
                        }
                    } else if (!lineEnded) {
                        points.Add(new Coordinate(MissingValue, MissingValue));
                        points.Add(new Coordinate(MissingValue, MissingValue));
                    }
                } else if (!lineEnded) {
                    points.Add(new Coordinate(MissingValue, MissingValue));
                    points.Add(new Coordinate(MissingValue, MissingValue));
                    points.Add(new Coordinate(MissingValue, MissingValue));
                }
            } else if (!lineEnded) {
                points.Add(new Coordinate(MissingValue, MissingValue));
                points.Add(new Coordinate(MissingValue, MissingValue));
                points.Add(new Coordinate(MissingValue, MissingValue));
                points.Add(new Coordinate(MissingValue, MissingValue));
            }
            // The placeholders added before a column failed on a full-width line are discarded
            // here as well.
            return lineEnded ? new List<Coordinate>() : points;
        }

        /// <summary>
        /// The test depends only on the line's length, so within one line every failing column is
        /// handled the same way.
        /// </summary>
        private bool IsFullWidthLine(string line) {
            return line.Length == 40 || line.Length == 75 || line.Length == 110;
        }

        /// <summary>
        /// None matches none of the mode branches, so no caption or labels are set, and OK closes
        /// the dialog without importing anything.
        /// </summary>
        public enum ImportMode {
            None = 0,
            Primary = 1,
            Secondary = 2
        }
    }
}
