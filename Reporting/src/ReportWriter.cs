/*
 * Writes logged GPS data to a KML file, pulling every value through caller-supplied delegates
 * instead of reading a data store itself. SaveReport stores the five delegates in fields, then
 * calls WriteHeader, WriteWaypoints and WriteTrack in that order on one StreamWriter, so the later
 * writers depend on those fields being set first. The header name and the track coordinate units
 * follow the chosen AngleUnit. Points and measurements are both walked from the last index down to
 * zero, and any record flagged as imported is skipped. Measurement records are grouped into one
 * folder per run of consecutive equal station names.
 */
using System;
using System.Windows.Forms;
using System.Text;

namespace Reporting
{
    public sealed class ReportWriter
    {
        /// <summary>
        /// Compared with each point's fix type, and only an exact match is labelled DGPS.
        /// </summary>
        private const short DgpsFixType = 16;
        /// <summary>
        /// Only measurements whose epoch equals this value are written to the track.
        /// </summary>
        private const int GpsPositionMeasurement = 306;

        private string outputPath;
        private MeasurementCountGetter measurementCountGetter;
        private MeasurementStateGetter measurementStateGetter;
        private MeasurementDetailsGetter measurementDetailsGetter;
        private PointCountGetter pointCountGetter;
        private PointDetailedCallback pointDetailedCallback;
        /// <summary>
        /// Title, Subtitle and GeneratedAt reach the output only through the header description,
        /// which is written only when Title is not empty.
        /// </summary>
        public string Title;
        public string Subtitle;
        public DateTime GeneratedAt;

        public ReportWriter(string fileName)
        {
            outputPath = fileName;
            measurementCountGetter = null;
            measurementStateGetter = null;
            measurementDetailsGetter = null;
            pointCountGetter = null;
            pointDetailedCallback = null;

            Title = "";
            Subtitle = "";
        }

        /* Save (all/useful) logged data as file .kml */
        public bool SaveReport(MeasurementCountGetter measurementCount, MeasurementStateGetter measurementState, MeasurementDetailsGetter measurementDetails, PointCountGetter pointCount, PointDetailedCallback pointDetails, bool detailed, AngleUnit angleUnit)
        {
            bool result = false;

            // The delegates are kept in fields because the private writers read them from there,
            // not from parameters.
            measurementCountGetter = measurementCount;
            measurementStateGetter = measurementState;
            measurementDetailsGetter = measurementDetails;
            pointCountGetter = pointCount;
            pointDetailedCallback = pointDetails;

            if (measurementCountGetter != null)
            {
                // The point delegates are not checked, so a null pointCount or pointDetails throws
                // inside WriteWaypoints and ends in the catch below with result left false.
                if ((measurementStateGetter != null) && (measurementDetailsGetter != null))
                {
                    Cursor previousCursor = Cursor.Current;
                    // The wait cursor is restored in the finally block whatever the outcome.
                    Cursor.Current = Cursors.WaitCursor;

                    System.IO.StreamWriter sw = null;

                    try
                    {
                        // Constructing the writer on outputPath writes the file there, and the
                        // header, waypoints and track are written to it in document order.
                        sw = new System.IO.StreamWriter(outputPath);
                        WriteHeader(sw, angleUnit);					// Save header
                        WriteWaypoints(sw);						// Save GPS data headers
                        WriteTrack(sw, detailed, angleUnit);					// Save GPS data
                        if (sw != null)
                        {
                            sw.Close();
                            sw.Dispose();
                        }
                        result = true;
                    }
                    catch (System.Exception ex)
                    {
                        // Any failure, from opening the file to a delegate call, is shown to the
                        // user as its message, and result stays false.
                        DialogResult r = MessageBox.Show(ex.Message);
                    }
                    finally
                    {
                        Cursor.Current = previousCursor;
                    }
                }
            }
            return result;
        }

        private void WriteHeader(System.IO.StreamWriter writer, AngleUnit angleUnit)
        {
            System.Text.StringBuilder sPtBuff = new System.Text.StringBuilder();
            
            // kml header
            writer.WriteLine(@"<?xml version=""1.0"" encoding=""UTF-8""?>");
            sPtBuff.Length = 0;
            writer.WriteLine(@"<kml xmlns=""http://earth.google.com/kml/2.1"">");
            writer.WriteLine(@"<Document>");
            // Degrees and degrees-minutes-seconds share one name, Radians gets its own, and every
            // other unit value falls to the UTM name.
            if ((angleUnit == AngleUnit.Degrees) || (angleUnit == AngleUnit.DegreesMinutesSeconds))		// WGS84
            {
                writer.WriteLine(@"<name>WGS84 GEODTERDATUM</name>");
            }
            else if (angleUnit == AngleUnit.Radians)	// radian
            {
                writer.WriteLine(@"<name>WGS84 GEODTERDATUM Radians</name>");
            }
            else
            {
                writer.WriteLine(@"<name>UTM GEODTERDATUM</name>");
            }
            // These line styles are declared once for the whole document; WriteTrack refers to the
            // first one for non-detailed folders.
            writer.WriteLine(@"<Style id=""N100-400-Gradient-Highway""><LineStyle><color>997f2b83</color><width>5.0000</width></LineStyle></Style>");
            writer.WriteLine(@"<Style id=""N108-500-Gradient-Busy_Road""><LineStyle><color>9966abfa</color><width>4.0000</width></LineStyle></Style>");
            writer.WriteLine(@"<Style id=""N109-500-Gradient-Busy_Road""><LineStyle><color>998cccfa</color><width>4.0000</width></LineStyle></Style>");
            writer.WriteLine(@"<Style id=""N110-700-Gradient-Main_Road""><LineStyle><color>9900eafa</color><width>3.0000</width></LineStyle></Style>");
            writer.WriteLine(@"<Style id=""N111-600-Gradient-Secondary_Road""><LineStyle><color>99b0fafa</color><width>3.0000</width></LineStyle></Style>");

            if (Title != "")
            {
                writer.WriteLine(@"<description>");
                writer.WriteLine(@"file: " + Title);
                writer.WriteLine(@"GPS: " + Subtitle);
                // GeneratedAt is converted to local time before formatting, so a UTC value is
                // shown in the machine's time zone.
                writer.WriteLine(@"start recording time: " + GeneratedAt.ToLocalTime().ToString(EmbeddedStrings.GetString(5174)));
                writer.WriteLine(EmbeddedStrings.GetString(5217));
            }
            writer.WriteLine(@"<open>1</open>");
        }

        /* Save GPS data headers */
        private void WriteWaypoints(System.IO.StreamWriter writer)
        {
            bool reserved;
            int cnt;
            string sDesc, sName, sTime;
            double longitude;
            double latitude;
            double altitude;
            double extra1;
            double extra2;
            double extra3;
            double extra4;
            double extra5;
            double extra6;
            System.DateTime recordTime;
            uint PtIdx;
            short FixType;

            bool akImported = false;

            System.Text.StringBuilder sPtBuff = new System.Text.StringBuilder();

            // Save detail gps data
            pointCountGetter(out cnt);
            // The Waypoints folder opens only when there is at least one point, and the matching
            // check after the loop closes it. If every point is imported the folder is still
            // written, but empty.
            if (cnt > 0)
            {
                // Output gps header
                writer.WriteLine(@"<Folder><name>Waypoints</name><visibility>0</visibility><open>1</open>");
                writer.WriteLine(@"<Style><ListStyle><listItemType>checkHideChildren</listItemType><bgColor>00ffffff</bgColor></ListStyle></Style>");
            }
            // Points are read in reverse, so with cnt = 3 the callback is asked for indices 2, 1
            // and then 0.
            for (int idx = (cnt - 1); idx >= 0; idx--)
            {
                pointDetailedCallback(idx, out PtIdx, out FixType, out sDesc, out sName, out sTime, out longitude, out latitude, out altitude, out extra1, out extra2, out extra3, out extra4, out extra5, out extra6, out recordTime, out akImported, out reserved);
                if (akImported == false)
                {
                    // The buffer is reused for each point and must be cleared, or a point would
                    // carry the previous point's text.
                    sPtBuff.Length = 0;
                    // One placemark line holds the index, the quoted description, longitude,
                    // latitude, altitude, the quoted name and local record time, each preceded by
                    // the same separator string.
                    sPtBuff.Append(@"<Placemark><name>" + PtIdx.ToString())
                        .Append(EmbeddedStrings.GetString(5427) + '"' + sDesc + '"')
                        .Append(EmbeddedStrings.GetString(5427) + longitude.ToString(EmbeddedStrings.GetString(2330)))
                        .Append(EmbeddedStrings.GetString(5427) + latitude.ToString(EmbeddedStrings.GetString(2330)))
                        .Append(EmbeddedStrings.GetString(5427) + altitude.ToString(EmbeddedStrings.GetString(2330)))
                        .Append(EmbeddedStrings.GetString(5427) + '"' + sName + '"')
                        .Append(EmbeddedStrings.GetString(5427) + recordTime.ToLocalTime().ToString(EmbeddedStrings.GetString(5174)));
                    // A fix type of 16 gives 'DGPS' and any other value, including zero, gives
                    // 'NMEA'.
                    if (FixType == DgpsFixType) sPtBuff.Append(@",'DGPS'"); else sPtBuff.Append(@",'NMEA'");
                    sPtBuff.Append(EmbeddedStrings.GetString(4682));
                    writer.WriteLine(sPtBuff.ToString());
                }
            }
            if (cnt > 0)
            {
                // Output gps footer
                writer.WriteLine(@"</Folder>");
                writer.WriteLine(EmbeddedStrings.GetString(5479));
            }
        }

        /* Save GPS data */
        private void WriteTrack(System.IO.StreamWriter writer, bool detailed, AngleUnit angleUnit)
        {
            bool bEoF, akImported;
            int cnt, MeasEpoch, stCount, idx;
            string sName, sDesc, sStation, sAntenna, TimeStamp;
            double Latitude, Longitude, EllHeight, OrthHeight, HRMS, VRMS, PDOP, HDOP, VDOP, TDOP;
            System.DateTime RcvTimeLT;
            string oStation = "";
            Point3D eSatId, eFlagN;
            uint PtIdx;
            uint TimeOffs;
            System.Text.StringBuilder sPtBuff = new System.Text.StringBuilder();

            // Save detail gps data
            measurementCountGetter(out cnt);
            if (cnt > 0)
            {
                // Output gps header
                writer.WriteLine(@"<Folder><name>Tracklog</name><visibility>1</visibility><open>1</open>"); // track
            }

            // Measurements are visited from the last index down to zero, the same order as the
            // waypoints.
            for (int pdx = (cnt - 1); pdx >= 0; pdx--)
            {
                measurementStateGetter(pdx, out MeasEpoch, out stCount);  // Get raw data Measurement Epoch and Station Count
                // Only the epoch and station count are read first, so details are fetched only for
                // matching epochs and every other record is skipped whole.
                if (MeasEpoch == GpsPositionMeasurement)
                {
                    measurementDetailsGetter(pdx, true, out PtIdx, out TimeOffs, out sName, out sDesc, out sStation, out sAntenna, out Latitude, out Longitude, out EllHeight, out OrthHeight, out HRMS, out VRMS, out bEoF, out akImported, out RcvTimeLT, out eSatId, out eFlagN, out TimeStamp, out PDOP, out HDOP, out VDOP, out TDOP, out idx);
                    if (akImported == false)
                    {
                        // Stored angles are scaled by 180/200 for degrees or by pi/200 for
                        // radians, so 100 becomes 90 degrees or about 1.5708 radians. For the UTM
                        // case the values are written unchanged.
                        if ((angleUnit == AngleUnit.Degrees) || (angleUnit == AngleUnit.DegreesMinutesSeconds))      // WGS84
                        {
                            // gon -> degrees
                            Latitude = Latitude * 180 / 200; Longitude = Longitude * 180 / 200;
                        }
                        else if (angleUnit == AngleUnit.Radians)	// radian
                        {
                            // gon -> radians
                            Latitude = Latitude * Math.PI / 200; Longitude = Longitude * Math.PI / 200;
                        }

                        // Consecutive records with the same station share one folder. For stations
                        // A, A, B the code opens A, writes two placemarks, closes A and opens B. A
                        // record with an empty station closes any open folder, and its placemark
                        // lands directly in the Tracklog folder.
                        if (sStation != oStation)
                        {
                            // oStation is empty only while no station folder is open.
                            // That folder must be closed before the next one opens.
                            if (oStation != "")
                                writer.WriteLine(@"</Folder>");	// gpstrack

                            if (sStation != "")
                            {
                                writer.WriteLine(@"<Folder>");				// gpstrack
                                // The folder header carries the time offset and HRMS of the first
                                // record of that station run only, not of later ones.
                                writer.WriteLine(EmbeddedStrings.GetString(5559) + TimeOffs.ToString());
                                writer.WriteLine(EmbeddedStrings.GetString(5578) + sStation + EmbeddedStrings.GetString(3093));
                                writer.WriteLine(EmbeddedStrings.GetString(5599) + HRMS.ToString(EmbeddedStrings.GetString(2330)));
                                writer.WriteLine(@"<visibility>1</visibility><open>1</open>");									// folder

                                // Detailed output points the folder at the gpstrack style,
                                // otherwise at the first style declared in the header.
                                if (detailed)
                                    writer.WriteLine(@"<styleUrl>#gpstrack</styleUrl>");	// style url 
                                else
                                    writer.WriteLine(@"<styleUrl>#N100-400-Gradient-Highway</styleUrl>");	// style url 
                            }
                            // oStation is updated even when the new station is empty, which
                            // records that no station folder is open.
                            oStation = sStation;
                        }
                        sPtBuff.Length = 0;
                        sPtBuff.Append(@"<Placemark><name>" + PtIdx.ToString())
                            .Append(EmbeddedStrings.GetString(5427) + '"' + sName + '"');
                        // The extra segment in detailed mode sits between the name and the
                        // latitude, so detailed and plain lines differ in field positions.
                        if (detailed)
                            sPtBuff.Append(EmbeddedStrings.GetString(5869));
                        // Latitude comes before longitude here, the reverse of the waypoint lines.
                        sPtBuff.Append(EmbeddedStrings.GetString(5427) + Latitude.ToString(EmbeddedStrings.GetString(2330)))
                            .Append(EmbeddedStrings.GetString(5427) + Longitude.ToString(EmbeddedStrings.GetString(2330)))
                            .Append(EmbeddedStrings.GetString(5427) + EllHeight.ToString(EmbeddedStrings.GetString(2330)))
                            .Append(EmbeddedStrings.GetString(5427) + OrthHeight.ToString(EmbeddedStrings.GetString(2330)))
                            .Append(EmbeddedStrings.GetString(5427))
                            .Append(RcvTimeLT.ToLocalTime().ToString(EmbeddedStrings.GetString(5876)) + EmbeddedStrings.GetString(2178))
                            .Append(RcvTimeLT.ToLocalTime().ToString(EmbeddedStrings.GetString(5897)) + EmbeddedStrings.GetString(5914))
                            .Append(EmbeddedStrings.GetString(5427) + '"' + sDesc + '"')
                            .Append(EmbeddedStrings.GetString(4682));
                        writer.WriteLine(sPtBuff.ToString());
                    }
                }
            }
            // The closing tags mirror the openings: a still-open station folder is closed first,
            // then the Tracklog folder. When cnt is zero neither was opened and nothing is
            // written.
            if (cnt > 0)
            {
                if (oStation != "")
                    writer.WriteLine(@"</Folder>");	// track

                // Output gps footer
                writer.WriteLine(@"</Folder>");			// gpstrack	
            }
        }

    }
}
