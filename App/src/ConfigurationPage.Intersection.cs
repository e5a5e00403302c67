using System;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using TabControl = Resco.Controls.CommonControls.TabControl;
using TabPage = Resco.Controls.CommonControls.TabPage;

namespace App
{
    /// <summary>
    /// The intersection screen: its first page picks the construction (0 two circles, 1 a circle
    /// and a ray, 2 two rays, 3 two lines) and the first figure (a point, with its radius, its
    /// ray's angle and offset, or the line to a second point and its offset), the second page the
    /// second figure, the third lists the point they meet in; the map preview below follows from
    /// page to page. Where two circles, or a circle and a ray, meet twice, a tap on the map picks
    /// the point nearer to it. The list's buttons store the point (Snapshot) or go to it
    /// (NavigationForm.ShowEntry). A figure without its point, or figures that do not meet, are
    /// refused on the way to the third page.
    /// </summary>
    internal sealed partial class ConfigurationPage
    {
        private const int LabelTable = 190;

        private TabPage firstTabPage;
        private TabPage contentHost;
        private TabPage tabPage;
        private TouchPanel scrollPanel;
        private GroupPanel groupPanel;
        private GroupPanel firstGroup;
        private GroupPanel secondGroup;

        private CaptionLabel modeLabel;
        private CaptionLabel firstSeriesLabel;
        private CurveSeries firstSeries;
        private CaptionLabel secondSeriesLabel;
        private CurveSeries secondSeries;
        private CaptionLabel startLabel;
        private CaptionLabel angleLabel;
        private AngleIndicator angleEditor;

        private CaptionLabel titleLabel;
        private CurveSeries titleBox;
        private CaptionLabel detailLabel;
        private CurveSeries detailBox;
        private CaptionLabel pathLabel;
        private ValueField pathBox;
        private CaptionLabel urlLabel;
        private AngleIndicator urlBox;
        private CaptionLabel toggleLabel;
        private ValueField extraLabel;
        private Axis toggleSource;

        private DateCellSet list;
        private LabelCell nameCell;
        private LabelCell codeCell;
        private LabelCell valueCell;
        private LabelCell statusCell;
        private LabelCell summaryCell;
        private ButtonCell saveButton;
        private ButtonCell cancelButton;
        private ListRowTemplate mainTemplate;
        private ListRowTemplate spacerTemplate;
        private ListRowTemplate gradientTemplate;
        private ListRowTemplate accentTemplate;
        private ListRowTemplate buttonTemplate;
        private ListRowTemplate summaryTemplate;

        // The names the points stored from either solution got, to go to them by.
        private string leftCaption = "";
        private string rightCaption = "";

        // The figures under the names the drawing and the page of the second figure use: the
        // first point and the second point of the first line (shown in mode 3 in the slot of the
        // first page's second row), the ray's angle (mode 2, the same slot), the second figure's
        // point.
        private CurveSeries firstFigure { get { return this.firstSeries; } }
        private CurveSeries firstCounterpart { get { return this.secondSeries; } }
        private CurveSeries secondFigure { get { return this.titleBox; } }
        private CaptionLabel customLabel { get { return this.secondSeriesLabel; } }
        private CurveSeries customBox { get { return this.secondSeries; } }
        private CaptionLabel rangeLabel { get { return this.angleLabel; } }
        private AngleIndicator rangeBox { get { return this.angleEditor; } }
        private AngleIndicator sourcePoint { get { return this.angleEditor; } }

        // The first figure's radius (modes 0, 1) or offset (2, 3), and the second's.
        private double FirstRadius { get { return this.StartValue; } }
        private double FirstOffset { get { return this.EndValue; } }
        private double SecondRadius { get { return this.PathValue; } }
        private double SecondOffset { get { return this.ExtraValue; } }

        public ConfigurationPage(DataImporter context)
        {
            this.context = context;
            this.texts = ResourceStrings.GetStrings(LabelTable);
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.Caption = this.texts[0];
            base.BackColor = ScreenBase.DefaultBackground;
            Rectangle bounds = base.ContentBounds;
            this.firstTabPage = new TabPage();
            this.contentHost = new TabPage();
            this.tabPage = new TabPage();
            this.firstTabPage.TabItem.Text = this.texts[1];
            this.contentHost.TabItem.Text = this.texts[2];
            this.tabPage.TabItem.Text = this.texts[3];
            this.tabControl = new TabControl();
            ((System.ComponentModel.ISupportInitialize)this.tabControl).BeginInit();
            this.tabControl.Location = new Point(0, bounds.Top);
            this.tabControl.Size = bounds.Size;
            this.tabControl.ToolbarSize = new Size(bounds.Width, 28 * DisplayMetrics.Factor);
            this.tabControl.TabPages.Add(this.firstTabPage);
            this.tabControl.TabPages.Add(this.contentHost);
            this.tabControl.TabPages.Add(this.tabPage);
            base.Controls.Add(this.tabControl);
            ((System.ComponentModel.ISupportInitialize)this.tabControl).EndInit();
            this.BuildLayout3();
            this.firstGroup = this.groupPanel;
            this.BuildLayout();
            this.secondGroup = this.groupPanel;
            this.BuildLayout2();
            this.tabControl.SelectedIndexChanged += new EventHandler(this.OnTabChanged);
            base.ResumeLayout();
        }

        /// <summary>
        /// Moves the map preview to the page shown: under the first figure's fields, under the
        /// second's (whose fields follow the construction), or under the list of the point found;
        /// the point is worked out on the way to the list, and a construction that gives none
        /// sends the page back.
        /// </summary>
        private void OnTabChanged(object sender, EventArgs e)
        {
            int f = DisplayMetrics.Factor;
            if (this.tabControl.SelectedIndex == 2)
            {
                string refusal = this.Intersect();
                if (refusal != null)
                {
                    Logger.ShowMessage(refusal);
                    this.tabControl.SelectedIndex = 1;
                    return;
                }
                this.RebuildRows();
                this.host.Location = new Point(0, this.list.Bottom);
                this.host.Size = new Size(this.tabPage.ClientRectangle.Width, this.tabPage.ClientRectangle.Height - this.list.Bottom);
                this.tabPage.Controls.Add(this.host);
            }
            else
            {
                if (this.tabControl.SelectedIndex == 1)
                {
                    this.UpdateVisibility();
                }
                GroupPanel group = this.tabControl.SelectedIndex == 1 ? this.secondGroup : this.firstGroup;
                this.host.Location = new Point(f, 172 * f);
                this.host.Size = new Size(group.ClientRectangle.Width - 2 * f, 70 * f);
                group.Controls.Add(this.host);
            }
            this.ZoomToFigures();
        }

        /// <summary>
        /// Works out where the figures meet: leftPage (and endRange where a circle is met twice,
        /// isLocked then set), headerEnabled once there is a point; leftPage is taken first. The
        /// refusal to show when a figure lacks its point or the figures do not meet, else null.
        /// </summary>
        private string Intersect()
        {
            this.headerEnabled = false;
            this.isLocked = false;
            this.isInside = true;
            this.leftPage = default(Point2D);
            this.endRange = default(Point2D);
            int mode = this.comboBox.SelectedIndex;
            if (this.firstFigure.Shape == null || this.secondFigure.Shape == null
                || (mode == 3 && (this.firstCounterpart.Shape == null || this.detailBox.Shape == null)))
            {
                return this.texts[5];
            }
            Point2D first = this.firstFigure.Shape.Center;
            Point2D second = this.secondFigure.Shape.Center;
            Point2D a = default(Point2D), b = default(Point2D);
            int count = 0;
            if (mode == 0)
            {
                count = Geometry.CircleIntersections(first, this.FirstRadius, second, this.SecondRadius, out a, out b);
            }
            else if (mode == 1)
            {
                double sx, sy, dx, dy;
                this.Ray(second, this.urlBox, this.SecondOffset, this.toggleSource, out sx, out sy, out dx, out dy);
                double x1, y1, x2, y2;
                bool on1, on2;
                int crossings = Geometry.IntersectCircle(sx, sy, sx + dx, sy + dy, first.X, first.Y, this.FirstRadius, 0.0, 2.0 * Math.PI, false, out x1, out y1, out on1, out x2, out y2, out on2);
                // Only the crossings ahead of the ray's start count.
                for (int i = 0; i < crossings; i++)
                {
                    double x = i == 0 ? x1 : x2, y = i == 0 ? y1 : y2;
                    if ((x - sx) * dx + (y - sy) * dy >= -1e-9)
                    {
                        if (count++ == 0)
                        {
                            a = new Point2D(x, y, 0.0, false);
                        }
                        else
                        {
                            b = new Point2D(x, y, 0.0, false);
                        }
                    }
                }
            }
            else
            {
                double s1x, s1y, d1x, d1y, s2x, s2y, d2x, d2y, x, y;
                bool parallel;
                if (mode == 2)
                {
                    this.Ray(first, this.sourcePoint, this.FirstOffset, this.optionsBox, out s1x, out s1y, out d1x, out d1y);
                    this.Ray(second, this.urlBox, this.SecondOffset, this.toggleSource, out s2x, out s2y, out d2x, out d2y);
                }
                else
                {
                    this.Line(first, this.firstCounterpart.Shape.Center, this.FirstOffset, this.optionsBox, out s1x, out s1y, out d1x, out d1y);
                    this.Line(second, this.detailBox.Shape.Center, this.SecondOffset, this.toggleSource, out s2x, out s2y, out d2x, out d2y);
                }
                if (Geometry.TryIntersectLines(s1x, s1y, s1x + d1x, s1y + d1y, s2x, s2y, s2x + d2x, s2y + d2y, out x, out y, out parallel)
                    && (mode == 3 || ((x - s1x) * d1x + (y - s1y) * d1y >= -1e-9 && (x - s2x) * d2x + (y - s2y) * d2y >= -1e-9)))
                {
                    a = new Point2D(x, y, 0.0, false);
                    count = 1;
                }
            }
            if (count == 0)
            {
                return this.texts[4];
            }
            this.leftPage = a;
            this.endRange = b;
            this.headerEnabled = true;
            this.isLocked = count == 2;
            return null;
        }

        // A ray as the map draws it: from the point moved by the offset a quarter turn clockwise
        // of its direction (the other way with the side box checked), along the angle typed.
        private void Ray(Point2D start, AngleIndicator angleBox, double offset, Axis side, out double x, out double y, out double dx, out double dy)
        {
            double angle = Geometry.ToRadians(angleBox.Angle);
            if (((ICheckable)side).Checked)
            {
                offset = -offset;
            }
            dx = Math.Cos(angle);
            dy = Math.Sin(angle);
            x = start.X + Math.Cos(angle - Math.PI / 2.0) * offset;
            y = start.Y + Math.Sin(angle - Math.PI / 2.0) * offset;
        }

        // A line through two points as the map draws it: moved by the offset to the right of its
        // direction (to the left with the side box checked).
        private void Line(Point2D start, Point2D end, double offset, Axis side, out double x, out double y, out double dx, out double dy)
        {
            if (((ICheckable)side).Checked)
            {
                offset = -offset;
            }
            double nx, ny, length;
            Geometry.GetCircleAngles(start, end, out dx, out dy, out nx, out ny, out length);
            x = start.X - nx * offset;
            y = start.Y - ny * offset;
        }

        /// <summary>Shows the points picked, the circles round them and the point found.</summary>
        private void ZoomToFigures()
        {
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            CurveSeries[] figures = { this.firstFigure, this.firstCounterpart, this.secondFigure, this.detailBox };
            double[] radii = { this.comboBox.SelectedIndex <= 1 ? this.FirstRadius : 0.0, 0.0, this.comboBox.SelectedIndex == 0 ? this.SecondRadius : 0.0, 0.0 };
            for (int i = 0; i < figures.Length; i++)
            {
                if (figures[i].Shape != null)
                {
                    Point2D p = figures[i].Shape.Center;
                    minX = Math.Min(minX, p.X - radii[i]);
                    minY = Math.Min(minY, p.Y - radii[i]);
                    maxX = Math.Max(maxX, p.X + radii[i]);
                    maxY = Math.Max(maxY, p.Y + radii[i]);
                }
            }
            if (this.tabControl.SelectedIndex == 2 && this.headerEnabled)
            {
                foreach (Point2D p in new[] { this.leftPage, this.isLocked ? this.endRange : this.leftPage })
                {
                    minX = Math.Min(minX, p.X);
                    minY = Math.Min(minY, p.Y);
                    maxX = Math.Max(maxX, p.X);
                    maxY = Math.Max(maxY, p.Y);
                }
            }
            if (minX <= maxX)
            {
                this.host.ZoomToExtent(minX, minY, 0.0, maxX, maxY, 0.0, true, true);
            }
            else
            {
                this.host.Redraw();
            }
        }
    }
}
