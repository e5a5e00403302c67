// Stand-in for Resco.Controls.AdvancedList (Resco MobileForms Toolkit, not shipped): an owner-drawn list
// whose rows are drawn by row templates made of text, image and button cells bound to the row's
// StringData columns, with the members LorviVel calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Resco.Controls.AdvancedList
{
    // Left, Top, Bottom and RightBottom are the short names of the middle-left, top-centre,
    // bottom-centre and bottom-right places.
    public enum Alignment
    {
        TopLeft = 0, TopCenter = 1, TopRight = 2, MiddleLeft = 4, MiddleCenter = 5, MiddleRight = 6, BottomLeft = 8, BottomCenter = 9, BottomRight = 10,
        Left = MiddleLeft, Top = TopCenter, Bottom = BottomCenter, RightBottom = BottomRight
    }

    // None never selects a row; SelectDeselect unselects a selected row on a second click.
    public enum SelectionMode { None, SelectOnly, SelectRow, SelectDeselect }

    public enum FillDirection { Vertical, Horizontal }

    public class GradientColor : CommonControls.GradientColor
    {
        public GradientColor(Color start, Color middleStart, Color middleEnd, Color end, FillDirection direction)
            : base(start, middleStart, middleEnd, end, (CommonControls.FillDirection)direction) { }
    }

    /// <summary>Where a cell takes its data: a constant, or a column of the row's StringData.</summary>
    public class CellSource
    {
        public int ColumnIndex { get; set; } = -1;
        public string ConstantData { get; set; }

        internal string Value(Row row)
        {
            if (ConstantData != null) return ConstantData;
            string[] data = row?.StringData;
            return data != null && ColumnIndex >= 0 && ColumnIndex < data.Length ? data[ColumnIndex] : null;
        }
    }

    public class Cell
    {
        public string Name { get; set; }
        public string DesignName { get; set; }
        public Point Location { get; set; }
        // A negative width or height stretches the cell to the row's right or bottom edge.
        public Size Size { get; set; } = new Size(-1, 16);
        public Alignment Alignment { get; set; } = Alignment.MiddleLeft;
        public CellSource CellSource { get; private set; } = new CellSource();
        // Color.Empty draws in the template's ForeColor.
        public Color ForeColor { get; set; } = Color.Empty;
        public bool Visible { get; set; } = true;
        // Such a cell is handed to the list's CustomizeCell event before it is drawn for each row.
        public bool CustomizeCell { get; set; }

        internal Rectangle BoundsIn(Rectangle row)
        {
            int x = row.X + Location.X, y = row.Y + Location.Y;
            return new Rectangle(x, y, Size.Width < 0 ? row.Right - x : Size.Width, Size.Height < 0 ? row.Bottom - y : Size.Height);
        }

        internal Cell Copy()
        {
            Cell copy = (Cell)MemberwiseClone();
            copy.CellSource = new CellSource { ColumnIndex = CellSource.ColumnIndex, ConstantData = CellSource.ConstantData };
            return copy;
        }

        internal virtual void Paint(Graphics g, Rectangle r, string data, Color foreColor, bool selected, bool pressed) { }
    }

    public class TextCell : Cell
    {
        public Font TextFont { get; set; } = Control.DefaultFont;
        public Color SelectedBackColor { get; set; } = Color.Empty;
        public Color SelectedForeColor { get; set; } = Color.Empty;

        internal override void Paint(Graphics g, Rectangle r, string data, Color foreColor, bool selected, bool pressed)
        {
            if (selected && !SelectedBackColor.IsEmpty) Draw.Fill(g, SelectedBackColor, r);
            Color color = selected && !SelectedForeColor.IsEmpty ? SelectedForeColor : ForeColor.IsEmpty ? foreColor : ForeColor;
            Draw.Text(g, data, TextFont, color, r, (int)Alignment);
        }
    }

    /// <summary>Draws the ImageList image whose index is the cell's data, or ImageIndex where the data
    /// is not a number.</summary>
    public class ImageCell : Cell
    {
        public ImageList ImageList { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int ImageListIndex { get; set; }
        public bool AutoResize { get; set; }
        public bool AutoTransparent { get; set; }

        internal override void Paint(Graphics g, Rectangle r, string data, Color foreColor, bool selected, bool pressed)
        {
            int index = int.TryParse(data, out int i) ? i : ImageIndex;
            if (ImageList != null && index >= 0 && index < ImageList.Images.Count)
                Draw.Image(g, ImageList.Images[index], r, (int)Alignment, AutoResize, AutoTransparent);
        }
    }

    /// <summary>A button drawn in the row; a click on it raises the list's ButtonClick.</summary>
    public class ButtonCell : Cell
    {
        public string Text { get; set; }
        public Image ImageDefault { get; set; }
        public Image ImagePressed { get; set; }

        internal override void Paint(Graphics g, Rectangle r, string data, Color foreColor, bool selected, bool pressed)
        {
            ControlPaint.DrawButton(g, r, pressed ? ButtonState.Pushed : ButtonState.Normal);
            Draw.Image(g, pressed && ImagePressed != null ? ImagePressed : ImageDefault, r, (int)Alignment, false, true);
            Draw.Text(g, Text ?? data, Control.DefaultFont, ForeColor.IsEmpty ? SystemColors.ControlText : ForeColor, r, (int)Alignment);
        }
    }

    public class CellCollection : Collection<Cell>
    {
        public new int Add(Cell cell) { base.Add(cell); return Count - 1; }
    }

    /// <summary>The look of a row: its height, colours and cells.</summary>
    public class RowTemplate
    {
        public CellCollection CellTemplates { get; private set; } = new CellCollection();
        public int Height { get; set; } = 16;
        public Color ForeColor { get; set; } = SystemColors.ControlText;
        public Color BackColor { get; set; } = Color.Transparent;
        public CommonControls.GradientColor GradientBackColor { get; set; }

        public void ResetGradientBackColor() { GradientBackColor = null; }

        public RowTemplate CloneTemplate()
        {
            RowTemplate copy = (RowTemplate)MemberwiseClone();
            copy.CellTemplates = new CellCollection();
            foreach (Cell cell in CellTemplates) copy.CellTemplates.Add(cell.Copy());
            return copy;
        }

        internal void Paint(Graphics g, Rectangle r, Row row, int rowIndex, bool selected, AdvancedList list)
        {
            Draw.Fill(g, BackColor, r);
            GradientBackColor?.Fill(g, r);
            for (int i = 0; i < CellTemplates.Count; i++)
            {
                Cell cell = CellTemplates[i];
                if (!cell.Visible) continue;
                if (cell.CustomizeCell)
                {
                    cell = cell.Copy();
                    list.OnCustomizeCell(new CustomizeCellEventArgs(cell, row));
                }
                Rectangle bounds = cell.BoundsIn(r);
                g.SetClip(Rectangle.Intersect(bounds, r));
                cell.Paint(g, bounds, cell.CellSource.Value(row), ForeColor, selected, list.IsPressed(rowIndex, i));
                g.ResetClip();
            }
        }
    }

    public class TemplateSet : Collection<RowTemplate>
    {
        public new int Add(RowTemplate template) { base.Add(template); return Count - 1; }
    }

    /// <summary>A row: its data columns and the templates that draw it normally, on odd places and
    /// when selected (-1 takes the list's choice).</summary>
    public class Row
    {
        internal AdvancedList Owner;
        bool selected;

        public string[] StringData { get; set; }
        public int TemplateIndex { get; set; }
        public int AlternateTemplateIndex { get; set; } = -1;
        public int SelectedTemplateIndex { get; set; } = -1;
        public object Tag { get; set; }
        public int Index => Owner == null ? -1 : Owner.DataRows.IndexOf(this);

        public bool Selected
        {
            get => selected;
            set { selected = value; Owner?.Invalidate(); }
        }
    }

    /// <summary>A row shown fixed at the top (HeaderRow) or bottom (FooterRow) of the list.</summary>
    public class HeaderRow : Row { }

    public class RowCollection : CollectionBase
    {
        readonly AdvancedList owner;
        internal RowCollection(AdvancedList owner) { this.owner = owner; }

        public Row this[int index] { get => (Row)List[index]; set => List[index] = value; }
        public int Add(Row row) { return List.Add(row); }
        public int IndexOf(Row row) { return List.IndexOf(row); }

        protected override void OnValidate(object value) { if (!(value is Row)) throw new ArgumentException("Row expected"); }
        protected override void OnInsertComplete(int index, object value) { ((Row)value).Owner = owner; owner.RowsChanged(); }
        protected override void OnSetComplete(int index, object oldValue, object newValue) { ((Row)newValue).Owner = owner; owner.RowsChanged(); }
        protected override void OnRemoveComplete(int index, object value) { ((Row)value).Owner = null; owner.RowsChanged(); }
        protected override void OnClear() { foreach (Row row in InnerList) row.Owner = null; }
        protected override void OnClearComplete() { owner.RowsChanged(); }
    }

    public class RowAddingEventArgs : EventArgs
    {
        public RowAddingEventArgs(int rowIndex) { RowIndex = rowIndex; }
        public int RowIndex { get; }
        public Row Row { get; set; }
        public bool Cancel { get; set; }
    }

    public delegate void RowAddingEventHandler(object sender, RowAddingEventArgs e);

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(Row dataRow, Cell cell, int rowIndex, int cellIndex) { DataRow = dataRow; Cell = cell; RowIndex = rowIndex; CellIndex = cellIndex; }
        public Row DataRow { get; }
        public Cell Cell { get; }
        public int RowIndex { get; }
        public int CellIndex { get; }
    }

    public delegate void ButtonEventHandler(object sender, CellEventArgs e);

    public class CustomizeCellEventArgs : EventArgs
    {
        public CustomizeCellEventArgs(Cell cell, Row dataRow) { Cell = cell; DataRow = dataRow; }
        public Cell Cell { get; }
        public Row DataRow { get; }
    }

    public delegate void CustomizeCellEventHandler(object sender, CustomizeCellEventArgs e);

    /// <summary>The list's scroll bar.</summary>
    public class ListScrollBar : VScrollBar { }

    /// <summary>Draws DataRows from TopRowIndex down, between the header and footer rows. With
    /// LoadDataManually the rows come from the RowAdding event, asked for in order as they are needed
    /// (all at once unless DelayLoad) until a handler cancels. A click on a button cell raises
    /// ButtonClick; a click elsewhere makes the row active (ActiveRowChanged) and selects it as
    /// SelectionMode says; with TouchScrolling a drag scrolls.</summary>
    public class AdvancedList : Control
    {
        int activeRow = -1, topRow, updating, dragStartY = -1, dragStartTop;
        bool loadDone = true, dragged;
        (int row, int cell) pressed = (-1, -1);
        ListScrollBar scrollBar;
        bool scrollbarOverlap = true;

        public AdvancedList()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            DataRows = new RowCollection(this);
            ScrollBar = new ListScrollBar();
        }

        public RowCollection DataRows { get; }
        public TemplateSet Templates { get; } = new TemplateSet();
        public HeaderRow HeaderRow { get; set; }
        public HeaderRow FooterRow { get; set; }
        public bool ShowHeader { get; set; }
        public bool ShowFooter { get; set; }
        public SelectionMode SelectionMode { get; set; } = SelectionMode.SelectOnly;
        public bool MultiSelect { get; set; }
        public bool FocusOnClick { get; set; }
        public bool TouchScrolling { get; set; }
        public bool DelayLoad { get; set; }
        public int ExpectedRows { get; set; }
        public int AlternateTemplateIndex { get; set; } = -1;
        public int SelectedTemplateIndex { get; set; } = -1;
        public bool IsLoading { get; private set; }
        public bool IsUpdating => updating > 0;
        public Row SelectedRow => activeRow >= 0 && activeRow < DataRows.Count ? DataRows[activeRow] : null;

        public event RowAddingEventHandler RowAdding;
        public event EventHandler ActiveRowChanged;
        public event ButtonEventHandler ButtonClick;
        public event CustomizeCellEventHandler CustomizeCell;

        public ListScrollBar ScrollBar
        {
            get => scrollBar;
            set
            {
                if (scrollBar != null) { Controls.Remove(scrollBar); scrollBar.Scroll -= OnScrollBarScroll; }
                scrollBar = value ?? new ListScrollBar();
                scrollBar.Dock = DockStyle.Right;
                scrollBar.Scroll += OnScrollBarScroll;
                Controls.Add(scrollBar);
                UpdateScrollBar();
            }
        }

        public int ScrollbarWidth { get => scrollBar.Width; set { scrollBar.Width = value; Invalidate(); } }
        public bool ScrollbarOverlap { get => scrollbarOverlap; set { scrollbarOverlap = value; Invalidate(); } }

        public int TopRowIndex
        {
            get => topRow;
            set
            {
                int max = Math.Max(0, RowCountForScroll - 1);
                topRow = Math.Max(0, Math.Min(value, max));
                UpdateScrollBar();
                Invalidate();
            }
        }

        public int ActiveRowIndex
        {
            get => activeRow;
            set
            {
                if (value >= 0) Load(value);
                if (value >= DataRows.Count) value = DataRows.Count - 1;
                if (value < -1) value = -1;
                if (value == activeRow) return;
                activeRow = value;
                if (SelectionMode != SelectionMode.None)
                {
                    if (!MultiSelect) foreach (Row row in DataRows) row.Selected = false;
                    if (value >= 0) DataRows[value].Selected = true;
                }
                if (value >= 0) EnsureVisible(value);
                Invalidate();
                ActiveRowChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void BeginUpdate() { updating++; }

        public void EndUpdate()
        {
            if (updating > 0 && --updating == 0) { UpdateScrollBar(); Invalidate(); }
        }

        /// <summary>Asks RowAdding for rows again from the end of DataRows: all of them now unless
        /// DelayLoad, else those that fill the view, the rest as they are scrolled to.</summary>
        public void LoadDataManually()
        {
            loadDone = false;
            if (!DelayLoad) Load(int.MaxValue - 1);
            else foreach (var shown in ShownRows()) { }
            UpdateScrollBar();
            Invalidate();
        }

        // Loads rows up to index; false when there is no row there.
        bool Load(int index)
        {
            if (index < DataRows.Count) return true;
            if (loadDone || IsLoading) return false;
            IsLoading = true;
            try
            {
                while (DataRows.Count <= index)
                {
                    var e = new RowAddingEventArgs(DataRows.Count);
                    RowAdding?.Invoke(this, e);
                    if (e.Cancel || e.Row == null) { loadDone = true; break; }
                    DataRows.Add(e.Row);
                }
            }
            finally { IsLoading = false; }
            return index < DataRows.Count;
        }

        int RowCountForScroll => loadDone ? DataRows.Count : Math.Max(DataRows.Count, ExpectedRows);

        public int EnsureVisible(int index, bool toTop = false)
        {
            if (index < 0 || !Load(index)) return topRow;
            if (toTop || index < topRow) TopRowIndex = index;
            else
            {
                // Scrolls down until the row's bottom is inside the rows area.
                while (topRow < index && RowsHeight(topRow, index) > RowArea.Height) topRow++;
                TopRowIndex = topRow;
            }
            return topRow;
        }

        public int EnsureVisible(Row row) { return EnsureVisible(DataRows.IndexOf(row)); }

        int RowsHeight(int from, int to)
        {
            int height = 0;
            for (int i = from; i <= to && i < DataRows.Count; i++) height += TemplateFor(DataRows[i], i)?.Height ?? 0;
            return height;
        }

        internal RowTemplate TemplateFor(Row row, int index)
        {
            int t = row.TemplateIndex;
            if (row.Selected && SelectionMode != SelectionMode.None)
                t = row.SelectedTemplateIndex >= 0 ? row.SelectedTemplateIndex : SelectedTemplateIndex >= 0 ? SelectedTemplateIndex : t;
            else if (index % 2 == 1)
                t = row.AlternateTemplateIndex >= 0 ? row.AlternateTemplateIndex : AlternateTemplateIndex >= 0 ? AlternateTemplateIndex : t;
            return t >= 0 && t < Templates.Count ? Templates[t] : null;
        }

        Rectangle HeaderBounds => ShowHeader && HeaderRow != null ? new Rectangle(0, 0, RowsWidth, TemplateFor(HeaderRow, 0)?.Height ?? 0) : Rectangle.Empty;

        Rectangle FooterBounds
        {
            get
            {
                if (!ShowFooter || FooterRow == null) return Rectangle.Empty;
                int height = TemplateFor(FooterRow, 0)?.Height ?? 0;
                return new Rectangle(0, Height - height, RowsWidth, height);
            }
        }

        int RowsWidth => Width - (scrollBar.Visible && !scrollbarOverlap ? scrollBar.Width : 0);

        Rectangle RowArea
        {
            get
            {
                int top = HeaderBounds.Bottom, bottom = FooterBounds.IsEmpty ? Height : FooterBounds.Top;
                return new Rectangle(0, top, RowsWidth, Math.Max(0, bottom - top));
            }
        }

        // The rows in view with their bounds, loading them as they are reached.
        IEnumerable<(int index, Rectangle bounds)> ShownRows()
        {
            Rectangle area = RowArea;
            int y = area.Top;
            for (int i = topRow; y < area.Bottom && Load(i); i++)
            {
                int height = Math.Max(1, TemplateFor(DataRows[i], i)?.Height ?? 16);
                yield return (i, new Rectangle(area.Left, y, area.Width, height));
                y += height;
            }
        }

        void UpdateScrollBar()
        {
            if (scrollBar == null || IsUpdating) return;
            int count = RowCountForScroll, shown = 0;
            // A row cut off at the bottom is not shown: the bar lets it be scrolled into view.
            foreach (var row in ShownRows()) if (row.bounds.Bottom <= RowArea.Bottom) shown++;
            scrollBar.Visible = count > shown || topRow > 0;
            scrollBar.Maximum = Math.Max(0, count - 1);
            scrollBar.LargeChange = Math.Max(1, shown);
            scrollBar.Value = Math.Min(topRow, scrollBar.Maximum);
        }

        void OnScrollBarScroll(object sender, ScrollEventArgs e) { TopRowIndex = e.NewValue; }

        internal void RowsChanged()
        {
            if (activeRow >= DataRows.Count) activeRow = -1;
            if (topRow >= DataRows.Count && loadDone) topRow = Math.Max(0, DataRows.Count - 1);
            if (DataRows.Count == 0) { activeRow = -1; topRow = 0; loadDone = true; }
            if (!IsLoading) UpdateScrollBar();
            Invalidate();
        }

        internal bool IsPressed(int row, int cell) { return pressed == (row, cell); }

        internal void OnCustomizeCell(CustomizeCellEventArgs e) { CustomizeCell?.Invoke(this, e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (IsUpdating) return;
            foreach (var (index, bounds) in ShownRows())
            {
                Row row = DataRows[index];
                TemplateFor(row, index)?.Paint(e.Graphics, bounds, row, index, row.Selected && SelectionMode != SelectionMode.None, this);
            }
            if (!HeaderBounds.IsEmpty) TemplateFor(HeaderRow, 0)?.Paint(e.Graphics, HeaderBounds, HeaderRow, -2, false, this);
            if (!FooterBounds.IsEmpty) TemplateFor(FooterRow, 0)?.Paint(e.Graphics, FooterBounds, FooterRow, -3, false, this);
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); UpdateScrollBar(); }

        /// <summary>The row and cell under a point (header -2, footer -3), or null.</summary>
        public CellEventArgs GetCellAtPoint(Point p)
        {
            var places = new List<(int index, Rectangle bounds, Row row)>();
            if (!HeaderBounds.IsEmpty) places.Add((-2, HeaderBounds, HeaderRow));
            if (!FooterBounds.IsEmpty) places.Add((-3, FooterBounds, FooterRow));
            foreach (var (index, bounds) in ShownRows()) places.Add((index, bounds, DataRows[index]));
            foreach (var (index, bounds, row) in places)
            {
                if (!bounds.Contains(p)) continue;
                RowTemplate template = TemplateFor(row, Math.Max(0, index));
                int cellIndex = -1;
                for (int i = 0; template != null && i < template.CellTemplates.Count; i++)
                    if (template.CellTemplates[i].Visible && template.CellTemplates[i].BoundsIn(bounds).Contains(p)) cellIndex = i;
                return new CellEventArgs(row, cellIndex >= 0 ? template.CellTemplates[cellIndex] : null, index, cellIndex);
            }
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (FocusOnClick) Focus();
            dragStartY = e.Y;
            dragStartTop = topRow;
            dragged = false;
            CellEventArgs hit = GetCellAtPoint(e.Location);
            if (hit?.Cell is ButtonCell) { pressed = (hit.RowIndex, hit.CellIndex); Invalidate(); }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!TouchScrolling || dragStartY < 0 || e.Button != MouseButtons.Left) return;
            int rowHeight = Math.Max(1, Templates.Count > 0 ? Templates[0].Height : 16);
            if (Math.Abs(e.Y - dragStartY) < rowHeight / 2 && !dragged) return;
            dragged = true;
            pressed = (-1, -1);
            TopRowIndex = dragStartTop - (e.Y - dragStartY) / rowHeight;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            var wasPressed = pressed;
            pressed = (-1, -1);
            dragStartY = -1;
            if (dragged) return;
            CellEventArgs hit = GetCellAtPoint(e.Location);
            if (hit == null) return;
            if (hit.Cell is ButtonCell)
            {
                Invalidate();
                if (wasPressed == (hit.RowIndex, hit.CellIndex)) ButtonClick?.Invoke(this, hit);
                return;
            }
            if (hit.RowIndex < 0) return;
            if (SelectionMode == SelectionMode.SelectDeselect && hit.DataRow.Selected)
            {
                hit.DataRow.Selected = false;
                if (hit.RowIndex == activeRow) { activeRow = -1; ActiveRowChanged?.Invoke(this, EventArgs.Empty); }
                return;
            }
            ActiveRowIndex = hit.RowIndex;
        }

        protected override bool IsInputKey(Keys keyData) { return keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData); }
    }
}
