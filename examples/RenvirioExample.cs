using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ALRINOR.Renvirio;
using ALRINOR.Renvirio.Connections.Bluetooth;
using ALRINOR.Renvirio.Connections.Ras;
using ALRINOR.Renvirio.GNSS;
using ALRINOR.Renvirio.GNSS.Devices;
using ALRINOR.Renvirio.GNSS.Realtime;
using ALRINOR.Renvirio.Wizards;
using ALRINOR.Renvirio.Wizards.Bluetooth;
using ALRINOR.Renvirio.Wizards.Internet;

namespace Examples
{
	/// <summary>
	/// ALRINOR.Renvirio: starts the GNSS engine (settings under the application-data folder), lists
	/// and saves the realtime profiles, then measures a point on the simulated receiver.
	/// Arguments: [solution type, e.g. DifferentialRTK_Fixed] [seconds of occupation].
	/// With "statusbar" first, it shows the engine's status bar instead (see ShowStatusBar); with "stations",
	/// "link" or "wizard" first, it runs the dial-up station list, a realtime link or a wizard page (see
	/// Stations, Link and ShowWizardPage), none of which is behind the engine's licence.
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
			if (args.Length > 1 && args[0] == "stations")
			{
				Stations(args);
				return;
			}
			if (args.Length > 1 && args[0] == "link")
			{
				Link(args);
				return;
			}
			if (args.Length > 2 && args[0] == "wizard")
			{
				ShowWizardPage(args);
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

		/// <summary>
		/// The dial-up stations kept in DIR: each NAME=PHONE is added, or updates the station of that name;
		/// each -NAME removes it. The list is saved and listed as read back from the file.
		/// Arguments: stations DIR NAME=PHONE|-NAME...
		/// </summary>
		static void Stations(string[] args)
		{
			DialUpStationManager stations = new DialUpStationManager(args[1]);
			stations.Load();
			foreach (string arg in args.Skip(2))
			{
				string[] parts = arg.TrimStart('-').Split('=');
				DialUpStation known = Enumerable.Range(0, stations.Count).Select(i => stations[i]).FirstOrDefault(st => st.Name == parts[0]);
				if (arg.StartsWith("-"))
				{
					if (known != null) stations.RemoveStation(known.ID);
					Console.WriteLine(known != null ? "removed " + parts[0] : "no station " + parts[0]);
				}
				else if (stations.IsStationNameUnique(parts[0]))
				{
					stations.AddStation(new DialUpStation { Name = parts[0], PhoneNumber = parts[1] });
					Console.WriteLine("added " + parts[0]);
				}
				else
				{
					stations.UpdateStation(known.ID, new DialUpStation { ID = known.ID, Name = parts[0], PhoneNumber = parts[1], Protocol = known.Protocol });
					Console.WriteLine("updated " + parts[0]);
				}
			}
			if (stations.IsDirty())
				stations.Save();
			DialUpStationManager back = new DialUpStationManager(args[1]);
			back.Load();
			Console.WriteLine("{0} stations in the file:", back.Count);
			for (int i = 0; i < back.Count; i++)
				Console.WriteLine("  {0} {1} {2}", back[i].Name, back[i].PhoneNumber, back[i].Protocol);
		}

		/// <summary>
		/// Connects a realtime source: apn or dialup over a paired Bluetooth phone (the host's part: put in
		/// range through the stand-in) or the internal modem, the active connection, or SBAS.
		/// Arguments: link apn|dialup [bluetooth|modem] [APN|PHONE], or link active|sbas.
		/// </summary>
		static void Link(string[] args)
		{
			string kind = args[1], value = args.Length > 3 ? args[3] : null;
			IRealtimeSourceConnection source = kind == "apn" ? new InternetConnectionAPN { AccessPointName = value ?? "internet", DeviceType = RealtimeDeviceType.GSM }
				: kind == "dialup" ? new InternetConnectionDialUp { AccessPoint = new DialUpStation { Name = "Station", PhoneNumber = value ?? "0800 123" } }
				: kind == "active" ? new InternetConnectionActive() : (IRealtimeSourceConnection)new SBASConnection();
			IRealtimeDeviceConnection through = null;
			if (kind == "apn" || kind == "dialup")
			{
				if (args.Length > 2 && args[2] == "modem")
					through = new InternalGSMConnection();
				else
				{
					BluetoothDevice phone = new BluetoothDevice("0010c6a1b2c3", "Phone");
					BluetoothStack.InRange(phone, null, BluetoothServices.DialupNetworking);
					phone.PairDevice("");
					through = new BluetoothConnection { Device = phone };
				}
				((InternetConnection)source).OnRealtimeDeviceConnected += ok => Console.WriteLine(through is InternalGSMConnection
					? "internal modem on " + InternalGSMConnection.ModemName + (ok ? ": answers" : ": not there") : "phone " + (ok ? "connected" : "not connected"));
				((InternetConnection)source).OnConnectionEstablished += ok => Console.WriteLine("link " + (ok ? "established" : "failed") + ", dial modifier \"" + RasClient.GetDialModifier() + "\"");
			}
			RealtimeDevice device = new RealtimeDevice { SourceConnection = source, DeviceConnection = through };
			try
			{
				device.Connect();
				Console.WriteLine("{0} connected", source.GetType().Name);
			}
			catch (IOException e)
			{
				Console.WriteLine("{0} not connected: {1}", source.GetType().Name, e.Message);
			}
			if (source is InternetConnectionActive active)
				Console.WriteLine("network " + (active.IsConnected() ? "reachable" : "not reachable"));
			device.Disconnect();
		}

		/// <summary>
		/// Shows a wizard page of the first commit for a few seconds, then presses Next and prints what it
		/// took. bluetooth: the paired devices with dial-up networking of a GSM dial-up profile, the devices
		/// (NAME:SERVICES, services dun and spp) put in range and paired through the stand-in as the host's
		/// part; internet: the connection kind of an internet profile. Arguments: wizard bluetooth|internet
		/// SECONDS [NAME:SERVICES...]
		/// </summary>
		static void ShowWizardPage(string[] args)
		{
			IRealtimeProfile profile = GNSSMeasurementEngine.ProfileManager.CreateProfile();
			Form page;
			if (args[1] == "bluetooth")
			{
				int n = 0;
				foreach (string arg in args.Skip(3))
				{
					string[] parts = arg.Split(':');
					BluetoothDevice device = new BluetoothDevice("00a0960f1e" + (++n).ToString("x2"), parts[0]);
					BluetoothStack.InRange(device, null, parts[1].Split(',').Select(s => s == "dun" ? BluetoothServices.DialupNetworking : BluetoothServices.SerialPort).ToArray());
					device.PairDevice("");
				}
				profile.Type = RealtimeProfileType.DialUp_GSM;
				profile.Device = new RealtimeDevice { DeviceConnection = new BluetoothConnection() };
				page = new BTDevicesWizardPage();
			}
			else
			{
				profile.Device = new RealtimeDevice { SourceConnection = new InternetConnectionAPN() };
				page = new InternetConnectionSelectWizardPage();
			}
			IWizardPage wizardPage = (IWizardPage)page;
			wizardPage.SetObjects(new object[] { profile });
			page.StartPosition = FormStartPosition.Manual;
			page.Location = new Point(20, 20);
			System.Windows.Forms.Timer next = new System.Windows.Forms.Timer { Interval = int.Parse(args[2]) * 1000 };
			next.Tick += delegate
			{
				next.Stop();
				if (page is BTDevicesWizardPage bt)
					Console.WriteLine("devices listed: " + (bt.GetPairedDevices().Count == 0 ? "none" : string.Join(", ", bt.GetPairedDevices().Select(d => d.DeviceName))));
				// The page's own warning when Next finds no device chosen is closed after a second.
				System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 1000 };
				closer.Tick += delegate { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != page).ToList()) f.Close(); };
				closer.Start();
				bool wentOn = wizardPage.Deactivate(PageNavigationType.Next);
				closer.Stop();
				if (!wentOn)
					Console.WriteLine("Next refused: no device chosen");
				else
				{
					IWizardPage following = ((Wizard)wizardPage.Wizard).Pages.Single();
					if (page is BTDevicesWizardPage)
						Console.WriteLine("Next went on with {0}; next page {1} ({2})", ((BluetoothConnection)profile.Device.DeviceConnection).Device?.DeviceName ?? "no device",
							following.GetType().Name, ((BTResultWizardPage)following).ConnectionSuccess ? "connected" : "failed");
					else
						Console.WriteLine("Next went on with {0}; next page {1}", profile.Device.SourceConnection.GetType().Name, following.GetType().Name);
				}
				page.Close();
			};
			next.Start();
			Application.Run(page);
		}
	}
}
