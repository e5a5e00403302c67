/*
 * Writes one delimited text line for each log entry to a file, reading the entries through
 * delegates the caller passes in. Export stores the delegates, asks the count delegate how many
 * entries there are, and walks them from the highest index down to zero. For each entry, the state
 * delegate supplies a message id, and that id decides which detail delegate fills in the values.
 * writeRecord then joins those values into a line. Export returns true only if the loop finished
 * and the writer closed without an exception.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Reporting
{
	// Builds a delimited file of all log entries
	public sealed class LogExporter
	{
		/// <summary>
		/// new StreamWriter(path) creates this file or overwrites it on each Export.
		/// </summary>
		private String sfile;
		/// <summary>
		/// The delegate fields are reassigned on every Export call, so each export reads through
		/// the delegates it was given.
		/// </summary>
		private MeasurementCountGetter LogTrackCount;
		private MeasurementStateGetter LogTrackLines;
		private GnssMeasurementCallback LogTrackLine;
		private PointDetailsGetter LogTrackFlags;


		// Build with filename
		public LogExporter( String saveFile )
		{
			sfile = saveFile;
			LogTrackCount = null;
			LogTrackLines = null;
			LogTrackLine = null;
			LogTrackFlags = null;
		}


		// Export all log entries into the file
		public bool Export( MeasurementCountGetter lc, MeasurementStateGetter lines, GnssMeasurementCallback line, PointDetailsGetter flags )
		{
			bool bResult = false;
			LogTrackCount = lc;
			LogTrackLines = lines;
			LogTrackLine = line;
			LogTrackFlags = flags;

			// If the count, lines or line delegate is null, the method returns false without
			// touching the file.
			if( LogTrackCount != null )
			{
				if( LogTrackLines != null && LogTrackLine != null )
				{
					// The finally block restores the previous cursor, including when writing
					// fails.
					Cursor oldc = Cursor.Current;
					Cursor.Current = Cursors.WaitCursor;
					StreamWriter sw = null;
					try
					{
						sw = new StreamWriter( sfile );
						double dblLineLat, dblLineLong, dblLineAlt, dblLineHeight, dblLineSpeed, dblLineBearing, dblLineWpDist;
						int iCurrMsgId;
						string strExtData, strMsg;

						LogTrackCount( out int lNumLines );
						// Entries are written in reverse index order: three entries give rows 2,
						// 1, 0. A count of zero or less leaves an empty file.
						for( int iLogline = lNumLines - 1; iLogline >= 0; iLogline-- )
						{
							LogTrackLines( iLogline, out iCurrMsgId, out _ );

							dblLineLat = 0.0;
							dblLineLong = 0.0;
							dblLineAlt = 0.0;
							dblLineHeight = 0.0;
							dblLineSpeed = 0.0;
							dblLineBearing = 0.0;
							dblLineWpDist = 0.0;

							strExtData = "";
							strMsg = "";

							// Only ids 302, 303 and 304 produce a row; entries with any other id
							// are skipped.
							switch( iCurrMsgId )
							{
								case 302:
									// For id 302 the row gets its message, extra data, position,
									// altitude, height, waypoint distance, speed and bearing from
									// this delegate, while the heading column is written as 0.0.
									LogTrackLine( iLogline, true, out _, out strMsg, out _, out strExtData, out _, out _,
																				out _, out _, out _, out dblLineLong, out dblLineLat, out dblLineAlt, out _, out _, out dblLineHeight,
																				out _, out _, out _, out _, out _, out _, out _, out _, out _,
																				out dblLineWpDist, out _, out dblLineSpeed, out dblLineBearing, out _, out _, out _, out _, out _, out _, out _, out _,
																				out _, out _, out _, out _, out _ );
									writeRecord( sw, strMsg, dblLineLong, dblLineLat, dblLineHeight, dblLineAlt, dblLineSpeed, 0.0, dblLineBearing, dblLineWpDist, strExtData );
									break;
								case 303:
								case 304:
									// For ids 303 and 304 only the message, position, altitude and
									// height come from the flags delegate; speed, heading, bearing
									// and distance are 0.0, and the extra data stays empty.
									LogTrackFlags( iLogline, out strMsg, out dblLineLong, out dblLineLat, out dblLineAlt, out _, out _, out _, out _, out _, out dblLineHeight, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _, out _ );
									writeRecord( sw, strMsg, dblLineLong, dblLineLat, dblLineHeight, dblLineAlt, 0.0, 0.0, 0.0, 0.0, strExtData );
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
						// On any exception the writer is disposed, an IOException from that
						// dispose is ignored, the message is shown, and the result stays false.
						if( sw != null )
						{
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


		// Write record
		private void writeRecord( StreamWriter sw, string msg, double long1WGS, double lat1WGS, double height, double alt, double speed, double heading, double bearing, double wpdist, string extData )
		{
			// Column order is message, latitude, longitude, height, height minus altitude, speed,
			// heading, bearing, waypoint distance and extra data. The separator is
			// EmbeddedStrings.GetString(1) and the number format is GetString(4). Latitude is
			// written before longitude even though the parameters take longitude first.
			StringBuilder sbLine = new StringBuilder();
			_ = sbLine.Append( msg );
			_ = sbLine.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sbLine.Append( lat1WGS.ToString( EmbeddedStrings.GetString( 4 ) ) );
			_ = sbLine.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sbLine.Append( long1WGS.ToString( EmbeddedStrings.GetString( 4 ) ) );
			_ = sbLine.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sbLine.Append( height.ToString( EmbeddedStrings.GetString( 4 ) ) );
			_ = sbLine.Append( EmbeddedStrings.GetString( 1 ) );
			// Worked example: a height of 105.0 with an altitude of 100.0 writes 5 in this column.
			double heightDiff = height - alt;
			_ = sbLine.Append( heightDiff.ToString( EmbeddedStrings.GetString( 4 ) ) );
			_ = sbLine.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sbLine.Append( speed.ToString( EmbeddedStrings.GetString( 4 ) ) );
			_ = sbLine.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sbLine.Append( heading.ToString( EmbeddedStrings.GetString( 4 ) ) );
			_ = sbLine.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sbLine.Append( bearing.ToString( EmbeddedStrings.GetString( 4 ) ) );
			_ = sbLine.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sbLine.Append( wpdist.ToString( EmbeddedStrings.GetString( 4 ) ) );
			_ = sbLine.Append( EmbeddedStrings.GetString( 1 ) );
			_ = sbLine.Append( extData );
			sw.WriteLine( sbLine.ToString() );
		}
	}
}
