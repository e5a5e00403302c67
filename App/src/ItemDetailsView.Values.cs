/*
 * Fills and refreshes the measurement table of ItemDetailsView. RefreshValues rebuilds the rows of
 * dateBoxOne with their labels for the layout chosen by dropdownMain, and UpdateTmpDataInMeasure
 * writes live values into column 3 of those rows. The second method addresses rows by fixed index,
 * so it relies on the layout the first one built for the same dropdown selection. Changing the
 * order of the AddMeasureParam or AddBlankSpacer calls shifts every index it uses. Both methods
 * wrap their edits in BeginUpdate and EndUpdate on dateBoxOne. When isTracking is false, the value
 * column is emptied instead and the labels stay.
 */
using System;

namespace App
{
    internal sealed partial class ItemDetailsView : ScreenBase
    {
        /// <summary>
        /// Clears all rows and adds them again, so values shown in column 3 are gone until
        /// UpdateTmpDataInMeasure runs again. With index 0 the layout is rows 0 to 2, a spacer at
        /// 3, rows 4 to 6, a spacer at 7 and two coordinate rows at 8 and 9. Otherwise it is rows 0
        /// to 4, a spacer at 5, coordinate rows 6 and 7, and the coordinate system name at 8.
        /// </summary>
        private void RefreshValues()
        {
            dateBoxOne.BeginUpdate();
            dateBoxOne.DataRows.Clear();
            // Suffix in parentheses built from LabelTexts[53], added to some labels only when a
            // projection is set; otherwise it stays empty and those labels are unchanged.
            string tmpStr = "";
            if (AppContext.Chat.IsProjectionSet)
                tmpStr = " (" + LabelTexts[53] + ")";

            if (dropdownMain.SelectedIndex == 0)
            {
                dateBoxOne.ShowFooter = false;
                AddMeasureParam(LabelTexts[35] + tmpStr, LabelTexts[36], "", "");
                AddMeasureParam("", LabelTexts[37], "", "");

                AddMeasureParam(LabelTexts[38], "", "", "");
                AddBlankSpacer();
                AddMeasureParam(LabelTexts[39], "", "", "");
                AddMeasureParam(LabelTexts[40], "", "", "");
                AddMeasureParam(LabelTexts[41], "", "", "");
                AddBlankSpacer();
                // The two coordinate rows swap order with the UTM flag, so TZ_location comes first
                // for UTM and TZ_meridian first otherwise; UpdateTmpDataInMeasure follows this by
                // writing X first for UTM and Y first otherwise.
                if (AppContext.Items2.Translations.IsUTMCoordinates)
                {
                    AddMeasureParam(Strings.Get(11929) + AppContext.Items2.Translations.TZ_location, "", "", "");
                    AddMeasureParam(Strings.Get(11929) + AppContext.Items2.Translations.TZ_meridian, "", "", "");
                }
                else
                {
                    AddMeasureParam(Strings.Get(11929) + AppContext.Items2.Translations.TZ_meridian, "", "", "");
                    AddMeasureParam(Strings.Get(11929) + AppContext.Items2.Translations.TZ_location, "", "", "");
                }
            }
            else
            {
                dateBoxOne.ShowFooter = true;
                AddMeasureParam(LabelTexts[42] + tmpStr, LabelTexts[43], "", "");
                AddMeasureParam(LabelTexts[44] + tmpStr, LabelTexts[45], "", "");
                AddMeasureParam(LabelTexts[46], "", "", "");
                AddMeasureParam(LabelTexts[47] + tmpStr, "", "", "");
                AddMeasureParam(LabelTexts[48] + tmpStr, "", "", "");

                AddBlankSpacer();
                if (AppContext.Items2.Translations.IsUTMCoordinates)
                {
                    AddMeasureParam(LabelTexts[49], AppContext.Items2.Translations.TZ_location, "", "");
                    AddMeasureParam("", AppContext.Items2.Translations.TZ_meridian, "", "");
                }
                else
                {
                    AddMeasureParam(LabelTexts[50], AppContext.Items2.Translations.TZ_meridian, "", "");
                    AddMeasureParam("", AppContext.Items2.Translations.TZ_location, "", "");
                }
                // This is row 8 in this layout, and its column 3 later receives the check point
                // height.
                AddMeasureParam("", AppContext.Items2.Translations.CoordSystemName, "", "");
            }

            bool bb = dateBoxOne.EndUpdate();
        }

        /// <summary>
        /// Writes current values into column 3 of each row's StringData by reading the array,
        /// editing it and setting it back on the row. startScreenX, startScreenY and startScreenPnt
        /// describe the start point, while checkPoint, checkDistance and checkSlopeDistance are
        /// fields read as they stand.
        /// </summary>
        private void UpdateTmpDataInMeasure(double startScreenX, double startScreenY, Measurement startScreenPnt, double ScreenLenght)
        {
            dateBoxOne.BeginUpdate();

            if (isTracking)
            {
                Measurement testGalGeoDAD, gal_dx;
                double dx;

                // Both heights must be valid to form a height difference; gal_dx is start height
                // minus check point height, so 12.5 and 10.0 give 2.5.
                if (startScreenPnt.IsValid && checkPoint.Z.IsValid)
                {
                    gal_dx.Value = startScreenPnt.Value - checkPoint.Z.Value;
                    gal_dx.IsValid = true;

                    // With a projection, the spatial distance comes from the rounded horizontal
                    // checkDistance and the height difference by Pythagoras, so 30 and 40 give 50;
                    // without one, Geometry.GetDistance takes both full points.
                    if (AppContext.Chat.IsProjectionSet)
                    {
                        dx = AppContext.Chat.RoundL(checkDistance);
                        testGalGeoDAD.Value = Math.Sqrt(dx * dx + gal_dx.Value * gal_dx.Value);
                    }
                    else
                    {
                        testGalGeoDAD.Value = Geometry.GetDistance(startScreenX, startScreenY, startScreenPnt.Value, checkPoint.X, checkPoint.Y, checkPoint.Z.Value);
                    }
                    testGalGeoDAD.IsValid = true;
                }
                else
                {
                    testGalGeoDAD.Value = 0;
                    testGalGeoDAD.IsValid = false;
                    gal_dx.Value = 0;
                    // Without valid heights, the distance, offset, angle and slope rows are blanked.
                    gal_dx.IsValid = false;
                }

                // Rows 0 to 2 hold the same three quantities in both layouts: horizontal distance,
                // spatial distance and height difference.
                int i = 0;
                string[] sDRMD = dateBoxOne.DataRows[i].StringData;
                sDRMD[3] = AppContext.Items2.FormatDistance(AppContext.Chat.RoundL(checkDistance));
                dateBoxOne.DataRows[i].StringData = sDRMD;

                sDRMD = dateBoxOne.DataRows[i + 1].StringData;
                if (testGalGeoDAD.IsValid)
                    sDRMD[3] = AppContext.Items2.FormatDistance(testGalGeoDAD.Value);
                else
                    sDRMD[3] = "";
                dateBoxOne.DataRows[i + 1].StringData = sDRMD;

                sDRMD = dateBoxOne.DataRows[i + 2].StringData;
                if (gal_dx.IsValid)
                    sDRMD[3] = AppContext.Items2.FormatGalDistance(gal_dx.Value);
                else
                    sDRMD[3] = "";

                dateBoxOne.DataRows[i + 2].StringData = sDRMD;

                if (dropdownMain.SelectedIndex == 0)
                {
                    double latRad, longRad, N_Rad, E_Rad, convergence;

                    // Only latRad and longRad feed the angle in row 4; N_Rad, E_Rad and
                    // convergence are not read here.
                    Geometry.GetCircleAngles(startScreenX, startScreenY, checkPoint.X, checkPoint.Y, out latRad, out longRad, out N_Rad, out E_Rad, out convergence);

                    sDRMD = dateBoxOne.DataRows[4].StringData;
                    sDRMD[3] = AppContext.Items2.FormatAngle(Geometry.ComputeAngle(latRad, longRad));
                    dateBoxOne.DataRows[4].StringData = sDRMD;

                    sDRMD = dateBoxOne.DataRows[5].StringData;
                    // The angle is π/2 minus atan2(height difference, horizontal distance), so
                    // level points give π/2 and a difference equal to the distance gives π/4.
                    if (gal_dx.IsValid)
                        sDRMD[3] = Geometry.FormatAngle(1.5707963267948966 - Math.Atan2(gal_dx.Value, checkDistance), AppContext.Items2.Headings.metric_unit_Index, EditMode.Azimuth, (int)AppContext.Items2.Metrics.AngleFormat, false, true);
                    else
                        sDRMD[3] = "";
                    dateBoxOne.DataRows[5].StringData = sDRMD;

                    sDRMD = dateBoxOne.DataRows[6].StringData;
                    // The slope is the plain ratio of height difference to horizontal distance, so
                    // 2.5 over 50 gives 0.05, formatted according to SlopeFormat.
                    if (gal_dx.IsValid)
                        sDRMD[3] = Geometry.FormatSlope(gal_dx.Value / checkDistance, AppContext.Items2.Headings.metric_decorticule_Index, AppContext.Items2.Headings.metric_unit_Index, (int)AppContext.Items2.Metrics.SlopeFormat, true);
                    else
                        sDRMD[3] = "";

                    dateBoxOne.DataRows[6].StringData = sDRMD;

                    // The coordinate rows show start point minus check point offsets, ordered to
                    // match the labels RefreshValues placed: the X offset goes on the TZ_location
                    // row and the Y offset on the TZ_meridian row.
                    if (AppContext.Items2.Translations.IsUTMCoordinates)
                    {
                        sDRMD = dateBoxOne.DataRows[8].StringData;
                        sDRMD[3] = AppContext.Items2.FormatCoordinate(startScreenX - checkPoint.X);
                        dateBoxOne.DataRows[8].StringData = sDRMD;

                        sDRMD = dateBoxOne.DataRows[9].StringData;
                        sDRMD[3] = AppContext.Items2.FormatCoordinate(startScreenY - checkPoint.Y);
                        dateBoxOne.DataRows[9].StringData = sDRMD;
                    }
                    else
                    {
                        sDRMD = dateBoxOne.DataRows[8].StringData;
                        sDRMD[3] = AppContext.Items2.FormatCoordinate(startScreenY - checkPoint.Y);
                        dateBoxOne.DataRows[8].StringData = sDRMD;

                        sDRMD = dateBoxOne.DataRows[9].StringData;
                        sDRMD[3] = AppContext.Items2.FormatCoordinate(startScreenX - checkPoint.X);
                        dateBoxOne.DataRows[9].StringData = sDRMD;
                    }
                }
                else
                {
                    // In the second layout, row 3 gets the rounded ScreenLenght and row 4 the
                    // rounded slope distance; row 5 is the spacer and is skipped.
                    sDRMD = dateBoxOne.DataRows[3].StringData;
                    sDRMD[3] = AppContext.Items2.FormatLength(AppContext.Chat.RoundL(ScreenLenght));
                    dateBoxOne.DataRows[3].StringData = sDRMD;

                    sDRMD = dateBoxOne.DataRows[4].StringData;
                    sDRMD[3] = AppContext.Items2.FormatDistance(AppContext.Chat.RoundL(checkSlopeDistance));
                    dateBoxOne.DataRows[4].StringData = sDRMD;

                    // Here the check point's own coordinates are shown rather than offsets, in the
                    // same X and Y order as the first layout.
                    if (AppContext.Items2.Translations.IsUTMCoordinates)
                    {
                        sDRMD = dateBoxOne.DataRows[6].StringData;
                        sDRMD[3] = AppContext.Items2.FormatCoordinate(checkPoint.X);
                        dateBoxOne.DataRows[6].StringData = sDRMD;

                        sDRMD = dateBoxOne.DataRows[7].StringData;
                        sDRMD[3] = AppContext.Items2.FormatCoordinate(checkPoint.Y);
                        dateBoxOne.DataRows[7].StringData = sDRMD;
                    }
                    else
                    {
                        sDRMD = dateBoxOne.DataRows[6].StringData;
                        sDRMD[3] = AppContext.Items2.FormatCoordinate(checkPoint.Y);
                        dateBoxOne.DataRows[6].StringData = sDRMD;

                        sDRMD = dateBoxOne.DataRows[7].StringData;
                        sDRMD[3] = AppContext.Items2.FormatCoordinate(checkPoint.X);
                        dateBoxOne.DataRows[7].StringData = sDRMD;
                    }

                    // Row 8 gets the check point height and is left empty when that height is not
                    // valid.
                    sDRMD = dateBoxOne.DataRows[8].StringData;
                    if (checkPoint.Z.IsValid)
                        sDRMD[3] = AppContext.Items2.FormatGalDistance(checkPoint.Z.Value);
                    else
                        sDRMD[3] = "";
                    dateBoxOne.DataRows[8].StringData = sDRMD;
                }
            }
            else
            {
                string[] sDRMD1;
                int k = 0;
                // Empties the value column of every row whose TemplateIndex is not 3, leaving rows
                // with TemplateIndex 3 and all labels as they were.
                while (k < dateBoxOne.DataRows.Count)
                {
                    if (dateBoxOne.DataRows[k].TemplateIndex != 3)
                    {
                        sDRMD1 = dateBoxOne.DataRows[k].StringData;
                        sDRMD1[3] = "";
                        dateBoxOne.DataRows[k].StringData = sDRMD1;
                    }
                    k++;
                }
            }

            bool bb = dateBoxOne.EndUpdate();
        }
    }
}
