using System;
using System.Globalization;
using Geodesy;

namespace Examples
{
	/// <summary>
	/// 010_Geodesy: projects LAT LON (degrees) to easting/northing with the oblique Mercator of
	/// LambertConformalTransform and back, then, if a grid file is given, reads the geoid height there.
	/// </summary>
	public static class Geodesy
	{
		public static int Run(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: Examples.exe geodesy LAT LON [GEOID-GRID-FILE]");
				return 2;
			}
			CultureInfo invariant = CultureInfo.InvariantCulture;
			double latitude = double.Parse(args[0], invariant), longitude = double.Parse(args[1], invariant);
			ProjectionBase projection = new LambertConformalTransform();
			projection.TryForward(latitude * Math.PI / 180, longitude * Math.PI / 180, 0, out double easting, out double northing, out _);
			projection.TryInverse(easting, northing, 0, out double lat2, out double lon2, out _);
			Console.WriteLine(string.Format(invariant, "E {0:F3} N {1:F3}", easting, northing));
			Console.WriteLine(string.Format(invariant, "back: {0:F9} {1:F9}", lat2 * 180 / Math.PI, lon2 * 180 / Math.PI));
			if (args.Length > 2)
			{
				using (GeoidGridReader grid = new GeoidGridReader(args[2], false))
				{
					int status = grid.Interpolate(latitude, longitude);
					Console.WriteLine(status == 0 ? string.Format(invariant, "geoid height {0:F3} m", grid.GetHeight()) : "no geoid height here (status " + status + ")");
				}
			}
			return 0;
		}
	}
}
