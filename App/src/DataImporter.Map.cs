using System;
using System.Collections;
using System.Collections.Generic;
using App.Resources;

namespace App
{
    /// <summary>
    /// The context as CoordinateEditor's map works with it: drawing the drawing onto the map,
    /// the objects a tool makes joining and leaving it, the objects a tap or a box picks, the
    /// snapping of a tapped position, and the view's extent kept in the view settings.
    /// </summary>
    public sealed partial class DataImporter
    {
        // What a tapped position snaps to (Dataset.SnapTargets, bits): the points, the vertices
        // and ends of the lines, and the nearest point on the lines themselves.
        public const int SnapToPoints = 1;
        public const int SnapToVertices = 2;
        public const int SnapToLines = 4;

        private readonly MapState map = new MapState();

        /// <summary>The coordinate system the drawing's coordinates are in: its header's.</summary>
        public DrawingHeader CoordinateSystem { get { return this.Clock; } }

        /// <summary>The drawing's records, under the name the map view's list reads them by.</summary>
        public Project Data { get { return this.Project; } }

        /// <summary>The extent the map view showed last, and the view settings it goes into.</summary>
        public MapState Map { get { return this.map; } }
        public SaveRecord ViewState { get { return this.Dataset; } }

        /// <summary>Every drawn object of the drawing: the project's entries (with the arcs an
        /// exchange file brought), records and lines, the objects still to be written (circles,
        /// arcs, labels) and the alignments' elements.</summary>
        public List<BrushTool> GetDrawnObjects()
        {
            List<BrushTool> found = this.Project.GetDrawnObjects();
            foreach (BrushTool drawn in this.Aggregator.GetDrawnObjects())
            {
                if (!found.Contains(drawn))
                {
                    found.Add(drawn);
                }
            }
            foreach (RecordList list in new RecordList[] { this.Aggregator.Entries, this.Project.Entries })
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
            for (int i = 0; i < this.Quest.Count; i++)
            {
                PendingAction alignment = this.Quest.GetItem(i) as PendingAction;
                if (alignment != null)
                {
                    foreach (object element in alignment.Horizontal)
                    {
                        found.Add((BrushTool)element);
                    }
                }
            }
            return found;
        }

        /// <summary>Draws the drawing onto the map: its raster images under every drawn object,
        /// picked ones highlighted; for navigating, the station set up as well.</summary>
        public void Attach(ItemListView view, bool navigate)
        {
            this.Items.Paint(view, new ArrayList());
            foreach (BrushTool drawn in this.GetDrawnObjects())
            {
                drawn.Draw(this, view, UpdateMode.Normal);
            }
            if (navigate && this.Channel.IsActive)
            {
                short id = 0;
                Point2D station = this.Channel.Origin;
                view.DrawPoint(station.X, station.Y, station.Z.Value, this.Channel.StationName, "", station.Z, 8, -1, -1, 1, UpdateMode.Normal, DrawMode.Station, false, ref id);
            }
        }

        /// <summary>An object a tool made joins the drawing: the drawing is marked changed.</summary>
        public void Attach(BrushTool drawn)
        {
            this.Project.MarkModified();
        }

        public void RegisterEntry(BrushTool drawn)
        {
            this.Attach(drawn);
        }

        /// <summary>An object leaves the drawing: it is taken out of every list that still holds it.</summary>
        public void Detach(BrushTool drawn)
        {
            this.Project.Delete(drawn);
            this.Aggregator.Delete(drawn);
        }

        /// <summary>
        /// Adds to found the drawn objects of the kinds (GetKind) that the box picks, by mode
        /// (Window: wholly inside; Crossing: any part inside), not found already; each is marked
        /// picked and, with highlight, drawn so. With single, one object at most.
        /// </summary>
        public void CollectItems(bool single, bool highlight, bool visibleOnly, int[] kinds, BoundingBox box, BinaryTextSetting mode, ItemListView view, ArrayList found)
        {
            foreach (BrushTool drawn in this.GetDrawnObjects())
            {
                if (Array.IndexOf(kinds, drawn.GetKind()) < 0 || found.Contains(drawn))
                {
                    continue;
                }
                EntryEventArgs entry = drawn as EntryEventArgs;
                if (visibleOnly && entry != null && !entry.IsVisible)
                {
                    continue;
                }
                if (drawn.IsPickedBy(mode, box))
                {
                    drawn.Selected = true;
                    found.Add(drawn);
                    if (highlight)
                    {
                        drawn.Draw(this, view, UpdateMode.Selected);
                    }
                    if (single)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Snaps the tapped (x, y) to what targets name (SnapToPoints, SnapToVertices,
        /// SnapToLines) within tolerance, the nearest of them: the position and height become the
        /// snapped one's, emphasis tells what it snapped to (OnTrack a point, Strong a vertex,
        /// Default a line) and snapped is the object. False when nothing is near.
        /// </summary>
        public bool TrySnap(ItemListView view, int targets, ref double x, ref double y, ref Measurement height, ref Emphasis emphasis, double tolerance, out BrushTool snapped)
        {
            snapped = null;
            double best = tolerance;
            double snapX = x, snapY = y;
            Measurement snapHeight = height;
            Emphasis snapEmphasis = emphasis;
            foreach (BrushTool drawn in this.GetDrawnObjects())
            {
                EntryEventArgs entry = drawn as EntryEventArgs;
                if (entry != null)
                {
                    if ((targets & SnapToPoints) != 0 && entry.IsVisible)
                    {
                        this.Closer(drawn, entry.Position, x, y, Emphasis.OnTrack, ref best, ref snapX, ref snapY, ref snapHeight, ref snapEmphasis, ref snapped);
                    }
                    continue;
                }
                if ((targets & SnapToVertices) != 0)
                {
                    foreach (Point2D vertex in drawn.GetVertices())
                    {
                        this.Closer(drawn, vertex, x, y, Emphasis.Strong, ref best, ref snapX, ref snapY, ref snapHeight, ref snapEmphasis, ref snapped);
                    }
                }
                double nearestX, nearestY, station, offset;
                Measurement elevation;
                if ((targets & SnapToLines) != 0 && drawn.FindNearest(x, y, out nearestX, out nearestY, out elevation, out station, out offset))
                {
                    this.Closer(drawn, new Point2D(nearestX, nearestY, elevation.Value, elevation.IsSet), x, y, Emphasis.Default, ref best, ref snapX, ref snapY, ref snapHeight, ref snapEmphasis, ref snapped);
                }
            }
            if (snapped == null)
            {
                return false;
            }
            x = snapX;
            y = snapY;
            height = snapHeight;
            emphasis = snapEmphasis;
            return true;
        }

        private void Closer(BrushTool drawn, Point2D point, double x, double y, Emphasis kind, ref double best, ref double snapX, ref double snapY, ref Measurement snapHeight, ref Emphasis snapEmphasis, ref BrushTool snapped)
        {
            double distance = Geometry.CenterDistance(x, y, point.X, point.Y);
            // A point is preferred to a vertex, and a vertex to a line, at the same distance.
            if (distance < best || (distance == best && snapped != null && kind > snapEmphasis))
            {
                best = distance;
                snapX = point.X;
                snapY = point.Y;
                snapHeight = point.Z;
                snapEmphasis = kind;
                snapped = drawn;
            }
        }

        /// <summary>Lets go of picked objects: they are no longer marked picked and the map shows
        /// them as they are.</summary>
        public void Discard(ItemListView view, ArrayList picked)
        {
            foreach (object item in picked)
            {
                BrushTool drawn = item as BrushTool;
                if (drawn != null)
                {
                    this.Discard(view, drawn);
                }
            }
            view.Redraw();
        }

        public void Discard(ItemListView view, BrushTool drawn)
        {
            drawn.Selected = false;
        }

        public void ReleaseCandidates(ItemListView view, ArrayList picked)
        {
            this.Discard(view, picked);
        }

        public void ClearHighlights(ItemListView view, ArrayList picked)
        {
            this.Discard(view, picked);
        }

        /// <summary>The picked objects become the drawing's selection (Project.Selections, each
        /// once, with select), are let go and, with redraw, shown so.</summary>
        public void LoadItems(ItemListView view, ArrayList picked, bool select, bool redraw)
        {
            foreach (object item in picked)
            {
                BrushTool drawn = item as BrushTool;
                if (drawn == null)
                {
                    continue;
                }
                drawn.Selected = false;
                if (select && !this.Project.Selections.Contains(drawn))
                {
                    this.Project.Selections.Add(drawn);
                }
            }
            if (redraw)
            {
                view.Redraw();
            }
        }

        /// <summary>Writes the records the map's tools keep beside the entries: the project's
        /// records (GNSS points, line records, and the stretches and arcs a line was split into,
        /// here and in the aggregator); the points they make are entries, which Flush writes.</summary>
        private void SaveMapRecords(IPathStream stream)
        {
            foreach (RecordList list in new RecordList[] { this.Project.Records, this.Aggregator.Records })
            {
                foreach (object record in list)
                {
                    if (record is FolderNode)
                    {
                        ((FolderNode)record).Save(stream);
                    }
                    else if (record is ListRecord)
                    {
                        ((ListRecord)record).Save(stream);
                    }
                    else if (record is IndexedRecordWriter)
                    {
                        ((IndexedRecordWriter)record).Save(stream);
                    }
                    else if (record is DrawingRecord)
                    {
                        ((DrawingRecord)record).Save(stream);
                    }
                }
            }
        }

        /// <summary>A circle (601), arc (604) or name label (204) the construction tools wrote.</summary>
        private DrawingRecord ReadConstruction(IPathStream stream, long position, ushort version)
        {
            DrawingRecord record = stream.RecordType == 601 ? new PointEntry() : stream.RecordType == 604 ? (DrawingRecord)new CircleEntry() : new NameRecord();
            record.Load(stream, position, version);
            return record;
        }

        /// <summary>The index of the view's page and of the page before it: the map has one.</summary>
        public void GetPageIndex(ItemListView view, out int index)
        {
            index = 0;
        }

        public void GetPreviousPageIndex(out int index)
        {
            index = -1;
        }

        /// <summary>The map extent a view showed last; Apply keeps it in the view settings.</summary>
        public sealed class MapState
        {
            public BoundingBox Extent;

            public void Apply(SaveRecord view)
            {
                view.Bounds = this.Extent;
            }
        }
    }
}
