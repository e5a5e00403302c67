using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Import;

namespace Examples
{
	/// <summary>
	/// Import (run under Xvfb).
	///   dialog FOLDER [SECONDS]    opens the import dialog on FOLDER, prints its parts and closes it after SECONDS (default 3)
	///   sketch ELEMENT...          draws a template and its mirror (direction -1) and prints each drawing call;
	///                              ELEMENT is line:X,Y  arc:X,GRADE  or marker:LEFT,RIGHT
	///   sample FILE                reads a sample file (74-character records) and prints each call it makes
	/// </summary>
	public static class Import
	{
		public static void Run(string[] args)
		{
			if (args[0] == "dialog")
			{
				Dialog(args[1], args.Length > 2 ? int.Parse(args[2]) : 3);
			}
			else if (args[0] == "sketch")
			{
				AlignmentPlotter template = new AlignmentPlotter { Title = "example" };
				foreach (string element in args.Skip(1))
				{
					string[] parts = element.Split(':');
					float[] values = parts[1].Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
					ElementKind kind = (ElementKind)Enum.Parse(typeof(ElementKind), parts[0], true);
					AlignmentElement e = new AlignmentElement { Kind = kind, Text = element };
					if (kind == ElementKind.Line) { e.X = values[0]; e.Y = values[1]; }
					else if (kind == ElementKind.Arc) { e.X = values[0]; e.Grade = values[1]; }
					else { e.LeftOffset = values[0]; e.RightOffset = values[1]; }
					template.Elements.Add(e);
				}
				foreach (int direction in new[] { 1, -1 })
				{
					Console.WriteLine("direction " + direction);
					template.Draw(new ConsoleSurface(), template.Elements.FirstOrDefault(), direction);
				}
			}
			else if (args[0] == "sample")
			{
				try
				{
					new SampleFileImporter(args[1]).Import(AlignmentId, Deviation, Vertices);
				}
				catch (TypeInitializationException e)
				{
					Console.WriteLine("stopped: " + e.Message);
				}
			}
		}

		static uint AlignmentId(string name, double station)
		{
			Console.WriteLine("alignment " + name + " from station " + station);
			return 1;
		}

		static void Deviation(uint alignment, ReadOptions start, double x, double y, double azimuth, double length, double startRadius, double endRadius, double parameter, out double deviation)
		{
			Console.WriteLine("element of alignment " + alignment + ": start station " + (start.IsSet ? start.Value.ToString() : "-") + ", x " + x + ", y " + y
				+ ", azimuth " + azimuth.ToString("F6") + ", length " + length + ", radius " + startRadius + " to " + endRadius + ", parameter " + parameter);
			deviation = 0;
		}

		static void Vertices(uint alignment, List<TrackEntry> rows, bool parabola)
		{
			Console.WriteLine(rows.Count + " rows for alignment " + alignment);
		}

		static void Dialog(string folder, int seconds)
		{
			ImportDialog dialog = new ImportDialog(folder, false, AlignmentId, Deviation, null, (a, s, d) => "station " + s, (p, n) => n,
				(s, x, y, code, save) => Console.WriteLine("section point " + x + " " + y), Vertices, s => Console.WriteLine("section " + s + " done"),
				id => Enumerable.Range(0, 16).Select(i => "[" + id + "." + i + "]").ToArray(), ImportDialog.ImportMode.Primary);
			Timer timer = new Timer { Interval = seconds * 1000 };
			timer.Tick += delegate { timer.Stop(); Print(dialog, ""); dialog.Close(); };
			timer.Start();
			Console.WriteLine("dialog closed: " + dialog.ShowDialog());
		}

		static void Print(Control control, string indent)
		{
			Console.WriteLine(indent + control.GetType().Name + " " + control.Bounds + (control.Text != "" ? " \"" + control.Text + "\"" : "") + (control.Visible ? "" : " hidden"));
			foreach (Control child in control.Controls)
				Print(child, indent + "  ");
		}

		/// <summary>Prints each drawing call of a template sketch.</summary>
		sealed class ConsoleSurface : DrawingSurface
		{
			public override void DrawLine(double x1, double y1, double z1, double x2, double y2, double z2, short color, int layer, short width, float patternScale, LineStyle style)
			{
				Console.WriteLine("  line (" + x1 + ", " + y1 + ") to (" + x2 + ", " + y2 + ") colour " + color + " width " + width + " " + style);
			}

			public override void AddVertex(double x, double y, double z)
			{
				Console.WriteLine("  vertex (" + x + ", " + y + ")");
			}

			public override void DrawText(string text, double x, double y, double z, int size, bool selected, bool centered, LineStyle style)
			{
				Console.WriteLine("  text \"" + text + "\" at (" + x + ", " + y + ")" + (selected ? " selected" : ""));
			}

			public override double PixelsToUnits(int pixels)
			{
				return pixels / 10.0;
			}

			public override void DrawPoint(double x, double y, double z, string name, string code, ReadOptions height, short symbol, short color, short layer, short size, LineStyle style, TextMode label, bool selected, ref short id)
			{
				Console.WriteLine("  point (" + x + ", " + y + ") " + label);
			}
		}
	}
}
