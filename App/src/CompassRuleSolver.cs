using System;
using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// A height adjustment by least squares: points with unknown and fixed heights (LinearFit) and
    /// height differences from one point to another (FitRow), each with its weight. Solve gives the
    /// unknown heights and their standard deviations (from the residuals, when there are more
    /// observations than unknowns); one unknown observed from several fixed points takes their
    /// weighted mean.
    /// </summary>
    internal sealed class CompassRuleSolver
    {
        private readonly List<LinearFit> points = new List<LinearFit>();
        private readonly List<FitRow> rows = new List<FitRow>();

        public LinearFit AddUnknown(int id, double height)
        {
            return this.Add(new LinearFit(id, height, false));
        }

        public LinearFit AddFixed(int id, double height)
        {
            return this.Add(new LinearFit(id, height, true));
        }

        private LinearFit Add(LinearFit point)
        {
            this.points.Add(point);
            return point;
        }

        /// <summary>The height of the point to less the height of the point from.</summary>
        public FitRow AddObservation(int from, int to, double difference, double weight)
        {
            FitRow row = new FitRow(from, to, difference, weight);
            this.rows.Add(row);
            return row;
        }

        /// <summary>
        /// Adjusts the unknown heights; the problem is linear, so one step solves it whatever
        /// iterate says. False, with the heights as they were, when an observation names a point
        /// not added, there are fewer observations than unknowns or an unknown is not tied to a
        /// fixed point.
        /// </summary>
        public bool Solve(bool iterate)
        {
            List<LinearFit> unknowns = this.points.FindAll(p => !p.IsFixed);
            int u = unknowns.Count;
            int n = this.rows.Count;
            if (u == 0 || n < u)
            {
                return false;
            }
            Matrix normal = new Matrix(u, u);
            double[] right = new double[u];
            double[] misclosure = new double[n];
            int[] fromIndex = new int[n];
            int[] toIndex = new int[n];
            for (int i = 0; i < n; i++)
            {
                FitRow row = this.rows[i];
                LinearFit from = this.Find(row.From);
                LinearFit to = this.Find(row.To);
                if (from == null || to == null)
                {
                    return false;
                }
                fromIndex[i] = unknowns.IndexOf(from);
                toIndex[i] = unknowns.IndexOf(to);
                misclosure[i] = row.Value - (to.Value - from.Value);
                foreach (int a in new[] { fromIndex[i], toIndex[i] })
                {
                    if (a < 0)
                    {
                        continue;
                    }
                    double sa = a == toIndex[i] ? 1.0 : -1.0;
                    right[a] += sa * row.Weight * misclosure[i];
                    foreach (int b in new[] { fromIndex[i], toIndex[i] })
                    {
                        if (b >= 0)
                        {
                            double sb = b == toIndex[i] ? 1.0 : -1.0;
                            normal.SetValue(a, b, normal.GetValue(a, b) + sa * sb * row.Weight);
                        }
                    }
                }
            }
            Matrix inverse;
            try
            {
                inverse = normal.Inverse();
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            double[] correction = new double[u];
            for (int j = 0; j < u; j++)
            {
                for (int k = 0; k < u; k++)
                {
                    correction[j] += inverse.GetValue(j, k) * right[k];
                }
            }
            double weighted = 0.0;
            for (int i = 0; i < n; i++)
            {
                double change = (toIndex[i] >= 0 ? correction[toIndex[i]] : 0.0) - (fromIndex[i] >= 0 ? correction[fromIndex[i]] : 0.0);
                this.rows[i].Residual = change - misclosure[i];
                weighted += this.rows[i].Weight * this.rows[i].Residual * this.rows[i].Residual;
            }
            double variance = n > u ? weighted / (n - u) : 0.0;
            for (int j = 0; j < u; j++)
            {
                unknowns[j].Value += correction[j];
                unknowns[j].StdDev = Math.Sqrt(variance * inverse.GetValue(j, j));
            }
            return true;
        }

        private LinearFit Find(int id)
        {
            return this.points.Find(p => p.Id == id);
        }
    }

    /// <summary>A point of a height adjustment: its number, its height (the approximate one until
    /// the solve for an unknown) and the height's standard deviation.</summary>
    internal sealed class LinearFit
    {
        public readonly int Id;
        public readonly bool IsFixed;
        public double Value;
        public double StdDev;

        public LinearFit(int id, double value, bool isFixed)
        {
            this.Id = id;
            this.Value = value;
            this.IsFixed = isFixed;
        }
    }

    /// <summary>A height difference from one point to another, its weight and, once solved, its
    /// residual.</summary>
    internal sealed class FitRow
    {
        public readonly int From;
        public readonly int To;
        public readonly double Value;
        public readonly double Weight;
        public double Residual;

        public FitRow(int from, int to, double value, double weight)
        {
            this.From = from;
            this.To = to;
            this.Value = value;
            this.Weight = weight;
        }
    }
}
