// Stand-in for Resco.Controls.CommonControls (Resco MobileForms Toolkit, not shipped): the toolbar, the
// tab control whose tab strip is a toolbar, gradient panels, transparent labels and the text box with a
// side button, with the members LorviVel calls.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Resco.Controls.CommonControls
{
    public enum Alignment { TopLeft = 0, TopCenter = 1, TopRight = 2, MiddleLeft = 4, MiddleCenter = 5, MiddleRight = 6, BottomCenter = 9 }

    public enum FillDirection { Vertical, Horizontal }

    public enum ToolbarItemSizeType { Static, Custom, ByCustomSize, CustomSizeFit }

    // Tab, TabSwitcher, Single and Standard items stay selected after a click; the others fire once
    // and drop the selection; Repeat and ContinuousClick fire again while held down.
    public enum ToolbarItemBehaviorType { Standard, ButtonItem, OnceClick, Repeat, ContinuousClick, Single, Tab, TabSwitcher }

    public class GradientColor
    {
        internal readonly Color[] Colors;
        internal readonly bool Vertical;

        public GradientColor(Color start, Color end, FillDirection direction) : this(direction, start, end) { }

        public GradientColor(Color start, Color middleStart, Color middleEnd, Color end, FillDirection direction) : this(direction, start, middleStart, middleEnd, end) { }

        GradientColor(FillDirection direction, params Color[] colors) { Colors = colors; Vertical = direction == FillDirection.Vertical; }

        internal void Fill(Graphics g, Rectangle r) { Draw.Gradient(g, r, Colors, Vertical); }
    }

    public class ToolbarItem
    {
        internal ToolbarControl Owner;
        string text, name;
        Font font = Control.DefaultFont, focusedFont = Control.DefaultFont;
        Color foreColor = Color.Black, focusedForeColor = Color.Black, backColor = Color.Transparent, focusedColor = SystemColors.Highlight;
        Image imageDefault, imagePressed, imageDisabled, imageDefaultVGA, imagePressedVGA, imageDisabledVGA;
        Alignment imageAlignment = Alignment.MiddleCenter, textAlignment = Alignment.MiddleCenter;
        Size customSize = new Size(48, 32);
        ToolbarItemSizeType itemSizeType;
        bool enabled = true, visible = true, autoTransparent;

        // The value is kept first, so the owner lays its items out with it.
        void Set<T>(ref T field, T value) { field = value; Owner?.LayoutItems(); }

        public string Text { get => text; set => Set(ref text, value); }
        public string Name { get => name; set => Set(ref name, value); }
        public Font Font { get => font; set => Set(ref font, value); }
        public Font FocusedFont { get => focusedFont; set => Set(ref focusedFont, value); }
        public Color ForeColor { get => foreColor; set => Set(ref foreColor, value); }
        public Color FocusedForeColor { get => focusedForeColor; set => Set(ref focusedForeColor, value); }
        public Color BackColor { get => backColor; set => Set(ref backColor, value); }
        public Color FocusedColor { get => focusedColor; set => Set(ref focusedColor, value); }
        public Image ImageDefault { get => imageDefault; set => Set(ref imageDefault, value); }
        public Image ImagePressed { get => imagePressed; set => Set(ref imagePressed, value); }
        public Image ImageDisabled { get => imageDisabled; set => Set(ref imageDisabled, value); }
        public Image ImageDefaultVGA { get => imageDefaultVGA; set => Set(ref imageDefaultVGA, value); }
        public Image ImagePressedVGA { get => imagePressedVGA; set => Set(ref imagePressedVGA, value); }
        public Image ImageDisabledVGA { get => imageDisabledVGA; set => Set(ref imageDisabledVGA, value); }
        public Alignment ImageAlignment { get => imageAlignment; set => Set(ref imageAlignment, value); }
        public Alignment TextAlignment { get => textAlignment; set => Set(ref textAlignment, value); }
        public Size CustomSize { get => customSize; set => Set(ref customSize, value); }
        public ToolbarItemSizeType ItemSizeType { get => itemSizeType; set => Set(ref itemSizeType, value); }
        public ToolbarItemBehaviorType ToolbarItemBehavior { get; set; }
        public bool Enabled { get => enabled; set => Set(ref enabled, value); }
        public bool Visible { get => visible; set => Set(ref visible, value); }
        public bool AutoTransparent { get => autoTransparent; set => Set(ref autoTransparent, value); }

        internal bool Sticky => ToolbarItemBehavior == ToolbarItemBehaviorType.Tab || ToolbarItemBehavior == ToolbarItemBehaviorType.TabSwitcher
            || ToolbarItemBehavior == ToolbarItemBehaviorType.Single || ToolbarItemBehavior == ToolbarItemBehaviorType.Standard;

        internal bool Repeats => ToolbarItemBehavior == ToolbarItemBehaviorType.Repeat || ToolbarItemBehavior == ToolbarItemBehaviorType.ContinuousClick;

        // The VGA image is the one set for high-resolution screens, so it wins where it is set.
        internal Image ImageFor(bool pressed)
        {
            if (!enabled) return imageDisabledVGA ?? imageDisabled ?? imageDefaultVGA ?? imageDefault;
            if (pressed && (imagePressedVGA ?? imagePressed) != null) return imagePressedVGA ?? imagePressed;
            return imageDefaultVGA ?? imageDefault;
        }

        internal Size Measure(int height)
        {
            if (itemSizeType == ToolbarItemSizeType.Custom || itemSizeType == ToolbarItemSizeType.ByCustomSize) return customSize;
            if (itemSizeType == ToolbarItemSizeType.CustomSizeFit) return new Size(customSize.Width, height);
            Image image = ImageFor(false);
            return new Size(Math.Max(image?.Width ?? 0, TextRenderer.MeasureText(text ?? "", font).Width) + 8, height);
        }

        internal void Paint(Graphics g, Rectangle r, bool focused, bool pressed)
        {
            Draw.Fill(g, focused || pressed ? focusedColor : backColor, r);
            Draw.Image(g, ImageFor(pressed), r, (int)imageAlignment, false, autoTransparent);
            Draw.Text(g, text, focused ? focusedFont : font, !enabled ? SystemColors.GrayText : focused ? focusedForeColor : foreColor, r, (int)textAlignment);
        }
    }

    public class ToolbarItemCollection : Collection<ToolbarItem>
    {
        readonly ToolbarControl owner;
        internal ToolbarItemCollection(ToolbarControl owner) { this.owner = owner; }

        protected override void InsertItem(int index, ToolbarItem item) { item.Owner = owner; base.InsertItem(index, item); owner.LayoutItems(); }
        protected override void SetItem(int index, ToolbarItem item) { item.Owner = owner; base.SetItem(index, item); owner.LayoutItems(); }
        protected override void RemoveItem(int index) { this[index].Owner = null; base.RemoveItem(index); owner.SelectedIndex = -1; owner.LayoutItems(); }
        protected override void ClearItems() { foreach (var item in this) item.Owner = null; base.ClearItems(); owner.SelectedIndex = -1; owner.LayoutItems(); }
    }

    /// <summary>A row of items drawn by the control itself. A click (or Enter) on an enabled item selects
    /// it, raising SelectionChanged when the selection moves, then raises ItemEntered. Items that do not
    /// fit are scrolled with arrows at both ends.</summary>
    public class ToolbarControl : Control
    {
        int selectedIndex = -1, pressedIndex = -1, firstShown, itemSpacing;
        Alignment itemsAlignment = Alignment.MiddleLeft;
        Rectangle[] bounds = new Rectangle[0];
        Rectangle previousArrow, nextArrow;
        readonly Timer repeatTimer = new Timer { Interval = 300 };

        public ToolbarControl()
        {
            Items = new ToolbarItemCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.Selectable, true);
            // Fires again only while the item is held: a release that a screen the item opened took ends it.
            repeatTimer.Tick += delegate
            {
                if (MouseButtons == MouseButtons.None) { repeatTimer.Stop(); pressedIndex = -1; Invalidate(); }
                else if (pressedIndex >= 0) OnItemEntered(EventArgs.Empty);
            };
        }

        public ToolbarItemCollection Items { get; }
        public int ItemSpacing { get => itemSpacing; set { itemSpacing = value; LayoutItems(); } }
        public Alignment ItemsAlignment { get => itemsAlignment; set { itemsAlignment = value; LayoutItems(); } }
        public int ArrowsTransparency { get; set; } = 255;
        public Bitmap BmpArrowNext { get; set; }
        public Bitmap BmpArrowPrevious { get; set; }

        public bool StretchBackgroundImage
        {
            get => BackgroundImageLayout == ImageLayout.Stretch;
            set => BackgroundImageLayout = value ? ImageLayout.Stretch : ImageLayout.Tile;
        }

        public event EventHandler SelectionChanged;
        public event EventHandler ItemEntered;

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (value < -1 || value >= Items.Count) value = -1;
                if (value == selectedIndex) return;
                selectedIndex = value;
                Invalidate();
                OnSelectionChanged(EventArgs.Empty);
            }
        }

        protected virtual void OnSelectionChanged(EventArgs e) { SelectionChanged?.Invoke(this, e); }
        protected virtual void OnItemEntered(EventArgs e) { ItemEntered?.Invoke(this, e); }

        // Lays the visible items out from firstShown on, in a row placed by ItemsAlignment.
        internal void LayoutItems()
        {
            bounds = new Rectangle[Items.Count];
            var sizes = new Size[Items.Count];
            int total = 0, shown = 0;
            for (int i = 0; i < Items.Count; i++)
                if (Items[i].Visible) { sizes[i] = Items[i].Measure(Height); total += sizes[i].Width + (shown++ > 0 ? ItemSpacing : 0); }
            bool overflow = total > Width;
            int arrow = overflow ? Math.Max(BmpArrowNext?.Width ?? 0, 12) : 0;
            previousArrow = overflow ? new Rectangle(0, 0, arrow, Height) : Rectangle.Empty;
            nextArrow = overflow ? new Rectangle(Width - arrow, 0, arrow, Height) : Rectangle.Empty;
            if (!overflow) firstShown = 0;
            int x = overflow ? arrow : (Width - total) * ((int)ItemsAlignment & 3) / 2;
            for (int i = firstShown; i < Items.Count; i++)
            {
                if (!Items[i].Visible) continue;
                int y = (Height - sizes[i].Height) * ((int)ItemsAlignment >> 2) / 2;
                bounds[i] = new Rectangle(x, y, sizes[i].Width, sizes[i].Height);
                x += sizes[i].Width + ItemSpacing;
            }
            Invalidate();
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); LayoutItems(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle itemsArea = previousArrow.IsEmpty ? ClientRectangle : Rectangle.FromLTRB(previousArrow.Right, 0, nextArrow.Left, Height);
            e.Graphics.SetClip(itemsArea);
            for (int i = 0; i < Items.Count && i < bounds.Length; i++)
                if (!bounds[i].IsEmpty) Items[i].Paint(e.Graphics, bounds[i], i == selectedIndex, i == pressedIndex);
            e.Graphics.ResetClip();
            if (previousArrow.IsEmpty) return;
            PaintArrow(e.Graphics, BmpArrowPrevious, previousArrow, true);
            PaintArrow(e.Graphics, BmpArrowNext, nextArrow, false);
        }

        void PaintArrow(Graphics g, Bitmap image, Rectangle r, bool previous)
        {
            if (image != null) { Draw.Image(g, image, r, 5, false, true, ArrowsTransparency / 255f); return; }
            int mx = r.X + r.Width / 2, my = r.Height / 2, d = r.Width / 3;
            using (var brush = new SolidBrush(Color.FromArgb(ArrowsTransparency, ForeColor)))
                g.FillPolygon(brush, previous ? new[] { new Point(mx + d, my - 2 * d), new Point(mx - d, my), new Point(mx + d, my + 2 * d) }
                                              : new[] { new Point(mx - d, my - 2 * d), new Point(mx + d, my), new Point(mx - d, my + 2 * d) });
        }

        int ItemAt(Point p)
        {
            for (int i = 0; i < bounds.Length; i++)
                if (bounds[i].Contains(p) && Items[i].Enabled && (previousArrow.IsEmpty || (p.X >= previousArrow.Right && p.X < nextArrow.Left))) return i;
            return -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (previousArrow.Contains(e.Location) || nextArrow.Contains(e.Location))
            {
                int step = previousArrow.Contains(e.Location) ? -1 : 1;
                firstShown = Math.Max(0, Math.Min(Items.Count - 1, firstShown + step));
                LayoutItems();
                return;
            }
            pressedIndex = ItemAt(e.Location);
            if (pressedIndex < 0) return;
            Invalidate();
            if (Items[pressedIndex].Repeats) { Activate(pressedIndex); repeatTimer.Start(); }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            int pressed = pressedIndex;
            bool repeated = repeatTimer.Enabled;
            repeatTimer.Stop();
            pressedIndex = -1;
            Invalidate();
            if (pressed >= 0 && !repeated && ItemAt(e.Location) == pressed) Activate(pressed);
            else if (repeated && !Items[pressed].Sticky) selectedIndex = -1;
        }

        void Activate(int index)
        {
            SelectedIndex = index;
            OnItemEntered(EventArgs.Empty);
            if (!repeatTimer.Enabled && index < Items.Count && !Items[index].Sticky) { selectedIndex = -1; Invalidate(); }
        }

        protected override bool IsInputKey(Keys keyData) { return keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData); }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Return && selectedIndex >= 0) Activate(selectedIndex);
            if (e.KeyCode != Keys.Left && e.KeyCode != Keys.Right) return;
            int step = e.KeyCode == Keys.Left ? -1 : 1;
            for (int i = selectedIndex + step; i >= 0 && i < Items.Count; i += step)
                if (Items[i].Visible && Items[i].Enabled) { SelectedIndex = i; break; }
        }

        protected override void Dispose(bool disposing) { if (disposing) repeatTimer.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>A page of a TabControl; its tab in the strip is TabItem.</summary>
    public class TabPage : Panel
    {
        public ToolbarItem TabItem { get; } = new ToolbarItem { ToolbarItemBehavior = ToolbarItemBehaviorType.Tab };
    }

    public class TabPageCollection : Collection<TabPage>
    {
        readonly TabControl owner;
        internal TabPageCollection(TabControl owner) { this.owner = owner; }

        protected override void InsertItem(int index, TabPage page) { base.InsertItem(index, page); owner.PagesChanged(); }
        protected override void SetItem(int index, TabPage page) { owner.Controls.Remove(this[index]); base.SetItem(index, page); owner.PagesChanged(); }
        protected override void RemoveItem(int index) { owner.Controls.Remove(this[index]); base.RemoveItem(index); owner.PagesChanged(); }
        protected override void ClearItems() { foreach (var page in this) owner.Controls.Remove(page); base.ClearItems(); owner.PagesChanged(); }
    }

    /// <summary>Pages above a strip of tabs, the strip being a ToolbarControl ToolbarSize high (0 hides it,
    /// for pages switched by code). Only the selected page is shown.</summary>
    public class TabControl : Control, ISupportInitialize
    {
        readonly ToolbarControl strip = new ToolbarControl { Dock = DockStyle.Bottom, Height = 0 };
        int selectedIndex = -1;

        public TabControl()
        {
            TabPages = new TabPageCollection(this);
            Controls.Add(strip);
            strip.SelectionChanged += delegate { if (strip.SelectedIndex >= 0) SelectedIndex = strip.SelectedIndex; };
        }

        public TabPageCollection TabPages { get; }

        public Size ToolbarSize
        {
            get => strip.Size;
            set { strip.Height = value.Height; LayoutPages(); }
        }

        public event EventHandler SelectedIndexChanged;

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                if (value < -1) throw new ArgumentOutOfRangeException(nameof(value));
                if (value == selectedIndex) return;
                selectedIndex = value;
                ShowSelected();
                if (value < TabPages.Count) OnSelectedIndexChanged(EventArgs.Empty);
            }
        }

        protected virtual void OnSelectedIndexChanged(EventArgs e) { SelectedIndexChanged?.Invoke(this, e); }

        internal void PagesChanged()
        {
            strip.Items.Clear();
            foreach (TabPage page in TabPages)
            {
                strip.Items.Add(page.TabItem);
                if (page.Parent != this) Controls.Add(page);
            }
            if (selectedIndex < 0 && TabPages.Count > 0) selectedIndex = 0;
            ShowSelected();
            LayoutPages();
        }

        // An index set before its page is added takes effect when the page comes.
        void ShowSelected()
        {
            for (int i = 0; i < TabPages.Count; i++) TabPages[i].Visible = i == selectedIndex;
            strip.SelectedIndex = selectedIndex < TabPages.Count ? selectedIndex : -1;
        }

        void LayoutPages()
        {
            foreach (TabPage page in TabPages) page.Bounds = new Rectangle(0, 0, Width, Height - strip.Height);
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); LayoutPages(); }

        // Pages always fill the control, whatever size a page was given.
        protected override void OnLayout(LayoutEventArgs e) { base.OnLayout(e); LayoutPages(); }

        // Initialisation does not hold the layout back: designer code may leave out EndInit.
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { LayoutPages(); }
    }

    /// <summary>A panel filled with GradientBackColor where one is set.</summary>
    public class TouchPanel : Panel
    {
        GradientColor gradient;

        public GradientColor GradientBackColor { get => gradient; set { gradient = value; Invalidate(); } }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            gradient?.Fill(e.Graphics, ClientRectangle);
        }
    }

    /// <summary>A label whose background is transparent unless set, its text placed by TextAlignment.</summary>
    public class TransparentLabel : Label
    {
        static readonly ContentAlignment[] contentAlignments =
            { ContentAlignment.TopLeft, ContentAlignment.TopCenter, ContentAlignment.TopRight, 0, ContentAlignment.MiddleLeft, ContentAlignment.MiddleCenter, ContentAlignment.MiddleRight, 0,
              ContentAlignment.BottomLeft, ContentAlignment.BottomCenter, ContentAlignment.BottomRight };

        public TransparentLabel() { BackColor = Color.Transparent; }

        public Alignment TextAlignment
        {
            get => (Alignment)Array.IndexOf(contentAlignments, TextAlign);
            set => TextAlign = contentAlignments[(int)value];
        }
    }

    public class TouchTextBoxButtonEventArgs : EventArgs { }

    public delegate void TouchTextBoxButtonEventHandler(object sender, TouchTextBoxButtonEventArgs e);

    public enum ButtonDisplayMode { None, EllipsisButton, DataBookButton }

    /// <summary>A text box with an optional button at its right edge that raises ButtonClick.</summary>
    public class TouchTextBox : TextBox
    {
        readonly Label button = new Label { Dock = DockStyle.Right, Visible = false, Cursor = Cursors.Default, BackColor = SystemColors.Control, BorderStyle = BorderStyle.FixedSingle, TextAlign = ContentAlignment.MiddleCenter };
        ButtonDisplayMode buttonType;
        int buttonSpace;

        public TouchTextBox()
        {
            Controls.Add(button);
            button.Click += delegate { OnButtonClick(new TouchTextBoxButtonEventArgs()); };
        }

        public event TouchTextBoxButtonEventHandler ButtonClick;

        public ButtonDisplayMode ButtonType
        {
            get => buttonType;
            set
            {
                buttonType = value;
                button.Visible = value != ButtonDisplayMode.None;
                button.Text = value == ButtonDisplayMode.EllipsisButton ? "..." : value == ButtonDisplayMode.DataBookButton ? "\u2630" : "";
                ButtonSpace = buttonSpace;
            }
        }

        // Below 1 the button is as wide as the box is high.
        public int ButtonSpace { get => buttonSpace; set { buttonSpace = value; button.Width = value > 0 ? value : Height; } }

        // The box's height changes once its font is known (inherited when it is placed): the button follows it.
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); ButtonSpace = buttonSpace; }

        public bool MultiLine { get => Multiline; set => Multiline = value; }

        // The margin inside the border, kept as the box's Padding.
        public Rectangle ContentMargin { get => new Rectangle(Padding.Left, Padding.Top, Padding.Right, Padding.Bottom); set => Padding = new Padding(value.X, value.Y, value.Width, value.Height); }

        // Focus puts the caret after the text instead of selecting it.
        public bool CursorAtEnd { get; set; }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (CursorAtEnd) Select(TextLength, 0);
        }

        protected virtual void OnButtonClick(TouchTextBoxButtonEventArgs e) { ButtonClick?.Invoke(this, e); }
    }
}
