using System;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.CommonControls;
using TabControl = Resco.Controls.CommonControls.TabControl;
using TabPage = Resco.Controls.CommonControls.TabPage;

namespace App
{
    /// <summary>
    /// The point-grid planner: a grid of points between two corners, A and B, each given by its
    /// heading and its vertical offset (radians), spaced so that two neighbours stand the spacing
    /// (firstValue, metres) apart at the distance (secondValue, metres; a reading of the receiver
    /// fills it). The first page holds the mode, the spacing, the distance, the time per point
    /// and the count of points (UpdateEstimate); the second shows the corners on a plot and edits
    /// the one selected on it: its heading (valueEditor) and its offset (secondEditor), in the
    /// profile's angle unit.
    /// </summary>
    public sealed partial class MeasurementPage
    {
        // The label table of the page.
        private const int LabelTable = 183;

        // The size of the corner points on the plot, in layout units, and their colour.
        private const short CornerSize = 8;
        private const short CornerColor = 4;

        private readonly string[] captions;
        private readonly DataImporter hostContext;
        private readonly AppContext2 dataSession;
        private TabControl tabControl;
        private TabPage tabPage;
        private TabPage tabPage2;
        private TouchPanel scrollPanel;
        private GroupPanel groupPanel;
        private CaptionLabel titleLabel2;
        private AmountComboBox modeBox;
        private CaptionLabel firstLabel;
        private ValueField firstValue;
        private CaptionLabel secondLabel;
        private ValueField secondValue;
        private CaptionLabel thirdLabel;
        private ValueField thirdValue;
        private CaptionLabel fourthLabel;
        private CountField countField;
        private Resco.Controls.OutlookControls.ImageButton refreshButton;
        private BrushStyle sharedPanel;
        private TransparentLabel cornerLabel;
        private ItemListView graphPanel;
        private TransparentLabel titleLabel;
        private InputBox valueEditor;
        private TransparentLabel captionLabel;
        private HistoryTextBox secondEditor;
        private ProgressIndicator progressBar;
        private TransparentLabel statusLabel;
        private BrushStyle contentPanel;
        private CanvasRenderer detailsList;

        // The corners: A's heading and offset, B's heading and offset.
        private Measurement headingA;
        private Measurement headingB;
        private Measurement offsetX;
        private Measurement offsetY;

        /// <summary>The corner the second page edits: 0 A, 1 B.</summary>
        private int selectedCorner;

        public MeasurementPage(DataImporter hostContext, AppContext2 dataSession)
        {
            this.captions = ResourceStrings.GetStrings(LabelTable);
            this.hostContext = hostContext;
            this.dataSession = dataSession;
            this.headingA = new Measurement(0d, true);
            this.headingB = new Measurement(0d, true);
            this.offsetX = new Measurement(0d, true);
            this.offsetY = new Measurement(0d, true);
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            Rectangle b = this.ContentBounds;
            this.tabPage = new TabPage();
            this.tabPage.TabItem.Text = this.captions[0];
            this.tabPage2 = new TabPage();
            this.tabPage2.TabItem.Text = this.captions[1];
            this.tabControl = new TabControl();
            this.tabControl.Location = new Point(0, b.Top);
            this.tabControl.Size = new Size(b.Width, b.Height);
            this.tabControl.ToolbarSize = new Size(b.Width, 28 * DisplayMetrics.Factor);
            this.tabControl.TabPages.Add(this.tabPage);
            this.tabControl.TabPages.Add(this.tabPage2);
            base.Controls.Add(this.tabControl);
            base.Load += new EventHandler(this.OnScreenLoad);
            base.ResumeLayout();
        }

        /// <summary>Lays both pages out and shows the count of the default plan.</summary>
        private void OnScreenLoad(object sender, EventArgs e)
        {
            this.BuildLayout();
            this.countField.Maximum = int.MaxValue;
            this.countField.ReadOnly = true;
            this.BuildLayout2();
            this.UpdateEstimate();
            this.ShowCorner();
        }

        /// <summary>The reading button works only with a session to read from.</summary>
        private void controlButton()
        {
            this.refreshButton.Enabled = this.dataSession != null;
        }

        /// <summary>The header of the second page: the two corners' headings and offsets, the one
        /// edited marked.</summary>
        private void BuildTabPageMeasureImage(Rectangle bounds)
        {
            this.sharedPanel = new BrushStyle();
            this.sharedPanel.Location = new Point(0, bounds.Top);
            this.sharedPanel.Size = new Size(bounds.Width, 39 * DisplayMetrics.Factor);
            this.sharedPanel.BackColor = Color.FromArgb(229, 229, 229);
            this.cornerLabel = new TransparentLabel();
            this.cornerLabel.Font = DisplayMetrics.DialogFont;
            this.cornerLabel.AutoSize = false;
            this.cornerLabel.Location = new Point(2 * DisplayMetrics.Factor, 2 * DisplayMetrics.Factor);
            this.cornerLabel.Size = new Size(bounds.Width - 4 * DisplayMetrics.Factor, 35 * DisplayMetrics.Factor);
            this.sharedPanel.Controls.Add(this.cornerLabel);
        }

        /// <summary>The plot: the corners A and B (its first and second items) and the outline of
        /// the grid between them, in metres at the distance (heading across, offset up).</summary>
        private void FillGraphPanel()
        {
            double distance = Math.Max(((IValueEditor)this.secondValue).Value, 1d);
            double ax = this.headingA.Value * distance, ay = this.offsetX.Value * distance;
            double bx = this.headingB.Value * distance, by = this.offsetY.Value * distance;
            this.graphPanel.Clear();
            short id = 0;
            this.graphPanel.DrawPoint(ax, ay, 0d, this.captions[21], "", default(Measurement), CornerSize, CornerColor, CornerColor, 1, UpdateMode.Normal, DrawMode.Marker, false, ref id);
            this.graphPanel.DrawPoint(bx, by, 0d, this.captions[22], "", default(Measurement), CornerSize, CornerColor, CornerColor, 1, UpdateMode.Normal, DrawMode.Marker, false, ref id);
            System.Collections.ArrayList outline = new System.Collections.ArrayList();
            foreach (PointF corner in new[] { new PointF((float)ax, (float)ay), new PointF((float)bx, (float)ay), new PointF((float)bx, (float)by), new PointF((float)ax, (float)by), new PointF((float)ax, (float)ay) })
            {
                outline.Add(new Point2D(corner.X, corner.Y, 0d, false));
            }
            this.graphPanel.DrawPolyline(outline, 1, 1, CornerColor);
            this.graphPanel.ZoomToExtent();
        }

        /// <summary>The selected corner's values in the editors and the header.</summary>
        private void ShowCorner()
        {
            Measurement heading = this.selectedCorner == 0 ? this.headingA : this.headingB;
            Measurement offset = this.selectedCorner == 0 ? this.offsetX : this.offsetY;
            this.valueEditor.Text = this.hostContext.Items2.FormatHorizontalAngle(heading.Value, false);
            this.secondEditor.Text = this.FormatOffset(offset.Value);
            this.statusLabel.Text = this.captions[21 + this.selectedCorner];
            this.cornerLabel.Text = this.captions[21] + "  " + this.hostContext.Items2.FormatHorizontalAngle(this.headingA.Value, true) + "  " + this.FormatOffset(this.offsetX.Value)
                + Environment.NewLine + this.captions[22] + "  " + this.hostContext.Items2.FormatHorizontalAngle(this.headingB.Value, true) + "  " + this.FormatOffset(this.offsetY.Value);
        }

        private string FormatOffset(double radians)
        {
            return Geometry.FormatAngle(radians, this.hostContext.Items2.Headings.AngleUnit, EditMode.Vertical, this.hostContext.Items2.Metrics.AngleDecimals, true, false);
        }

        /// <summary>The heading typed becomes the selected corner's; text that is no angle is
        /// refused, and the corner's heading shows again.</summary>
        private void CommitHeading()
        {
            bool failed;
            double heading = Geometry.ParseAngle(this.valueEditor.Text, this.hostContext.Items2.Headings.AngleUnit, EditMode.Horizontal, false, out failed);
            if (!failed)
            {
                if (this.selectedCorner == 0)
                {
                    this.headingA = new Measurement(heading, true);
                }
                else
                {
                    this.headingB = new Measurement(heading, true);
                }
            }
            this.OnCornerChanged();
        }

        /// <summary>The offset typed becomes the selected corner's (signed); text that is no angle
        /// is refused.</summary>
        private void CommitOffset()
        {
            bool failed;
            double offset = Geometry.ParseAngle(this.secondEditor.Text, this.hostContext.Items2.Headings.AngleUnit, EditMode.Vertical, true, out failed);
            if (!failed)
            {
                if (this.selectedCorner == 0)
                {
                    this.offsetX = new Measurement(offset, true);
                }
                else
                {
                    this.offsetY = new Measurement(offset, true);
                }
            }
            this.OnCornerChanged();
        }

        private void OnCornerChanged()
        {
            this.UpdateEstimate();
            this.FillGraphPanel();
            this.ShowCorner();
        }

        // The editors of the second page.

        private void numBoxOrientation_LostFocus(object sender, EventArgs e)
        {
            this.CommitHeading();
        }

        private void numOrienteering_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.CommitHeading();
                e.Handled = true;
            }
        }

        private void numBox_LostFocusPointInc(object sender, EventArgs e)
        {
            this.CommitOffset();
        }

        private void numBoxTargetAngle_NumValueChanged(object sender, EventArgs e)
        {
            this.CommitOffset();
        }

        /// <summary>While an offset is typed the status line no longer names the corner shown.</summary>
        private void numBoxTargetAngle_NumValueChanging(object sender, EventArgs e)
        {
            this.statusLabel.Text = "";
        }

        private void numBoxTargetAngle_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.CommitOffset();
                e.Handled = true;
            }
        }

        /// <summary>A box taking the focus selects its text, so what is typed replaces it.</summary>
        private void tabPage_GotFocus(object sender, EventArgs e)
        {
            TextBox box = sender as TextBox;
            if (box != null)
            {
                box.SelectAll();
            }
        }

        // The plot: a tap on a corner selects it for the editors; its other changes draw it again.

        private void graphPanel_SelectionChanged(object sender, EventArgs e)
        {
            if (this.graphPanel.SelectedIndex == 0 || this.graphPanel.SelectedIndex == 1)
            {
                this.selectedCorner = this.graphPanel.SelectedIndex;
                this.ShowCorner();
            }
        }

        private void graphPanel_TextChangedOnCalibration()
        {
            this.FillGraphPanel();
        }

        private void graphPanel_ChangeImageText()
        {
            this.FillGraphPanel();
        }

        private void graphPanel_ChangeImage()
        {
            this.FillGraphPanel();
        }

        private void graphPanel_ImageDeleted()
        {
            this.FillGraphPanel();
        }

        private void graphPanel_ImageOpened(object sender, EventArgs e)
        {
            this.FillGraphPanel();
        }
    }
}
