using System;
using System.IO;

namespace Geodesy
{
    /// <summary>
    /// A grid file: a header of six little-endian doubles (MinX, MaxX, MinY, MaxY, CellWidth,
    /// CellHeight), then one 17-byte record per node (a validity byte and two doubles), row by row
    /// from MinY and, within a row, from MinX. MaxX and MaxY are the last column and row. A file
    /// that cannot be read or is shorter than its header says leaves an empty header and IsValid
    /// false. TryInterpolate interpolates the two values bilinearly.
    /// </summary>
    public abstract class GridFileBase : IDisposable
    {
        protected Stream stream;

        protected BinaryReader reader;

        private protected GridHeader GridConstants = new GridHeader();

        protected GridFileBase(string fileName, bool loadIntoMemory = false)
        {
            try
            {
                this.stream = loadIntoMemory ? (Stream)new MemoryStream(File.ReadAllBytes(fileName)) : new FileStream(fileName, FileMode.Open, FileAccess.Read);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                return;
            }
            this.reader = new BinaryReader(this.stream);
            GridHeader header = new GridHeader();
            if (this.stream.Length >= header.HeaderSize)
            {
                header.MinX = this.reader.ReadDouble();
                header.MaxX = this.reader.ReadDouble();
                header.MinY = this.reader.ReadDouble();
                header.MaxY = this.reader.ReadDouble();
                header.CellWidth = this.reader.ReadDouble();
                header.CellHeight = this.reader.ReadDouble();
                header.ColumnCount = (int)Math.Round((header.MaxX - header.MinX) / header.CellWidth) + 1;
                header.RowCount = (int)Math.Round((header.MaxY - header.MinY) / header.CellHeight) + 1;
                if (header.CellWidth > 0 && header.CellHeight > 0 && header.ColumnCount > 1 && header.RowCount > 1
                    && this.stream.Length >= header.HeaderSize + (long)header.ColumnCount * header.RowCount * 17)
                {
                    this.GridConstants = header;
                }
            }
        }

        public bool IsValid()
        {
            return this.stream != null && this.GridConstants.ColumnCount > 1;
        }

        public void Dispose()
        {
            if (this.reader != null)
            {
                this.reader.Close();
            }
            this.reader = null;
            this.stream = null;
        }

        /// <summary>The grid's first node (x, y), its cell size and its counts of columns and rows;
        /// zeros while the file is not valid.</summary>
        public double MinX { get { return this.GridConstants.MinX; } }
        public double MinY { get { return this.GridConstants.MinY; } }
        public double CellWidth { get { return this.GridConstants.CellWidth; } }
        public double CellHeight { get { return this.GridConstants.CellHeight; } }
        public int ColumnCount { get { return this.GridConstants.ColumnCount; } }
        public int RowCount { get { return this.GridConstants.RowCount; } }

        /// <summary>The two values of the node in column (from MinX) and row (from MinY); false
        /// when the node holds no data or lies outside the grid.</summary>
        public bool TryReadNode(int column, int row, out double x, out double y)
        {
            x = 0;
            y = 0;
            GridHeader grid = this.GridConstants;
            if (!this.IsValid() || column < 0 || row < 0 || column >= grid.ColumnCount || row >= grid.RowCount)
            {
                return false;
            }
            this.stream.Seek(grid.HeaderSize + ((long)row * grid.ColumnCount + column) * 17, SeekOrigin.Begin);
            bool valid = this.reader.ReadBoolean();
            x = this.reader.ReadDouble();
            y = this.reader.ReadDouble();
            return valid;
        }

        public virtual bool TryInterpolate(double pointX, double pointY, out double x, out double y)
        {
            x = 0;
            y = 0;
            GridHeader grid = this.GridConstants;
            if (!this.IsValid() || pointX < grid.MinX || pointX > grid.MaxX || pointY < grid.MinY || pointY > grid.MaxY)
            {
                return false;
            }
            // The last column and row belong to the cell before them.
            int column = Math.Min((int)((pointX - grid.MinX) / grid.CellWidth), grid.ColumnCount - 2);
            int row = Math.Min((int)((pointY - grid.MinY) / grid.CellHeight), grid.RowCount - 2);
            double fx = (pointX - grid.MinX) / grid.CellWidth - column;
            double fy = (pointY - grid.MinY) / grid.CellHeight - row;
            double[] weights = { (1 - fx) * (1 - fy), fx * (1 - fy), (1 - fx) * fy, fx * fy };
            double sumX = 0;
            double sumY = 0;
            for (int i = 0; i < 4; i++)
            {
                double nodeX, nodeY;
                if (!this.TryReadNode(column + i % 2, row + i / 2, out nodeX, out nodeY))
                {
                    return false;
                }
                sumX += weights[i] * nodeX;
                sumY += weights[i] * nodeY;
            }
            x = sumX;
            y = sumY;
            return true;
        }
    }

    /// <summary>
    /// The header of one grid file, and the layout that follows from it.
    /// </summary>
    internal sealed class GridHeader
    {
        public double MinX;

        public double MaxX;

        public double MinY;

        public double MaxY;

        public double CellWidth;

        public double CellHeight;

        public int ColumnCount;

        public int RowCount;

        public int HeaderSize
        {
            get { return 48; }
        }
    }
}
