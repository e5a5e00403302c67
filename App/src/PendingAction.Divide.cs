using System;
using System.Collections;

namespace App
{
    /// <summary>The alignment divided along its horizontal course, for the points the
    /// construction screen saves.</summary>
    public partial class PendingAction
    {
        /// <summary>Adds the points (Point2D) that divide the horizontal course into parts of
        /// equal length, its ends left out; false with no course or fewer than two parts.</summary>
        public bool DivideIntoParts(int parts, ArrayList points)
        {
            double start, end;
            if (parts < 2 || !this.GetStationRange(out start, out end))
            {
                return false;
            }
            double step = (end - start) / parts;
            for (int i = 1; i < parts; i++)
            {
                this.AddPointAt(start + i * step, points);
            }
            return points.Count > 0;
        }

        /// <summary>Adds the points (Point2D) at every distance along the horizontal course from
        /// its start, its ends left out; false when none falls on it.</summary>
        public bool DivideByDistance(double distance, ArrayList points)
        {
            double start, end;
            if (distance <= 0d || !this.GetStationRange(out start, out end))
            {
                return false;
            }
            for (double station = start + distance; station < end - 1e-9; station += distance)
            {
                this.AddPointAt(station, points);
            }
            return points.Count > 0;
        }

        /// <summary>The first and last stations the horizontal elements cover.</summary>
        private bool GetStationRange(out double start, out double end)
        {
            start = double.MaxValue;
            end = double.MinValue;
            foreach (MotionStateBase element in this.Horizontal)
            {
                start = Math.Min(start, element.StartTime);
                end = Math.Max(end, element.StartTime + element.Length);
            }
            return end > start;
        }

        private void AddPointAt(double station, ArrayList points)
        {
            Point2D2 point;
            double directionX, directionY;
            if (this.GetPointAt(station, 0d, out point, out directionX, out directionY))
            {
                points.Add(new Point2D(point.X, point.Y, 0d, false));
            }
        }
    }
}
