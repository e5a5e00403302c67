using System;
using System.Collections.Generic;
using Reporting;

namespace App
{
    /// <summary>The kind of a report cell, App's name for Reporting's ValueKind.</summary>
    internal enum CellKind2
    {
        Text,
        Number,
        thickLeft
    }

    /// <summary>A column's placement (Caption, Left, Center, Right) and, combined, the sides its
    /// cells have borders on (Left, Top, Right, Bottom).</summary>
    [Flags]
    internal enum CellKind
    {
        Caption = 0,
        Left = 1,
        Top = 2,
        Right = 4,
        Bottom = 8,
        Center = 16
    }

    /// <summary>A column's horizontal alignment, App's name for Reporting's HorizontalAlignment.</summary>
    internal enum SectionKind
    {
        Body,
        Left,
        Center,
        Right,
        Numeric,
        Text
    }

    /// <summary>A column's vertical layout, App's name for Reporting's TextAlignment.</summary>
    internal enum ColumnKind
    {
        Text,
        Normal,
        Default,
        Wide
    }

    /// <summary>The file a report goes to: the formatted report or its data (delimited).</summary>
    public enum ExportTarget
    {
        Default,
        Data
    }

    /// <summary>
    /// App's names for Reporting's spreadsheet writer: the table is a ReportDocument2, which holds
    /// the rows and cells and writes the file; this only maps App's member and kind names onto it.
    /// </summary>
    internal sealed class ReportBuilder
    {
        private readonly ReportDocument2 document;
        private readonly ColumnSet columns = new ColumnSet();

        public ReportBuilder(string title)
        {
            this.document = new ReportDocument2(title);
        }

        /// <summary>The Reporting document that holds the report.</summary>
        public ReportDocument2 Document { get { return this.document; } }

        /// <summary>The columns (cell styles) in the order they were added.</summary>
        public ColumnSet Table { get { return this.columns; } }
        public ColumnSet Layout { get { return this.columns; } }
        public ColumnSet Columns { get { return this.columns; } }

        public string FileName { get { return this.document.FileName; } set { this.document.FileName = value; } }
        public string Title { get { return this.document.FileName; } set { this.document.FileName = value; } }
        public string ExportType { get { return this.document.FileName; } set { this.document.FileName = value; } }

        /// <summary>Called with each report as it goes to its file; tests read the table here,
        /// since the formatted writer stops at Reporting's hidden strings.</summary>
        internal static Action<ReportBuilder> Exporting;

        public ColumnRef AddColumn(SectionKind section, ColumnKind layout)
        {
            ColumnRef column = new ColumnRef(this.document.AddColumn(ToAlignment(section), layout == ColumnKind.Wide ? TextAlignment.Justify : TextAlignment.Automatic));
            this.columns.Items.Add(column);
            return column;
        }

        public ColumnRef AddStyle(SectionKind section, ColumnKind layout) { return this.AddColumn(section, layout); }
        public ColumnRef CreateCell(SectionKind section, ColumnKind layout) { return this.AddColumn(section, layout); }

        /// <summary>Starts a row; the cells added next go into it.</summary>
        public void NewRow() { this.document.AddRow(); }
        public void NewLine() { this.document.AddRow(); }
        public void AddRow() { this.document.AddRow(); }

        public void AddCell(CellKind2 kind, string text)
        {
            this.document.AddCell(ToValueKind(kind), text);
        }

        public void AddCell(CellKind2 kind, string text, ColumnRef column)
        {
            this.document.AddCell(ToValueKind(kind), text, column.Item);
        }

        public void AddCell(CellKind2 kind, string text, ColumnRef column, int width)
        {
            this.document.AddCell(ToValueKind(kind), text, column.Item, width);
        }

        /// <summary>Writes the file: the formatted report (Default) or the data, delimited.</summary>
        public void Export(ExportTarget target)
        {
            if (Exporting != null)
            {
                Exporting(this);
            }
            this.document.Export(target == ExportTarget.Data ? MeasurementStatus.Primary : MeasurementStatus.Unknown);
        }

        public void Write(ExportTarget target) { this.Export(target); }
        public void Save(ExportTarget target) { this.Export(target); }

        private static ValueKind ToValueKind(CellKind2 kind)
        {
            return kind == CellKind2.Number ? ValueKind.Number : ValueKind.String;
        }

        private static HorizontalAlignment ToAlignment(SectionKind section)
        {
            switch (section)
            {
                case SectionKind.Left:
                case SectionKind.Text:
                    return HorizontalAlignment.Left;
                case SectionKind.Center:
                    return HorizontalAlignment.Center;
                case SectionKind.Right:
                case SectionKind.Numeric:
                    return HorizontalAlignment.Right;
                default:
                    return HorizontalAlignment.Automatic;
            }
        }
    }

    /// <summary>The columns of a report, under the names the report code reads them by.</summary>
    internal sealed class ColumnSet
    {
        public readonly List<ColumnRef> Items = new List<ColumnRef>();

        public List<ColumnRef> Columns { get { return this.Items; } }
    }

    /// <summary>A column (cell style) of a report: App's names for a Reporting ReportItem.</summary>
    internal sealed class ColumnRef
    {
        internal readonly ReportItem Item;

        public ColumnRef(ReportItem item)
        {
            this.Item = item;
        }

        public LineStyle Style { get { return this.Item.Style; } }
        public LineStyle Font { get { return this.Item.Style; } }

        public string Text { get { return this.Item.Text; } set { this.Item.Text = value; } }
        public string NumberFormat { get { return this.Item.Note; } set { this.Item.Note = value; } }

        /// <summary>The cells' placement: Left, Center, Right, or as the cell comes (Caption).</summary>
        public CellKind Kind
        {
            get { return this.Item.Kind == HorizontalAlignment.Left ? CellKind.Left : this.Item.Kind == HorizontalAlignment.Center ? CellKind.Center : this.Item.Kind == HorizontalAlignment.Right ? CellKind.Right : CellKind.Caption; }
            set { this.Item.Kind = value == CellKind.Left ? HorizontalAlignment.Left : value == CellKind.Center ? HorizontalAlignment.Center : value == CellKind.Right ? HorizontalAlignment.Right : HorizontalAlignment.Automatic; }
        }

        /// <summary>The sides the cells have borders on.</summary>
        public CellKind Borders
        {
            get { return (CellKind)((int)this.Item.State & 15); }
            set { this.Item.State = (PointFlags)((int)value & 15); }
        }

        public ColumnBorder Border { get { return new ColumnBorder(this); } }

        /// <summary>1: the cells span into the next column.</summary>
        public int Span { get { return this.Item.Offset; } set { this.Item.Offset = value; } }

        /// <summary>The text's rotation in degrees (0 or 90).</summary>
        public int Rotation { get { return this.Item.Weight; } set { this.Item.Weight = value; } }
    }

    /// <summary>A column's borders as one switch: all four sides, or none.</summary>
    internal sealed class ColumnBorder
    {
        private readonly ColumnRef column;

        public ColumnBorder(ColumnRef column)
        {
            this.column = column;
        }

        public bool Visible
        {
            get { return this.column.Borders != CellKind.Caption; }
            set { this.column.Borders = value ? CellKind.Left | CellKind.Top | CellKind.Right | CellKind.Bottom : CellKind.Caption; }
        }
    }
}
