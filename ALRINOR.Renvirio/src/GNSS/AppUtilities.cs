using System;
using System.Windows.Forms;
using ALRINOR.Renvirio.CoordinateSystem;
using log4net;

namespace ALRINOR.Renvirio.GNSS
{
	/// <summary>
	/// Helpers shared by the engine, its connections and its controls.
	/// </summary>
	internal static class AppUtilities
	{
		/// <summary>
		/// Logs an exception with its stack trace as an error.
		/// </summary>
		public static void LogError(ILog log, Exception ex)
		{
			log.Error("Exception: " + ex.Message + " Stack: " + ex.StackTrace);
		}

		/// <summary>
		/// True when the system font is larger than the 96 dpi default.
		/// </summary>
		public static bool IsSystemSetToBigFont
		{
			get
			{
				using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
					return g.DpiY > 96;
			}
		}

		/// <summary>
		/// Makes the receiver use the geoid model in the given file, unless it already does.
		/// </summary>
		public static void SetGeoidModelOnDevice(ICoordinateSystemSupport device, string strGeoidModel)
		{
			if (device.GeoidModel != strGeoidModel)
				device.GeoidModel = strGeoidModel;
		}
	}
}
