using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;

namespace App
{
    /// <summary>
    /// The sets-of-angles screen: readings to targets (horizontal and zenith angle, slope
    /// distance, face) typed in the header are kept per target (a Job, its readings the Steps,
    /// numbered by set); the list shows each target's spread, a target's sets show on a tap,
    /// where a set's tick takes it in or out of the mean. The menu works out the means, stores
    /// the targets' points and readings in the drawing and writes the report.
    /// </summary>
    internal sealed partial class ReportExporter2 : ScreenBase
    {
        private const int AddReadingItem = 1;
        private const int NewTargetItem = 2;
        private const int StoreItem = 3;
        private const int ExportItem = 4;

        private readonly DataImporter context;
        private readonly string[] labels = ResourceStrings.GetArray(195);
        private readonly List<Job> rows = new List<Job>();
        private readonly CoordinateSetup coordinates;
        private bool isExpanded;
        private bool includeDetails;
        private int selectedIndex = -1;
        private Job currentJob;

        private Panel container;
        private Panel outerPanel;
        private GroupPanel headerPanel;
        private CaptionLabel titleLabel;
        private LabelledEditor titleEditor;
        private CaptionLabel subtitleLabel;
        private LabelledEditor subtitleEditor;
        private CaptionLabel detailLabel;
        private ValueField detailEditor;
        private CaptionLabel comboLabel;
        private AmountComboBox selectionCombo;
        private DateCellSet listView;
        private DividerLine rowTemplate;
        private ButtonCell toggleCell;
        private LabelCell moveCell;
        private LabelCell valueCell;

        public ReportExporter2(DataImporter context) : this(context, new CoordinateSetup())
        {
        }

        public ReportExporter2(DataImporter context, CoordinateSetup coordinates)
        {
            this.context = context;
            this.coordinates = coordinates;
            // Readings stored in the drawing are marked as float solutions (Fix) when set.
            this.includeDetails = true;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Rectangle area = ClientArea;
            int f = DisplayMetrics.Factor;
            container = outerPanel = new Panel();
            container.Location = area.Location;
            container.Size = area.Size;
            BuildLayout();
            // The readings are typed to the decimals the profile shows them with.
            titleEditor.Decimals = subtitleEditor.Decimals = context.Items2.Metrics.AngleDecimals;
            detailEditor.Decimals = context.Items2.Metrics.DistanceDecimals;

            moveCell = new LabelCell();
            moveCell.CellSource.ColumnIndex = 0;
            moveCell.Size = new Size(area.Width / 2, 24 * f);
            toggleCell = new ButtonCell();
            toggleCell.CellSource.ColumnIndex = 2;
            toggleCell.Location = new Point(2 * f, 0);
            toggleCell.Size = new Size(30 * f, 24 * f);
            valueCell = new LabelCell();
            valueCell.CellSource.ColumnIndex = 1;
            valueCell.Alignment = Alignment.MiddleRight;
            valueCell.Location = new Point(area.Width / 2, 0);
            valueCell.Size = new Size(area.Width / 2 - 8 * f, 24 * f);
            rowTemplate = new DividerLine();
            rowTemplate.CellTemplates.Add(toggleCell);
            rowTemplate.CellTemplates.Add(moveCell);
            rowTemplate.CellTemplates.Add(valueCell);
            rowTemplate.Height = 24 * f;

            listView = new DateCellSet();
            listView.Location = new Point(0, headerPanel.Bottom + 2 * f);
            listView.Size = new Size(area.Width, Math.Max(0, area.Height - listView.Top));
            listView.Templates.Add(rowTemplate);
            listView.SelectionMode = Resco.Controls.AdvancedList.SelectionMode.SelectRow;
            listView.ActiveRowChanged += new EventHandler(OnActiveRowChanged);
            listView.ButtonClick += new ButtonEventHandler(OnToggleClicked);
            container.Controls.Add(listView);
            Controls.Add(container);

            MenuText = labels[15];
            MenuClicked += new EventHandler(OnMenuClicked);
            RightButtonText = labels[16];
            RightButtonClick += new EventHandler(OnDoneClicked);
            SetExpanded(false);
            LoadTargets();
            ResumeLayout();
        }

        /// <summary>One row per target: its name and, once worked out, its spread.</summary>
        private void LoadTargets()
        {
            listView.BeginUpdate();
            listView.DataRows.Clear();
            foreach (Job job in rows)
            {
                listView.DataRows.Add(new Row { StringData = new string[] { job.Label, job.Steps.Count.ToString(), "" }, Tag = job });
            }
            listView.EndUpdate();
        }

        /// <summary>A set's row in a target's list: its number, its spreads, its tick.</summary>
        private void AddSpreadRow(Job job, string depth, double horizontalSpread, double verticalSpread, double distanceSpread, bool included)
        {
            string spread = context.Items2.FormatHorizontalAngle(horizontalSpread, false) + " " + context.Items2.FormatVerticalAngle(verticalSpread, false) + " " + context.Items2.FormatDistance(distanceSpread, false);
            listView.DataRows.Add(new Row { StringData = new string[] { depth, spread, included ? labels[17] : labels[18] }, Tag = job });
        }

        private void OnActiveRowChanged(object sender, EventArgs e)
        {
            Row row = listView.SelectedRow;
            if (!isExpanded && row != null && listView.IsUpdating == false)
            {
                currentJob = (Job)row.Tag;
                LoadSector(currentJob);
            }
        }

        /// <summary>The tick of a set: takes its readings in or out of the target's mean.</summary>
        private void OnToggleClicked(object sender, CellEventArgs e)
        {
            if (!isExpanded)
            {
                return;
            }
            int depth = int.Parse(e.DataRow.StringData[0]);
            foreach (ExportCell step in currentJob.Steps)
            {
                if (step.Depth == depth)
                {
                    step.IsIncluded = !step.IsIncluded;
                }
            }
            LoadSector(currentJob);
        }

        /// <summary>Back from a target's sets to the targets.</summary>
        private void OnDoneClicked(object sender, EventArgs e)
        {
            if (isExpanded)
            {
                SetExpanded(false);
                LoadTargets();
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnMenuClicked(object sender, EventArgs e)
        {
            Resco.Controls.MessageBox.MenuItem[] items = new Resco.Controls.MessageBox.MenuItem[]
            {
                new Resco.Controls.MessageBox.MenuItem(labels[19], AddReadingItem),
                new Resco.Controls.MessageBox.MenuItem(labels[20], NewTargetItem),
                new Resco.Controls.MessageBox.MenuItem(labels[21], StoreItem),
                new Resco.Controls.MessageBox.MenuItem(labels[14], ExportItem)
            };
            switch (MessageDialog.ShowMenu<int>(MessageBoxIcon.None, Caption, labels[15], 0, false, false, items))
            {
                case AddReadingItem:
                    AddReading();
                    break;
                case NewTargetItem:
                    currentJob = null;
                    break;
                case StoreItem:
                    ComputeAllStatistics();
                    AddTargetPoints();
                    BuildRows();
                    break;
                case ExportItem:
                    ComputeAllStatistics();
                    ExportToFile();
                    break;
            }
        }

        /// <summary>A target no point is named after gets a new point of its name, which BuildRows
        /// places at the target's mean and stores.</summary>
        private void AddTargetPoints()
        {
            EntryEventArgs entry;
            foreach (Job job in rows)
            {
                if (job.IsActive && !AllStepsExcluded(job) && !context.Project.TryFind(job.Label, true, false, out entry))
                {
                    context.Project.Entries.Insert(0, new EntryEventArgs { Name = job.Label, Filter = FilterKind.Point, HasPosition = true, Style = DisplayMetrics.DefaultStyle });
                }
            }
        }

        /// <summary>
        /// Adds the reading in the header to the current target (a new one, named after the
        /// drawing's last point, when there is none): face I or II as picked, the set numbered
        /// after the readings of that face the target has.
        /// </summary>
        private void AddReading()
        {
            if (currentJob == null)
            {
                currentJob = new Job();
                currentJob.Label = context.NextPointName();
                // The next target (or point) is offered the name after this one.
                context.Items2.LastPoint.PointName = currentJob.Label;
                rows.Add(currentJob);
            }
            ExportCell step = new ExportCell();
            step.Style = selectedIndex == 1 ? 2 : 1;
            step.StartValue = Geometry.ToRadians(titleEditor.Value);
            step.EndValue = Geometry.ToRadians(subtitleEditor.Value);
            step.Limit = new Measurement(detailEditor.Value, true);
            step.Depth = currentJob.Steps.FindAll(s => s.Style == step.Style).Count + 1;
            currentJob.Steps.Add(step);
            LoadTargets();
        }
    }

    /// <summary>The coordinate system the targets' points are given in: the correction of its
    /// projection (ppm), its zone, and the project's height correction (ppm).</summary>
    internal sealed class CoordinateSetup
    {
        public readonly SystemSetup CurrentSystem = new SystemSetup();
        public readonly ProjectSetup ActiveProject = new ProjectSetup();

        internal sealed class SystemSetup
        {
            public readonly ProjectionSetup Projection = new ProjectionSetup();
            public int ZoneNumber;
        }

        internal sealed class ProjectionSetup
        {
            public double Parameters;
        }

        internal sealed class ProjectSetup
        {
            public readonly HeightSetup Settings = new HeightSetup();
        }

        internal sealed class HeightSetup
        {
            public double HeightCorrection;
        }
    }
}
