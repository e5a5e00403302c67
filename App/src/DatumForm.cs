/*
 * Shows a small preview of an angular view window. Two angle editors set a horizontal and a
 * vertical direction, and a picture control plots four fixed sample points that fall inside a
 * window π/3 wide and π/4 tall around those directions. Leaving either editor triggers a redraw,
 * and the picture control calls DrawPict to paint the points.
 */
namespace App
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public sealed class DatumForm : ScreenBase
    {
        private GroupPanel settingsForm1;
        private CaptionLabel Label1;
        private AngleIndicator EditNumberFormat1;
        private CaptionLabel Label2;
        private AngleIndicator EditNumberFormat2;
        private ItemListView picInfo;
        private DocumentModel document;

        public DatumForm()
        {
            document = NavigationForm.Current.Workspace.Session;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.BackColor = ScreenBase.DefaultBackground;
            Rectangle R = base.ContentArea;
            this.settingsForm1 = new GroupPanel();
            this.settingsForm1.Location = new Point(2 * DisplayMetrics.Factor, R.Top + 2 * DisplayMetrics.Factor);
            this.settingsForm1.Size = new Size(R.Width - 4 * DisplayMetrics.Factor, 70 * DisplayMetrics.Factor);
            this.settingsForm1.LineThickness(35 * DisplayMetrics.Factor);
            R = this.settingsForm1.ClientRectangle;
            Label1 = new CaptionLabel(true);
            Label1.Location = new Point(6 * DisplayMetrics.Factor, 10 * DisplayMetrics.Factor);
            Label1.Size = new Size(114 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            Label1.Text = Strings.Get(11965);
            EditNumberFormat1 = new AngleIndicator();
            EditNumberFormat1.Location = new Point(120 * DisplayMetrics.Factor, 6 * DisplayMetrics.Factor);
            EditNumberFormat1.Size = new Size(R.Width - 126 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            EditNumberFormat1.Value = 0;
            EditNumberFormat1.Mode = EditMode.Horizontal;
            EditNumberFormat1.AngleFormat = document.Units.AngleFormat;
            EditNumberFormat1.Decimals = (int)document.Display.AngleDecimals;
            EditNumberFormat1.LostFocus += new EventHandler(EditNumberFormat1_LostFocus);

            Label2 = new CaptionLabel(true);
            Label2.Location = new Point(6 * DisplayMetrics.Factor, 44 * DisplayMetrics.Factor);
            Label2.Size = new Size(114 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
            Label2.Text = Strings.Get(11996);
            EditNumberFormat2 = new AngleIndicator();
            EditNumberFormat2.Location = new Point(120 * DisplayMetrics.Factor, 40 * DisplayMetrics.Factor);
            EditNumberFormat2.Size = new Size(R.Width - 126 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
            EditNumberFormat2.Value = Math.PI / 2;
            EditNumberFormat2.Mode = EditMode.Vertical;
            EditNumberFormat2.AngleFormat = document.Units.AngleFormat;
            EditNumberFormat2.Decimals = (int)document.Display.AngleDecimals;
            EditNumberFormat2.LostFocus += new EventHandler(EditNumberFormat2_LostFocus);

            this.settingsForm1.Controls.Add(Label1);
            this.settingsForm1.Controls.Add(EditNumberFormat1);
            this.settingsForm1.Controls.Add(Label2);
            this.settingsForm1.Controls.Add(EditNumberFormat2);

            picInfo = new ItemListView(OptionLimit.None, PlotUnit.Meter);
            picInfo.AutoHide = false;
            picInfo.Location = new Point(DisplayMetrics.Factor, settingsForm1.Bottom + 4 * DisplayMetrics.Factor);
            picInfo.Size = new Size(R.Width - 2 * DisplayMetrics.Factor, 150 * DisplayMetrics.Factor);
            picInfo.PictInputRedraw += new CallbackQueue(DrawPict);
            picInfo.directionHorizontal += new IndexProvider(GetDirHoriz);
            picInfo.directionVertical += new IndexProvider(GetDirVert);
            picInfo.MouseByTouch = false;
            picInfo.SetPictDefaultValues(0, 0, 10, 10);

            this.Controls.Add(this.settingsForm1);
            this.Controls.Add(picInfo);
            this.ResumeLayout();
        }

        private void EditNumberFormat2_LostFocus(object sender, EventArgs e)
        {
            picInfo.Redraw();
        }

        private void EditNumberFormat1_LostFocus(object sender, EventArgs e)
        {
            picInfo.Redraw();
        }

        /// <summary>
        /// Both direction providers always report 0.
        /// </summary>
        private void GetDirHoriz(out int dir)
        {
            dir = 0;
        }

        private void GetDirVert(out int dir)
        {
            dir = 0;
        }

        /// <summary>
        /// Keeps a point only if its azimuth lies within π/6 of the horizontal editor's value and
        /// its zenith angle lies within π/8 of the vertical one, both tested after wrapping by
        /// NormalizeAngle. X grows from 0 at azimuth value plus π/6, since dist is that edge minus
        /// the azimuth. Y grows from 0 at zenith value minus π/8. With the default vertical value
        /// π/2, zeniths from 3π/8 to 5π/8 are kept, and each kept offset is scaled across the
        /// control's client area.
        /// </summary>
        private void DrawPict()
        {
            double dAngStep = Math.PI / 3;
            double dAngleMax = Math.PI / 4;
            double dAngleMin = EditNumberFormat1.Value + dAngStep / 2;
            double dAngleMax2 = EditNumberFormat2.Value - dAngleMax / 2;
            double dist;
            double a;
            Point2D PointHoriz = new Point2D(0, 0, 1.6, true);
            Point2D[] PointVert = new Point2D[4];
            PointVert[0] = new Point2D(1, 5, 0, true);
            PointVert[1] = new Point2D(1, 10, 0, true);
            PointVert[2] = new Point2D(-1, 5, 0, true);
            PointVert[3] = new Point2D(-1, 10, 0, true);

            int i = 0;
            foreach (Point2D Point in PointVert)
            {
                Point2D P = Point;
                double deltaX;
                double deltaY;
                double deltaZ;
                double slopeDist;
                double horizDist;
                // Counted before the window test, so labels stay 1 to 4 by array position even
                // when points are skipped.
                i++;
                Geometry.GetCircleAngles(PointHoriz, P, out deltaX, out deltaY, out deltaZ, out slopeDist, out horizDist);
                double az = Geometry.ComputeAngle(deltaX, deltaY);
                dist = Geometry.NormalizeAngle(dAngleMin - az, ExponentKind.FullCircle);
                double dAngle2Test = P.Z.Value + 0 - PointHoriz.Z.Value - 0;
                dAngle2Test = Math.PI / 2 - Math.Atan2(dAngle2Test, horizDist);
                a = Geometry.NormalizeAngle(dAngle2Test - dAngleMax2, ExponentKind.FullCircle);
                if (dist >= 0 && dist <= dAngStep && a >= 0 && a <= dAngleMax)
                {
                    int X = (int)((dist / dAngStep) * picInfo.ClientRectangle.Width);
                    int Y = (int)((a / dAngleMax) * picInfo.ClientRectangle.Height);
                    double pictX;
                    double pictY;
                    double pictZ;
                    picInfo.ToPictCoord(X, Y, out pictX, out pictY, out pictZ);
                    short retVal = 0;
                    bool d = picInfo.PictDrawUserPoint(pictX, pictY, pictZ, Strings.Get(189) + i, "", default(Measurement), 0, -1, -1,
                        1, UpdateMode.None, DrawMode.Normal, false, ref retVal);
                }
            }
        }
    }
}
