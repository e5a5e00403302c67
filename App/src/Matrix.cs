namespace App
{
    using System;

    /// <summary>
    /// A dense matrix of doubles for PlaneRegression's least-squares solve. Inverse throws
    /// InvalidOperationException when the matrix is singular. Partial: ItemDetailsView's
    /// adjustment reads an unknown's X, Y and deviations from a Matrix too.
    /// </summary>
    internal sealed partial class Matrix : IDisposable
    {
        private double[,] values;

        public Matrix(int rows, int columns)
        {
            this.values = new double[rows, columns];
        }

        public int Rows { get { return this.values.GetLength(0); } }

        public int Columns { get { return this.values.GetLength(1); } }

        public double GetValue(int row, int column)
        {
            return this.values[row, column];
        }

        public void SetValue(int row, int column, double value)
        {
            this.values[row, column] = value;
        }

        public Matrix Transpose()
        {
            Matrix result = new Matrix(this.Columns, this.Rows);
            for (int i = 0; i < this.Rows; i++)
                for (int j = 0; j < this.Columns; j++)
                    result.values[j, i] = this.values[i, j];
            return result;
        }

        public Matrix Multiply(Matrix other)
        {
            if (this.Columns != other.Rows)
                throw new ArgumentException("other");
            Matrix result = new Matrix(this.Rows, other.Columns);
            for (int i = 0; i < this.Rows; i++)
                for (int j = 0; j < other.Columns; j++)
                {
                    double sum = 0.0;
                    for (int k = 0; k < this.Columns; k++)
                        sum += this.values[i, k] * other.values[k, j];
                    result.values[i, j] = sum;
                }
            return result;
        }

        /// <summary>Gauss-Jordan elimination with partial pivoting.</summary>
        public Matrix Inverse()
        {
            int n = this.Rows;
            if (n != this.Columns)
                throw new InvalidOperationException();
            double[,] a = (double[,])this.values.Clone();
            Matrix result = new Matrix(n, n);
            double[,] inv = result.values;
            // A row whose pivot falls to rounding noise of its own size is dependent on the others;
            // each row is measured by itself, so rows of very different sizes (sums of squared
            // coordinates beside point counts) don't count as singular.
            double[] size = new double[n];
            for (int row = 0; row < n; row++)
                for (int k = 0; k < n; k++)
                    size[row] = Math.Max(size[row], Math.Abs(a[row, k]));
            for (int i = 0; i < n; i++)
                inv[i, i] = 1.0;
            for (int column = 0; column < n; column++)
            {
                int pivot = column;
                for (int row = column + 1; row < n; row++)
                    if (Math.Abs(a[row, column]) > Math.Abs(a[pivot, column]))
                        pivot = row;
                if (Math.Abs(a[pivot, column]) <= size[pivot] * 1e-12)
                    throw new InvalidOperationException();
                for (int k = 0; k < n; k++)
                {
                    double t = a[column, k]; a[column, k] = a[pivot, k]; a[pivot, k] = t;
                    t = inv[column, k]; inv[column, k] = inv[pivot, k]; inv[pivot, k] = t;
                }
                double s = size[column]; size[column] = size[pivot]; size[pivot] = s;
                double scale = a[column, column];
                for (int k = 0; k < n; k++)
                {
                    a[column, k] /= scale;
                    inv[column, k] /= scale;
                }
                for (int row = 0; row < n; row++)
                {
                    if (row == column)
                        continue;
                    double factor = a[row, column];
                    for (int k = 0; k < n; k++)
                    {
                        a[row, k] -= factor * a[column, k];
                        inv[row, k] -= factor * inv[column, k];
                    }
                }
            }
            return result;
        }

        public void Dispose()
        {
            this.values = new double[0, 0];
        }
    }
}
