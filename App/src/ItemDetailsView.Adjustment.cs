/*
 * Computes a station position from observations to known points, listed in `this.points`, and then
 * computes the station's height. `TryAdjustTraverse` first looks for a starting X/Y. It tries two
 * rows that carry distances, through an arc intersection. If that fails, it uses three angle-only
 * rows, through a bearing intersection. `SolveLeastSquaresFix` refines the X/Y and gives its
 * standard deviations. `EstimateEndpoints` fits the height. Rows in `dataList` are read by the
 * same index as `points`, so both lists must stay in the same order.
 */
#pragma warning disable 1591
namespace App {

internal sealed partial class ItemDetailsView : ScreenBase
{
    /// <summary>
    /// Returns true only when a starting position was found and the least-squares refinement also
    /// succeeded. The outputs are left in the `result`, `meanHeadingError`, `startPoint`,
    /// `endPoint` and `startBearing` fields.
    /// </summary>
    private bool TryAdjustTraverse(bool force)
    {
        bool found;
        found = false;
        // Clears every output first, so that after a false return no value from an earlier run is
        // still flagged as set.
        this.result.X = 0.0d;
        this.result.Y = 0.0d;
        this.result.Z.IsSet = false;
        this.result.Z.Value = 0.0d;
        this.meanHeadingError = 0.0d;
        this.startPoint.Value = 0.0d;
        this.startPoint.IsSet = false;
        this.endPoint.Value = 0.0d;
        this.endPoint.IsSet = false;
        this.startBearing.Value = 0.0d;
        this.startBearing.IsSet = false;
        this.endBearing.Value = 0.0d;
        this.endBearing.IsSet = false;
        // At least two observations are needed. With fewer, the method returns false and the
        // outputs stay cleared.
        if (this.points != null)
        {
            if (this.points.Count > 1)
            {
                EntryEventArgs match;
                PageRecord entry;
                int index;
                index = 0;
                // Reloads each observation's position from the project by its point id, so the
                // computations below use current coordinates. Rows whose id is not found keep
                // their old position.
                for (; index < this.points.Count; index++)
                {
                    entry = (PageRecord)this.points[index];
                    if (this.coordinates.Project.TryFindPoint(entry.PointId, true, true, out match))
                        entry.Position = match.Position;
                }
                PageRecord other;
                Measurement firstRange = default(Measurement), secondRange = default(Measurement);
                int first;
                first = 0;
                // Checks marked rows in pairs, `first` before `second`. The first pair for which
                // `TryComputeArcPoint` succeeds gives the starting X/Y, and both loops stop.
                for (; first < this.points.Count - 1; first++)
                {
                    // Only rows whose first column equals `Strings.Get(14429)` take part. The same
                    // test is used everywhere in this file, and it relies on `dataList` rows
                    // matching `points` by index.
                    if (((global::Resco.Controls.AdvancedList.AdvancedList)this.dataList).DataRows[first].StringData[0] == Strings.Get(14429))
                    {
                        entry = (PageRecord)this.points[first];
                        firstRange.Value = GeodeticMath.ComputeRange(entry.SlopeDistance.Value, entry.ZenithAngle, true, this.appContext.Settings.Corrections.Refraction, this.coordinates.Chat.ScaleFactor, this.coordinates.Chat.Atmospheric);
                        // A range counts as measured unless the observation has no distance, so
                        // the arc computation can tell distance rows from angle-only rows.
                        firstRange.IsSet = entry.State != StateKind.NoDistance;
                        int second;
                        for (second = first + 1; second < this.points.Count; second++)
                        {
                            if (((global::Resco.Controls.AdvancedList.AdvancedList)this.dataList).DataRows[second].StringData[0] == Strings.Get(14429))
                            {
                                other = (PageRecord)this.points[second];
                                secondRange.Value = GeodeticMath.ComputeRange(other.SlopeDistance.Value, other.ZenithAngle, true, this.appContext.Settings.Corrections.Refraction, this.coordinates.Chat.ScaleFactor, this.coordinates.Chat.Atmospheric);
                                secondRange.IsSet = other.State != StateKind.NoDistance;
                                if (GeodeticMath.TryComputeArcPoint(entry.Position.X, entry.Position.Y, other.Position.X, other.Position.Y, entry.Direction, firstRange, other.Direction, secondRange, out this.result.X, out this.result.Y))
                                {
                                    found = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (found)
                        break;
                }
                // Fallback when no pair worked: take the first three marked angle-only
                // observations, in list order. Fewer than three leaves `found` false.
                if (!found)
                {
                    global::System.Collections.Generic.List<PageRecord> angleOnly;
                    angleOnly = new global::System.Collections.Generic.List<PageRecord>();
                    int row;
                    row = 0;
                    for (; row < this.points.Count; row++)
                    {
                        if (((global::Resco.Controls.AdvancedList.AdvancedList)this.dataList).DataRows[row].StringData[0] == Strings.Get(14429))
                        {
                            entry = (PageRecord)this.points[row];
                            if (entry.State == StateKind.NoDistance)
                            {
                                angleOnly.Add(entry);
                                if (angleOnly.Count == 3)
                                    break;
                            }
                        }
                    }
                    if (angleOnly.Count == 3)
                    {
                        double firstAngle;
                        // Wraps the direction difference into the range from minus pi to pi. For
                        // example, directions of 350° and 10° give a raw difference of -340°,
                        // which becomes +20°.
                        firstAngle = angleOnly[1].Direction - angleOnly[0].Direction;
                        if (firstAngle > System.Math.PI)
                            firstAngle = firstAngle - 6.2831853071795862d;
                        else
                        {
                            if (firstAngle < -System.Math.PI)
                                firstAngle = firstAngle + 6.2831853071795862d;
                        }
                        double secondAngle;
                        secondAngle = angleOnly[2].Direction - angleOnly[1].Direction;
                        if (secondAngle > System.Math.PI)
                            secondAngle = secondAngle - 6.2831853071795862d;
                        else
                        {
                            if (secondAngle < -System.Math.PI)
                                secondAngle = secondAngle + 6.2831853071795862d;
                        }
                        // Intersects the three known points using the two angles measured between
                        // them at the station, and writes the starting X/Y.
                        if (GeodeticMath.TryIntersectBearings(angleOnly[0].Position.X, angleOnly[0].Position.Y, angleOnly[1].Position.X, angleOnly[1].Position.Y, angleOnly[2].Position.X, angleOnly[2].Position.Y, firstAngle, secondAngle, out this.result.X, out this.result.Y))
                        {
                            found = true;
                        }
                    }
                }
                if (found)
                {
                    // Refines the starting X/Y. The standard deviations in X and Y are stored in
                    // `startPoint.Value` and `endPoint.Value`.
                    if (SolveLeastSquaresFix(ref this.result.X, ref this.result.Y, out this.startPoint.Value, out this.endPoint.Value, this.points))
                    {
                        this.startPoint.IsSet = true;
                        this.endPoint.IsSet = true;
                        int count;
                        count = 0;
                        double error;
                        int item;
                        for (item = 0; item < this.points.Count; item++)
                        {
                            if (((global::Resco.Controls.AdvancedList.AdvancedList)this.dataList).DataRows[item].StringData[0] == Strings.Get(14429))
                            {
                                entry = (PageRecord)this.points[item];
                                // Compares the computed bearing from the adjusted station to each
                                // marked point with the observed direction.
                                error = Geometry.Bearing(this.result.X, this.result.Y, entry.Position.X, entry.Position.Y) - entry.Direction;
                                error = Geometry.NormalizeAngle(error, ExponentKind.FullCircle);
                                // Makes the error signed, so that small errors of opposite sign
                                // cancel in the mean. For example, a normalized 359° becomes -1°.
                                if (error > System.Math.PI)
                                    error = error - 6.2831853071795862d;
                                count = count + 1;
                                this.meanHeadingError = this.meanHeadingError + error;
                            }
                        }
                        // Divides only when at least one row was counted, to avoid dividing by
                        // zero.
                        if (count > 0)
                            this.meanHeadingError = this.meanHeadingError / count;
                        bool heightFound;
                        // `EstimateEndpoints` reads `result.X` and `result.Y`, so it must run
                        // after the refinement. It puts the height in `result.Z` and the height's
                        // standard deviation in `startBearing`.
                        heightFound = EstimateEndpoints(out this.result.Z, out this.startBearing, this.points);
                    }
                    else
                    {
                        // The refinement failed, so the whole adjustment is reported as failed
                        // even though a starting position was found.
                        found = false;
                    }
                }
            }
        }
        return found;
    }
    /// <summary>
    /// Builds a least-squares network: the station is unknown 1, and each marked observation is a
    /// fixed point with id index+2. Distances and angles are then solved. On success, `x` and `y`
    /// are replaced by the adjusted coordinates. On failure, they keep their input values and both
    /// deviations stay zero.
    /// </summary>
    private bool SolveLeastSquaresFix(ref double x, ref double y, out double stdDevX, out double stdDevY, global::System.Collections.ArrayList observations)
    {
        stdDevX = 0.0d;
        stdDevY = 0.0d;
        bool solved;
        solved = false;
        LeastSquaresSolver solver;
        solver = new LeastSquaresSolver();
        Matrix station;
        station = solver.AddUnknown(1, x, y);
        bool isFirst;
        isFirst = true;
        double angle, range;
        double reference;
        reference = 0.0d;
        int referenceId;
        referenceId = 0;
        PageRecord entry;
        int index;
        index = 0;
        for (; index < observations.Count; index++)
        {
            entry = (PageRecord)observations[index];
            if (((global::Resco.Controls.AdvancedList.AdvancedList)this.dataList).DataRows[index].StringData[0] == Strings.Get(14429))
            {
                Matrix fixedPoint;
                // Offsetting the id by 2 keeps every fixed-point id apart from the station's id of
                // 1.
                fixedPoint = solver.AddFixed(index + 2, entry.Position.X, entry.Position.Y);
                if (entry.State != StateKind.NoDistance)
                {
                    range = GeodeticMath.ComputeRange(entry.SlopeDistance.Value, entry.ZenithAngle, true, this.appContext.Settings.Corrections.Refraction, this.coordinates.Chat.ScaleFactor, this.coordinates.Chat.Atmospheric);
                    NormalEquationRow distanceRow;
                    // Distance equations are added only for rows that have a measured distance.
                    // The distance uses the same range reduction as `TryAdjustTraverse`.
                    distanceRow = solver.AddDistance(1, index + 2, range, 0.0001d);
                }
                // The first marked row is the reference direction. Every later row adds an angle
                // at the station, from that reference point to its own point, instead of a raw
                // direction.
                if (isFirst)
                {
                    referenceId = index + 2;
                    reference = entry.Direction;
                    isFirst = false;
                }
                else
                {
                    // For example, a reference direction of 30° and a direction of 10° give a raw
                    // -20°, which is normalized to the full-circle angle.
                    angle = Geometry.NormalizeAngle(entry.Direction - reference, ExponentKind.FullCircle);
                    NormalEquationRow angleRow;
                    angleRow = solver.AddAngle(referenceId, 1, index + 2, angle, 1.0d);
                }
            }
        }
        if (solver.Solve(true))
        {
            x = station.X;
            y = station.Y;
            stdDevX = station.StdDevX;
            stdDevY = station.StdDevY;
            solved = true;
        }
        return solved;
    }
    /// <summary>
    /// Fits one unknown height for the station from zenith observations to rows that have a known
    /// height. Only rows whose second column equals `Strings.Get(6462)` are used. `height.IsSet`
    /// tells whether the solve succeeded; the return value is true in every case.
    /// </summary>
    private bool EstimateEndpoints(out Measurement height, out Measurement heightError, global::System.Collections.ArrayList observations)
    {
        bool success;
        success = true;
        height = default(Measurement);
        heightError = default(Measurement);
        height.IsSet = false;
        height.Value = 0.0d;
        heightError.IsSet = false;
        heightError.Value = 0.0d;
        CompassRuleSolver solver;
        solver = new CompassRuleSolver();
        LinearFit station;
        // The unknown starts from a height of zero.
        station = solver.AddUnknown(1, height.Value);
        PageRecord entry;
        double offset, distance, slope;
        int index;
        index = 0;
        for (; index < observations.Count; index++)
        {
            if (((global::Resco.Controls.AdvancedList.AdvancedList)this.dataList).DataRows[index].StringData[1] == Strings.Get(6462))
            {
                entry = (PageRecord)observations[index];
                if (entry.State == StateKind.NoDistance)
                {
                    distance = Geometry.CenterDistance(this.result.X, this.result.Y, entry.Position.X, entry.Position.Y);
                    // Angle-only rows have no slope distance, so one is derived from the
                    // horizontal distance to the adjusted station as distance / sin(zenith). For
                    // example, with a zenith of 90° the cosine term is cos(0) = 1, so the slope
                    // distance equals the horizontal distance.
                    slope = distance / global::System.Math.Cos(1.5707963267948966d - entry.ZenithAngle);
                }
                else
                {
                    slope = entry.SlopeDistance.Value;
                }
                offset = GeodeticMath.ComputeVerticalOffset(slope, entry.ZenithAngle, true, this.appContext.Settings.Corrections.Refraction);
                // Adds the instrument height and subtracts the target height, so the offset runs
                // from the station's ground point to the target's ground point.
                offset = offset + entry.InstrumentHeight - entry.TargetHeight;
                // Rows whose point has no height are skipped. If no row has a height, the solver
                // gets no observations, and the result depends on `Solve`.
                if (entry.Position.Z.IsSet)
                {
                    LinearFit fixedPoint;
                    fixedPoint = solver.AddFixed(index + 2, 0.0d);
                    FitRow observation;
                    // Each row adds an observation from a point fixed at zero to the station,
                    // valued at the target height minus the offset. Each one is therefore an
                    // estimate of the station height.
                    observation = solver.AddObservation(index + 2, 1, entry.Position.Z.Value - offset, 1.0E-3d);
                }
            }
        }
        // Only a successful solve sets the height and its standard deviation. Otherwise both stay
        // unset with value zero.
        if (solver.Solve(true))
        {
            height.IsSet = true;
            height.Value = station.Value;
            heightError.Value = station.StdDev;
            heightError.IsSet = true;
        }
        return success;
    }
}
}

#pragma warning restore 1591
