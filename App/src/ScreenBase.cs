using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Resco.Controls.CommonControls;

namespace App
{
    /// <summary>
    /// The base of every screen: a window the size of the device's screen (DisplayMetrics' device
    /// profile) that draws the device's title bar (caption, subtitle, status text, header buttons,
    /// help mark and close box) and menu bar (left soft key, menu button, right soft key) on
    /// itself and raises the screens' events when they are tapped. Screens lay out in
    /// WorkingArea, what the bars leave. Screens open each other through ShowModal, which keeps
    /// the stack of open screens. The other names the screens use for these members are in
    /// ScreenBase.Members.cs.
    /// </summary>
    public partial class ScreenBase : Form
    {
        private static readonly List<Form> openScreens = new List<Form>();

        /// <summary>Raised by RaiseDataChanged when a screen has changed the data others show.</summary>
        public static event EventHandler DataChanged;

        /// <summary>Raised by RaiseConnectionChanged when a device connection opens or closes.</summary>
        public static event EventHandler ConnectionChanged;

        /// <summary>Raised by RaiseStatusChanged when the state the hub shows has changed.</summary>
        public static event EventHandler StatusChanged;

        public static void RaiseDataChanged(object sender) { DataChanged?.Invoke(sender, EventArgs.Empty); }

        /// <summary>The background of screens and their panels.</summary>
        public static Color DefaultBackground { get { return ThemeColors.Background; } }

        /// <summary>The colour of a focused toolbar item.</summary>
        public static Color HighlightColor { get { return SystemColors.Highlight; } }

        /// <summary>The screen opened last through ShowModal and not yet closed; null when none is.</summary>
        public static Form ActiveScreen { get { return openScreens.Count == 0 ? null : openScreens[openScreens.Count - 1]; } }

        /// <summary>
        /// Shows a screen modally over the one open now, which owns it, and returns how it was
        /// closed. While it is open it is ActiveScreen; afterwards the screen under it is again.
        /// </summary>
        public static DialogResult ShowModal(Form screen)
        {
            Form owner = ActiveScreen;
            // A screen shown again starts without the result it was closed with last.
            screen.DialogResult = DialogResult.None;
            openScreens.Add(screen);
            try
            {
                return owner == null ? screen.ShowDialog() : screen.ShowDialog(owner);
            }
            finally
            {
                openScreens.Remove(screen);
            }
        }

        /// <summary>A soft key of the menu bar: its text, look, state and the handlers of its tap.</summary>
        private sealed class SoftKey
        {
            public string Text = "";
            public string Stack = "";
            public bool Shown;
            public bool Visible = true;
            public bool Enabled = true;
            public WindowStyle Style;
            public event EventHandler Click;

            public bool HasHandler { get { return Click != null; } }

            public void Raise(object sender) { Click(sender, EventArgs.Empty); }
        }

        private sealed class HeaderButton
        {
            public Image Image;
            public EventHandler Click;
        }

        private enum Glyph { Back, Forward, Check, Close }

        private static readonly object CloseBox = new object();
        private static readonly object HelpBox = new object();

        private readonly SoftKey left = new SoftKey();
        private readonly SoftKey menu = new SoftKey();
        private readonly SoftKey right = new SoftKey();
        private readonly List<HeaderButton> headerButtons = new List<HeaderButton>();
        private readonly List<ScrollableControl> contentPanels = new List<ScrollableControl>();
        private bool titleBarShown = true;
        private bool menuBarShown = true;
        private bool thinBars;
        private bool menuEnabled = true;
        private bool closeShown = true;
        private bool closeEnabled = true;
        private bool helpShown;
        private bool statusShown = true;
        private bool autoScrollContent = true;
        private string subtitle = "";
        private string statusText = "";
        private WindowStyle style;
        private int busyCount;
        private int waitCount;
        private TouchPanel clientPanel;

        // The profile's factor when the window was made; its size and bars keep to it.
        private readonly int factor = DisplayMetrics.Factor;

        public ScreenBase()
        {
            AutoScaleMode = AutoScaleMode.None;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = DisplayMetrics.ScreenSize;
            BackColor = DefaultBackground;
            Font = DisplayMetrics.NormalFont;
            KeyPreview = true;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>Raised each time the screen comes to the front.</summary>
        public event EventHandler OnSwitchedToForeground;

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            OnSwitchedToForeground?.Invoke(this, EventArgs.Empty);
        }

        // Bars and work area

        private int BarHeight { get { return (thinBars ? 20 : 26) * factor; } }

        private Rectangle TitleBarBounds { get { return new Rectangle(0, 0, ClientSize.Width, titleBarShown ? BarHeight : 0); } }

        private Rectangle MenuBarBounds
        {
            get
            {
                int height = menuBarShown ? BarHeight : 0;
                return new Rectangle(0, ClientSize.Height - height, ClientSize.Width, height);
            }
        }

        /// <summary>The part of the window the bars leave to the screen's own controls.</summary>
        public Rectangle WorkingArea
        {
            get
            {
                int top = TitleBarBounds.Bottom;
                return new Rectangle(0, top, ClientSize.Width, MenuBarBounds.Top - top);
            }
        }

        /// <summary>A panel over the working area, made on first use.</summary>
        public TouchPanel ClientPanel
        {
            get
            {
                if (clientPanel == null)
                {
                    clientPanel = CreateTouchPanel(WorkingArea);
                    Controls.Add(clientPanel);
                    RegisterTouchPanel(clientPanel);
                }
                return clientPanel;
            }
        }

        public bool ShowTitleBar { get { return titleBarShown; } set { titleBarShown = value; Invalidate(); } }

        public bool ShowMenuBar { get { return menuBarShown; } set { menuBarShown = value; Invalidate(); } }

        /// <summary>Thin bars: lower, with the subtitle on the caption's line.</summary>
        public bool Condensed { get { return thinBars; } set { thinBars = value; Invalidate(); } }

        public string Caption { get { return Text; } set { Text = value; Invalidate(TitleBarBounds); } }

        public string Subtitle { get { return subtitle; } set { subtitle = value ?? ""; Invalidate(TitleBarBounds); } }

        public string StatusText { get { return statusText; } set { statusText = value ?? ""; Invalidate(TitleBarBounds); } }

        public bool ShowStatus { get { return statusShown; } set { statusShown = value; Invalidate(TitleBarBounds); } }

        public bool ShowCloseButton { get { return closeShown; } set { closeShown = value; Invalidate(TitleBarBounds); } }

        /// <summary>False keeps the close box from closing the screen.</summary>
        public bool bUserTerminate { get { return closeEnabled; } set { closeEnabled = value; Invalidate(TitleBarBounds); } }

        /// <summary>A "?" box in the title bar that raises HelpRequested.</summary>
        public bool ShowHelpMark { get { return helpShown; } set { helpShown = value; Invalidate(TitleBarBounds); } }

        /// <summary>The frame's look: Dialog and Popup are framed, Wizard's right soft key shows an arrow.</summary>
        public WindowStyle Style { get { return style; } set { style = value; Invalidate(); } }

        /// <summary>Whether the screen's data is loaded and shown; the screen sets it.</summary>
        public bool IsDataReady { get; set; }

        /// <summary>The device's software keyboard button; this host has none, so the setting is only kept.</summary>
        public bool ShowInputPanel { get; set; }

        /// <summary>Whether WinForms scales the controls by the screen's dots per inch; off by default,
        /// as the layouts scale themselves by DisplayMetrics.Factor.</summary>
        public bool AutoScaleEnabled
        {
            get { return AutoScaleMode != AutoScaleMode.None; }
            set { AutoScaleMode = value ? AutoScaleMode.Dpi : AutoScaleMode.None; }
        }

        /// <summary>Adds an image box to the title bar, left of those there already.</summary>
        public void AddHeaderButton(Image image, EventHandler click)
        {
            headerButtons.Add(new HeaderButton { Image = image, Click = click });
            Invalidate(TitleBarBounds);
        }

        // Soft keys

        public string LeftButtonText { get { return left.Text; } set { left.Text = value ?? ""; InvalidateMenuBar(); } }

        public string RightButtonText { get { return right.Text; } set { right.Text = value ?? ""; InvalidateMenuBar(); } }

        public string MenuButtonText { get { return menu.Text; } set { menu.Text = value ?? ""; InvalidateMenuBar(); } }

        /// <summary>A small line over the left soft key's text.</summary>
        public string LeftToolStack { get { return left.Stack; } set { left.Stack = value ?? ""; InvalidateMenuBar(); } }

        public WindowStyle LeftSoftKeyStyle { get { return left.Style; } set { left.Style = value; InvalidateMenuBar(); } }

        public WindowStyle RightButtonType { get { return right.Style; } set { right.Style = value; InvalidateMenuBar(); } }

        /// <summary>Shows the left soft key even without text (as a back arrow); false hides it.</summary>
        public bool ShowBackButton { get { return IsShown(left); } set { left.Shown = left.Visible = value; InvalidateMenuBar(); } }

        /// <summary>Shows the right soft key even without text (as a tick, or an arrow in a wizard); false hides it.</summary>
        public bool ShowRightButton { get { return IsShown(right); } set { right.Shown = right.Visible = value; InvalidateMenuBar(); } }

        /// <summary>False hides the menu button whatever its text.</summary>
        public bool ShowMenuButton { get { return menu.Visible; } set { menu.Visible = value; InvalidateMenuBar(); } }

        public bool BackEnabled { get { return left.Enabled; } set { left.Enabled = value; InvalidateMenuBar(); } }

        public bool RightButtonEnabled { get { return right.Enabled; } set { right.Enabled = value; InvalidateMenuBar(); } }

        /// <summary>False greys the menu button and ignores its taps; the other soft keys keep their own state.</summary>
        public bool MenuEnabled { get { return menuEnabled; } set { menuEnabled = value; InvalidateMenuBar(); } }

        /// <summary>A tap on the left soft key; with no handler it closes the screen with Cancel.</summary>
        public event EventHandler LeftButtonClick { add { left.Click += value; } remove { left.Click -= value; } }

        /// <summary>A tap on the right soft key; with no handler it closes the screen with OK.</summary>
        public event EventHandler RightButtonClick { add { right.Click += value; } remove { right.Click -= value; } }

        public event EventHandler MenuButtonClick { add { menu.Click += value; } remove { menu.Click -= value; } }

        /// <summary>Clears the soft keys' texts and styles; their handlers stay.</summary>
        public void ResetSoftKeys()
        {
            foreach (SoftKey key in new[] { left, menu, right })
            {
                key.Text = "";
                key.Stack = "";
                key.Style = WindowStyle.Default;
            }
            InvalidateMenuBar();
        }

        private bool IsShown(SoftKey key)
        {
            return key.Visible && (key.Text.Length > 0 || (key != menu && (key.Shown || key.HasHandler)));
        }

        private bool IsLive(SoftKey key)
        {
            return IsShown(key) && key.Enabled && (key != menu || menuEnabled) && busyCount == 0;
        }

        /// <summary>Runs a soft key's tap; false when it is hidden, disabled or the screen is busy.</summary>
        private bool Press(SoftKey key)
        {
            if (!menuBarShown || !IsLive(key))
            {
                return false;
            }
            if (key.HasHandler)
            {
                key.Raise(this);
            }
            else if (key != menu)
            {
                DialogResult = key == right ? DialogResult.OK : DialogResult.Cancel;
                Close();
            }
            return true;
        }

        private void InvalidateMenuBar() { Invalidate(MenuBarBounds); }

        // Busy state: soft keys and title boxes ignore taps until the last operation ends.

        public void BeginOperation(bool showWaitCursor)
        {
            busyCount++;
            if (showWaitCursor && waitCount++ == 0)
            {
                UseWaitCursor = true;
                Cursor.Current = Cursors.WaitCursor;
            }
            InvalidateMenuBar();
        }

        public void EndOperation(bool showWaitCursor)
        {
            busyCount = Math.Max(0, busyCount - 1);
            if (showWaitCursor && waitCount > 0 && --waitCount == 0)
            {
                UseWaitCursor = false;
                Cursor.Current = Cursors.Default;
            }
            InvalidateMenuBar();
        }

        // Content panels

        /// <summary>A panel at the given bounds in the screens' background; the caller adds it.</summary>
        public TouchPanel CreateTouchPanel(Rectangle bounds)
        {
            return new TouchPanel { Bounds = bounds, BackColor = DefaultBackground };
        }

        /// <summary>Takes a panel as the screen's content: it scrolls when its controls overflow
        /// it, unless AutoScrollContent is off.</summary>
        public void RegisterTouchPanel(ScrollableControl panel)
        {
            if (!contentPanels.Contains(panel))
            {
                contentPanels.Add(panel);
            }
            panel.AutoScroll = autoScrollContent;
        }

        public bool AutoScrollContent
        {
            get { return autoScrollContent; }
            set
            {
                autoScrollContent = value;
                foreach (ScrollableControl panel in contentPanels)
                {
                    panel.AutoScroll = value;
                }
            }
        }

        /// <summary>Takes a panel as content and gives it the focus, as a page change does.</summary>
        public void ActivatePanel(ScrollableControl panel)
        {
            RegisterTouchPanel(panel);
            panel.Focus();
        }

        // Keys of the device (Windows Mobile's key codes: soft keys F1/F2, Back Escape, action
        // Return, volume F6/F7, star F8, pound F9, record F10; the number pad's 0-4).

        private static bool IsOneOf(Keys key, params Keys[] keys) { return Array.IndexOf(keys, key) >= 0; }

        public bool IsLeftSoftKey(Keys key) { return key == Keys.F1; }

        public bool IsRightSoftKey(Keys key) { return key == Keys.F2; }

        public bool IsBackKey(Keys key) { return key == Keys.Escape; }

        public bool IsEnterKey(Keys key) { return key == Keys.Return; }

        public bool IsActionKey(Keys key) { return key == Keys.F10; }

        public bool IsIncreaseKey(Keys key) { return key == Keys.F6; }

        public bool IsDecreaseKey(Keys key) { return key == Keys.F7; }

        public bool IsToggleKey(Keys key) { return key == Keys.F8; }

        public bool IsExpandKey(Keys key) { return key == Keys.F9; }

        public bool IsExpandAllKey(KeyEventArgs e) { return IsOneOf(e.KeyCode, Keys.D0, Keys.NumPad0); }

        public bool IsHelpKey(KeyEventArgs e) { return e.KeyCode == Keys.Help || e.KeyData == (Keys.Shift | Keys.F1); }

        public bool IsPreviousKey(Keys key) { return key == Keys.Up; }

        public bool IsNextKey(Keys key) { return key == Keys.Down; }

        public bool IsFirstToolKey(Keys key) { return IsOneOf(key, Keys.D1, Keys.NumPad1); }

        public bool IsSecondToolKey(Keys key) { return IsOneOf(key, Keys.D2, Keys.NumPad2); }

        public bool IsThirdToolKey(Keys key) { return IsOneOf(key, Keys.D3, Keys.NumPad3); }

        public bool IsFourthToolKey(Keys key) { return IsOneOf(key, Keys.D4, Keys.NumPad4); }

        /// <summary>Whether the device class has the number keys the tool keys are on.</summary>
        internal bool SupportsHardwareKeys(DeviceModel mode)
        {
            return mode == DeviceModel.Keypad || mode == DeviceModel.KeypadWide || mode == DeviceModel.SmartphoneSymbolMC9190G;
        }

        /// <summary>The soft keys of the keyboard tap the soft keys a screen's own handler left.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && IsLeftSoftKey(e.KeyCode))
            {
                e.Handled = Press(left);
            }
            else if (!e.Handled && IsRightSoftKey(e.KeyCode))
            {
                e.Handled = Press(right);
            }
        }

        // Taps on the bars

        private Rectangle TitleBox(int index)
        {
            int size = BarHeight;
            return new Rectangle(ClientSize.Width - (index + 1) * size, 0, size, size);
        }

        /// <summary>The boxes at the title bar's right end, from the right.</summary>
        private List<object> TitleBoxes()
        {
            List<object> boxes = new List<object>();
            if (closeShown)
            {
                boxes.Add(CloseBox);
            }
            if (helpShown)
            {
                boxes.Add(HelpBox);
            }
            for (int i = headerButtons.Count - 1; i >= 0; i--)
            {
                boxes.Add(headerButtons[i]);
            }
            return boxes;
        }

        private Rectangle MenuSlot(int index)
        {
            Rectangle bar = MenuBarBounds;
            int width = bar.Width / 3;
            return new Rectangle(bar.Left + index * width, bar.Top, index == 2 ? bar.Width - 2 * width : width, bar.Height);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left || busyCount > 0)
            {
                return;
            }
            if (titleBarShown && TitleBarBounds.Contains(e.Location))
            {
                List<object> boxes = TitleBoxes();
                for (int i = 0; i < boxes.Count; i++)
                {
                    if (TitleBox(i).Contains(e.Location))
                    {
                        PressTitleBox(boxes[i]);
                    }
                }
            }
            else if (menuBarShown && MenuBarBounds.Contains(e.Location))
            {
                SoftKey[] keys = { left, menu, right };
                for (int i = 0; i < keys.Length; i++)
                {
                    if (MenuSlot(i).Contains(e.Location))
                    {
                        Press(keys[i]);
                    }
                }
            }
        }

        private void PressTitleBox(object box)
        {
            if (box == CloseBox)
            {
                if (closeEnabled)
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
            }
            else if (box == HelpBox)
            {
                OnHelpRequested(new HelpEventArgs(MousePosition));
            }
            else
            {
                ((HeaderButton)box).Click?.Invoke(this, EventArgs.Empty);
            }
        }

        // Drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            if (style == WindowStyle.Dialog || style == WindowStyle.Popup)
            {
                using (Pen frame = new Pen(ThemeColors.HeaderBackColor, 2 * factor))
                {
                    g.DrawRectangle(frame, ClientRectangle);
                }
            }
            if (titleBarShown)
            {
                PaintTitleBar(g);
            }
            if (menuBarShown)
            {
                PaintMenuBar(g);
            }
        }

        private static void DrawText(Graphics g, string text, Font font, Color color, Rectangle bounds, StringAlignment alignment)
        {
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            using (Brush brush = new SolidBrush(color))
            {
                format.Alignment = alignment;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                g.DrawString(text, font, brush, bounds, format);
            }
        }

        private void PaintTitleBar(Graphics g)
        {
            Rectangle bar = TitleBarBounds;
            int pad = 4 * factor;
            using (Brush back = new SolidBrush(ThemeColors.HeaderBackColor))
            {
                g.FillRectangle(back, bar);
            }
            List<object> boxes = TitleBoxes();
            for (int i = 0; i < boxes.Count; i++)
            {
                PaintTitleBox(g, TitleBox(i), boxes[i]);
            }
            int right = bar.Width - boxes.Count * bar.Height - pad;
            if (statusShown && statusText.Length > 0)
            {
                int width = (int)Math.Ceiling(g.MeasureString(statusText, DisplayMetrics.SmallFont).Width);
                right -= width;
                DrawText(g, statusText, DisplayMetrics.SmallFont, Color.White, new Rectangle(right, 0, width, bar.Height), StringAlignment.Far);
                right -= pad;
            }
            Rectangle text = new Rectangle(pad, 0, Math.Max(0, right - pad), bar.Height);
            if (subtitle.Length == 0)
            {
                DrawText(g, Text, DisplayMetrics.TitleFont, Color.White, text, StringAlignment.Near);
            }
            else if (thinBars)
            {
                int width = Math.Min(text.Width, (int)Math.Ceiling(g.MeasureString(Text, DisplayMetrics.TitleFont).Width));
                DrawText(g, Text, DisplayMetrics.TitleFont, Color.White, new Rectangle(text.Left, 0, width, bar.Height), StringAlignment.Near);
                DrawText(g, subtitle, DisplayMetrics.SmallFont, Color.White, new Rectangle(text.Left + width + pad, 0, Math.Max(0, text.Width - width - pad), bar.Height), StringAlignment.Near);
            }
            else
            {
                int half = bar.Height / 2;
                DrawText(g, Text, DisplayMetrics.TitleFont, Color.White, new Rectangle(text.Left, 0, text.Width, half + factor), StringAlignment.Near);
                DrawText(g, subtitle, DisplayMetrics.SmallFont, Color.White, new Rectangle(text.Left, half, text.Width, bar.Height - half), StringAlignment.Near);
            }
        }

        private void PaintTitleBox(Graphics g, Rectangle box, object kind)
        {
            Rectangle inner = Rectangle.Inflate(box, -6 * factor, -6 * factor);
            Color color = busyCount > 0 ? ThemeColors.OffColor : Color.White;
            if (kind == CloseBox)
            {
                PaintGlyph(g, Glyph.Close, inner, closeEnabled ? color : ThemeColors.OffColor);
            }
            else if (kind == HelpBox)
            {
                using (Pen ring = new Pen(color, factor))
                {
                    g.DrawEllipse(ring, inner);
                }
                DrawText(g, "?", DisplayMetrics.BoldFont, color, inner, StringAlignment.Center);
            }
            else if (((HeaderButton)kind).Image != null)
            {
                g.DrawImage(((HeaderButton)kind).Image, inner);
            }
        }

        private void PaintMenuBar(Graphics g)
        {
            using (Brush back = new SolidBrush(ThemeColors.HeaderBackColor))
            {
                g.FillRectangle(back, MenuBarBounds);
            }
            PaintSoftKey(g, left, MenuSlot(0), Glyph.Back);
            PaintSoftKey(g, menu, MenuSlot(1), Glyph.Check);
            PaintSoftKey(g, right, MenuSlot(2), style == WindowStyle.Wizard ? Glyph.Forward : Glyph.Check);
        }

        private void PaintSoftKey(Graphics g, SoftKey key, Rectangle slot, Glyph glyph)
        {
            if (!IsShown(key))
            {
                return;
            }
            Rectangle face = Rectangle.Inflate(slot, -2 * factor, -3 * factor);
            if (key.Style == WindowStyle.Done || key.Style == WindowStyle.Cancel)
            {
                using (Brush brush = new SolidBrush(key.Style == WindowStyle.Done ? ThemeColors.OnColor : ThemeColors.OffColor))
                {
                    g.FillRectangle(brush, face);
                }
            }
            Color color = IsLive(key) ? Color.White : Color.DarkGray;
            if (key.Text.Length == 0)
            {
                int size = face.Height / 2;
                PaintGlyph(g, glyph, new Rectangle(face.Left + (face.Width - size) / 2, face.Top + size / 2, size, size), color);
            }
            else if (key.Stack.Length > 0)
            {
                int half = face.Height / 2;
                DrawText(g, key.Stack, DisplayMetrics.VerySmallFont, color, new Rectangle(face.Left, face.Top, face.Width, half), StringAlignment.Center);
                DrawText(g, key.Text, DisplayMetrics.BoldFont, color, new Rectangle(face.Left, face.Top + half, face.Width, face.Height - half), StringAlignment.Center);
            }
            else
            {
                DrawText(g, key.Text, DisplayMetrics.BoldFont, color, face, StringAlignment.Center);
            }
        }

        private static void PaintGlyph(Graphics g, Glyph glyph, Rectangle r, Color color)
        {
            int middle = r.Top + r.Height / 2;
            using (Brush brush = new SolidBrush(color))
            using (Pen pen = new Pen(color, Math.Max(2, r.Height / 6)))
            {
                switch (glyph)
                {
                    case Glyph.Back:
                        g.FillPolygon(brush, new[] { new Point(r.Right, r.Top), new Point(r.Left, middle), new Point(r.Right, r.Bottom) });
                        break;
                    case Glyph.Forward:
                        g.FillPolygon(brush, new[] { new Point(r.Left, r.Top), new Point(r.Right, middle), new Point(r.Left, r.Bottom) });
                        break;
                    case Glyph.Check:
                        g.DrawLines(pen, new[] { new Point(r.Left, middle), new Point(r.Left + r.Width / 3, r.Bottom), new Point(r.Right, r.Top) });
                        break;
                    default:
                        g.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom);
                        g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Top);
                        break;
                }
            }
        }
    }
}
