using System;
using System.Collections.Generic;
using ALRINOR.Renvirio.GNSS.NMEA;
using ALRINOR.Renvirio.GNSS.Realtime;
using ALRINOR.Renvirio.Ports;

namespace ALRINOR.Renvirio.GNSS.Devices
{
	/// <summary>
	/// A survey instrument on a port of the handheld.
	/// </summary>
	internal interface ISurveyDevice
	{
		IDevicePort Port { get; set; }

		void Connect();

		void Disconnect();

		bool IsConnected();
	}

	/// <summary>
	/// A GNSS receiver.
	/// </summary>
	internal interface IGNSSDevice : ISurveyDevice
	{
		GNSSSensorType SensorType { get; }

		GNSSSystemFlag SupportedSatelliteSystems { get; }

		IGNSSAntenna RoverAntenna { get; set; }

		/// <summary>
		/// The antenna of the reference station the corrections come from; null for none.
		/// </summary>
		IGNSSAntenna ReferenceAntenna { get; set; }

		void Reset();
	}

	internal class GNSSDeviceEvents
	{
		public delegate void OnConnectedEventHandler();

		public delegate void OnDisconnectedEventHandler();
	}

	internal interface IGNSSDeviceEvents
	{
		event GNSSDeviceEvents.OnConnectedEventHandler OnConnected;

		event GNSSDeviceEvents.OnDisconnectedEventHandler OnDisconnected;
	}

	/// <summary>
	/// A receiver that computes positions and occupies points.
	/// </summary>
	internal interface IGNSSPositioningSystem
	{
		double AntennaHeight { get; set; }

		GNSSSolutionType PositionType { get; }

		void StartPointOccupation();

		void StopPointOccupation(out IGNSSPosition Pos, out IGNSSObservation Obs);
	}

	internal class GNSSPositioningSystemEvents
	{
		public delegate void OnPositionTypeChangedEventHandler(GNSSSolutionType PositionType);
	}

	internal interface IGNSSPositioningSystemEvents
	{
		event GNSSPositioningSystemEvents.OnPositionTypeChangedEventHandler OnPositionTypeChanged;
	}

	internal interface IGNSSSatelliteInfoSystem
	{
		int QueryNumTrackedSatellites(GNSSSystem gnssSystem);
	}

	internal class GNSSSatelliteInfoSystemEvents
	{
		public delegate void OnTrackedSatellitesChangedEventHandler(GNSSSystem gnssSystem, int nNumSatellites);
	}

	internal interface IGNSSSatelliteInfoSystemEvents
	{
		event GNSSSatelliteInfoSystemEvents.OnTrackedSatellitesChangedEventHandler OnTrackedSatellitesChanged;
	}

	internal class GNSSDataLoggingSystemEvents
	{
		public delegate void OnEpochEventHandler(IGNSSPosition Epoch);
	}

	/// <summary>
	/// A receiver that hands every epoch it computes to a data logger.
	/// </summary>
	internal interface IGNSSDataLoggingSystem
	{
		event GNSSDataLoggingSystemEvents.OnEpochEventHandler OnEpoch;
	}

	internal interface IGNSSDeviceConfiguration
	{
		/// <summary>
		/// Elevation in degrees below which satellites are not used.
		/// </summary>
		double CutOffAngle { get; set; }

		SkyViewObstruction SkyViewConfiguration { get; set; }

		/// <summary>
		/// The realtime device the receiver takes corrections from; null for none.
		/// </summary>
		IRealtimeDevice RealtimeDevice { get; set; }
	}

	internal interface IGNSSRealtimeConfiguration
	{
		RTKNetworkType NetworkType { get; set; }

		RTKDataFormat RealtimeDataFormat { get; set; }

		GNSSDeviceOperationMode OperationMode { get; set; }

		/// <summary>
		/// Sends the realtime settings set above to the receiver.
		/// </summary>
		void ApplyConfiguration();
	}

	internal interface INMEAMessagingSystem
	{
		/// <summary>
		/// The serial ports the receiver's NMEA messages are copied to.
		/// </summary>
		List<string> LoggingPorts { get; set; }

		/// <summary>
		/// Sets how often, in seconds, a message is output; 0 turns it off.
		/// </summary>
		void SetLoggingRate(NMEAMessageType eMessageType, int nInterval);
	}

	internal class NMEAMessagingSystemEvents
	{
		public delegate void OnNewNMEAMessageEventHandler(INMEAMessage Message);
	}

	internal interface INMEAMessagingSystemEvents
	{
		event NMEAMessagingSystemEvents.OnNewNMEAMessageEventHandler OnNewNMEAMessage;
	}

	internal interface IAlrinorLicense
	{
		void SetLicense(ProductType eProductType, LicenseType eLicenseType, Options eOptions, DateTime dtExpirationDate);
	}

	internal interface IAlrinorAntennaConfiguration
	{
		AlrinorAntennaConfigType AlrinorAntennaConfiguration { get; }
	}

	/// <summary>
	/// The driver of a kind of survey device, which holds the device it drives.
	/// </summary>
	internal interface ISurveyDeviceDriver
	{
		ISurveyDevice Device { get; }

		/// <summary>
		/// True when the receiver is built into the handheld.
		/// </summary>
		bool IsDeviceEmbedded();
	}

	internal interface ISurveyDeviceDriverFactory
	{
		IList<ISurveyDeviceDriver> GetDrivers(SurveyDeviceDriverType eType);
	}
}

namespace ALRINOR.Renvirio.Ports
{
	/// <summary>
	/// The port a survey device is attached to.
	/// </summary>
	internal interface IDevicePort
	{
	}
}

namespace ALRINOR.Renvirio.CoordinateSystem
{
	/// <summary>
	/// The coordinate reference the measured points are given in.
	/// </summary>
	internal interface ISpatialReference
	{
	}

	/// <summary>
	/// A receiver that applies a geoid model to its heights.
	/// </summary>
	internal interface ICoordinateSystemSupport
	{
		/// <summary>
		/// Path of the geoid model file in use; null for none.
		/// </summary>
		string GeoidModel { get; set; }
	}
}
