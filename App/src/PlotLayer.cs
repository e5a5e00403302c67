/*
 * Keeps a list of PendingAction items and builds their horizontal and vertical element chains,
 * writing each new object to host.Database as soon as it is configured. CreateFromBatch and
 * AddHorizontalElement chain elements by a running start value, where each element begins where
 * the last one ended. AddVerticalProfile turns a list of points into tangent and curve elements
 * through AddVerticalElement. AddImage, AddLine, AddPoint and FinishLine are called in that order
 * to build an image, its lines and their points; FinishLine orders and finishes each line. Lookups
 * go through the two Find overloads, which scan the list.
 */
using System;
using System.Collections.Generic;

namespace App
{
    public sealed class PlotLayer : WidgetGroup
    {
        /// <summary>
        /// Only passes the importer to the base group.
        /// </summary>
        public PlotLayer(DataImporter i) : base(i)
        {
        }
        /// <summary>
        /// Adds nothing to the base refresh.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
        }
        /// <summary>
        /// The action is written to the database before it joins this group, and the object
        /// returned is the one added.
        /// </summary>
        public PendingAction Create(string p)
        {
            PendingAction a = new PendingAction(this.host, p);
            a.Write(this.host.Database);
            var b = this.Add(a);
            return a;
        }
        /// <summary>
        /// Returns null unless the batch has at least two points. Each consecutive pair (l, p2)
        /// gives one horizontal element starting at l's center, and dist holds the running start of
        /// each element. For example, straight pairs of length 100 and 50 get StartTime 0 and 100,
        /// and the action ends with Length 150.
        /// </summary>
        public PendingAction CreateFromBatch(Batch pDim, bool pUseCL)
        {
            PendingAction res = null;
            if (pDim.Points.Count > 1)
            {
                CircularMotionState seg;
                PrimaryRecordBase sl;
                PathSegment l = (PathSegment)pDim.Points.GetItem(0);
                PathSegment p2;
                // The name comes from a resource lookup; the key then has Id2 appended so it
                // carries the action's id.
                res = this.Create(Strings.Get(40271));
                res.Key = res.Key + res.Id2;
                res.StartPoint.X2 = l.Center.X2;
                res.StartPoint.Y2 = l.Center.Y2;
                res.Active = true;
                // Any true value selects the Cl kind and false selects Box, the same choice
                // SetKind makes.
                if (pUseCL)
                {
                    res.Kind = SeriesKind.Cl;
                }
                else
                {
                    res.Kind = SeriesKind.Box;
                }
                double dist = 0;
                for (int i = 1; i < pDim.Points.Count; i++)
                {
                    bool match = false;
                    // Keeps the distance at the start of this pair so that a vertical segment can
                    // span exactly this element.
                    double startDist = dist;
                    p2 = (PathSegment)pDim.Points.GetItem(i);
                    // A nonzero radius on the starting point makes the pair an arc; otherwise it
                    // becomes a CircularMotionState built from the two centers.
                    if (l.Radius != 0.0)
                    {
                        double cx, cy, radius, direction, rp;
                        bool ccw;
                        // If no arc can be found, this pair adds no element, dist does not move
                        // and no vertical segment is made for it.
                        if (Geometry.TryGetArc(l.Center.X2, l.Center.Y2, p2.Center.X2, p2.Center.Y2, l.Radius, out cx, out cy, out radius, out direction, out rp, out ccw) == true)
                        {
                            sl = new PrimaryRecordBase(res.Id2);
                            // The sign of Radius records the turn: its magnitude is stored, then
                            // it is negated for clockwise arcs.
                            sl.Radius = ((Math.Abs(radius)));
                            if (!ccw) sl.Radius *= -1;
                            sl.Length = Geometry.ArcLength(direction, rp, radius, ccw);
                            // The heading is turned a quarter turn against the radius sign: for a
                            // counter-clockwise arc it is direction minus π/2, and for a clockwise
                            // arc it is direction plus π/2, then normalized.
                            sl.StartHeading = (Geometry.NormalizeAngle(direction - ((Math.PI) / 2) * (Math.Sign(sl.Radius))));
                            sl.StartPoint.X2 = l.Center.X2;
                            sl.StartPoint.Y2 = l.Center.Y2;
                            sl.StartTime = dist;
                            sl.Write(this.host.Database);
                            var b = res.Horizontal.Add(sl);
                            dist += sl.Length;
                            match = true;
                        }
                    }
                    else
                    {
                        double dx, dy, angle, direction, length;
                        Geometry.GetCircleAngles(l.Center, p2.Center, out dx, out dy, out direction, out angle, out length);
                        seg = new CircularMotionState(res.Id2);
                        seg.StartPoint.X2 = l.Center.X2;
                        seg.StartPoint.Y2 = l.Center.Y2;
                        seg.Length = length;
                        seg.StartHeading = Geometry.Bearing(dx, dy);
                        seg.StartTime = dist;
                        seg.Write(this.host.Database);
                        var b = res.Horizontal.Add(seg);
                        dist += length;
                        match = true;
                    }
                    // A vertical segment is added only when a horizontal element was made and both
                    // points carry a Parameter. Its grade is the Parameter change over the element
                    // length; for example, 10 to 12 over a length of 100 gives 0.02.
                    if (match && l.Center.Parameter.HasValue && p2.Center.Parameter.HasValue)
                    {
                        var s = new StraightTrackSegment(res.Id2);
                        s.Start.X2 = startDist;
                        s.Start.Y2 = l.Center.Parameter.Value;
                        s.Length = dist - startDist;
                        // With zero length the grade would divide by zero, so both angles are left
                        // at their defaults.
                        if (s.Length > 0)
                        {
                            s.EndAngle = (p2.Center.Parameter.Value - l.Center.Parameter.Value) / s.Length;
                            s.StartAngle = s.EndAngle;
                        }
                        s.End.X2 = dist;
                        s.End.Y2 = p2.Center.Parameter.Value;
                        s.WriteSegment(this.host.Database);
                        var b = res.Vertical.Add(s);
                    }
                    // The next pair starts from this pair's end point.
                    l = p2;
                }
                // The total length is set only after every element has been added, and the action
                // is then written again.
                res.Length = dist;
                res.Write(this.host.Database);
            }
            return res;
        }
        /// <summary>
        /// Returns Id2 so that the caller can reach the new action later through Find(uint) and the
        /// element methods.
        /// </summary>
        public uint AddAction(string pName, double pLen)
        {
            PendingAction res = new PendingAction(this.host, pName);
            res.StartStation = pLen;
            res.Write(this.host.Database);
            res.Active = true;
            var b = this.Add(res);
            return res.Id2;
        }
        /// <summary>
        /// A type of 1 selects Cl and any other number selects Box. An unknown id changes nothing.
        /// </summary>
        public void SetKind(uint pDimID, int pDimType)
        {
            PendingAction res = this.Find(pDimID);
            if (res != null)
            {
                if (pDimType == 1)
                {
                    res.Kind = SeriesKind.Cl;
                }
                else
                {
                    res.Kind = SeriesKind.Box;
                }
                res.Write(this.host.Database);
            }
        }
        /// <summary>
        /// Appends one horizontal element to the action with the given id. The first element starts
        /// at the action's StartStation and also sets its start point; each later one starts at the
        /// previous element's StartTime plus Length. A dtype with a value overrides either start.
        /// pRsSt returns the new element's Progress, or 0 when the id is not found.
        /// </summary>
        public void AddHorizontalElement(uint pDimID, Measurement dtype, double pX, double pY, double pR, double pArc, double pDist, double pTrRad, double pTrLen, out double pRsSt)
        {
            pRsSt = 0;
            double beg, dd;
            var res = this.Find(pDimID);
            if (res != null)
            {
                if (res.Horizontal.Count == 0)
                {
                    beg = res.StartStation;
                    res.StartPoint.X2 = pX;
                    res.StartPoint.Y2 = pY;
                }
                else
                {
                    var opr = (MotionStateBase)res.Horizontal.GetItem(res.Horizontal.Count - 1);
                    beg = opr.StartTime + opr.Length;
                }
                if (dtype.HasValue) beg = dtype.Value;
                // The element type depends on the two transition values. Both zero gives a
                // CircularMotionState, equal nonzero values give a PrimaryRecordBase with that
                // radius, and any other pair gives an AmountRecord with those start and end radii.
                if (pTrRad == 0.0 && pTrLen == 0.0)
                {
                    CircularMotionState l = new CircularMotionState(pDimID);
                    l.Length = pArc;
                    l.StartHeading = pR;
                    l.StartPoint.X2 = pX;
                    l.StartPoint.Y2 = pY;
                    l.StartTime = beg;
                    l.Write(this.host.Database);
                    var b = res.Horizontal.Add(l);
                    pRsSt = l.Progress;
                    dd = l.Length;
                }
                else if (pTrRad == pTrLen)
                {
                    PrimaryRecordBase l = new PrimaryRecordBase(pDimID);
                    l.Length = pArc;
                    l.Radius = pTrRad;
                    l.StartHeading = pR;
                    l.StartPoint.X2 = pX;
                    l.StartPoint.Y2 = pY;
                    l.StartTime = beg;
                    l.Write(this.host.Database);
                    var b = res.Horizontal.Add(l);
                    pRsSt = l.Progress;
                    dd = l.Length;
                }
                else
                {
                    AmountRecord l = new AmountRecord(res.Id2);
                    l.StartPoint.X2 = pX;
                    l.StartPoint.Y2 = pY;
                    l.StartHeading = pR;
                    l.StartRadius = pTrRad;
                    l.EndRadius = pTrLen;
                    // A nonzero pDist fills Distance and leaves Length at 0; otherwise pArc fills
                    // Length and Distance is 0.
                    if (pDist != 0.0)
                    {
                        l.Distance = pDist;
                        l.Length = 0;
                    }
                    else
                    {
                        l.Length = pArc;
                        l.Distance = 0;
                    }
                    l.Scale = 1;
                    l.StartTime = beg;
                    l.Write(this.host.Database);
                    var b = res.Horizontal.Add(l);
                    pRsSt = l.Progress;
                    dd = l.Length;
                }
                // The action length grows by the new element's Length, for example 1000 plus 50
                // gives 1050, and the action is written again.
                res.Length = res.Length + dd;
                res.Write(this.host.Database);
            }
        }
        /// <summary>
        /// Equal grades give a constant-grade StraightTrackSegment. Differing grades give a
        /// ShiftedSegment when pChangeTx is set and a CurvedTrackSegment otherwise. Unlike the
        /// horizontal method, this one leaves the action's Length unchanged and does not rewrite
        /// the action.
        /// </summary>
        public void AddVerticalElement(uint pDimID, double pX, double pY, double pGr1, double pGr2, double pArc, bool pChangeTx)
        {
            PendingAction res = this.Find(pDimID);
            if (res != null)
            {
                if (pGr1 == pGr2)
                {
                    var l = new StraightTrackSegment(pDimID);
                    l.Start.X2 = pX;
                    l.Start.Y2 = pY;
                    l.EndAngle = pGr2;
                    l.StartAngle = pGr2;
                    l.Length = pArc;
                    l.WriteSegment(this.host.Database);
                    var b = res.Vertical.Add(l);
                }
                else if (pChangeTx)
                {
                    var l = new ShiftedSegment(res.Id2);
                    l.Start.X2 = pX;
                    l.Start.Y2 = pY;
                    l.StartAngle = pGr1;
                    l.EndAngle = pGr2;
                    l.Length = pArc;
                    l.WriteSegment(this.host.Database);
                    var b = res.Vertical.Add(l);
                }
                else
                {
                    var l = new CurvedTrackSegment(res.Id2);
                    l.Start.X2 = pX;
                    l.Start.Y2 = pY;
                    l.StartAngle = pGr1;
                    l.EndAngle = pGr2;
                    l.Length = pArc;
                    l.WriteSegment(this.host.Database);
                    var b = res.Vertical.Add(l);
                }
            }
        }
        /// <summary>
        /// bpX and bpY hold the end of the last element emitted, and the first point seeds them.
        /// Each later point either closes a tangent from that end when its Parameter is 0, or, when
        /// it is an interior point, becomes a curve between the grade coming in and the grade going
        /// out. The last point adds an element only when its Parameter is 0.
        /// </summary>
        public void AddVerticalProfile(uint pDimID, System.Collections.Generic.List<Point2D> pl, bool pUseTx)
        {
            bool filled = false;
            double dx2, gr1, gr2, dx, grade, gr, len, endX, endY;
            double bpX = 0, bpY = 0;
            Point2D l, l2, l3;
            for (int i = 0; i < pl.Count; i++)
            {
                l = pl[i];
                if (i > 0)
                {
                    l2 = pl[i - 1];
                    // A zero Parameter means no curve at this point: one constant grade runs from
                    // the last end to the point, and nothing is added when the point does not lie
                    // ahead in X.
                    if (l.Parameter.Value == 0)
                    {
                        l2.X2 = bpX;
                        l2.Y2 = bpY;
                        dx = l.X2 - l2.X2;
                        if (dx > 0)
                        {
                            grade = (l.Y2 - l2.Y2) / dx;
                            this.AddVerticalElement(pDimID, l2.X2, l2.Y2, grade, grade, dx, false);
                            bpX = l.X2;
                            bpY = l.Y2;
                            filled = true;
                        }
                    }
                    else if (i < pl.Count - 1)
                    {
                        l3 = pl[i + 1];
                        dx = l.X2 - l2.X2;
                        dx2 = l3.X2 - l.X2;
                        if (dx > 0 && dx2 > 0)
                        {
                            // The incoming grade is measured from the previous list point, not
                            // from bpX, and the outgoing grade from the next point. gr1 and gr2
                            // then hold the curve's start X and Y, not grades.
                            grade = (l.Y2 - l2.Y2) / dx;
                            gr = (l3.Y2 - l.Y2) / dx2;
                            // With pUseTx the curve is centered on the point. For example, X 100,
                            // Y 50, length 40, grade in 0.02 and grade out -0.01 give a start of
                            // (80, 49.6) and an end of (120, 49.8).
                            if (pUseTx)
                            {
                                if (l.Parameter.HasValue)
                                {
                                    len = l.Parameter.Value;
                                }
                                else
                                {
                                    len = Math.Abs(l.Parameter.Value * (gr - grade));
                                }
                                gr1 = (l.X2 - len / 2);
                                gr2 = l.Y2 - (len / 2) * grade;
                                endX = l.X2 + len / 2;
                                endY = l.Y2 + (len / 2) * gr;
                            }
                            else
                            {
                                len = l.Parameter.Value;
                                double gradovi = (Math.Atan(grade));
                                double gradovi2 = (Math.Atan(gr));
                                // The length is split so A : B is cos(grade) : cos(gr) and both
                                // tangents are equally long; with equal grades A and B are both half
                                // the length.
                                double A = len / ((Math.Cos(gradovi2) / (Math.Cos(gradovi)) + 1));
                                double B = len - A;
                                gr1 = l.X2 - A;
                                gr2 = l.Y2 - A * grade;
                                endX = l.X2 + B;
                                endY = l.Y2 + B * gr;
                            }
                            // A straight piece on the incoming grade fills the gap from the last
                            // end to the curve start when that gap is at least 0.001.
                            if (filled && gr1 - bpX >= 0.001)
                            {
                                this.AddVerticalElement(pDimID, bpX, bpY, grade, grade, gr1 - bpX, false);
                            }
                            this.AddVerticalElement(pDimID, gr1, gr2, grade, gr, len, pUseTx);

                            bpX = endX;
                            bpY = endY;
                            filled = true;
                        }
                    }
                }
                else
                {
                    bpX = l.X2;
                    bpY = l.Y2;
                    filled = true;
                }
            }
        }
        /// <summary>
        /// Reuses any image that FindImage returns for the station, keeping its label; otherwise it
        /// builds one at offset 0 from TryGetPoint, with OnAlignment set to whether that lookup
        /// succeeded. Returns null for an unknown action.
        /// </summary>
        public object AddImage(uint pDimID, double pKm, string pLabel)
        {
            PendingAction res = this.Find(pDimID);
            if (res != null)
            {
                double x, y;
                Point2D2 point;
                bool onAlignment = res.TryGetPoint(pKm, 0, out point, out x, out y);
                ImageHandle fig = res.FindImage(pKm);
                if (fig == null)
                {
                    fig = new ImageHandle(res.Id2);
                    fig.Station = pKm;
                    fig.OnAlignment = onAlignment;
                    fig.Offset = x;
                    fig.Point = point;
                    fig.Label = pLabel;
                    fig.Write(this.host.Database);
                    res.Images.Add(fig);
                }
                return fig;
            }
            return null;
        }
        /// <summary>
        /// The line takes its OwnerId and ParentId from the image, is written at once and is
        /// returned for AddPoint. A null image gives null.
        /// </summary>
        public object AddLine(object pFig, string pName)
        {
            if (pFig != null)
            {
                ImageHandle fig = (ImageHandle)pFig;
                Track ln = new Track(fig.OwnerId, fig.ParentId);
                ln.Name = pName;
                ln.Write(this.host.Database);
                fig.Lines.Add(ln);
                return ln;
            }
            return null;
        }
        /// <summary>
        /// Coordinates are stored as float. With pWriteDB false the point lives only in the line
        /// until FinishLine writes every point. A null line is ignored.
        /// </summary>
        public void AddPoint(object pLine, double pX, double pY, string pCode, bool pWriteDB)
        {
            if (pLine != null)
            {
                Track ln = (Track)pLine;
                Marker pt = new Marker(ln.OwnerId, ln.ParentId);
                pt.Label2 = pCode;
                pt.X2 = (float)pX;
                pt.Y2 = (float)pY;
                if (pWriteDB)
                {
                    pt.Write(this.host.Database);
                }
                ln.Points.Add(pt);
            }
        }
        /// <summary>
        /// A line with fewer than two points is cleared.
        /// </summary>
        public void FinishLine(object pLine)
        {
            Track ln = (Track)pLine;
            if (ln.Points.Count > 1)
            {
                bool ok = false;
                double df;
                // The first step in X of at least 0.05 sets the direction. If that step is
                // negative, the X, Y and Label2 values are reversed so that X rises, for example X
                // 5, 0, -5 becomes -5, 0, 5. The Marker objects stay in place and only their
                // fields are swapped.
                for (int i = 1; i < ln.Points.Count; i++)
                {
                    df = ln.Points[i].X2 - ln.Points[i - 1].X2;
                    if (Math.Abs(df) >= 0.05)
                    {
                        ok = df < 0;
                        break;
                    }
                }
                if (ok)
                {
                    for (int i = 0, j = ln.Points.Count - 1; i < j; i++, j--)
                    {
                        DisplayMetrics.Swap(ref ln.Points[i].X2, ref ln.Points[j].X2);
                        DisplayMetrics.Swap(ref ln.Points[i].Y2, ref ln.Points[j].Y2);
                        DisplayMetrics.Swap(ref ln.Points[i].Label2, ref ln.Points[j].Label2);
                    }
                }
                Marker c;
                for (int i = 0; i < ln.Points.Count; i++)
                {
                    if (i > 0)
                    {
                        // Where two neighbours lie on opposite sides of X = 0, a marker at X = 0
                        // with a Y from Geometry.InterpolateY is inserted between them. The next
                        // check then pairs that zero marker with the later point, which never
                        // counts as a crossing, so only one marker is added per crossing. A point
                        // exactly at 0 never triggers one.
                        if ((ln.Points[i - 1].X2 < 0 && ln.Points[i].X2 > 0) || (ln.Points[i - 1].X2 > 0 && ln.Points[i].X2 < 0))
                        {
                            c = new Marker(ln.OwnerId, ln.ParentId);
                            c.X2 = 0;
                            c.Y2 = (float)Geometry.InterpolateY(ln.Points[i - 1].X2, ln.Points[i - 1].Y2, ln.Points[i].X2, ln.Points[i].Y2, 0);
                            ln.Points.Insert(i, c);
                        }
                    }
                }
                // Every point is written here, including those already written by AddPoint.
                for (int i = 0; i < ln.Points.Count; i++)
                {
                    ln.Points[i].Write(this.host.Database);
                }
            }
            else
            {
                ln.Points.Clear();
            }
        }
        /// <summary>
        /// Scans the group in order and returns the first action whose Id2 matches, or null.
        /// </summary>
        public PendingAction Find(uint pDimId)
        {
            PendingAction res = null;
            for (int i = 0; i < this.Count; i++)
            {
                if ((((PendingAction)this.GetItem(i)).Id2) == pDimId)
                {
                    res = ((PendingAction)this.GetItem(i));
                    break;
                }
            }
            return res;
        }
        /// <summary>
        /// Only the argument is trimmed; stored keys are compared as they are.
        /// </summary>
        public PendingAction Find(string pDimName)
        {
            PendingAction res = null;
            pDimName = pDimName.Trim();
            for (int i = 0; i < this.Count; i++)
            {
                if ((((PendingAction)this.GetItem(i)).Key) == pDimName)
                {
                    res = ((PendingAction)this.GetItem(i));
                    break;
                }
            }
            return res;
        }
        /// <summary>
        /// Acts only when the first action exists, has kind Undefined, and the second exists. The
        /// second action is then set to Cl and written, and a Link owned by the first action and
        /// pointing to the second is written and added to the first, which is written last.
        /// </summary>
        public void LinkActions(string pDim1, string pDim2)
        {
            PendingAction res = this.Find(pDim1);
            if (res != null)
            {
                if (res.Kind == SeriesKind.Undefined)
                {
                    PendingAction rr = this.Find(pDim2);
                    if (rr != null)
                    {
                        rr.Kind = SeriesKind.Cl;
                        rr.Write(this.host.Database);
                        var nv = new Link(res.Id2);
                        nv.TargetId = rr.Id2;
                        nv.Target = rr;
                        nv.Write(this.host.Database);
                        res.AddLink(nv);
                        res.Write(this.host.Database);
                    }
                }
            }
        }
    }
}
