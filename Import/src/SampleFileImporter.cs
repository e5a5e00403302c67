/*
 * Imports a pair of fixed-width text files by feeding their records to three plotting delegates
 * supplied by the caller. Import stores the delegates, runs LoadRoads on the contents file, and
 * then runs LoadPoints only if that first pass finished without an exception. LoadPoints reads a
 * sibling file with the same name and another extension. LoadRoads walks consecutive records, asks
 * the first delegate for a road id and sends each segment to the second delegate. LoadPoints
 * builds a list of entries and hands it under that id to the third delegate in one call.
 * Exceptions while reading are shown in a message box rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Import
{
	public sealed class SampleFileImporter
	{

		/// <summary>
		/// Both loaders reread this path, and LoadPoints derives the second file's path from it.
		/// </summary>
		private string Contents_File_Path;
		private GetAlignmentId Point_Plot;
		private DeviationCalculator Segment_Plot;
		private VertexListHandler Sign_Plot;

		public SampleFileImporter(string Path)
		{

			this.Contents_File_Path = Path;
			// The delegates stay null until Import sets them, so the loaders can only run from
			// Import.
			this.Point_Plot = null;
			this.Segment_Plot = null;
			this.Sign_Plot = null;
		}

		public void Import(GetAlignmentId Point_Plot, DeviationCalculator Segment_Plot, VertexListHandler Sign_Plot)
		{

			// A missing contents file makes Import do nothing: no cursor change and no callbacks.
			if (File.Exists(this.Contents_File_Path))
			{

				Cursor Previous_Cursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;

				this.Point_Plot = Point_Plot;
				this.Segment_Plot = Segment_Plot;
				this.Sign_Plot = Sign_Plot;

				uint LastRoadID;
				// LoadRoads returns false when it caught an exception, so points are only loaded
				// after every road record was read; LastRoadID stays 0 if the file held fewer than
				// two usable records.
				if (this.LoadRoads(out LastRoadID))
				{

					bool Loaded = this.LoadPoints(LastRoadID);
				}

				// Restored here even when a loader's error handler already switched to the default
				// cursor.
				Cursor.Current = Previous_Cursor;

			}
		}

		private bool LoadRoads(out uint LastRoadID)
		{

			bool Loaded = false;
			LastRoadID = 0;

			if (File.Exists(this.Contents_File_Path))
			{

				double X, Y, Azimuth, Display_01, Display_02, Distance;
				double Dx, Dy, Quadrant_Original, Quadrant_Destination, Bearing, Arch;
				double Azimuth_Anterior = 0.0d;
				double Display_Anterior = 0.0d;
				double Y_Anterior = 0.0d;
				double X_Anterior = 0.0d;
				double Acumulador_Azimuth = 0.0d;
				int I = 0;

				StreamReader Reader = null;

				try
				{

					string Nombre_Archivo_Origen = Path.GetFileNameWithoutExtension(this.Contents_File_Path);
					Reader = new StreamReader(Contents_File_Path);

					String Line_string = Reader.ReadLine();

					string str_X;
					string str_Y;
					string str_Display_01;
					string str_Display_02;
					string str_Azimuth;
					string str_Distance;

					while (Line_string != null)
					{

						// Only lines of exactly 74 characters count as records; any other line is
						// skipped without advancing I, and the fixed substrings below can never
						// run past the end.
						if (Line_string.Length == 74)
						{

							I++;
							// Fixed columns: X at 0–7, Y at 16–23, then 24–31, 32–45, 46–59 and
							// 60–73; characters 8–15 are not read.
							str_X = Line_string.Substring(0, 8);
							str_Y = Line_string.Substring(16, 8);
							str_Display_01 = Line_string.Substring(24, 8);
							str_Display_02 = Line_string.Substring(32, 14);
							str_Azimuth = Line_string.Substring(46, 14);
							str_Distance = Line_string.Substring(60, 14);

							X = Shared.ToDouble(str_X);
							Y = Shared.ToDouble(str_Y);
							Display_01 = Shared.ToDouble(str_Display_01);
							Azimuth = Shared.ToDouble(str_Azimuth);
							Display_02 = Shared.ToDouble(str_Display_02);
							Distance = Shared.ToDouble(str_Distance);

							// The first record only seeds the previous-record values; every later
							// record forms a segment from the previous record to itself.
							if (I > 1)
							{

								// The id is requested when the first segment forms, with the
								// file's base name and that segment's start X, and reused while it
								// is nonzero.
								if (LastRoadID == 0)
								{

									LastRoadID = this.Point_Plot.Invoke(Nombre_Archivo_Origen, X_Anterior);
								}

								MathUtil.EndSegments(Azimuth_Anterior, Display_Anterior, Azimuth, Display_02, out Dx, out Dy, out Quadrant_Original, out Quadrant_Destination, out Bearing);

								// A previous Y within 0.0001 of zero restarts the running azimuth
								// from the direction of this segment's Dx and Dy; otherwise the
								// total carried from earlier segments continues.
								if (Math.Abs(Y_Anterior) < 0.0001)
								{

									Acumulador_Azimuth = MathUtil.Azimuth_Original_Route(Dx, Dy);
								}

								// The value passed on is the X advance between records, e.g.
								// previous X 100 and current X 150 give 50.
								Bearing = X - X_Anterior;
								this.Segment_Plot.Invoke(LastRoadID, new ReadOptions(X_Anterior, true), Azimuth_Anterior, Display_Anterior, Acumulador_Azimuth, Bearing, Y_Anterior, Y_Anterior, 0.0d, out Arch);
								// The delegate's out value is added so the next segment starts
								// from the azimuth at which this one ended.
								Acumulador_Azimuth += Arch;
							}
							// Display_02, not Display_01, becomes the previous display value for
							// the next segment.
							Azimuth_Anterior = Azimuth;
							Display_Anterior = Display_02;
							Y_Anterior = Y;
							X_Anterior = X;
						}
						Line_string = Reader.ReadLine();
					}
					// Reached only after the last line was read; an exception skips it, so false
					// goes back to Import.
					Loaded = true;
				}
				catch (Exception e)
				{

					Cursor.Current = Cursors.Default;
					Notifier.MessageBox(StringTable.GetString(60) + Shared.LINE_BREAK + e.Message);
				}
				finally
				{

					// Reader is still null when opening the file threw, so only a reader that was
					// created gets closed.
					if (Reader != null)
					{

						Reader.Close();
						Reader.Dispose();
					}
				}
			}

			return Loaded;
		}

		private bool LoadPoints(uint LastRoadID)
		{

			bool Loaded = false;

			// Same directory and base name as the contents file, with the extension swapped.
			string Points_File_Path = Path.ChangeExtension(this.Contents_File_Path, StringTable.GetString(1069));
			double X, Y, Azimuth, Acumulador_Azimuth;
			string str_X;
			string str_Y;
			string str_Azimuth;

			double Last_Azimuth_Point;

			int I;
			List<TrackEntry> Sign_List;

			TrackEntry Point = new TrackEntry();

			if (File.Exists(Points_File_Path))
			{

				Last_Azimuth_Point = 0.0d;
				I = 0;

				Sign_List = new List<TrackEntry>();

				StreamReader Reader_Vert = null;

				try
				{

					Reader_Vert = new StreamReader(Points_File_Path);

					String Line_string = Reader_Vert.ReadLine();

					while (Line_string != null)
					{

						// Uses the same 74-character filter as LoadRoads, but reads only X, Y and
						// the last column (60–73). The last column becomes the entry's Text value.
						if (Line_string.Length == 74)
						{

							I++;
							str_X = Line_string.Substring(0, 8);
							str_Y = Line_string.Substring(16, 8);
							str_Azimuth = Line_string.Substring(60, 14);

							X = Shared.ToDouble(str_X);
							Y = Shared.ToDouble(str_Y);
							Azimuth = Shared.ToDouble(str_Azimuth);

							if (Sign_List.Count > 0)
							{

								// A previous entry flagged as a point is taken off the list and
								// centred between its X and this record's X. Its Distance is set
								// to the gap, and it is appended again. For example, previous X
								// 100 and current X 140 give Point 120 and Distance 40.
								if (Sign_List[Sign_List.Count - 1].Complementary.Is_Point)
								{

									Point = Sign_List[Sign_List.Count - 1];
									Sign_List.RemoveAt(Sign_List.Count - 1);
									Acumulador_Azimuth = X - Last_Azimuth_Point;
									Point.Point = Point.Point + Acumulador_Azimuth / 2.0d;
									Point.Complementary.Distance = Acumulador_Azimuth;
									Sign_List.Add(Point);
								}

							}

							Point.Point = X;
							Point.Text = Azimuth;

							// A Y within 0.0001 of zero marks a plain entry; any other Y flags a
							// point whose span the next record fills in, so a point on the final
							// record keeps Distance 0.
							if (Math.Abs(Y) < 0.0001d)
							{

								Point.Complementary.Distance = 0.0d;
								Point.Complementary.Is_Point = false;

							}
							else
							{

								Point.Complementary.Distance = 0.0d;
								Point.Complementary.Is_Point = true;
							}

							Sign_List.Add(Point);

							Last_Azimuth_Point = X;

						}

						Line_string = Reader_Vert.ReadLine();
					}

					// The list goes to the delegate once, after the whole file is read; an
					// exception before this sends nothing.
					this.Sign_Plot.Invoke(LastRoadID, Sign_List, true);
					Loaded = true;
				}
				catch (Exception e)
				{

					Cursor.Current = Cursors.Default;
					Notifier.MessageBox(StringTable.GetString(60) + Shared.LINE_BREAK + e.Message);
				}
				finally
				{

					if (Reader_Vert != null)
					{

						Reader_Vert.Close();
						Reader_Vert.Dispose();
					}
				}
			}

			return Loaded;
		}
	}
}
