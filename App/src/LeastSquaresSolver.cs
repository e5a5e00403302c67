using System;
using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// A plane least-squares adjustment by observations (Gauss-Newton): points with unknown and
    /// fixed coordinates (Matrix), horizontal distances between two points and angles at a
    /// station, turned clockwise from a backsight to a foresight (radians), each with its weight.
    /// Solve improves the unknown points' coordinates from the approximate ones they were added
    /// with and gives their standard deviations (from the residuals, when there are more
    /// observations than unknowns).
    /// </summary>
    internal sealed class LeastSquaresSolver
    {
        private const int MaxIterations = 20;
        private const double Convergence = 1e-9;

        private readonly List<Matrix> points = new List<Matrix>();
        private readonly List<NormalEquationRow> rows = new List<NormalEquationRow>();

        public Matrix AddUnknown(int id, double x, double y)
        {
            return this.Add(new Matrix(id, x, y, false));
        }

        public Matrix AddFixed(int id, double x, double y)
        {
            return this.Add(new Matrix(id, x, y, true));
        }

        private Matrix Add(Matrix point)
        {
            this.points.Add(point);
            return point;
        }

        public NormalEquationRow AddDistance(int from, int to, double distance, double weight)
        {
            NormalEquationRow row = new NormalEquationRow(false, 0, from, to, distance, weight);
            this.rows.Add(row);
            return row;
        }

        public NormalEquationRow AddAngle(int backsight, int station, int foresight, double angle, double weight)
        {
            NormalEquationRow row = new NormalEquationRow(true, backsight, station, foresight, angle, weight);
            this.rows.Add(row);
            return row;
        }

        /// <summary>
        /// Adjusts the unknown points: with iterate until the corrections vanish (at most 20
        /// steps), else one step. False, with the points as they were, when an observation names
        /// a point not added, there are fewer observations than unknowns, or the geometry does not
        /// fix the unknowns.
        /// </summary>
        public bool Solve(bool iterate)
        {
            List<Matrix> unknowns = this.points.FindAll(p => !p.IsFixed);
            int u = 2 * unknowns.Count;
            int n = this.rows.Count;
            if (u == 0 || n < u)
            {
                return false;
            }
            double[] startX = new double[unknowns.Count];
            double[] startY = new double[unknowns.Count];
            for (int i = 0; i < unknowns.Count; i++)
            {
                startX[i] = unknowns[i].X;
                startY[i] = unknowns[i].Y;
            }
            Matrix inverse = null;
            double[] misclosure = new double[n];
            Matrix design = new Matrix(n, u);
            for (int step = 0; step < (iterate ? MaxIterations : 1); step++)
            {
                if (!this.Linearise(unknowns, design, misclosure))
                {
                    this.Restore(unknowns, startX, startY);
                    return false;
                }
                Matrix normal = new Matrix(u, u);
                double[] right = new double[u];
                for (int j = 0; j < u; j++)
                {
                    for (int k = 0; k < u; k++)
                    {
                        double sum = 0.0;
                        for (int i = 0; i < n; i++)
                        {
                            sum += design.GetValue(i, j) * this.rows[i].Weight * design.GetValue(i, k);
                        }
                        normal.SetValue(j, k, sum);
                    }
                    for (int i = 0; i < n; i++)
                    {
                        right[j] += design.GetValue(i, j) * this.rows[i].Weight * misclosure[i];
                    }
                }
                try
                {
                    inverse = normal.Inverse();
                }
                catch (InvalidOperationException)
                {
                    this.Restore(unknowns, startX, startY);
                    return false;
                }
                double largest = 0.0;
                for (int j = 0; j < u; j++)
                {
                    double correction = 0.0;
                    for (int k = 0; k < u; k++)
                    {
                        correction += inverse.GetValue(j, k) * right[k];
                    }
                    if (j % 2 == 0)
                    {
                        unknowns[j / 2].X += correction;
                    }
                    else
                    {
                        unknowns[j / 2].Y += correction;
                    }
                    largest = Math.Max(largest, Math.Abs(correction));
                }
                if (largest < Convergence)
                {
                    break;
                }
            }
            // The residuals at the adjusted points give the variance of unit weight.
            this.Linearise(unknowns, design, misclosure);
            double weighted = 0.0;
            for (int i = 0; i < n; i++)
            {
                this.rows[i].Residual = -misclosure[i];
                weighted += this.rows[i].Weight * misclosure[i] * misclosure[i];
            }
            double variance = n > u ? weighted / (n - u) : 0.0;
            for (int i = 0; i < unknowns.Count; i++)
            {
                unknowns[i].StdDevX = Math.Sqrt(variance * inverse.GetValue(2 * i, 2 * i));
                unknowns[i].StdDevY = Math.Sqrt(variance * inverse.GetValue(2 * i + 1, 2 * i + 1));
            }
            return true;
        }

        private void Restore(List<Matrix> unknowns, double[] x, double[] y)
        {
            for (int i = 0; i < unknowns.Count; i++)
            {
                unknowns[i].X = x[i];
                unknowns[i].Y = y[i];
            }
        }

        // Each observation's row of derivatives by the unknowns' coordinates and its misclosure
        // (observed less computed; angles folded into a half turn either way).
        private bool Linearise(List<Matrix> unknowns, Matrix design, double[] misclosure)
        {
            for (int i = 0; i < this.rows.Count; i++)
            {
                NormalEquationRow row = this.rows[i];
                for (int j = 0; j < design.Columns; j++)
                {
                    design.SetValue(i, j, 0.0);
                }
                Matrix station = this.Find(row.Station);
                Matrix target = this.Find(row.Target);
                if (station == null || target == null)
                {
                    return false;
                }
                if (!row.IsAngle)
                {
                    double dx = target.X - station.X;
                    double dy = target.Y - station.Y;
                    double distance = Math.Sqrt(dx * dx + dy * dy);
                    if (distance == 0.0)
                    {
                        return false;
                    }
                    this.SetDerivatives(unknowns, design, i, station, -dx / distance, -dy / distance);
                    this.SetDerivatives(unknowns, design, i, target, dx / distance, dy / distance);
                    misclosure[i] = row.Value - distance;
                    continue;
                }
                Matrix backsight = this.Find(row.Backsight);
                if (backsight == null)
                {
                    return false;
                }
                double fx = target.X - station.X, fy = target.Y - station.Y;
                double bx = backsight.X - station.X, by = backsight.Y - station.Y;
                double f2 = fx * fx + fy * fy;
                double b2 = bx * bx + by * by;
                if (f2 == 0.0 || b2 == 0.0)
                {
                    return false;
                }
                // The angle is the bearing to the foresight less the bearing to the backsight; a
                // bearing atan2(dx, dy) changes by dy/d² with the far point's X and -dx/d² with its Y.
                this.SetDerivatives(unknowns, design, i, target, fy / f2, -fx / f2);
                this.SetDerivatives(unknowns, design, i, backsight, -by / b2, bx / b2);
                this.SetDerivatives(unknowns, design, i, station, -fy / f2 + by / b2, fx / f2 - bx / b2);
                double computed = Geometry.Bearing(station.X, station.Y, target.X, target.Y) - Geometry.Bearing(station.X, station.Y, backsight.X, backsight.Y);
                misclosure[i] = Geometry.NormalizeAngle(row.Value - computed);
                misclosure[i] = misclosure[i] > Math.PI ? misclosure[i] - 2.0 * Math.PI : misclosure[i];
            }
            return true;
        }

        private void SetDerivatives(List<Matrix> unknowns, Matrix design, int row, Matrix point, double byX, double byY)
        {
            int index = unknowns.IndexOf(point);
            if (index < 0)
            {
                return;
            }
            design.SetValue(row, 2 * index, design.GetValue(row, 2 * index) + byX);
            design.SetValue(row, 2 * index + 1, design.GetValue(row, 2 * index + 1) + byY);
        }

        private Matrix Find(int id)
        {
            return this.points.Find(p => p.Id == id);
        }
    }

    /// <summary>An observation of a plane adjustment: a distance from Station to Target, or the
    /// angle at Station from Backsight to Target; its weight and, once solved, its residual.</summary>
    internal sealed class NormalEquationRow
    {
        public readonly bool IsAngle;
        public readonly int Backsight;
        public readonly int Station;
        public readonly int Target;
        public readonly double Value;
        public readonly double Weight;
        public double Residual;

        public NormalEquationRow(bool isAngle, int backsight, int station, int target, double value, double weight)
        {
            this.IsAngle = isAngle;
            this.Backsight = backsight;
            this.Station = station;
            this.Target = target;
            this.Value = value;
            this.Weight = weight;
        }
    }
}
