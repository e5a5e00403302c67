/*
 * Parses entity bodies from a stream of coded tokens. Each of the four methods loops over the
 * shared currentToken field until a token with code 0 appears, fills Vector3 coordinates from
 * paired codes, gathers extended data groups keyed by application name and then builds one entity.
 * The caller must have positioned currentToken on the first body token, and the code 0 token is
 * left unconsumed for the caller. Codes with no case are skipped, but any code from 1000 to 1071
 * other than 1001 throws. ReadSegment and ReadArc project points through Geometry2.Transform with
 * the given normal before measuring in 2D.
 */
using System;
using System.Collections.Generic;

namespace Geometry
{
    internal sealed partial class ModelParser
    {
        /// <summary>
        /// Reads the second point from codes 15/25/35 and returns a DonutEntity centred at the
        /// midpoint of the two points. It carries their 3D distance and, in degrees, the
        /// Vector2.AngleBetween result for the two points after each is projected by the normal and
        /// reduced to X and Y.
        /// </summary>
        private DonutEntity ReadSegment(Vector3 firstPoint, Vector3 normal)
        {
            // Starts at zero, so an axis whose code never appears stays 0; a body with only 15 and
            // 25 gives Z = 0.
            var secondPoint = Vector3.Zero;

            // Keyed by application name so that several groups from one application merge into a
            // single entry.
            var xData = new Dictionary<string, NodeGroup>();

            // Stops on a code 0 token without reading past it, so the caller sees that token next.
            while (this.currentToken.Code != 0)
            {
                switch (this.currentToken.Code)
                {
                    // Repeated codes simply overwrite, so the last 15 in the body wins.
                    case 15:
                        // Parsing uses the invariant culture and throws on malformed numbers rather
                        // than defaulting them.
                        secondPoint.X = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        // Every case must advance currentToken; a case that did not would loop
                        // forever on the same token.
                        this.currentToken = this.ReadToken();
                        break;

                    case 25:
                        secondPoint.Y = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 35:
                        secondPoint.Z = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    // The value of code 40 is read past and not stored.
                    case 40:
                        this.currentToken = this.ReadToken();
                        break;

                    case 1001:
                        {
                            // This case does not call ReadToken; the next loop pass works on
                            // whatever currentToken holds once ReadExtendedData returns.
                            var group = this.ReadExtendedData(this.currentToken.Value);

                            // For a repeated application name, the new group's items are appended
                            // to the group stored first, which is the one kept; the later group
                            // object is dropped.
                            if (xData.ContainsKey(group.Application.Name))
                                xData[group.Application.Name]
                                    .Items
                                    .AddRange(group.Items);
                            else
                                xData.Add(group.Application.Name, group);
                        }
                        break;

                    default:
                        var code = this.currentToken.Code;
                        // The range 1000 to 1071 is inclusive, and 1001 never reaches here because
                        // it has its own case. Code 1040 throws, while 999 or 1072 is skipped like
                        // any other unhandled code.
                        if (code >= 1000)
                            if (code <= 1071)
                                throw new ModelParseException(this.currentToken.Code,
                                    this.currentToken.Value, TextResources.GetText(3456));

                        this.currentToken = this.ReadToken();

                        break;
                }
            }

            // Measured on the raw 3D points, before any projection by the normal.
            var num = Vector3.DistanceTo(firstPoint, secondPoint);

            // Z of the projected point is dropped, so the angle below is taken in the plane that
            // the transform maps to X and Y.
            var pt = Geometry2.Transform(firstPoint, normal, Geometry2.Defaults.DefaultOffset, Geometry2.Defaults.DefaultScale);

            var line = new Vector2(pt.X, pt.Y);

            pt = Geometry2.Transform(secondPoint, normal, Geometry2.Defaults.DefaultOffset, Geometry2.Defaults.DefaultScale);

            var line2 = new Vector2(pt.X, pt.Y);

            // AngleBetween is scaled by 180/π, so a value of π/2 becomes 90.
            var num2 = Vector2.AngleBetween(line, line2) * (180.0 / Math.PI);

            // For points (0,0,0) and (4,0,0) the centre is (2,0,0) and the distance is 4.
            var result = new DonutEntity(Vector3.Midpoint(firstPoint, secondPoint), num, num2);

            result.ExtendedData = xData;

            return result;
        }

        /// <summary>
        /// Reads three points by their code triplets: 13/23/33, 14/24/34 and 15/25/35.
        /// </summary>
        private RectangleEntity ReadCubicCurve(Vector3 origin)
        {
            // Points whose codes are absent stay at the origin, as in ReadSegment; origin itself
            // is used only for the distance at the end.
            var firstPoint = Vector3.Zero;

            var secondPoint = Vector3.Zero;

            var basePoint = Vector3.Zero;

            var dictionary = new Dictionary<string, NodeGroup>();

            while (this.currentToken.Code != 0)
            {
                switch (this.currentToken.Code)
                {
                    case 13:
                        firstPoint.X = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 23:
                        firstPoint.Y = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 33:
                        firstPoint.Z = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 14:
                        secondPoint.X = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 24:
                        secondPoint.Y = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 34:
                        secondPoint.Z = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 15:
                        basePoint.X = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 25:
                        basePoint.Y = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 35:
                        basePoint.Z = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 1001:
                        {
                            // As in ReadSegment, the group is merged by application name and the
                            // loop continues from the token ReadExtendedData leaves.
                            var group = this.ReadExtendedData(this.currentToken.Value);

                            if (dictionary.ContainsKey(group.Application.Name))
                                dictionary[group.Application.Name]
                                    .Items
                                    .AddRange(group.Items);
                            else
                                dictionary.Add(group.Application.Name, group);
                        }
                        break;

                    default:
                        var code = this.currentToken.Code;
                        // Codes 1000 to 1071 other than 1001 are rejected; every other unhandled
                        // code is skipped.
                        if (code >= 1000)
                            if (code <= 1071)
                                throw new ModelParseException(this.currentToken.Code,
                                    this.currentToken.Value, TextResources.GetText(3456));
                        this.currentToken = this.ReadToken();
                        break;
                }
            }

            // The constructor order differs from the read order: the 15/25/35 point comes first,
            // then the 13 and 14 points, then the distance from that 15 point to origin. With base
            // (3,4,0) and origin at zero the distance is 5.
            return new RectangleEntity(basePoint, firstPoint, secondPoint, Vector3.DistanceTo(basePoint, origin)) { ExtendedData = dictionary };
        }

        /// <summary>
        /// Reads four points from codes 13–16, 23–26 and 33–36 and builds a SolidEntity from the
        /// first three, origin and the distance from the third point to origin; the fourth point is
        /// set afterwards through a property.
        /// </summary>
        private SolidEntity ReadSmoothCurve(Vector3 origin)
        {
            // Each point defaults to zero, so a missing 16/26/36 triplet still produces a
            // SolidEntity whose FourthPoint is (0,0,0).
            var firstPoint = Vector3.Zero;

            var secondPoint = Vector3.Zero;

            var thirdPoint = Vector3.Zero;

            var fourthPoint = Vector3.Zero;

            var dictionary = new Dictionary<string, NodeGroup>();

            while (this.currentToken.Code != 0)
            {
                switch (this.currentToken.Code)
                {
                    case 13:
                        firstPoint.X = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 23:
                        firstPoint.Y = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 33:
                        firstPoint.Z = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 14:
                        secondPoint.X = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 24:
                        secondPoint.Y = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 34:
                        secondPoint.Z = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 15:
                        thirdPoint.X = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 25:
                        thirdPoint.Y = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 35:
                        thirdPoint.Z = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 16:
                        fourthPoint.X = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 26:
                        fourthPoint.Y = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 36:
                        fourthPoint.Z = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 1001:
                        {
                            // Same merge by application name as the other readers; the items of
                            // repeated groups accumulate in the first group.
                            var group = this.ReadExtendedData(this.currentToken.Value);

                            if (dictionary.ContainsKey(group.Application.Name))
                                dictionary[group.Application.Name]
                                    .Items
                                    .AddRange(group.Items);
                            else
                                dictionary.Add(group.Application.Name, group);
                        }
                        break;

                    default:
                        var code = this.currentToken.Code;
                        // Extended data codes outside a 1001 group abort the whole read with a
                        // ModelParseException.
                        if (code >= 1000)
                            if (code <= 1071)
                                throw new ModelParseException(this.currentToken.Code,
                                    this.currentToken.Value, TextResources.GetText(3456));
                        this.currentToken = this.ReadToken();
                        break;
                }
            }

            // The distance uses the 15/25/35 point, not the first point; with thirdPoint (0,0,2)
            // and origin at zero it is 2.
            var result = new SolidEntity(firstPoint, secondPoint, thirdPoint, origin, Vector3.DistanceTo(thirdPoint, origin));

            // FourthPoint is not a constructor argument, so it is assigned here before the entity
            // is returned.
            result.FourthPoint = fourthPoint;
            result.ExtendedData = dictionary;

            return result;
        }

        /// <summary>
        /// Reads two points from codes 13–14, 23–24 and 33–34 and returns an ArcEntity whose start
        /// offset and extent come from those points projected by the normal, taken relative to the
        /// projected center and rotated by rotation degrees.
        /// </summary>
        private ArcEntity ReadArc(Vector3 center, ArcSweep sweep, Vector3 normal, double rotation)
        {
            // Both points default to zero when their codes are absent, in which case they project
            // onto the same spot as any other zero point.
            var firstPoint = Vector3.Zero;

            var secondPoint = Vector3.Zero;

            var dictionary = new Dictionary<string, NodeGroup>();

            while (this.currentToken.Code != 0)
            {
                switch (this.currentToken.Code)
                {
                    case 13:
                        firstPoint.X = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 23:
                        firstPoint.Y = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 33:
                        firstPoint.Z = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 14:
                        secondPoint.X = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 24:
                        secondPoint.Y = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 34:
                        secondPoint.Z = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        this.currentToken = this.ReadToken();
                        break;

                    case 1001:
                        {
                            // Merges the group by application name like the other readers before
                            // the loop continues.
                            var group = this.ReadExtendedData(this.currentToken.Value);

                            if (dictionary.ContainsKey(group.Application.Name))
                                dictionary[group.Application.Name]
                                    .Items
                                    .AddRange(group.Items);
                            else
                                dictionary.Add(group.Application.Name, group);
                        }
                        break;

                    default:
                        var code = this.currentToken.Code;
                        // Only 1001 is accepted among codes 1000 to 1071; the rest throw here.
                        if (code >= 1000)
                            if (code <= 1071)
                                throw new ModelParseException(this.currentToken.Code,
                                    this.currentToken.Value, TextResources.GetText(3456));
                        this.currentToken = this.ReadToken();
                        break;
                }
            }

            // The projected center is the 2D reference point subtracted from both projected points
            // below.
            var pt = Geometry2.Transform(center, normal, Geometry2.Defaults.DefaultOffset, Geometry2.Defaults.DefaultScale);

            var ptline1 = new Vector2(pt.X, pt.Y);

            pt = Geometry2.Transform(firstPoint, normal, Geometry2.Defaults.DefaultOffset, Geometry2.Defaults.DefaultScale);

            // The offset is rotated using rotation converted from degrees to radians, so 90 is
            // passed as π/2.
            var ptLine2 = Geometry2.Transform(
                new Vector2(pt.X, pt.Y) - ptline1,
                rotation * (Math.PI / 180), Geometry2.Defaults.DefaultOffset, Geometry2.Defaults.DefaultScale);

            pt = Geometry2.Transform(secondPoint, normal, Geometry2.Defaults.DefaultOffset, Geometry2.Defaults.DefaultScale);

            var ptLine4 = Geometry2.Transform(
              new Vector2(pt.X, pt.Y) - ptline1,
              rotation * (Math.PI / 180), Geometry2.Defaults.DefaultOffset, Geometry2.Defaults.DefaultScale);

            // Any sweep other than ArcSweep.Vertical takes the X difference. With ptLine2 (1,2)
            // and ptLine4 (1,5), Vertical gives 3 and the X branch gives 0.
            var num = sweep == ArcSweep.Vertical
                ? ptLine4.Y - ptLine2.Y
                : ptLine4.X - ptLine2.X;

            // The entity keeps the unprojected center but the projected, rotated start offset
            // ptLine2, together with the signed extent num.
            return new ArcEntity(center, ptLine2, num, rotation, sweep) { ExtendedData = dictionary };
        }
    }
}
