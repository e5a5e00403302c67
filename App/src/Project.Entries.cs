using System;
using System.Collections;
using System.Collections.Generic;
using App.Resources;

namespace App
{
    /// <summary>The project's entries and drawn objects as the map finds them.</summary>
    public sealed partial class Project
    {
        /// <summary>The entries of the drawing not deleted: its entries (points), and its layers
        /// (the features named on the map), each once.</summary>
        public List<EntryEventArgs> GetEntries()
        {
            List<EntryEventArgs> found = new List<EntryEventArgs>();
            foreach (RecordList list in new RecordList[] { this.Entries, this.Points, this.Layers })
            {
                foreach (object item in list)
                {
                    EntryEventArgs entry = item as EntryEventArgs;
                    if (entry != null && !entry.IsDeleted && !found.Contains(entry))
                    {
                        found.Add(entry);
                    }
                }
            }
            return found;
        }

        /// <summary>The drawn objects of the project: its entries, records and lines.</summary>
        public List<BrushTool> GetDrawnObjects()
        {
            List<BrushTool> found = new List<BrushTool>(this.GetEntries().ToArray());
            foreach (RecordList list in new RecordList[] { this.Records, this.Batches })
            {
                foreach (object item in list)
                {
                    BrushTool drawn = item as BrushTool;
                    if (drawn != null && !found.Contains(drawn))
                    {
                        found.Add(drawn);
                    }
                }
            }
            return found;
        }

        /// <summary>The entry with the id.</summary>
        public bool TryGetEntry(uint id, out EntryEventArgs entry)
        {
            entry = this.GetEntries().Find(delegate (EntryEventArgs candidate) { return candidate.Id == id; });
            return entry != null;
        }

        /// <summary>
        /// The entry nearest to (x, y) within tolerance, of the points (entries other than
        /// layers) when points is set and of the features (layers) when features is set. When
        /// several lie within tolerance apart from one another, none is chosen and zoomToBounds
        /// asks the caller to show bounds, their box, closer. Null when none is near.
        /// </summary>
        public EntryEventArgs FindNearest(double x, double y, double tolerance, bool points, bool features, out bool zoomToBounds, out BoundingBox bounds)
        {
            zoomToBounds = false;
            bounds = default(BoundingBox);
            EntryEventArgs nearest = null;
            double best = double.MaxValue;
            int count = 0;
            foreach (EntryEventArgs entry in this.GetEntries())
            {
                bool feature = entry.Filter == FilterKind.Standard;
                if (!entry.IsVisible || (feature ? !features : !points))
                {
                    continue;
                }
                double distance = Geometry.CenterDistance(x, y, entry.Position.X, entry.Position.Y);
                if (distance > tolerance)
                {
                    continue;
                }
                BoundingBox point = Geometry.BoundsOf(entry.Position, entry.Position);
                bounds = count == 0 ? point : Geometry.BoundsOf(new Point2D(Math.Min(bounds.MinX, point.MinX), Math.Min(bounds.MinY, point.MinY), 0d, false), new Point2D(Math.Max(bounds.MaxX, point.MaxX), Math.Max(bounds.MaxY, point.MaxY), 0d, false));
                count++;
                if (distance < best)
                {
                    best = distance;
                    nearest = entry;
                }
            }
            // Entries on one spot can't be told apart by zooming: the nearest (the first) is taken.
            if (count > 1 && (bounds.MaxX > bounds.MinX || bounds.MaxY > bounds.MinY))
            {
                zoomToBounds = true;
                return null;
            }
            return nearest;
        }
    }
}
