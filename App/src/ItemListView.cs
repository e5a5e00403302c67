using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using App.Resources;

namespace App
{
    /// <summary>
    /// The map and plot view the screens draw into. Map coordinates are metres, X east and Y north
    /// (Y grows downward with PlotUnit.Inverted, and an axis turns round when its direction callback
    /// answers a negative number); the view keeps the map point at its centre and a scale in pixels
    /// per metre, which ZoomTo, the mouse wheel and dragging change.
    /// The picture is made again on every paint: the grid, then the paint callbacks (FocusRequested,
    /// PaintLines, SelectionRendering, PaintPoints, PictInputRedraw, DataChanged, LayoutInvalidated,
    /// InputRequested, ViewRefreshed, OnSend), in which the screens and the drawing's records call
    /// DrawLine, DrawArc, DrawPoint, DrawText..., then what was drawn outside a paint (kept until
    /// Clear or ClearTemporaryGraphics), what the position callbacks drew (RefreshPoints,
    /// SeriesChanged, RunRequested, OnRefresh, raised on each new position), and the markers.
    /// Colours are indices into the 256-colour palette Colors; white (6) and a negative index draw
    /// in ForeColor (a negative fill fills nothing).
    /// </summary>
    public partial class ItemListView : Control
    {
        /// <summary>The palette as ARGB values, laid out as the palette dialog shows it: the basic
        /// colours 0 to 8 (red, yellow, green, cyan, blue, magenta, white, grey, light grey), 24 hues
        /// in steps of 15 degrees from 9 to 248, ten shades each (even rows full, odd rows pale, each
        /// pair darker than the last), the greys 249 to 254, and black at 255.</summary>
        public static readonly uint[] Colors = new uint[256];

        /// <summary>The same palette as 0x00BBGGRR values.</summary>
        public static readonly uint[] CustomColors = new uint[256];

        static ItemListView()
        {
            int[] basic = { 0xFF0000, 0xFFFF00, 0x00FF00, 0x00FFFF, 0x0000FF, 0xFF00FF, 0xFFFFFF, 0x808080, 0xC0C0C0 };
            double[] values = { 1.0, 0.8, 0.6, 0.5, 0.3 };
            double[] greys = { 0.2, 0.31, 0.41, 0.51, 0.75, 1.0 };
            for (int i = 0; i < 256; i++)
            {
                int rgb;
                if (i < 9)
                {
                    rgb = basic[i];
                }
                else if (i < 249)
                {
                    int row = (i - 9) % 10;
                    rgb = FromHsv((i - 9) / 10 * 15.0, row % 2 == 0 ? 1.0 : 0.5, values[row / 2]);
                }
                else if (i < 255)
                {
                    int grey = (int)Math.Round(greys[i - 249] * 255.0);
                    rgb = grey << 16 | grey << 8 | grey;
                }
                else
                {
                    rgb = 0;
                }
                Colors[i] = 0xFF000000u | (uint)rgb;
                CustomColors[i] = (uint)((rgb & 0xFF) << 16 | rgb & 0xFF00 | rgb >> 16 & 0xFF);
            }
        }

        private static int FromHsv(double hue, double saturation, double value)
        {
            double chroma = value * saturation;
            double second = chroma * (1.0 - Math.Abs(hue / 60.0 % 2.0 - 1.0));
            double[] rgb;
            switch ((int)(hue / 60.0) % 6)
            {
                case 0: rgb = new[] { chroma, second, 0.0 }; break;
                case 1: rgb = new[] { second, chroma, 0.0 }; break;
                case 2: rgb = new[] { 0.0, chroma, second }; break;
                case 3: rgb = new[] { 0.0, second, chroma }; break;
                case 4: rgb = new[] { second, 0.0, chroma }; break;
                default: rgb = new[] { chroma, 0.0, second }; break;
            }
            int result = 0;
            foreach (double part in rgb)
            {
                result = result << 8 | (int)Math.Round((part + value - chroma) * 255.0);
            }
            return result;
        }

        /// <summary>The palette index of a colour: the entry that holds it, or with nearest the
        /// closest entry; -1 (the default colour) when no entry holds it and nearest is false.</summary>
        public static short CreateStyle(Color color, bool nearest)
        {
            int best = -1;
            long bestDistance = long.MaxValue;
            for (int i = 0; i < Colors.Length; i++)
            {
                Color entry = Color.FromArgb((int)Colors[i]);
                long red = entry.R - color.R, green = entry.G - color.G, blue = entry.B - color.B;
                long distance = red * red + green * green + blue * blue;
                if (distance < bestDistance)
                {
                    best = i;
                    bestDistance = distance;
                }
            }
            return (short)(bestDistance == 0 || nearest ? best : -1);
        }

        public static short CreateTint(Color color, bool nearest) { return CreateStyle(color, nearest); }

        private enum ShapeKind { Line, Arc, Point, Vertex, Text, Polyline, Polygon }

        /// <summary>One drawing call, in map coordinates.</summary>
        private sealed class Shape
        {
            public ShapeKind Kind;
            public double[] Points;
            public double Radius, Start, End, Angle;
            public bool Clockwise, Dashed, Centered, Framed;
            public string Text = "";
            public short Size, Color = -1, Fill = -1, Style, Width = 1;
            public float LineScale = 1f;
            public UpdateMode Mode;
            public DrawMode Symbol;
        }

        private PlotUnit unit;
        private double centerX, centerY, scale = 1.0;
        private ListViewMode viewMode;
        private Bitmap buffer;
        private Graphics canvas;
        private IntPtr hdc;
        private bool rendering, boundsOnly, hasBounds, attached = true, inPositionUpdate;
        private double minX, minY, maxX, maxY;
        private int drawnCount;
        private readonly List<Shape> temporary = new List<Shape>();
        private readonly List<Shape> positionShapes = new List<Shape>();
        private readonly List<Shape> penLines = new List<Shape>();
        private bool penOnly;
        private readonly List<double[]> items = new List<double[]>();
        private int selectedIndex = -1;
        private readonly Dictionary<int, Font> fonts = new Dictionary<int, Font>();

        private bool hasPosition, hasTarget;
        private double positionX, positionY, heading, targetX, targetY, targetRadius;
        private bool markerShown, highlightShown;
        private Emphasis markerEmphasis, highlightEmphasis;
        private double markerX, markerY, highlightX, highlightY;
        private int markerSize, highlightSize;

        private bool waiting, tapPending, pickCancelled;
        private double tapX, tapY;
        private bool mouseDown, dragging;
        private Point downPoint;
        private double downCenterX, downCenterY;

        /// <summary>A view over no data limit (the limit is the screens' own) that places its Y axis
        /// by unit.</summary>
        /// <summary>A view whose limit is a number (a screen's unit setting).</summary>
        public ItemListView(int limit, PlotUnit unit) : this((OptionLimit)limit, unit)
        {
        }

        public ItemListView(OptionLimit limit, PlotUnit unit)
        {
            this.unit = unit;
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.Opaque | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = System.Drawing.Color.White;
            ForeColor = System.Drawing.Color.Black;
            ShowHeader = true;
            ShowGrid = true;
            AllowPan = true;
            AsyncRepaint = true;
            PositionEnabled = true;
            Step = 50;
        }

        // Paint callbacks, raised on every paint.
        public event CallbackQueue FocusRequested, PaintLines, SelectionRendering, PaintPoints, PictInputRedraw, DataChanged, LayoutInvalidated, InputRequested, ViewRefreshed, OnSend;
        // Position callbacks, raised on every new position (UpdatePosition).
        public event CallbackQueue RefreshPoints, SeriesChanged, RunRequested, OnRefresh;
        /// <summary>Raised by Clear, which drops what the position callbacks drew.</summary>
        public event CallbackQueue RefreshCancelled;
        /// <summary>Raised when a drag that moved the map ends, after Scrolled.</summary>
        public event CallbackQueue OnReset;
        // Item and value notices the screens subscribe to; the map itself has no rows to add, move,
        // edit or check, so it raises none of these.
        public event CallbackQueue ValueChanged, OnValueChanged, ItemAdded, ItemRemoved, ItemUpdated, ItemInserted, ItemDeleted, ItemEdited, ItemMoved, ItemChecked, TextChangedOnCalibration, ChangeImageText, ChangeImage, ImageDeleted;

        /// <summary>Asked for the direction of the horizontal and vertical axis: a negative answer
        /// turns the axis round.</summary>
        public event IndexProvider directionHorizontal, directionVertical;
        // Numbers the screens offer the view (indexes, lengths, sizes); the map asks for none.
        public event IndexProvider IndexRequested, CurrentIndexRequested, PreviousIndexRequested, LengthRequested, OnScreenSize, OnControlSize, IndexChanging, IndexChanged, ItemPressed, ItemReleased, RowTapped, RowHeld;

        /// <summary>A tap at a map position (not while a tap is awaited), under both names the
        /// screens listen by.</summary>
        public event ItemChangedHandler RangeChecking;
        public event ItemChangedHandler ItemChanged;

        /// <summary>A tap or double tap chose another point: the items of the view are the points
        /// drawn into it, numbered in drawing order.</summary>
        public event SelectionChangedHandler SelectionChanged, OnSelectionChanged;
        /// <summary>A tap on a point.</summary>
        public event ItemEventHandler ItemClicked, ItemTapped, PointSelected;
        /// <summary>A double tap on a point.</summary>
        public event ItemEventHandler ItemOpened;
        public event ItemEventHandler ObjectSelected, DataSelected;

        /// <summary>Raised by Release (and its other names).</summary>
        public event ClosedHandler ListClosed, Closed;

        /// <summary>Raised after Redraw (and its other names).</summary>
        public event EventHandler Refreshed, ListRefreshed;
        /// <summary>Raised by Clear.</summary>
        public event EventHandler ListCleared;
        /// <summary>A drag moved the map.</summary>
        public event EventHandler Scrolled;
        public event EventHandler ItemClick, ItemActivated, ItemDoubleClick, SecondaryDoubleClick;
        /// <summary>The view's size changed.</summary>
        public event EventHandler LayoutChanged;
        /// <summary>The view's window was made or destroyed.</summary>
        public event EventHandler OnCreating, OnDestroying;
        public event EventHandler ScrolledToEnd, EditRequested, DeleteRequested, ContentChanged, SplitMoved, ImageOpened, RequestControls, RequestButtonImages, RequestDetails, AfterControlsCreate;

        /// <summary>Details labels the points with their names; Compact leaves the names out;
        /// SelectNone takes no selection from taps.</summary>
        public ListViewMode ViewMode { get { return viewMode; } set { viewMode = value; Invalidate(); } }
        public ListViewMode Mode { get { return ViewMode; } set { ViewMode = value; } }
        public ListViewMode LayoutMode { get { return ViewMode; } set { ViewMode = value; } }
        public ListViewMode CurrentMode { get { return ViewMode; } set { ViewMode = value; } }

        /// <summary>Inverted puts map Y downward; every other unit upward.</summary>
        public PlotUnit Unit { get { return unit; } set { unit = value; Invalidate(); } }

        /// <summary>A scale bar along the top.</summary>
        public bool ShowHeader { get; set; }
        public bool ShowGrid { get; set; }
        /// <summary>Dragging moves the map.</summary>
        public bool AllowPan { get; set; }
        /// <summary>False: Redraw paints at once rather than at the next paint.</summary>
        public bool AsyncRepaint { get; set; }
        /// <summary>The position marker is shown.</summary>
        public bool PositionEnabled { get; set; }
        /// <summary>Each new position is put in the middle of the view.</summary>
        public bool FollowLocation { get; set; }
        /// <summary>The position marker is drawn in the highlight colour.</summary>
        public bool Highlight { get; set; }
        /// <summary>Taps are kept as picked positions (for TryGetPoint) and select nothing.</summary>
        public bool IsPicking { get; set; }
        /// <summary>The zoom step of the mouse wheel, in percent.</summary>
        public int Step { get; set; }
        public bool IsModified { get; set; }
        public string Language { get; set; }
        // Settings the screens give the view that a map has no use for: it has no scroll bars,
        // check boxes, row bands or editable rows, and takes the mouse as it comes.
        public bool ShowScrollBars { get; set; }
        public bool ShowCheckBoxes { get; set; }
        public bool MultiSelect { get; set; }

        /// <summary>The item (point drawn) a tap selected, -1 with none.</summary>
        public int SelectedIndex { get { return this.selectedIndex; } }
        public bool AlternateBackground { get; set; }
        public bool AllowEdit { get; set; }
        public bool AutoHide { get; set; }
        public bool MouseByTouch { get; set; }

        /// <summary>True while the view only gathers the extent of what is drawn (ZoomToExtent,
        /// GetExtent): the drawing calls then draw nothing.</summary>
        public bool BoundsOnly { get { return boundsOnly; } }

        // Map and screen positions

        private int XSign { get { return Ask(directionHorizontal) < 0 ? -1 : 1; } }
        private int YSign { get { return (unit == PlotUnit.Inverted ? -1 : 1) * (Ask(directionVertical) < 0 ? -1 : 1); } }

        private static int Ask(IndexProvider provider)
        {
            int value = 0;
            if (provider != null)
            {
                provider(out value);
            }
            return value;
        }

        private PointF ScreenOf(double x, double y)
        {
            Size size = ClientSize;
            return new PointF((float)(size.Width / 2.0 + XSign * (x - centerX) * scale), (float)(size.Height / 2.0 - YSign * (y - centerY) * scale));
        }

        private void MapOf(double screenX, double screenY, out double x, out double y)
        {
            Size size = ClientSize;
            x = centerX + XSign * (screenX - size.Width / 2.0) / scale;
            y = centerY - YSign * (screenY - size.Height / 2.0) / scale;
        }

        public void ToScreen(double x, double y, double z, out int screenX, out int screenY)
        {
            PointF point = ScreenOf(x, y);
            screenX = (int)Math.Round(point.X);
            screenY = (int)Math.Round(point.Y);
        }

        /// <summary>The map position under a screen pixel (z is 0).</summary>
        public void ToPictCoord(int screenX, int screenY, out double x, out double y, out double z)
        {
            MapOf(screenX, screenY, out x, out y);
            z = 0.0;
        }

        /// <summary>A distance on the screen in pixels, in metres.</summary>
        public double PixelsToUnits(int pixels) { return pixels / scale; }
        public double PixelsToWorld(int pixels) { return PixelsToUnits(pixels); }
        public double ToMapDistance(int pixels) { return PixelsToUnits(pixels); }
        public double ScaleForHeight(int pixels) { return PixelsToUnits(pixels); }

        /// <summary>A length in metres, in pixels.</summary>
        public double ToScreenLength(double length) { return length * scale; }

        /// <summary>The map area the view shows.</summary>
        public BoundingBox GetVisibleBounds()
        {
            Size size = ClientSize;
            double x1, y1, x2, y2;
            MapOf(0, 0, out x1, out y1);
            MapOf(size.Width, size.Height, out x2, out y2);
            BoundingBox bounds;
            bounds.MinX = Math.Min(x1, x2);
            bounds.MinY = Math.Min(y1, y2);
            bounds.MaxX = Math.Max(x1, x2);
            bounds.MaxY = Math.Max(y1, y2);
            return bounds;
        }

        // Zoom

        /// <summary>Shows the box whole in the middle of the view (with margin, a tenth larger);
        /// redraw repaints and raises Refreshed.</summary>
        public void ZoomTo(BoundingBox bounds, bool margin, bool redraw)
        {
            double width = bounds.MaxX - bounds.MinX, height = bounds.MaxY - bounds.MinY;
            Size size = ClientSize;
            centerX = (bounds.MinX + bounds.MaxX) / 2.0;
            centerY = (bounds.MinY + bounds.MaxY) / 2.0;
            double fit = Math.Min(width > 0.0 ? size.Width / width : double.MaxValue, height > 0.0 ? size.Height / height : double.MaxValue);
            if (fit > 0.0 && fit < double.MaxValue)
            {
                scale = margin ? fit / 1.1 : fit;
            }
            if (redraw)
            {
                Redraw();
            }
            else
            {
                Repaint();
            }
        }

        public void ZoomTo(double minX, double minY, double maxX, double maxY)
        {
            ZoomTo(Box(minX, minY, maxX, maxY), true, true);
        }

        public void DoBox(BoundingBox bounds, bool margin, bool redraw) { ZoomTo(bounds, margin, redraw); }

        /// <summary>Shows the box between two corners.</summary>
        public void ZoomToExtent(double x1, double y1, double z1, double x2, double y2, double z2, bool margin, bool redraw)
        {
            ZoomTo(Box(x1, y1, x2, y2), margin, redraw);
        }

        /// <summary>Shows everything drawn into the view.</summary>
        public void ZoomToExtent()
        {
            ZoomTo(GetExtent(), true, true);
        }

        public void ShowAll() { ZoomToExtent(); }

        /// <summary>The box round everything drawn into the view (what the paint callbacks draw, and
        /// what was drawn outside a paint), or the visible area when nothing is drawn.</summary>
        public BoundingBox GetExtent()
        {
            bool wasRendering = rendering;
            boundsOnly = rendering = true;
            hasBounds = false;
            try
            {
                RaisePaintCallbacks();
                foreach (Shape shape in temporary)
                {
                    Extend(shape);
                }
                foreach (Shape shape in positionShapes)
                {
                    Extend(shape);
                }
            }
            finally
            {
                boundsOnly = false;
                rendering = wasRendering;
            }
            return hasBounds ? Box(minX, minY, maxX, maxY) : GetVisibleBounds();
        }

        /// <summary>Adds a point to the extent gathered while BoundsOnly is set.</summary>
        public void ExtendBounds(double x, double y, double z)
        {
            if (!boundsOnly)
            {
                return;
            }
            minX = hasBounds ? Math.Min(minX, x) : x;
            minY = hasBounds ? Math.Min(minY, y) : y;
            maxX = hasBounds ? Math.Max(maxX, x) : x;
            maxY = hasBounds ? Math.Max(maxY, y) : y;
            hasBounds = true;
        }

        private static BoundingBox Box(double x1, double y1, double x2, double y2)
        {
            BoundingBox box;
            box.MinX = Math.Min(x1, x2);
            box.MinY = Math.Min(y1, y2);
            box.MaxX = Math.Max(x1, x2);
            box.MaxY = Math.Max(y1, y2);
            return box;
        }

        /// <summary>The window from (minX, minY) to (maxX, maxY), filling the view.</summary>
        public void SetPictDefaultValues(double minX, double minY, double maxX, double maxY)
        {
            ZoomTo(Box(minX, minY, maxX, maxY), false, true);
        }

        /// <summary>Puts the map point in the middle of the view, at the same scale.</summary>
        public void CenterOn(double x, double y, double z)
        {
            centerX = x;
            centerY = y;
            Redraw();
        }

        public void CenterOn(double x, double y, Measurement z) { CenterOn(x, y, z.Value); }

        /// <summary>Brings the map point into view: into the middle with center or while following
        /// the location, or with keepVisible only when it is outside the view.</summary>
        public void MoveMapTo(double x, double y, double z, bool keepVisible, bool center)
        {
            Bring(x, y, keepVisible, center);
            Redraw();
        }

        private void Bring(double x, double y, bool keepVisible, bool center)
        {
            BoundingBox visible = GetVisibleBounds();
            if (center || FollowLocation || keepVisible && !(x >= visible.MinX && x <= visible.MaxX && y >= visible.MinY && y <= visible.MaxY))
            {
                centerX = x;
                centerY = y;
            }
        }

        /// <summary>Scales the view by factor, keeping the map point under the screen point where
        /// it is.</summary>
        internal void ZoomAbout(Point screen, double factor)
        {
            double x, y;
            MapOf(screen.X, screen.Y, out x, out y);
            scale *= factor;
            Size size = ClientSize;
            centerX = x - XSign * (screen.X - size.Width / 2.0) / scale;
            centerY = y + YSign * (screen.Y - size.Height / 2.0) / scale;
            Redraw();
        }

        // Repainting

        /// <summary>Paints the view again (at once without AsyncRepaint) and raises Refreshed and
        /// ListRefreshed. Ignored inside a paint callback.</summary>
        public void Redraw()
        {
            if (rendering)
            {
                return;
            }
            penOnly = false;
            if (AsyncRepaint)
            {
                Invalidate();
            }
            else
            {
                Refresh();
            }
            if (Refreshed != null)
            {
                Refreshed(this, EventArgs.Empty);
            }
            if (ListRefreshed != null)
            {
                ListRefreshed(this, EventArgs.Empty);
            }
        }

        public void RefreshView() { Redraw(); }
        public void RefreshMap() { Redraw(); }
        public void RefreshItems() { Redraw(); }
        public void UpdateView() { Redraw(); }
        public void Reload() { Redraw(); }
        public void ReloadRoutes() { Redraw(); }
        public void RedrawOverlay() { Redraw(); }
        public void ReadjustListViewWidths() { Redraw(); }

        private void Repaint()
        {
            if (!rendering)
            {
                penOnly = false;
                Invalidate();
            }
        }

        /// <summary>Starts raising the paint callbacks (again); a new view does from the start.</summary>
        public void Attach()
        {
            attached = true;
            Redraw();
        }

        /// <summary>Stops raising the paint callbacks, for a screen that is closing.</summary>
        public void Detach()
        {
            attached = false;
        }

        public void cdaf7e6ab8d91aaeff716c1b95df53924() { Attach(); }
        public void c8772d36dc5ea87e15b4e9043baf08a6a() { Detach(); }

        /// <summary>Drops what was drawn outside a paint and what the position callbacks drew.</summary>
        public void Clear()
        {
            temporary.Clear();
            positionShapes.Clear();
            if (ListCleared != null)
            {
                ListCleared(this, EventArgs.Empty);
            }
            if (RefreshCancelled != null)
            {
                RefreshCancelled();
            }
            Repaint();
        }

        public void ClearDrawing() { Clear(); }

        /// <summary>Drops what was drawn outside a paint.</summary>
        public void ClearTemporaryGraphics()
        {
            temporary.Clear();
            Repaint();
        }

        public void ClearOverlay() { ClearTemporaryGraphics(); }

        /// <summary>Frees the paint buffer and the kept drawing, ends a wait for a tap and raises
        /// ListClosed and Closed.</summary>
        public void Release()
        {
            ReleaseImages();
            temporary.Clear();
            positionShapes.Clear();
            CancelEdit();
            if (ListClosed != null)
            {
                ListClosed(this, EventArgs.Empty);
            }
            if (Closed != null)
            {
                Closed(this, EventArgs.Empty);
            }
        }

        public void Cleanup() { Release(); }
        public void ReleaseResources() { Release(); }

        /// <summary>Frees the paint buffer; the next paint makes a new one.</summary>
        public void ReleaseImages()
        {
            if (buffer != null)
            {
                buffer.Dispose();
                buffer = null;
            }
        }

        public new void SetClientSizeCore(int width, int height) { base.SetClientSizeCore(width, height); }

        /// <summary>Makes the view taller by units layout units (shorter when negative).</summary>
        public void AdjustHeight(int units) { Height += units * DisplayMetrics.Factor; }
        public void AdjustLayout(int units) { AdjustHeight(units); }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Size size = ClientSize;
            if (size.Width > 0 && size.Height > 0)
            {
                if (buffer == null || buffer.Size != size)
                {
                    ReleaseImages();
                    buffer = new Bitmap(size.Width, size.Height);
                    penOnly = false;
                }
                if (!penOnly)
                {
                    penLines.Clear();
                    using (Graphics graphics = Graphics.FromImage(buffer))
                    {
                        Render(graphics);
                    }
                }
                penOnly = false;
                e.Graphics.DrawImage(buffer, 0, 0);
                canvas = e.Graphics;
                penLines.ForEach(Paint);
                canvas = null;
            }
            base.OnPaint(e);
        }

        /// <summary>Paints the whole view onto graphics.</summary>
        internal void Render(Graphics graphics)
        {
            graphics.Clear(BackColor);
            if (ShowGrid)
            {
                PaintGrid(graphics);
            }
            canvas = graphics;
            rendering = true;
            drawnCount = 0;
            items.Clear();
            try
            {
                if (attached)
                {
                    RaisePaintCallbacks();
                }
                foreach (Shape shape in temporary)
                {
                    Paint(shape);
                }
                foreach (Shape shape in positionShapes)
                {
                    Paint(shape);
                }
            }
            finally
            {
                ReleaseHdc();
                rendering = false;
                canvas = null;
            }
            PaintMarkers(graphics);
            if (ShowHeader)
            {
                PaintHeader(graphics);
            }
        }

        private void RaisePaintCallbacks()
        {
            foreach (CallbackQueue callback in new[] { FocusRequested, PaintLines, SelectionRendering, PaintPoints, PictInputRedraw, DataChanged, LayoutInvalidated, InputRequested, ViewRefreshed, OnSend })
            {
                if (callback != null)
                {
                    callback();
                }
            }
        }

        /// <summary>The device context of the picture being painted, for images drawn by a
        /// layer; none outside a paint.</summary>
        public IntPtr GetHdc()
        {
            if (canvas != null && hdc == IntPtr.Zero)
            {
                hdc = canvas.GetHdc();
            }
            return hdc;
        }

        private void ReleaseHdc()
        {
            if (hdc != IntPtr.Zero)
            {
                canvas.ReleaseHdc(hdc);
                hdc = IntPtr.Zero;
            }
        }

        /// <summary>Round lengths 1, 2 and 5 times a power of ten, the largest not above length.</summary>
        private static double RoundLength(double length)
        {
            double power = Math.Pow(10.0, Math.Floor(Math.Log10(length)));
            double mantissa = length / power;
            return (mantissa >= 5.0 ? 5.0 : mantissa >= 2.0 ? 2.0 : 1.0) * power;
        }

        private void PaintGrid(Graphics graphics)
        {
            double spacing = RoundLength(PixelsToUnits(50 * DisplayMetrics.Factor));
            BoundingBox visible = GetVisibleBounds();
            if (double.IsNaN(spacing) || double.IsInfinity(spacing) || spacing <= 0.0)
            {
                return;
            }
            using (Pen pen = new Pen(System.Drawing.Color.Gainsboro))
            {
                for (double x = Math.Ceiling(visible.MinX / spacing) * spacing; x <= visible.MaxX; x += spacing)
                {
                    float screenX = ScreenOf(x, centerY).X;
                    graphics.DrawLine(pen, screenX, 0, screenX, ClientSize.Height);
                }
                for (double y = Math.Ceiling(visible.MinY / spacing) * spacing; y <= visible.MaxY; y += spacing)
                {
                    float screenY = ScreenOf(centerX, y).Y;
                    graphics.DrawLine(pen, 0, screenY, ClientSize.Width, screenY);
                }
            }
        }

        private void PaintHeader(Graphics graphics)
        {
            int factor = DisplayMetrics.Factor;
            double length = RoundLength(PixelsToUnits(60 * factor));
            if (double.IsNaN(length) || double.IsInfinity(length) || length <= 0.0)
            {
                return;
            }
            float left = 4 * factor, top = 4 * factor, width = (float)ToScreenLength(length), tick = 3 * factor;
            using (Pen pen = new Pen(ForeColor, factor))
            using (Brush brush = new SolidBrush(ForeColor))
            {
                graphics.DrawLine(pen, left, top + tick, left + width, top + tick);
                graphics.DrawLine(pen, left, top, left, top + 2 * tick);
                graphics.DrawLine(pen, left + width, top, left + width, top + 2 * tick);
                graphics.DrawString(Geometry.FormatLength(length, 0, length >= 1.0 ? 0 : 2, true), Font, brush, left + width + tick, top);
            }
        }

        private void PaintMarkers(Graphics graphics)
        {
            int factor = DisplayMetrics.Factor;
            if (markerShown)
            {
                using (Pen pen = new Pen(EmphasisColor(markerEmphasis), 2 * factor))
                {
                    PointF point = ScreenOf(markerX, markerY);
                    graphics.DrawRectangle(pen, point.X - markerSize / 2f, point.Y - markerSize / 2f, markerSize, markerSize);
                }
            }
            if (highlightShown)
            {
                using (Pen pen = new Pen(EmphasisColor(highlightEmphasis), 2 * factor))
                {
                    PointF point = ScreenOf(highlightX, highlightY);
                    graphics.DrawEllipse(pen, point.X - highlightSize / 2f, point.Y - highlightSize / 2f, highlightSize, highlightSize);
                }
            }
            if (PositionEnabled && hasPosition)
            {
                PointF point = ScreenOf(positionX, positionY);
                System.Drawing.Color color = Highlight ? Palette(0) : Palette(4);
                float radius = 5 * factor;
                using (Pen pen = new Pen(color, factor))
                using (Brush brush = new SolidBrush(color))
                {
                    if (hasTarget)
                    {
                        PointF target = ScreenOf(targetX, targetY);
                        pen.DashStyle = DashStyle.Dash;
                        graphics.DrawLine(pen, point, target);
                        pen.DashStyle = DashStyle.Solid;
                        float around = Math.Max(radius, (float)targetRadius * factor);
                        graphics.DrawEllipse(pen, target.X - around, target.Y - around, 2 * around, 2 * around);
                    }
                    graphics.FillEllipse(brush, point.X - radius, point.Y - radius, 2 * radius, 2 * radius);
                    // The heading is a bearing, clockwise from north.
                    PointF ahead = ScreenOf(positionX + Math.Sin(heading) * PixelsToUnits(4 * (int)radius), positionY + Math.Cos(heading) * PixelsToUnits(4 * (int)radius));
                    graphics.DrawLine(pen, point, ahead);
                }
            }
        }

        // Colours

        private static System.Drawing.Color Palette(int index)
        {
            return System.Drawing.Color.FromArgb((int)Colors[index & 0xFF]);
        }

        private System.Drawing.Color ColorOf(short index, UpdateMode mode)
        {
            if (mode == UpdateMode.Selected || mode == UpdateMode.Highlight)
            {
                return Palette(0);
            }
            if (mode == UpdateMode.Erase)
            {
                return BackColor;
            }
            return index < 0 || index == 6 ? ForeColor : Palette(index);
        }

        private System.Drawing.Color EmphasisColor(Emphasis emphasis)
        {
            switch (emphasis)
            {
                case Emphasis.Invalid: return Palette(7);
                case Emphasis.OnTrack: return Palette(2);
                case Emphasis.Strong: return Palette(0);
                default: return ForeColor;
            }
        }

        // Drawing

        /// <summary>Draws a shape: inside a paint at once, while gathering the extent into it, else
        /// it is kept (with the position's shapes while the position callbacks run) and repainted
        /// at once unless mode is None or Deferred and refresh is false. Center puts it in the
        /// middle of the view. Hide draws nothing. True when the shape lies in the visible area.</summary>
        private bool Add(Shape shape, bool refresh, ref short id)
        {
            if (shape.Mode == UpdateMode.Hide)
            {
                return false;
            }
            if (boundsOnly)
            {
                Extend(shape);
                return true;
            }
            bool visible = Intersects(shape, GetVisibleBounds());
            if (rendering)
            {
                id = (short)Math.Min(short.MaxValue, drawnCount);
                Paint(shape);
                return visible;
            }
            List<Shape> kept = inPositionUpdate ? positionShapes : temporary;
            id = (short)Math.Min(short.MaxValue, kept.Count);
            kept.Add(shape);
            if (shape.Mode == UpdateMode.Center)
            {
                centerX = shape.Points[0];
                centerY = shape.Points[1];
            }
            if (refresh || shape.Mode != UpdateMode.None && shape.Mode != UpdateMode.Deferred)
            {
                Repaint();
            }
            return visible;
        }

        private bool Add(Shape shape, bool refresh)
        {
            short id = 0;
            return Add(shape, refresh, ref id);
        }

        private void Extend(Shape shape)
        {
            double reach = shape.Kind == ShapeKind.Arc ? shape.Radius : 0.0;
            for (int i = 0; i + 1 < shape.Points.Length; i += 2)
            {
                ExtendBounds(shape.Points[i] - reach, shape.Points[i + 1] - reach, 0.0);
                ExtendBounds(shape.Points[i] + reach, shape.Points[i + 1] + reach, 0.0);
            }
        }

        private static bool Intersects(Shape shape, BoundingBox box)
        {
            double reach = shape.Kind == ShapeKind.Arc ? shape.Radius : 0.0;
            double left = double.MaxValue, right = double.MinValue, bottom = double.MaxValue, top = double.MinValue;
            for (int i = 0; i + 1 < shape.Points.Length; i += 2)
            {
                left = Math.Min(left, shape.Points[i] - reach);
                right = Math.Max(right, shape.Points[i] + reach);
                bottom = Math.Min(bottom, shape.Points[i + 1] - reach);
                top = Math.Max(top, shape.Points[i + 1] + reach);
            }
            return left <= box.MaxX && right >= box.MinX && bottom <= box.MaxY && top >= box.MinY;
        }

        private Font TextFont(short size)
        {
            int pixels = Math.Max(6, size > 0 ? size : 6) * 2 * DisplayMetrics.Factor;
            Font font;
            if (!fonts.TryGetValue(pixels, out font))
            {
                font = new Font(FontFamily.GenericSansSerif, pixels, GraphicsUnit.Pixel);
                fonts[pixels] = font;
            }
            return font;
        }

        private void Paint(Shape shape)
        {
            ReleaseHdc();
            drawnCount++;
            Graphics graphics = canvas;
            int factor = DisplayMetrics.Factor;
            System.Drawing.Color color = ColorOf(shape.Color, shape.Mode);
            if (shape.Kind == ShapeKind.Point && items.Count == selectedIndex)
            {
                color = Palette(0);
            }
            using (Pen pen = new Pen(color, Math.Max(1f, shape.Width * shape.LineScale)))
            using (Brush brush = new SolidBrush(color))
            {
                pen.DashStyle = shape.Dashed || shape.Style == 1 ? DashStyle.Dash : shape.Style == 2 ? DashStyle.Dot : shape.Style > 2 ? DashStyle.DashDot : DashStyle.Solid;
                PointF[] points = new PointF[shape.Points.Length / 2];
                for (int i = 0; i < points.Length; i++)
                {
                    points[i] = ScreenOf(shape.Points[2 * i], shape.Points[2 * i + 1]);
                }
                float size = (shape.Size > 0 ? shape.Size : 6) * factor;
                switch (shape.Kind)
                {
                    case ShapeKind.Line:
                    case ShapeKind.Polyline:
                    case ShapeKind.Polygon:
                        if (points.Length > 1)
                        {
                            if (shape.Kind == ShapeKind.Polygon && points.Length > 2)
                            {
                                graphics.DrawPolygon(pen, points);
                            }
                            else
                            {
                                graphics.DrawLines(pen, points);
                            }
                        }
                        if (shape.Kind != ShapeKind.Line)
                        {
                            foreach (PointF point in points)
                            {
                                graphics.FillRectangle(brush, point.X - size / 4f, point.Y - size / 4f, size / 2f, size / 2f);
                            }
                        }
                        break;
                    case ShapeKind.Arc:
                        graphics.DrawLines(pen, ArcPoints(shape));
                        break;
                    case ShapeKind.Vertex:
                        graphics.FillRectangle(brush, points[0].X - factor, points[0].Y - factor, 2 * factor, 2 * factor);
                        break;
                    case ShapeKind.Point:
                        PaintSymbol(graphics, shape, points[0], size, pen, brush);
                        items.Add(shape.Points);
                        break;
                    case ShapeKind.Text:
                        PaintText(graphics, shape, points[0], brush);
                        break;
                }
            }
        }

        /// <summary>The arc as a line through points a few pixels apart, stepping from Start to
        /// End in its direction (angles counterclockwise from east); a full circle when both are
        /// equal.</summary>
        private PointF[] ArcPoints(Shape shape)
        {
            double start = shape.Start, end = shape.End;
            Geometry.NormalizeAngles(shape.Clockwise, ref start, ref end);
            double sweep = end - start;
            if (sweep == 0.0)
            {
                sweep = shape.Clockwise ? -2.0 * Math.PI : 2.0 * Math.PI;
            }
            int steps = (int)Math.Max(8, Math.Min(720, Math.Abs(sweep) * ToScreenLength(shape.Radius) / 3.0));
            PointF[] points = new PointF[steps + 1];
            for (int i = 0; i <= steps; i++)
            {
                double angle = start + sweep * i / steps;
                points[i] = ScreenOf(shape.Points[0] + shape.Radius * Math.Cos(angle), shape.Points[1] + shape.Radius * Math.Sin(angle));
            }
            return points;
        }

        private void PaintSymbol(Graphics graphics, Shape shape, PointF at, float size, Pen pen, Brush brush)
        {
            float half = size / 2f;
            RectangleF box = new RectangleF(at.X - half, at.Y - half, size, size);
            PointF[] triangle = { new PointF(at.X, at.Y - half), new PointF(at.X + half, at.Y + half), new PointF(at.X - half, at.Y + half) };
            if (shape.Fill >= 0)
            {
                using (Brush fill = new SolidBrush(ColorOf(shape.Fill, UpdateMode.Normal)))
                {
                    if (shape.Symbol == DrawMode.Station || shape.Symbol == DrawMode.Reference || shape.Symbol == DrawMode.Arrow)
                    {
                        graphics.FillPolygon(fill, triangle);
                    }
                    else if (shape.Symbol == DrawMode.New)
                    {
                        graphics.FillRectangle(fill, box);
                    }
                    else
                    {
                        graphics.FillEllipse(fill, box);
                    }
                }
            }
            switch (shape.Symbol)
            {
                case DrawMode.Marker:
                case DrawMode.Current:
                    graphics.FillEllipse(brush, box);
                    break;
                case DrawMode.Station:
                case DrawMode.Reference:
                    graphics.DrawPolygon(pen, triangle);
                    break;
                case DrawMode.Arrow:
                    graphics.FillPolygon(brush, triangle);
                    break;
                case DrawMode.New:
                    graphics.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
                    break;
                default:
                    graphics.DrawEllipse(pen, box);
                    graphics.DrawLine(pen, at.X - half, at.Y, at.X + half, at.Y);
                    graphics.DrawLine(pen, at.X, at.Y - half, at.X, at.Y + half);
                    break;
            }
            string label = shape.Text;
            if (viewMode != ListViewMode.Compact && label.Length > 0)
            {
                graphics.DrawString(label, Font, brush, at.X + half + 1, at.Y - half);
            }
        }

        private void PaintText(Graphics graphics, Shape shape, PointF at, Brush brush)
        {
            Font font = TextFont(shape.Size);
            SizeF extent = graphics.MeasureString(shape.Text, font);
            GraphicsState state = graphics.Save();
            graphics.TranslateTransform(at.X, at.Y);
            // The angle runs counterclockwise on the map; on the screen that is against the
            // rotation's sense unless one axis is turned round.
            graphics.RotateTransform((float)(-shape.Angle * 180.0 / Math.PI) * XSign * YSign);
            PointF corner = shape.Centered ? new PointF(-extent.Width / 2f, -extent.Height / 2f) : new PointF(0f, -extent.Height);
            if (shape.Fill >= 0)
            {
                using (Brush fill = new SolidBrush(ColorOf(shape.Fill, UpdateMode.Normal)))
                {
                    graphics.FillRectangle(fill, corner.X, corner.Y, extent.Width, extent.Height);
                }
            }
            if (shape.Framed)
            {
                using (Pen pen = new Pen(((SolidBrush)brush).Color))
                {
                    graphics.DrawRectangle(pen, corner.X, corner.Y, extent.Width, extent.Height);
                }
            }
            graphics.DrawString(shape.Text, font, brush, corner);
            graphics.Restore(state);
        }

        private static Shape Line(double x1, double y1, double x2, double y2, short color, short style, short width, float lineScale, UpdateMode mode)
        {
            return new Shape { Kind = ShapeKind.Line, Points = new[] { x1, y1, x2, y2 }, Color = color, Style = style, Width = width, LineScale = lineScale, Mode = mode };
        }

        /// <summary>A line from (x1, y1) to (x2, y2) in colour, line style (0 solid, 1 dashed, 2
        /// dotted, others dash-dot) and width times lineScale pixels.</summary>
        public bool DrawLine(double x1, double y1, double z1, double x2, double y2, double z2, short color, short style, short width, float lineScale, UpdateMode mode)
        {
            return Add(Line(x1, y1, x2, y2, color, style, width, lineScale, mode), false);
        }

        /// <summary>A line of the inverting pen the heading lines are drawn with: shown over the
        /// picture without making it again, taken off when drawn again or when the picture is made
        /// again (the screens then draw it anew).</summary>
        public bool DrawLine(double x1, double y1, double x2, double y2, short color, short width, PenStyle pen)
        {
            Shape line = Line(x1, y1, x2, y2, color, 0, width, 1f, UpdateMode.Normal);
            if (rendering || boundsOnly)
            {
                return Add(line, false);
            }
            int drawn = penLines.FindIndex(s => s.Color == color && s.Width == width && s.Points[0] == x1 && s.Points[1] == y1 && s.Points[2] == x2 && s.Points[3] == y2);
            if (drawn >= 0)
            {
                penLines.RemoveAt(drawn);
            }
            else
            {
                penLines.Add(line);
            }
            penOnly = true;
            Invalidate();
            return true;
        }

        public bool DrawLine(double x1, double y1, double z1, double x2, double y2, double z2, short color, short width)
        {
            return Add(Line(x1, y1, x2, y2, color, 0, width, 1f, UpdateMode.Normal), false);
        }

        /// <summary>A line in the default colour, width pixels wide; with refresh it is shown at
        /// once.</summary>
        public bool DrawLine(double x1, double y1, double z1, double x2, double y2, float width, bool refresh, bool dashed)
        {
            Shape line = Line(x1, y1, x2, y2, -1, 0, 1, width, UpdateMode.Deferred);
            line.Dashed = dashed;
            return Add(line, refresh);
        }

        /// <summary>A construction line: always dashed.</summary>
        public bool DrawGuideLine(double x1, double y1, double z1, double x2, double y2, double z2, short color, short style, short width, float lineScale, UpdateMode mode)
        {
            Shape line = Line(x1, y1, x2, y2, color, style, width, lineScale, mode);
            line.Dashed = true;
            return Add(line, false);
        }

        public bool AddTempLine(double x1, double y1, double z1, double x2, double y2, double z2, short color, short style, short width, float lineScale, UpdateMode mode)
        {
            return DrawLine(x1, y1, z1, x2, y2, z2, color, style, width, lineScale, mode);
        }

        /// <summary>An arc round (x, y) from startAngle to endAngle (radians, counterclockwise from
        /// east), turning counterclockwise or not, as the drawing's arcs give it (a vertical curve
        /// passes !IsClockwise); equal angles draw the whole circle.</summary>
        public bool DrawArc(double x, double y, double z, double radius, double startAngle, double endAngle, bool counterclockwise, short color, short style, short width, float lineScale, UpdateMode mode)
        {
            return Add(new Shape { Kind = ShapeKind.Arc, Points = new[] { x, y }, Radius = radius, Start = startAngle, End = endAngle, Clockwise = !counterclockwise, Color = color, Style = style, Width = width, LineScale = lineScale, Mode = mode }, false);
        }

        public bool DrawEllipse(double x, double y, double z, double radius, double startAngle, double endAngle, bool clockwise, short color, short style, short width, float lineScale, UpdateMode mode)
        {
            return DrawArc(x, y, z, radius, startAngle, endAngle, clockwise, color, style, width, lineScale, mode);
        }

        public bool DrawCircle(double x, double y, double z, double radius, short color, short style, short width, float lineScale, UpdateMode mode)
        {
            return DrawArc(x, y, z, radius, 0.0, 0.0, false, color, style, width, lineScale, mode);
        }

        public bool AddCircle(double x, double y, double z, double radius, short color, short style, short width, float lineScale, UpdateMode mode)
        {
            return DrawCircle(x, y, z, radius, color, style, width, lineScale, mode);
        }

        /// <summary>A point: its symbol (drawMode) size layout units wide in colour, filled with
        /// fill where that is not negative, and its name (and code) beside it. The points drawn are
        /// the view's items, which taps select. id gets the shape's number.</summary>
        public bool DrawPoint(double x, double y, double z, string name, string code, Measurement height, short size, short color, short fill, short width, UpdateMode mode, DrawMode drawMode, bool refresh, ref short id)
        {
            string label = (name ?? "") + (string.IsNullOrEmpty(code) ? "" : " " + code);
            return Add(new Shape { Kind = ShapeKind.Point, Points = new[] { x, y }, Text = label, Size = size, Color = color, Fill = fill, Width = width, Mode = mode, Symbol = drawMode }, refresh, ref id);
        }

        public bool AddPoint(double x, double y, double z, string name, string code, Measurement height, short size, short color, short fill, short width, UpdateMode mode, DrawMode drawMode, bool refresh, ref short id)
        {
            return DrawPoint(x, y, z, name, code, height, size, color, fill, width, mode, drawMode, refresh, ref id);
        }

        public bool AddPointRow(double x, double y, double z, string name, string code, Measurement height, short size, short color, short fill, short width, UpdateMode mode, DrawMode drawMode, bool refresh, ref short id)
        {
            return DrawPoint(x, y, z, name, code, height, size, color, fill, width, mode, drawMode, refresh, ref id);
        }

        public bool AddPointRecords(double x, double y, double z, string name, string code, Measurement height, short size, short color, short fill, short width, UpdateMode mode, DrawMode drawMode, bool refresh, ref short id)
        {
            return DrawPoint(x, y, z, name, code, height, size, color, fill, width, mode, drawMode, refresh, ref id);
        }

        public bool AddMarker(double x, double y, double z, string name, string code, Measurement height, short size, short color, short fill, short width, UpdateMode mode, DrawMode drawMode, bool refresh, ref short id)
        {
            return DrawPoint(x, y, z, name, code, height, size, color, fill, width, mode, drawMode, refresh, ref id);
        }

        public bool DrawSymbol(double x, double y, double z, string name, string code, Measurement height, short size, short color, short fill, short width, UpdateMode mode, DrawMode drawMode, bool refresh, ref short id)
        {
            return DrawPoint(x, y, z, name, code, height, size, color, fill, width, mode, drawMode, refresh, ref id);
        }

        public bool PictDrawUserPoint(double x, double y, double z, string name, string code, Measurement height, short size, short color, short fill, short width, UpdateMode mode, DrawMode drawMode, bool refresh, ref short id)
        {
            return DrawPoint(x, y, z, name, code, height, size, color, fill, width, mode, drawMode, refresh, ref id);
        }

        /// <summary>A text turned by angle (radians, counterclockwise), its bottom left at the map
        /// point, size layout units high, on a box in fill where that is not negative.</summary>
        public bool DrawText(double x, double y, double angle, string text, string code, Measurement style, short size, short color, short fill, short width, UpdateMode mode, FillMode fillMode, bool refresh, ref short id)
        {
            return Add(new Shape { Kind = ShapeKind.Text, Points = new[] { x, y }, Angle = angle, Text = text ?? "", Size = size, Color = color, Fill = fill, Width = width, Mode = mode }, refresh, ref id);
        }

        /// <summary>A level text in the default colour, framed or not, centred on the map point or
        /// with its bottom left there.</summary>
        public bool DrawText(string text, double x, double y, double z, short size, bool framed, bool centered, UpdateMode mode)
        {
            return Add(new Shape { Kind = ShapeKind.Text, Points = new[] { x, y }, Text = text ?? "", Size = size, Framed = framed, Centered = centered, Mode = mode }, false);
        }

        private bool Poly(ShapeKind kind, ArrayList points, short size, short width, short color)
        {
            double[] coordinates = new double[2 * points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                Point2D point = (Point2D)points[i];
                coordinates[2 * i] = point.X;
                coordinates[2 * i + 1] = point.Y;
            }
            return coordinates.Length > 0 && Add(new Shape { Kind = kind, Points = coordinates, Size = size, Width = width, Color = color, Mode = UpdateMode.Normal }, false);
        }

        /// <summary>A closed line through the points (Point2D), each marked.</summary>
        public bool DrawPolygon(ArrayList points, short size, short width, short color) { return Poly(ShapeKind.Polygon, points, size, width, color); }

        public bool DrawPolyline(ArrayList points, short size, short width, short color) { return Poly(ShapeKind.Polyline, points, size, width, color); }

        /// <summary>A small square on a vertex of what was just drawn.</summary>
        public void MarkPosition(double x, double y, double z)
        {
            Add(new Shape { Kind = ShapeKind.Vertex, Points = new[] { x, y }, Mode = UpdateMode.Deferred }, false);
        }

        public void MarkPoint(double x, double y, double z) { MarkPosition(x, y, z); }
        public void DrawMarker(double x, double y, double z) { MarkPosition(x, y, z); }

        // Markers and the position

        /// <summary>A square size pixels wide round the map point, in the emphasis's colour, until
        /// HideMarker.</summary>
        public void ShowMarker(Emphasis emphasis, double x, double y, double z, int size)
        {
            markerShown = true;
            markerEmphasis = emphasis;
            markerX = x;
            markerY = y;
            markerSize = size * DisplayMetrics.Factor;
            Repaint();
        }

        public void DrawMarker(Emphasis emphasis, double x, double y, double z, int size) { ShowMarker(emphasis, x, y, z, size); }

        public void HideMarker()
        {
            markerShown = false;
            Repaint();
        }

        /// <summary>A circle size pixels wide round the map point, until ClearHighlight.</summary>
        public void HighlightPoint(Emphasis emphasis, double x, double y, double z, int size)
        {
            highlightShown = true;
            highlightEmphasis = emphasis;
            highlightX = x;
            highlightY = y;
            highlightSize = size * DisplayMetrics.Factor;
            Repaint();
        }

        public void ClearHighlight()
        {
            highlightShown = false;
            Repaint();
        }

        /// <summary>Shows the position (a dot with a stroke toward heading, a bearing in radians)
        /// and brings it into view as MoveMapTo does.</summary>
        public void ShowPosition(double x, double y, double heading, bool keepVisible, bool center)
        {
            hasTarget = false;
            Place(x, y, heading, keepVisible, center);
        }

        /// <summary>Shows the position with a dashed line to the target and a circle radius layout
        /// units round it.</summary>
        public void ShowPosition(double x, double y, double heading, double targetX, double targetY, double radius, bool keepVisible, bool center)
        {
            SetTarget(targetX, targetY, radius);
            Place(x, y, heading, keepVisible, center);
        }

        public void ShowPositionWithTarget(double x, double y, double heading, bool keepVisible, bool center, double targetX, double targetY)
        {
            SetTarget(targetX, targetY, 0.0);
            Place(x, y, heading, keepVisible, center);
        }

        private void SetTarget(double x, double y, double radius)
        {
            hasTarget = true;
            targetX = x;
            targetY = y;
            targetRadius = radius;
        }

        public void SetPosition(double x, double y, Measurement height)
        {
            Place(x, y, heading, false, false);
        }

        private void Place(double x, double y, double heading, bool keepVisible, bool center)
        {
            hasPosition = true;
            positionX = x;
            positionY = y;
            this.heading = heading;
            Bring(x, y, keepVisible, center);
            UpdatePosition();
        }

        /// <summary>Draws what goes with the position again: drops what the position callbacks
        /// drew last and raises them.</summary>
        public void UpdatePosition()
        {
            positionShapes.Clear();
            inPositionUpdate = true;
            try
            {
                foreach (CallbackQueue callback in new[] { RefreshPoints, SeriesChanged, RunRequested, OnRefresh })
                {
                    if (callback != null)
                    {
                        callback();
                    }
                }
            }
            finally
            {
                inPositionUpdate = false;
            }
            Repaint();
        }

        public void ClearPosition()
        {
            hasPosition = false;
            hasTarget = false;
            positionShapes.Clear();
            Repaint();
        }

        public void StopTracking() { FollowLocation = false; }

        // Taps

        /// <summary>Waits, handling the window's messages, for a tap on the map and gives its
        /// position; false when the wait ends otherwise (CancelEdit, Release, the window goes).</summary>
        public bool WaitForTap(LocationQuery query, out double x, out double y, out double z)
        {
            x = y = z = 0.0;
            waiting = true;
            pickCancelled = false;
            try
            {
                while (!tapPending && !pickCancelled && IsHandleCreated && !IsDisposed)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            }
            finally
            {
                waiting = false;
            }
            if (!tapPending)
            {
                return false;
            }
            tapPending = false;
            x = tapX;
            y = tapY;
            return true;
        }

        public bool TryGetPoint(LocationQuery query, out double x, out double y, out double z) { return WaitForTap(query, out x, out y, out z); }
        public bool TryGetLocation(LocationQuery query, out double x, out double y, out double z) { return WaitForTap(query, out x, out y, out z); }

        /// <summary>From now on taps are picked positions; an earlier tap is forgotten.</summary>
        public void BeginPick()
        {
            IsPicking = true;
            tapPending = false;
        }

        /// <summary>Ends a wait for a tap (which answers false) and the picking.</summary>
        public void CancelEdit()
        {
            pickCancelled = true;
            IsPicking = false;
        }

        public void ResetSelection() { Select(-1); }
        public void ClearSelection() { Select(-1); }

        private void Select(int index)
        {
            if (index == selectedIndex)
            {
                return;
            }
            selectedIndex = index;
            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged(this, EventArgs.Empty);
            }
            Repaint();
        }

        /// <summary>The item (point drawn at the last paint) nearest the screen point, within 8
        /// layout units; -1 when none is.</summary>
        private int HitTest(Point screen)
        {
            int found = -1;
            double best = 8.0 * DisplayMetrics.Factor;
            for (int i = 0; i < items.Count; i++)
            {
                PointF point = ScreenOf(items[i][0], items[i][1]);
                double distance = Math.Sqrt((point.X - screen.X) * (point.X - screen.X) + (point.Y - screen.Y) * (point.Y - screen.Y));
                if (distance <= best)
                {
                    best = distance;
                    found = i;
                }
            }
            return found;
        }

        /// <summary>A tap: a picked position while picking or waiting; else RangeChecking (and ItemChanged) with its
        /// map position, and on a point the click events and (unless SelectNone) its selection.</summary>
        internal void Tap(Point screen)
        {
            double x, y;
            MapOf(screen.X, screen.Y, out x, out y);
            if (waiting || IsPicking)
            {
                tapX = x;
                tapY = y;
                tapPending = true;
                return;
            }
            if (RangeChecking != null)
            {
                RangeChecking(x, y);
            }
            if (ItemChanged != null)
            {
                ItemChanged(x, y);
            }
            int hit = HitTest(screen);
            if (hit < 0)
            {
                return;
            }
            if (ItemClick != null)
            {
                ItemClick(this, EventArgs.Empty);
            }
            foreach (ItemEventHandler handler in new[] { ItemClicked, ItemTapped, PointSelected })
            {
                if (handler != null)
                {
                    handler(this, hit);
                }
            }
            if (viewMode != ListViewMode.SelectNone)
            {
                Select(hit);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                mouseDown = true;
                dragging = false;
                downPoint = e.Location;
                downCenterX = centerX;
                downCenterY = centerY;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!mouseDown || !AllowPan)
            {
                return;
            }
            int dx = e.X - downPoint.X, dy = e.Y - downPoint.Y;
            if (!dragging && Math.Abs(dx) + Math.Abs(dy) > 4 * DisplayMetrics.Factor)
            {
                dragging = true;
            }
            if (dragging)
            {
                centerX = downCenterX - XSign * dx / scale;
                centerY = downCenterY + YSign * dy / scale;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!mouseDown)
            {
                return;
            }
            mouseDown = false;
            if (!dragging)
            {
                Tap(e.Location);
                return;
            }
            dragging = false;
            if (Scrolled != null)
            {
                Scrolled(this, EventArgs.Empty);
            }
            if (OnReset != null)
            {
                OnReset();
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Button == MouseButtons.Right)
            {
                if (SecondaryDoubleClick != null)
                {
                    SecondaryDoubleClick(this, EventArgs.Empty);
                }
                return;
            }
            int hit = HitTest(e.Location);
            if (hit < 0)
            {
                return;
            }
            if (ItemActivated != null)
            {
                ItemActivated(this, EventArgs.Empty);
            }
            if (ItemDoubleClick != null)
            {
                ItemDoubleClick(this, EventArgs.Empty);
            }
            if (ItemOpened != null)
            {
                ItemOpened(this, hit);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            double factor = 1.0 + Step / 100.0;
            ZoomAbout(e.Location, e.Delta > 0 ? factor : 1.0 / factor);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (LayoutChanged != null)
            {
                LayoutChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (OnCreating != null)
            {
                OnCreating(this, EventArgs.Empty);
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            pickCancelled = true;
            if (OnDestroying != null)
            {
                OnDestroying(this, EventArgs.Empty);
            }
            base.OnHandleDestroyed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseImages();
                foreach (Font font in fonts.Values)
                {
                    font.Dispose();
                }
                fonts.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
