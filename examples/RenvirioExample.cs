using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ALRINOR.Renvirio;
using ALRINOR.Renvirio.GNSS;
using ALRINOR.Renvirio.GNSS.Devices;
using ALRINOR.Renvirio.GNSS.Realtime;

namespace Examples
{
	/// <summary>
	/// 009_ALRINORRenvirio: starts the GNSS engine (settings under the application-data folder), lists
	/// and saves the realtime profiles, then measures a point on the simulated receiver.
	/// Arguments: [solution type, e.g. DifferentialRTK_Fixed] [seconds of occupation].
	/// With "statusbar" first, it shows the engine's status bar instead (see ShowStatusBar).
	/// </summary>
	public static class Renvirio
	{
		public static void Run(string[] args)
		{
			if (args.Length > 0 && args[0] == "statusbar")
			{
				ShowStatusBar(args);
				return;
			}
			GNSSSolutionType solution = args.Length > 0 ? (GNSSSolutionType)Enum.Parse(typeof(GNSSSolutionType), args[0]) : GNSSSolutionType.DifferentialRTK_Fixed;
			int seconds = args.Length > 1 ? int.Parse(args[1]) : 5;

			// No licence is handed in (the host program's licence check is not part of this library), so
			// the engine runs behind its licence check: the measurement is refused.
			try
			{
				GNSSMeasurementEngine.Startup(IntPtr.Zero, 0);
			}
			catch (Exception e)
			{
				Console.WriteLine("engine refused to start: " + e.Message);
				return;
			}
			try
			{
				RealtimeProfileManager profiles = GNSSMeasurementEngine.ProfileManager;
				bool hasCaster = false;
				for (int i = 0; i < profiles.Count; i++)
					hasCaster |= profiles[i].Name == "Caster";
				if (!hasCaster)
				{
					IRealtimeProfile caster = profiles.CreateProfile();
					caster.Name = "Caster";
					caster.Active = true;
					caster.Device = new RealtimeDevice { SourceConnection = new InternetConnectionActive { MountpointID = "VRS", Server = new RealtimeDataServer() } };
					caster.Save();
					profiles.InsertProfile(profiles.Count, caster);
				}
				for (int i = 0; i < profiles.Count; i++)
					Console.WriteLine("profile {0}: {1} ({2}){3}", i, profiles[i].Name, profiles[i].Type, profiles[i] == profiles.CurrentProfile ? ", current" : "");

				SimulatedGNSSReceiver receiver = (SimulatedGNSSReceiver)GNSSMeasurementEngine.Device;
				receiver.SolutionType = solution;
				receiver.Connect();
				GNSSMeasurementEngine.StartPointOccupation();
				Thread.Sleep(seconds * 1000 + 500);
				IGNSSPosition pos;
				IGNSSObservation obs;
				GNSSMeasurementEngine.StopPointOccupation(1, "P1", out pos, out obs);
				Console.WriteLine("point P1: {0:F8} {1:F8} {2:F3} m, {3} from {4} of {5} epochs",
					pos.Latitude, pos.Longitude, pos.Height, pos.SolutionType, pos.NumberOfEpochs, obs.Epochs.Count);
			}
			finally
			{
				GNSSMeasurementEngine.Shutdown();
			}
		}
	
		/// <summary>
		/// Shows the engine's status bar for a few seconds, its controls fed by the simulated receiver
		/// (connected, with the given solution type) and an SBAS profile made current; no licensed
		/// engine call is made. Arguments: statusbar [solution type] [seconds].
		/// </summary>
		static void ShowStatusBar(string[] args)
		{
			GNSSSolutionType solution = args.Length > 1 ? (GNSSSolutionType)Enum.Parse(typeof(GNSSSolutionType), args[1]) : GNSSSolutionType.DifferentialRTK_Fixed;
			int seconds = args.Length > 2 ? int.Parse(args[2]) : 3;
			SimulatedGNSSReceiver receiver = (SimulatedGNSSReceiver)GNSSMeasurementEngine.Device;
			receiver.SolutionType = solution;
			receiver.Connect();
			IRealtimeProfile sbas = GNSSMeasurementEngine.ProfileManager.CreateProfile();
			sbas.Name = "SBAS";
			sbas.Device = new SBASDevice();
			GNSSMeasurementEngine.ProfileManager.CurrentProfile = sbas;

			Form bar = GNSSMeasurementEngine.StatusBar;
			bar.StartPosition = FormStartPosition.Manual;
			bar.Location = new Point(20, 20);
			System.Windows.Forms.Timer close = new System.Windows.Forms.Timer { Interval = seconds * 1000 };
			close.Tick += delegate
			{
				close.Stop();
				foreach (Control control in bar.Controls)
					Console.WriteLine("{0}: {1}", control.GetType().Name, ((PictureBox)control.Controls[0]).Image != null ? "image shown" : "no image");
				Console.WriteLine("receiver: {0}, {1} GPS and {2} GLONASS satellites", receiver.PositionType,
					receiver.QueryNumTrackedSatellites(GNSSSystem.GPS), receiver.QueryNumTrackedSatellites(GNSSSystem.GLONASS));
				bar.Close();
			};
			close.Start();
			Application.Run(bar);
			receiver.Disconnect();
		}
	}
}
