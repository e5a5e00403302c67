/*
 * Gives an interpolated geoid height for a geographic position. It converts the radian inputs to
 * degrees before the lookup and releases its grid reader on Dispose.
 */
using System;

namespace Geodesy
{
    public sealed class GeoidHeightLookup : IDisposable
    {
		private const string GeoidGridFileName = "EGG97_QGRJ.GRD";

		private GeoidGridReader gridReader;

		private bool disposed;

		public GeoidHeightLookup()
        {
			this.gridReader = new GeoidGridReader(EmbeddedStrings.ReadPrefixedString(357), false);
		}

		public void Dispose()
		{
			this.Dispose3(true);
			GC.SuppressFinalize(this);
		}

		protected void Dispose3(bool disposing)
		{
			if (!this.disposed && disposing && this.gridReader != null)
			{
				this.gridReader.Dispose();
				this.gridReader = null;
			}
			this.disposed = true;
		}

		~GeoidHeightLookup()
		{
			this.Dispose3(false);
		}

		public bool TryGetGeoidHeight(double latitude, double longitude, out double height)
		{
			// Inputs are taken in radians; for example π/4 becomes 45 before Interpolate, which
			// returns 0 on success.
			latitude = latitude * 180 / Math.PI;
			longitude = longitude * 180 / Math.PI;
			bool result;
			if (this.gridReader.Interpolate(latitude, longitude) == 0)
			{
				height = this.gridReader.GetHeight();
				result = true;
			}
			else
			{
				height = 0;
				result = false;
			}
			return result;
		}
    }
}
