// Stand-in for the GNSS receivers and their drivers (SurveyDeviceDriverGS0506, SurveyDeviceDriverGG02,
// the USB port), which are hardware not available here. Compiled into ALRINOR.Renvirio. The simulated
// receiver computes one epoch a second while connected: the position set in its settings, scattered
// by the typical error of the solution type set there. It tracks the numbers of satellites set there.
using System;
using System.Threading;
using ALRINOR.Renvirio.GNSS.Devices;
using ALRINOR.Renvirio.Ports;

namespace ALRINOR.Renvirio.Ports
{
	/// <summary>
	/// The USB port of a receiver.
	/// </summary>
	[Serializable]
	internal class USBPort : IDevicePort
	{
	}
}

namespace ALRINOR.Renvirio.GNSS.Devices
{
	/// <summary>
	/// A simulated GNSS receiver.
	/// </summary>
	internal partial class SimulatedGNSSReceiver : IGNSSDevice, IGNSSDeviceEvents, IGNSSPositioningSystem,
		IGNSSPositioningSystemEvents, IGNSSDataLoggingSystem, IGNSSSatelliteInfoSystem, IGNSSSatelliteInfoSystemEvents
	{
		private readonly Random m_Random = new Random(1);
		private Timer m_Timer;
		private bool m_bConnected;
		private GNSSSolutionType m_eSolutionType = GNSSSolutionType.Pseudorange;
		private GNSSPointOccupation m_Occupation;
		private readonly int[] m_arrTracked = { 9, 6 };

		public event GNSSDeviceEvents.OnConnectedEventHandler OnConnected;
		public event GNSSDeviceEvents.OnDisconnectedEventHandler OnDisconnected;
		public event GNSSPositioningSystemEvents.OnPositionTypeChangedEventHandler OnPositionTypeChanged;
		public event GNSSDataLoggingSystemEvents.OnEpochEventHandler OnEpoch;
		public event GNSSSatelliteInfoSystemEvents.OnTrackedSatellitesChangedEventHandler OnTrackedSatellitesChanged;

		/// <summary>Where the simulated antenna stands: degrees and metres.</summary>
		public double Latitude { get; set; } = 47.0;

		public double Longitude { get; set; } = 8.0;

		public double Height { get; set; } = 500.0;

		/// <summary>
		/// The solution the receiver computes; a change is reported through OnPositionTypeChanged.
		/// </summary>
		public GNSSSolutionType SolutionType
		{
			get { return m_eSolutionType; }
			set
			{
				bool bChanged = m_eSolutionType != value;
				m_eSolutionType = value;
				if (bChanged && OnPositionTypeChanged != null)
					OnPositionTypeChanged(value);
			}
		}

		/// <summary>Milliseconds between epochs while connected; 0 computes one only on ComputeEpoch.</summary>
		public int EpochInterval { get; set; } = 1000;

		public IDevicePort Port { get; set; }

		public GNSSSensorType SensorType
		{ get { return GNSSSensorType.Unknown; } }

		public GNSSSystemFlag SupportedSatelliteSystems { get; set; } = GNSSSystemFlag.GPS_Glonass;

		/// <summary>
		/// Sets how many satellites of a system the receiver tracks; a change is reported through
		/// OnTrackedSatellitesChanged while connected.
		/// </summary>
		public void SetTrackedSatellites(GNSSSystem eSystem, int nCount)
		{
			bool bChanged = m_arrTracked[(int)eSystem] != nCount;
			m_arrTracked[(int)eSystem] = nCount;
			if (bChanged && m_bConnected && OnTrackedSatellitesChanged != null)
				OnTrackedSatellitesChanged(eSystem, nCount);
		}

		/// <summary>
		/// The satellites of a system in use; none without a connection or support for the system.
		/// </summary>
		public int QueryNumTrackedSatellites(GNSSSystem eSystem)
		{
			GNSSSystemFlag eFlag = eSystem == GNSSSystem.GPS ? GNSSSystemFlag.GPS : GNSSSystemFlag.Glonass;
			return m_bConnected && (SupportedSatelliteSystems & eFlag) != 0 ? m_arrTracked[(int)eSystem] : 0;
		}

		public IGNSSAntenna RoverAntenna { get; set; }

		public IGNSSAntenna ReferenceAntenna { get; set; }

		public double AntennaHeight { get; set; }

		public GNSSSolutionType PositionType
		{ get { return m_bConnected ? m_eSolutionType : GNSSSolutionType.Invalid; } }

		public void Connect()
		{
			if (m_bConnected)
				return;
			m_bConnected = true;
			if (EpochInterval > 0)
				m_Timer = new Timer(delegate { ComputeEpoch(); }, null, EpochInterval, EpochInterval);
			if (OnConnected != null)
				OnConnected();
		}

		public void Disconnect()
		{
			if (!m_bConnected)
				return;
			m_bConnected = false;
			if (m_Timer != null)
				m_Timer.Dispose();
			m_Timer = null;
			if (OnDisconnected != null)
				OnDisconnected();
		}

		public bool IsConnected()
		{
			return m_bConnected;
		}

		public void Reset()
		{
			m_Occupation = null;
		}

		/// <summary>
		/// Computes the current epoch and hands it on; without a connection there is none.
		/// </summary>
		public IGNSSPosition ComputeEpoch()
		{
			if (!m_bConnected)
				return null;
			double dSigma = TypicalError(m_eSolutionType);
			double dNorth, dEast, dUp;
			lock (m_Random)
			{
				dNorth = Gauss() * dSigma;
				dEast = Gauss() * dSigma;
				dUp = Gauss() * dSigma * 1.5;
			}
			IGNSSPosition epoch = m_eSolutionType == GNSSSolutionType.Invalid
				? new GNSSPosition(double.NaN, double.NaN, double.NaN, GNSSSolutionType.Invalid, DateTime.UtcNow)
				: new GNSSPosition(Latitude + dNorth / 111320.0, Longitude + dEast / (111320.0 * Math.Cos(Latitude * Math.PI / 180.0)),
					Height + dUp, m_eSolutionType, DateTime.UtcNow);
			GNSSPointOccupation occupation = m_Occupation;
			if (occupation != null)
				occupation.Add(epoch);
			if (OnEpoch != null)
				OnEpoch(epoch);
			return epoch;
		}

		public void StartPointOccupation()
		{
			m_Occupation = new GNSSPointOccupation();
		}

		public void StopPointOccupation(out IGNSSPosition Pos, out IGNSSObservation Obs)
		{
			GNSSPointOccupation occupation = m_Occupation;
			if (occupation == null)
				throw new InvalidOperationException("No point occupation was started.");
			m_Occupation = null;
			Pos = occupation.Average();
			Obs = new GNSSObservation(0, "", occupation.StartTime, DateTime.Now, occupation.Epochs);
		}

		/// <summary>Typical horizontal error in metres of a solution type.</summary>
		private static double TypicalError(GNSSSolutionType eType)
		{
			switch (eType)
			{
				case GNSSSolutionType.DifferentialRTK_Fixed: return 0.01;
				case GNSSSolutionType.DifferentialRTK_Float: return 0.2;
				case GNSSSolutionType.DifferentialRTCM: return 0.5;
				case GNSSSolutionType.SBAS: return 1.0;
				default: return 3.0;
			}
		}

		private double Gauss()
		{
			return Math.Sqrt(-2.0 * Math.Log(1.0 - m_Random.NextDouble())) * Math.Cos(2.0 * Math.PI * m_Random.NextDouble());
		}
	}
}

namespace ALRINOR.Renvirio.SurveyDeviceDrivers
{
	/// <summary>
	/// Driver of the external receiver on a port of the handheld; drives a simulated receiver.
	/// </summary>
	internal class SurveyDeviceDriverGS0506 : ISurveyDeviceDriver
	{
		private readonly SimulatedGNSSReceiver m_Device = new SimulatedGNSSReceiver();

		public ISurveyDevice Device
		{ get { return m_Device; } }

		public bool IsDeviceEmbedded()
		{
			return false;
		}
	}

	/// <summary>
	/// Driver of the receiver built into the handheld; drives a simulated receiver.
	/// </summary>
	internal class SurveyDeviceDriverGG02 : ISurveyDeviceDriver
	{
		private readonly SimulatedGNSSReceiver m_Device = new SimulatedGNSSReceiver();

		public ISurveyDevice Device
		{ get { return m_Device; } }

		public bool IsDeviceEmbedded()
		{
			return true;
		}
	}
}
