/*
 * Writes a report file that starts with fixed header lines and then lists log entries, split into
 * sections by a track value. Export stores the delegates, writes the header through writeHeader,
 * and walks the entries from the highest index down to zero. Only entries with message id 302 are
 * written. Whenever an entry's track value differs from the one before, writeTrackHeader emits a
 * track line before writeRecord writes the entry's row. Fields on every line are joined with
 * EmbeddedStrings.GetString(1), and Export returns true only if the loop finished and the writer
 * closed without an exception.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Reporting
{
	// Builds a delimited report file with header and track sections
	public sealed class ReportExporter3
	{
		/// <summary>
		/// Text given to the constructor and written on the second header line, after its label.
		/// </summary>
		private string fHeader;
		private String sfile;
		private MeasurementCountGetter LogTrackCount;
		private MeasurementStateGetter LogTrackLines;
		private GnssMeasurementCallback LogTrackLine;
		/// <summary>
		/// Used only to read the satellite count for each written row.
		/// </summary>
		private GpsModelCallback LogGpsModel;
		private PointDetailsGetter LogTrackFlags;


		// Build with filename
		public ReportExporter3( String saveFile, string FileHeader )
		{
			sfile = saveFile;
			fHeader = FileHeader;
			LogTrackCount = null;
			LogTrackLines = null;
			LogTrackLine = null;
			LogGpsModel = null;
			LogTrackFlags = null;
		}


		// Export all track log entries into the file
		public bool Export( MeasurementCountGetter lc, MeasurementStateGetter lines, GnssMeasurementCallback line, GpsModelCallback model, PointDetailsGetter flags, string tName, string ver, string gpsModel )
		{
			bool bResult = false;

			LogTrackCount = lc;
			LogTrackLines = lines;
			LogTrackLine = line;
			LogTrackFlags = flags;
			LogGpsModel = model;

			// If the count, lines or line delegate is null, the method returns false and no file
			// is created.
			if( LogTrackCount != null )
			{
				if( LogTrackLines != null && LogTrackLine != null )
				{
					Cursor oldc = Cursor.Current;
					Cursor.Current = Cursors.WaitCursor;
					StreamWriter sw = null;
					try
					{
						// The append argument is false, so an existing file is overwritten.
						// Encoding.Unicode writes UTF-16 little-endian with a byte order mark.
						sw = new StreamWriter( sfile, false, System.Text.Encoding.Unicode );

						// tName fills the header's model line, and the GPS id line gets an empty
						// value.
						writeHeader( sw, fHeader, tName, ver, "", gpsModel );

						string phlValue;
						double dblLineLat, dblLineLong, dblLineAlt, dblLineSpeed, dblLineHeading, dblLineBearing, dblLineWpDist;
						double dblTrackDist, dblTrackPerDist, dblTrackPerBrg;
						DateTime dt;
						int iCurrMsgId;
						string strExtData, strMsg;

						int iSatCount;
						// sTrack starts empty, so the first written entry with a non-empty track
						// value opens a section. Sections follow changes rather than grouping:
						// track values A, A, B, A give a header for A, two rows, a header for B, a
						// row, then another header for A and its row.
						string sTrack = "";

						LogTrackCount( out int lNumLines );
						for( int iLogline = lNumLines - 1; iLogline >= 0; iLogline-- )
						{
							LogTrackLines( iLogline, out iCurrMsgId, out _ );

							dblLineLat = 0.0;
							dblLineLong = 0.0;
							dblLineAlt = 0.0;
							dblLineSpeed = 0.0;
							dblLineHeading = 0.0;
							dblLineBearing = 0.0;
							dblLineWpDist = 0.0;
							dblTrackDist = 0.0;
							dblTrackPerDist = 0.0;
							dblTrackPerBrg = 0.0;

							phlValue = "";
							strExtData = "";
							strMsg = "";
							// This is only a starting value; the line delegate's last out
							// parameter replaces it for every 302 entry.
							dt = DateTime.Now;
							iSatCount = 0;

							switch( iCurrMsgId )
							{
								case 302:
									// Only the satellite count is kept from the model delegate;
									// its other outputs are discarded.
									LogGpsModel( iLogline, out _, out _, out _, out _, out iSatCount, out _, out _ );
									LogTrackLine( iLogline, true, out _, out strMsg, out phlValue, out strExtData, out _, out _,
																				out _, out _, out _, out dblLineLong, out dblLineLat, out dblLineAlt, out _, out _, out _,
																				out _, out _, out _, out dblTrackDist, out dblTrackPerDist, out dblTrackPerBrg, out _, out _, out _,
																				out dblLineWpDist, out _, out dblLineSpeed, out dblLineBearing, out dblLineHeading, out _, out _, out _, out _, out _, out _, out _,
																				out _, out _, out _, out _, out dt );
									// The track line uses the distance and bearing values of the
									// entry that starts the section; later entries in the same
									// track do not update it.
									if( phlValue != sTrack )
									{
										sTrack = phlValue;
										writeTrackHeader( sw, sTrack, dblTrackDist, dblTrackPerDist, dblTrackPerBrg );
									}
									writeRecord( sw, sTrack, strMsg, dblLineLong, dblLineLat, dblLineAlt, strExtData, dblLineSpeed, dblLineBearing, dblLineHeading, dblLineWpDist, dt, iSatCount );
									break;
							}
						}
						if( sw != null )
						{
							sw.Close();
							sw.Dispose();
						}
						bResult = true;
					}
					catch( Exception ex )
					{
						if( sw != null )
						{
							// On any exception the writer is disposed, an IOException from that
							// dispose is ignored, the message is shown, and the result stays
							// false.
							try { sw.Dispose(); } catch( IOException ) { }
						}
						_ = MessageBox.Show( ex.Message );
					}
					finally
					{
						Cursor.Current = oldc;
					}
				}
			}
			return bResult;
		}


		// Build header
		private void writeHeader( StreamWriter sw, string filehead, string model, string ver, string gpsID, string gpsModel )
		{
			// Writes the header lines in a fixed order. Labelled lines join the label and value
			// with EmbeddedStrings.GetString(15). The string with id 12209 appears both as the
			// first line and again near the end.
			StringBuilder sb = new StringBuilder();
			_ = sb.Append( EmbeddedStrings.GetString( 12209 ) );
			sw.WriteLine( sb.ToString() );

			sb.Length = 0;
			_ = sb.Append( EmbeddedStrings.GetString( 12326 ) );
			_ = sb.Append( EmbeddedStrings.GetString( 15 ) );
			_ = sb.Append( filehead );
			sw.WriteLine( sb.ToString() );

			sb.Length = 0;
			_ = sb.Append( EmbeddedStrings.GetString( 12359 ) );
			_ = sb.Append( EmbeddedStrings.GetString( 15 ) );
			_ = sb.Append( model );
			sw.WriteLine( sb.ToString() );

			sb.Length = 0;
			_ = sb.Append( EmbeddedStrings.GetString( 12384 ) );
			_ = sb.Append( EmbeddedStrings.GetString( 15 ) );
			_ = sb.Append( ver );
			sw.WriteLine( sb.ToString() );

			sb.Length = 0;
			_ = sb.Append( EmbeddedStrings.GetString( 12417 ) );
			_ = sb.Append( EmbeddedStrings.GetString( 15 ) );
			_ = sb.Append( gpsID );
			sw.WriteLine( sb.ToString() );

			sb.Length = 0;
			_ = sb.Append( EmbeddedStrings.GetString( 12436 ) );
			sw.WriteLine( sb.ToString() );

			sb.Length = 0;
			_ = sb.Append( EmbeddedStrings.GetString( 12507 ) );
			sw.WriteLine( sb.ToString() );

			sb.Length = 0;
			// Unlike the other labelled lines, this value is appended straight after its label
			// without the GetString(15) joiner.
			_ = sb.Append( EmbeddedStrings.GetString( 12562 ) + gpsModel );
			sw.WriteLine( sb.ToString() );

			sb.Length = 0;
			_ = sb.Append( EmbeddedStrings.GetString( 12599 ) );
			_ = sb.Append( EmbeddedStrings.GetString( 15 ) );
			// The header timestamp is the time of export, not the time of any log entry.
			DateTime now = DateTime.Now;
			_ = sb.Append( now.ToString( EmbeddedStrings.GetString( 12634 ) ) );
			sw.WriteLine( sb.ToString() );

			sb.Length = 0;
			_ = sb.Append( EmbeddedStrings.GetString( 12209 ) );
			sw.WriteLine( sb.ToString() );
			sb.Length = 0;
			_ = sb.Append( EmbeddedStrings.GetString( 12655 ) );
			sw.WriteLine( sb.ToString() );
		}


		// Write track info
		private void writeTrackHeader( StreamWriter sw, string track, double tdist, double perdist, double perbrg  )
		{
			// The line holds the track value, an empty second column (the slot where rows carry
			// the message), the total and per-track distances formatted by AngleFormatter.Format
			// with 5 decimals, and the bearing formatted by FormatNumber with 4.
			StringBuilder sb = new StringBuilder();
			_ = sb.Append( track );
			_ = sb.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sb.Append( "" );
			_ = sb.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sb.Append( AngleFormatter.Format( tdist, AngleUnit.Decimal, 5, true, true ) );
			_ = sb.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sb.Append( AngleFormatter.Format( perdist, AngleUnit.Decimal, 5, false, true ) );
			_ = sb.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sb.Append( AngleFormatter.FormatNumber( perbrg, ExportFormat.Default, 4, false ) );
			sw.WriteLine( sb.ToString() );
		}


		// Write record
		private void writeRecord( StreamWriter sw, string track, string msg, double long1WGS, double lat1WGS, double alt, string extData, double speed, double bearing, double heading, double wpdist, DateTime dt, int sats )
		{
			// Rows have twelve columns: track, message, latitude, longitude, altitude, extra data,
			// speed, bearing, heading, waypoint distance, local time and satellite count.
			StringBuilder sbLine = new StringBuilder();
			_ = sbLine.Append( track );
			_ = sbLine.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sbLine.Append( msg );
			_ = sbLine.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sbLine.Append( lat1WGS.ToString( EmbeddedStrings.GetString( 4 ) ) );
			_ = sbLine.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sbLine.Append( long1WGS.ToString( EmbeddedStrings.GetString( 4 ) ) );
			_ = sbLine.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sbLine.Append( alt.ToString( EmbeddedStrings.GetString( 4 ) ) );
			_ = sbLine.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sbLine.Append( extData );
			_ = sbLine.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sbLine.Append( speed.ToString( EmbeddedStrings.GetString( 4 ) ) );
			_ = sbLine.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sbLine.Append( bearing.ToString( EmbeddedStrings.GetString( 4 ) ) );
			_ = sbLine.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sbLine.Append( heading.ToString( EmbeddedStrings.GetString( 4 ) ) );
			_ = sbLine.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sbLine.Append( wpdist.ToString( EmbeddedStrings.GetString( 4 ) ) );
			_ = sbLine.Append( EmbeddedStrings.GetString( 1 ) );
			// ToLocalTime leaves a time whose Kind is Local unchanged and treats an Unspecified
			// time as UTC before converting it.
			_ = sbLine.Append( dt.ToLocalTime().ToString( EmbeddedStrings.GetString( 5897 ) ) );
			_ = sbLine.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sbLine.Append( sats.ToString() );
			sw.WriteLine( sbLine.ToString() );
		}
	}
}
