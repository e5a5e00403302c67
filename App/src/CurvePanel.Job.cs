using System;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.CommonControls;
using TabControl = Resco.Controls.CommonControls.TabControl;
using TabPage = Resco.Controls.CommonControls.TabPage;

namespace App
{
    /// <summary>
    /// The line/arc panel. Its first page picks the curve from points of the drawing typed by name
    /// (selector 0 the line from the first point to the second, 1 the arc from the first point
    /// through the second to the third, 2 the arc round the third point from the first to the
    /// second, the shorter way), the second holds the slopes, the third the station (leadMarker,
    /// stepped by the interval), the offset right or left (sizeBox, autoCheck) and the height
    /// added (peerMarker, peerAxis). On the third page every change solves the curve again and
    /// shows its length, the offset point (cursorA) and the point on the curve (cursorB). Opened
    /// on its own, the panel is its own owner. The menu key moves the station on by the interval;
    /// OK is refused until a point is solved.
    /// </summary>
    internal sealed partial class CurvePanel
    {
        // The panel's label table: caption, page texts, the first page's captions and modes, the
        // refusal, the result's captions; 27 to 34 are the fields' captions, 31 the menu key's text.
        private const int LabelTable = 192;

        private readonly DataImporter scaler;
        private readonly CurvePanel owner;
        private readonly string[] labelTexts;

        private TabControl tabControl;
        private TabPage curvePage;
        private TabPage ownerTab;
        private TabPage tabPage;
        private TouchPanel touchPanel;
        private GroupPanel curveGroup;
        private GroupPanel mainPanel;
        private GroupPanel contentPanel;

        private CaptionLabel modeLabel;
        private AmountComboBox selector;
        private CaptionLabel primaryLabel;
        private CurveSeries primarySeries;
        private CaptionLabel secondaryLabel;
        private CurveSeries secondarySeries;
        private CaptionLabel tertiaryLabel;
        private CurveSeries tertiarySeries;

        private CaptionLabel titleLabel;
        private CaptionLabel nameLabel2;
        private Magnitude primaryField;
        private CaptionLabel subtitleLabel;
        private Magnitude endMagnitude;

        private CaptionLabel nameLabel;
        private ExtraMarker leadMarker;
        private CaptionLabel intervalLabel;
        private ValueField intervalBox;
        private CaptionLabel sizeLabel;
        private ValueField sizeBox;
        private Axis autoCheck;
        private CaptionLabel thresholdLabel;
        private ValueField peerMarker;
        private PeerHandle peerAxis;
        private CaptionLabel resultLabel;

        // The curve (see CircleEntry), the object used when none is picked, and the points solved.
        private Point2D origin;
        private double spanStart;
        private double spanEnd;
        private double tolerance;
        private bool clampEnds;
        private BrushTool fallback;
        private Point2D cursorA;
        private Point2D cursorB;
        private Point2D cursorC;
        private bool dirty;

        public CurvePanel(DataImporter context)
        {
            this.scaler = context;
            this.owner = this;
            this.labelTexts = ResourceStrings.GetStrings(LabelTable);
            this.InitializeComponent();
        }

        /// <summary>The station and the offset in the length unit set (LeadValue, SizeValue).</summary>
        private double LeadDistance { get { return this.LeadValue; } }
        private double OffsetDistance { get { return this.SizeValue; } }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.Caption = this.labelTexts[0];
            Rectangle bounds = base.ContentBounds;
            this.curvePage = new TabPage();
            this.ownerTab = new TabPage();
            this.tabPage = new TabPage();
            this.curvePage.TabItem.Text = this.labelTexts[1];
            this.ownerTab.TabItem.Text = this.labelTexts[2];
            this.tabPage.TabItem.Text = this.labelTexts[3];
            this.tabControl = new TabControl();
            ((System.ComponentModel.ISupportInitialize)this.tabControl).BeginInit();
            this.tabControl.Location = new Point(0, bounds.Top);
            this.tabControl.Size = bounds.Size;
            this.tabControl.ToolbarSize = new Size(bounds.Width, 28 * DisplayMetrics.Factor);
            this.tabControl.TabPages.Add(this.curvePage);
            this.tabControl.TabPages.Add(this.ownerTab);
            this.tabControl.TabPages.Add(this.tabPage);
            base.Controls.Add(this.tabControl);
            ((System.ComponentModel.ISupportInitialize)this.tabControl).EndInit();
            this.BuildLayout3();
            this.BuildLayout2();
            this.BuildLayout();
            this.resultLabel = new CaptionLabel(false);
            this.resultLabel.Location = new Point(6 * DisplayMetrics.Factor, 142 * DisplayMetrics.Factor);
            this.resultLabel.Size = new Size(this.contentPanel.ClientRectangle.Width - 12 * DisplayMetrics.Factor, 90 * DisplayMetrics.Factor);
            this.contentPanel.Controls.Add(this.resultLabel);
            this.tabControl.SelectedIndexChanged += new EventHandler(this.OnTabChanged);
            base.MenuButtonText = this.labelTexts[31];
            base.MenuButtonClick += new EventHandler(this.OnNextStation);
            base.RightButtonClick += new EventHandler(this.OnOk);
            base.ResumeLayout();
        }

        /// <summary>The first page: the kind of curve and the points it is built on.</summary>
        private void BuildLayout3()
        {
            int f = DisplayMetrics.Factor;
            Rectangle r = this.curvePage.ClientRectangle;
            this.curvePage.BackColor = ScreenBase.DefaultBackground;
            this.curveGroup = new GroupPanel();
            this.curveGroup.Location = new Point(2 * f, r.Top + 2 * f);
            this.curveGroup.Size = new Size(r.Width - 4 * f, 150 * f);
            int width = this.curveGroup.ClientRectangle.Width - 92 * f;

            this.modeLabel = this.AddCaption(this.curveGroup, this.labelTexts[4], 10);
            this.selector = new AmountComboBox();
            this.selector.Location = new Point(86 * f, 6 * f);
            this.selector.Size = new Size(width, 24 * f);
            this.selector.Items.Add(this.labelTexts[5]);
            this.selector.Items.Add(this.labelTexts[6]);
            this.selector.Items.Add(this.labelTexts[7]);
            this.selector.SelectedIndex = 0;
            this.selector.SelectedIndexChanged += new EventHandler(this.OnCurveChanged);
            this.curveGroup.Controls.Add(this.selector);

            this.primaryLabel = this.AddCaption(this.curveGroup, this.labelTexts[8], 44);
            this.primarySeries = this.AddPoint(this.primaryLabel, 40, width);
            this.secondaryLabel = this.AddCaption(this.curveGroup, this.labelTexts[9], 78);
            this.secondarySeries = this.AddPoint(this.secondaryLabel, 74, width);
            this.tertiaryLabel = this.AddCaption(this.curveGroup, this.labelTexts[10], 112);
            this.tertiarySeries = this.AddPoint(this.tertiaryLabel, 108, width);
            this.curvePage.Controls.Add(this.curveGroup);
        }

        private CaptionLabel AddCaption(Control group, string text, int top)
        {
            CaptionLabel label = new CaptionLabel(true);
            label.Location = new Point(6 * DisplayMetrics.Factor, top * DisplayMetrics.Factor);
            label.Size = new Size(80 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            label.Text = text;
            group.Controls.Add(label);
            return label;
        }

        private CurveSeries AddPoint(CaptionLabel caption, int top, int width)
        {
            CurveSeries field = new CurveSeries(this.scaler, caption);
            field.Location = new Point(86 * DisplayMetrics.Factor, top * DisplayMetrics.Factor);
            field.Size = new Size(width, 24 * DisplayMetrics.Factor);
            field.Editable = true;
            field.Changed += new EventHandler(this.OnCurveChanged);
            this.curveGroup.Controls.Add(field);
            return field;
        }

        /// <summary>
        /// Sets the curve up from the points picked, as CircleEntry takes it. False when a point
        /// the kind needs is missing or has no position, the line's points are the same, or the
        /// arc's points give no circle (three points on a line, the first at the centre).
        /// </summary>
        private bool DefineCurve()
        {
            int mode = this.selector.SelectedIndex;
            if (!IsSet(this.primarySeries) || !IsSet(this.secondarySeries) || mode != 0 && !IsSet(this.tertiarySeries))
            {
                return false;
            }
            Point2D first = this.FirstPoint;
            Point2D second = this.SecondPoint;
            if (mode == 0)
            {
                this.origin = first;
                this.spanStart = 0d;
                this.spanEnd = this.tolerance = Geometry.Angle(first.X, first.Y, second.X, second.Y);
                this.clampEnds = false;
                return Geometry.CenterDistance(first, second) > 0d;
            }
            Point2D third = this.tertiarySeries.Current.Point;
            Point2D end = mode == 1 ? third : second;
            if (mode == 1)
            {
                double cx, cy;
                bool parallel;
                if (!Geometry.GetCircleCenter(first, second, second, third, out cx, out cy, out parallel) || parallel)
                {
                    return false;
                }
                this.origin = new Point2D(cx, cy, 0d, false);
                // Clockwise when the second point turns right on the way from the first to the third.
                this.clampEnds = (second.X - first.X) * (third.Y - second.Y) - (second.Y - first.Y) * (third.X - second.X) < 0d;
            }
            else
            {
                this.origin = new Point2D(third.X, third.Y, 0d, false);
                this.clampEnds = Geometry.NormalizeAngle(Geometry.Angle(third.X, third.Y, second.X, second.Y) - Geometry.Angle(third.X, third.Y, first.X, first.Y)) > Math.PI;
            }
            this.spanStart = Geometry.CenterDistance(this.origin, first);
            this.spanEnd = Geometry.Angle(this.origin.X, this.origin.Y, first.X, first.Y);
            this.tolerance = Geometry.Angle(this.origin.X, this.origin.Y, end.X, end.Y);
            return this.spanStart > 0d;
        }

        private static bool IsSet(CurveSeries series)
        {
            return series.Current != null && series.Current.IsValid;
        }

        /// <summary>The owner's part: solves the curve again and shows what it gives.</summary>
        public void NotifyChanged()
        {
            this.Solve();
        }

        public void EnableChecking()
        {
            this.Solve();
        }

        private void Solve()
        {
            // Edits made while the panel is still being built wait for it.
            if (this.resultLabel == null)
            {
                return;
            }
            this.dirty = false;
            if (this.DefineCurve())
            {
                this.UpdateCurve(this.PeerOffset);
            }
            this.ShowResult();
        }

        private void ShowResult()
        {
            if (!this.dirty)
            {
                this.resultLabel.Text = this.labelTexts[11];
                return;
            }
            this.resultLabel.Text = this.labelTexts[12] + " " + this.scaler.Items2.FormatLength(this.ComputeValue()) + "\r\n"
                + this.labelTexts[13] + " " + this.Format(this.cursorA) + "\r\n"
                + this.labelTexts[14] + " " + this.Format(this.cursorB);
        }

        private string Format(Point2D point)
        {
            DocumentModel profile = this.scaler.Items2;
            string text = profile.FormatCoordinate(point.X) + " " + profile.FormatCoordinate(point.Y);
            return point.Height.IsSet ? text + " " + profile.FormatHeight(point.Height.Value) : text;
        }

        private void OnCurveChanged(object sender, EventArgs e)
        {
            this.Solve();
        }

        private void OnTabChanged(object sender, EventArgs e)
        {
            this.Solve();
        }

        /// <summary>The menu key: the next station, one interval on.</summary>
        private void OnNextStation(object sender, EventArgs e)
        {
            this.ApplyOffset();
            this.Solve();
        }

        private void OnOk(object sender, EventArgs e)
        {
            this.Solve();
            if (!this.dirty)
            {
                Logger.ShowWarning(this.labelTexts[11]);
                return;
            }
            base.DialogResult = DialogResult.OK;
            base.Close();
        }
    }
}
