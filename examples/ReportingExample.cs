using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using Reporting;

namespace Examples
{
	/// <summary>
	/// Reporting (run under Xvfb: the jobs set the wait cursor and show their errors in message
	/// boxes, which this example closes and prints).
	///   shapes FILE.shp                 prints each point and each line or area part the shapefile load reports
	///   topcon RECORDS RAWFILE UNIT     writes RAWFILE's SM.TXT and IN.TXT (UNIT: sxgrad, sxgon200, Degrees…)
	///   exports RECORDS FOLDER          runs every other job on the records and prints how each ends
	/// RECORDS has one record a line, fields split by ';':
	///   302;name;x;y;z;hrms;code                                          a GNSS measurement
	///   306;station;target;setup;ha;va;sd;target height;instrument height;station value;flags   an observation
	/// </summary>
	public static class Reporting
	{
		static string[][] records;

		public static void Run(string[] args)
		{
			if (args[0] == "shapes")
			{
				new ShapeFileLoader(args[1]).ReadShapes(
					(name, code, desc, x, y, z, lat, lon, h) => Console.WriteLine("point " + x + " " + y + " " + z),
					(xs, ys, closed) => Console.WriteLine((closed ? "area " : "line ") + string.Join(", ", xs.Cast<double>().Select((x, i) => x + " " + ys[i]))),
					(xs, ys, zs, closed) => Console.WriteLine((closed ? "area " : "line ") + string.Join(", ", xs.Cast<double>().Select((x, i) => x + " " + ys[i] + " " + zs[i]))));
				return;
			}
			records = File.ReadAllLines(args[1]).Where(line => line.Trim() != "").Select(line => line.Split(';')).ToArray();
			MeasurementCountGetter count = (out int n) => n = records.Length;
			MeasurementStateGetter state = (int i, out int kind, out int flags) => { kind = int.Parse(records[i][0]); flags = kind == 306 && records[i].Length > 10 ? int.Parse(records[i][10]) : 0; };
			if (args[0] == "topcon")
			{
				Console.WriteLine(ShowStop(() => new SurveyReportExporter(args[2]).Export(Path.GetFileNameWithoutExtension(args[2]), count, state, Gnss, Observation, (AngleUnit)Enum.Parse(typeof(AngleUnit), args[3]))));
				return;
			}
			string folder = args[2];
			PointCountGetter points = (out int n) => n = 1;
			ScaleGetter rows = (out double scale) => { scale = 1; return 1; };
			var jobs = new Dictionary<string, Func<string, object>>
			{
				["LandXML points import"] = p => { new LandXmlFile(args[1]).ReadPoints(Empty<PointWriteCallback>(), Empty<PointWriteCallback>()); return null; },
				["LandXML codes import"] = p => { new LandXmlFile(args[1]).ReadLabels(Empty<CodeStyleCallback>()); return null; },
				["LandXML surfaces import"] = p => { new LandXmlFile(args[1]).ReadTraverses(Empty<SurfaceIdResolver>(), Empty<TriangleCallback>(), Empty<SurfaceSelectCallback>(), Empty<ValueCallback>()); return null; },
				["LandXML alignments import"] = p => { new LandXmlFile(args[1]).Load(Empty<AlignmentIdResolver>(), Empty<AlignmentTypeCallback>(), Empty<StationDeviationCallback>(), Empty<AlignmentElementCallback>(), Empty<StationLabelProvider>(),
					Empty<CrossSectionValueGetter>(), Empty<SurfacePointCallback>(), Empty<SurfaceCallback>(), Empty<AlignmentVertexCallback>(), Empty<AlignmentNamesCallback>(), Empty<ValueCallback>()); return null; },
				["LandXML export"] = p => new LandXmlFile(p).SaveFile("", "", "", points, Empty<DatumCountGetter>(), Empty<PointDetailedCallback>(), Empty<PointRecordCallback>(), count, state, Gnss, Observation, null, null, () => 0, Empty<VertexGroupCallback>()),
				["GML parcels"] = p => new ParcelGmlExporter(p).TryExport(() => 1, Empty<ParcelGetter>()),
				["KML"] = p => new ReportWriter(p).SaveReport(count, state, Observation, points, Empty<PointDetailedCallback>(), true, AngleUnit.Degrees),
				["track"] = p => new TrackExporter().ExportTrack(p, count, state, Gnss),
				["log"] = p => new LogExporter(p).Export(count, state, Gnss, Empty<PointDetailsGetter>()),
				["track report"] = p => new ReportExporter3(p, "header").Export(count, state, Gnss, Empty<GpsModelCallback>(), Empty<PointDetailsGetter>(), "track", "1", "model"),
				["job records"] = p => new ReportExporter6(p).Export(count, state, Gnss, Observation, Empty<PointDetailsGetter>()),
				["FLT measurements"] = p => new ReportExporter(p).Export(points, Empty<PointDetailedCallback>(), Empty<DatumCountGetter>(), Empty<PointRecordCallback>(), count, state, Observation, Empty<MeasurementAnglesGetter>(), Empty<FileNameResolver>()),
				["FLT rows"] = p => new TextExporter(p).Export(rows, Empty<PointRecordProvider>()),
				["point list"] = p => new PointListExporter(p).ExportPointList(rows, Empty<PointRecordProvider>()),
				["fixed-width points"] = p => new ReportExporter2(p, "source").Export(count, state, Observation, points, Empty<PointDetailedCallback>(), true),
				["event report"] = p => new ReportExporter4(p, "info").ExportReport(count, state, Observation, points, Empty<PointDetailedCallback>()),
				["GNSS text report"] = p => new ReportWriter2(p, AngleUnit.Degrees).WriteReport(count, state, Gnss),
				["item report"] = p => new ReportWriter2(p, AngleUnit.Degrees).WriteItemReport(count, state, Observation, Empty<DatumCountGetter>(), Empty<PointRecordCallback>()),
				["full text report"] = p => new ReportTextExporter(p).Export("source", DateTime.Now, true, AngleUnit.Degrees, points, Empty<PointDetailedCallback>(), Empty<DatumCountGetter>(), Empty<PointRecordCallback>(),
					count, state, Observation, Gnss, Empty<FileNameResolver>(), Empty<MeasurementNoteGetter>(), Empty<IdValueProvider>(), Empty<MeasurementRecordCallback>(), Empty<PointLineInfoGetter>()),
				["observations"] = p => new ObservationExporter(p).ExportObservations(count, state, Observation, AngleUnit.Degrees),
				["station polylines"] = p => new YdeWriter(p).Export(count, state, Observation),
				["NetCad YDE"] = p => new YdeExporter(p, ExportFormat.Default, AngleUnit.Degrees, DecimalFormat.Default).Export(count, state, Observation),
				["GNSS spreadsheet"] = p => new ReportPrinter(p, true, "X", "Y", "Z"),
				["GNSS spreadsheet variant"] = p => new ReportExporter5(p, true, "X", "Y", "Z"),
				["spreadsheet XML"] = p => Sheet(p, MeasurementStatus.Unknown),
				["spreadsheet delimited"] = p => Sheet(p, MeasurementStatus.Primary),
				["spreadsheet fixed width"] = p => Sheet(p, MeasurementStatus.Secondary),
			};
			foreach (var job in jobs)
			{
				string path = Path.Combine(folder, job.Key.Replace(' ', '_') + ".txt");
				Console.WriteLine(job.Key + ": " + ShowStop(() => job.Value(path)) + (File.Exists(path) ? ", " + new FileInfo(path).Length + " bytes in " + path : ""));
			}
		}

		static object Sheet(string path, MeasurementStatus format)
		{
			var sheet = new ReportDocument2(path, "sheet");
			sheet.AddRow();
			sheet.AddCell(ValueKind.String, "text", sheet.AddColumn(global::Reporting.HorizontalAlignment.Left, TextAlignment.Center), 10);
			sheet.Export(format);
			return File.Exists(path) && File.ReadAllText(path) != "" ? "cells written" : "no cell written";
		}

		/// <summary>Runs the job, closing each message box it shows; returns its result, its error or the boxes' texts.</summary>
		static string ShowStop(Func<object> job)
		{
			var shown = new List<string>();
			using (var timer = new Timer { Interval = 100 })
			{
				timer.Tick += (s, e) =>
				{
					foreach (Form form in Application.OpenForms)
					{
						FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						shown.Add(text == null ? form.Text : (string)text.GetValue(form));
						form.Close();
						break;
					}
				};
				timer.Start();
				try
				{
					object result = job();
					return shown.Count > 0 ? "stopped, shown: " + string.Join(" | ", shown) : "returned " + result;
				}
				catch (Exception e)
				{
					while (e.InnerException != null && !(e is TypeInitializationException && e.Message.Contains("EmbeddedStrings"))) e = e.InnerException;
					return "stopped: " + e.Message;
				}
			}
		}

		/// <summary>A source of the given type whose every out value is "" or zero.</summary>
		static T Empty<T>() where T : class
		{
			MethodInfo invoke = typeof(T).GetMethod("Invoke");
			var parameters = Array.ConvertAll(invoke.GetParameters(), p => Expression.Parameter(p.ParameterType, p.Name));
			var body = parameters.Where(p => p.IsByRef).Select(p => (Expression)Expression.Assign(p, p.Type == typeof(string) ? (Expression)Expression.Constant("") : Expression.Default(p.Type))).ToList();
			body.Add(Expression.Default(invoke.ReturnType));
			return Expression.Lambda<T>(Expression.Block(body), parameters).Compile();
		}

		static string Field(int i, int field) => records[i].Length > field ? records[i][field] : "";

		static double Number(int i, int field) => double.Parse(Field(i, field) == "" ? "0" : Field(i, field), System.Globalization.CultureInfo.InvariantCulture);

		static void Gnss(int i, bool onGround, out uint id, out string name, out string nameRef, out string code, out string desc, out string station,
			out double xStation, out double yStation, out double zStation, out double x, out double y, out double z, out double lat, out double lon, out double h,
			out double ecefX, out double ecefY, out double ecefZ, out double latRef, out double lonRef, out double hRef, out double ecefXRef, out double ecefYRef, out double ecefZRef,
			out double ih, out double ihRef, out double hrms, out double vrms, out double pdop, out double gdop, out double qxx, out double qxy, out double qxz, out double qyy,
			out double qyz, out double qzz, out int sats, out int satsGlonass, out bool error, out bool deleted, out DateTime time)
		{
			id = (uint)i; name = Field(i, 1); code = Field(i, 6); nameRef = desc = station = "";
			x = Number(i, 2); y = Number(i, 3); z = Number(i, 4); hrms = Number(i, 5);
			xStation = yStation = zStation = lat = lon = h = ecefX = ecefY = ecefZ = latRef = lonRef = hRef = ecefXRef = ecefYRef = ecefZRef = 0;
			ih = ihRef = vrms = pdop = gdop = qxx = qxy = qxz = qyy = qyz = qzz = 0;
			sats = satsGlonass = 0; error = deleted = false; time = DateTime.Now;
		}

		static void Observation(int i, bool adjust, out uint pointId, out uint stationId, out string station, out string target, out string setup, out string desc,
			out double ha, out double va, out double sd, out double hp, out double ih, out double stationValue, out bool error, out bool deleted, out DateTime time,
			out Point3D stationPos, out Point3D point, out string targetType, out double ppm, out double offsetDistance, out double offsetVertical, out double offsetOffset, out int mode)
		{
			pointId = stationId = (uint)i; station = Field(i, 1); target = Field(i, 2); setup = Field(i, 3); desc = targetType = "";
			ha = Number(i, 4); va = Number(i, 5); sd = Number(i, 6); hp = Number(i, 7); ih = Number(i, 8); stationValue = Number(i, 9);
			ppm = offsetDistance = offsetVertical = offsetOffset = 0; error = deleted = false; time = DateTime.Now;
			stationPos = point = default(Point3D); mode = 0;
		}
	}
}
