/*
 * Writes a text track file from measurement data supplied through three delegates. ExportTrack
 * stores the delegates in fields, shows a wait cursor and calls WriteTrack, so WriteTrack relies
 * on that earlier assignment. WriteTrack asks for the measurement count, then the type of each
 * index, and reads details only for type 302. Each record that is not excluded becomes one line
 * holding the name, the timestamp, latitude and longitude as unsigned degree, minute and second
 * values with a hemisphere letter, the altitude, and a horizontal magnitude. Any exception is
 * shown in a message box and makes the export return false.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace Reporting
{
	public sealed class TrackExporter
	{
		/// <summary>
		/// Each ExportTrack call replaces these fields, and they keep their values after it
		/// returns; WriteTrack reads them instead of taking parameters.
		/// </summary>
		private MeasurementCountGetter countGetter;
		private MeasurementStateGetter stateGetter;
		private GnssMeasurementCallback detailReader;

		/// <summary>
		/// All sources start as null, so every export depends on the delegates passed to
		/// ExportTrack.
		/// </summary>
		public TrackExporter()
		{
			countGetter = null;
			stateGetter = null;
			detailReader = null;
		}

		/// <summary>
		/// Returns false without opening the file when any source is null, and true only once
		/// WriteTrack has finished and the writer has been closed.
		/// </summary>
		public bool ExportTrack(String fileName,
			MeasurementCountGetter countSource, MeasurementStateGetter stateSource, GnssMeasurementCallback detailSource)
		{
			bool ok = false;
			this.countGetter = countSource;
			this.stateGetter = stateSource;
			this.detailReader = detailSource;
			if (this.countGetter != null)
			{
				if (this.stateGetter != null && this.detailReader != null)
				{
					// The previous cursor is saved so that the finally block restores it whether
					// the write succeeds or throws.
					Cursor oldCursor = Cursor.Current;
					Cursor.Current = Cursors.WaitCursor;

					StreamWriter writer = null;

					try
					{
						try
						{
							writer = new StreamWriter(fileName);
							WriteTrack(writer);
							if (writer != null)
							{
								writer.Close();
								writer.Dispose();
							}
							// This is set after Close, so an exception while the remaining
							// buffered text is flushed still leaves the result false.
							ok = true;
						}
						catch (Exception ex)
						{
							// False is returned after the message is shown.
							if (writer != null) writer.Dispose();
							MessageBox.Show(ex.Message);
						}
					}
					finally
					{
						Cursor.Current = oldCursor;
					}
				}
			}

			return ok;
		}

		private void WriteTrack(StreamWriter writer)
		{
			bool flag; bool excluded; int count; int measurementType; int measurementState; int intValue1; int intValue2; uint itemId; DateTime timestamp; string name; string text1; string text2; string text3; string text4; double value1; double value2; double value3; double value4; double value5; double value6; double latitude; double longitude; double altitude; double value10; double value11; double value12; double value13; double value14; double value15; double value16; double value17; double value18; double value19; double value20; double vectorX; double vectorY; double value23; double value24; double value25; double value26; double value27; double value28; double value29; double value30; StringBuilder line = new StringBuilder();
			this.countGetter(out count);
			// Indexes run from count minus one down to zero, so lines appear in reverse index
			// order. A count of zero or less writes only the closing blank line.
			for (int index = (count - 1); index >= 0; index--)
			{
				this.stateGetter(index, out measurementType, out measurementState);
				if (measurementType == 302)
				{
					this.detailReader(index, true, out itemId, out name, out text1, out text2, out text3, out text4, out value1, out value2, out value3, out value4, out value5, out value6, out latitude, out longitude, out altitude, out value10, out value11, out value12, out value13, out value14, out value15, out value16, out value17, out value18, out value19, out value20, out vectorX, out vectorY, out value23, out value24, out value25, out value26, out value27, out value28, out value29, out value30, out intValue1, out intValue2, out flag, out excluded, out timestamp);
					if (!excluded)
					{
						// Resetting the length lets one builder be reused for every record.
						line.Length = 0;
						line.Append(name).Append(EmbeddedStrings.GetString(1)).Append(EmbeddedStrings.GetString(19092)).Append(EmbeddedStrings.GetString(1)).Append(timestamp.ToString(EmbeddedStrings.GetString(19109))).Append(EmbeddedStrings.GetString(15)).Append(timestamp.ToString(EmbeddedStrings.GetString(5897))).Append(EmbeddedStrings.GetString(1));
						double degrees;
						double minutes;
						double seconds;
						// Magnitudes are printed with Math.Abs and the sign is carried by the
						// hemisphere letter. Minutes are zero-padded to two characters and the
						// formatted seconds to eight, so seven minutes prints as 07.
						AngleFormatter.SplitAngle(latitude, 5, out degrees, out minutes, out seconds);
						line.Append(EmbeddedStrings.GetString(3093)).Append(Math.Abs(degrees).ToString(EmbeddedStrings.GetString(4783))).Append(EmbeddedStrings.GetString(19126)).Append(Math.Abs(minutes).ToString(EmbeddedStrings.GetString(4783)).PadLeft(2, '0')).Append(EmbeddedStrings.GetString(19131)).Append(Math.Abs(seconds).ToString(EmbeddedStrings.GetString(4753)).PadLeft(8, '0')).Append(EmbeddedStrings.GetString(3093)).Append(EmbeddedStrings.GetString(3093)).Append(EmbeddedStrings.GetString(15));
						// The hemisphere letter follows the sign of the angle itself, as the
						// degrees of a latitude under one degree are zero; zero itself counts as north and east.
						if (latitude >= 0)
						{
							line.Append(EmbeddedStrings.GetString(19136));
						}
						else
						{
							line.Append(EmbeddedStrings.GetString(19139));
						}
						line.Append(EmbeddedStrings.GetString(3093)).Append(EmbeddedStrings.GetString(1));
						AngleFormatter.SplitAngle(longitude, 5, out degrees, out minutes, out seconds);
						line.Append(EmbeddedStrings.GetString(3093)).Append(Math.Abs(degrees).ToString(EmbeddedStrings.GetString(4783))).Append(EmbeddedStrings.GetString(19126)).Append(Math.Abs(minutes).ToString(EmbeddedStrings.GetString(4783)).PadLeft(2, '0')).Append(EmbeddedStrings.GetString(19131)).Append(Math.Abs(seconds).ToString(EmbeddedStrings.GetString(4753)).PadLeft(8, '0')).Append(EmbeddedStrings.GetString(3093)).Append(EmbeddedStrings.GetString(3093)).Append(EmbeddedStrings.GetString(15));
						if (longitude >= 0)
						{
							line.Append(EmbeddedStrings.GetString(13853));
						}
						else
						{
							line.Append(EmbeddedStrings.GetString(19142));
						}
						// The last value is the length of the two-component vector. For example,
						// vectorX 3 and vectorY 4 give the square root of 9 plus 16, which is 5.
						line.Append(EmbeddedStrings.GetString(3093)).Append(EmbeddedStrings.GetString(1)).Append(altitude.ToString(EmbeddedStrings.GetString(18))).Append(EmbeddedStrings.GetString(1)).Append(EmbeddedStrings.GetString(19145)).Append(Math.Sqrt(vectorX * vectorX + vectorY * vectorY).ToString(EmbeddedStrings.GetString(18)));
						writer.WriteLine(line.ToString());
					}
				}
			}
			// A blank line always ends the output, even when no record was written.
			writer.WriteLine();
		}
	}
}
