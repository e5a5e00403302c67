namespace ALRINOR.Renvirio.GNSS.Realtime
{
	/// <summary>
	/// Kinds of realtime profile. The code names some kinds twice (Radio and RADIO, Internet and
	/// NTRIPCLIENT); each pair is one value.
	/// </summary>
	internal enum RealtimeProfileType
	{
		NONE,
		SBAS,
		BEACON,
		Radio,
		RADIO = Radio,
		RtcmRadio,
		Internet,
		NTRIPCLIENT = Internet,
		DialUp,
		DialUp_GSM,
		DialUp_Mobile
	}

	/// <summary>
	/// How a realtime source delivers its corrections.
	/// </summary>
	internal enum RealtimeSourceConnectionType
	{
		SBAS,
		TCPIP,
		DialUp,
		Radio
	}

	/// <summary>
	/// The kind of modem a realtime device uses.
	/// </summary>
	internal enum RealtimeDeviceType
	{
		GSM,
		CDMA
	}

	/// <summary>
	/// How the handheld reaches the realtime device.
	/// </summary>
	internal enum RealtimeDeviceConnectionType
	{
		Bluetooth,
		ComPort,
		InternalGSM
	}

	/// <summary>
	/// The kind of radio of a radio source.
	/// </summary>
	internal enum RadioDeviceType
	{
		RTK,
		Beacon
	}

	/// <summary>
	/// The correction format the receiver is told to expect.
	/// </summary>
	internal enum RTKDataFormat
	{
		NoCorrections,
		RTCM2,
		RTCM3,
		CMR,
		SBAS
	}

	/// <summary>
	/// The kind of reference network the corrections come from.
	/// </summary>
	internal enum RTKNetworkType
	{
		Default,
		VRS,
		FKP,
		MAC
	}
}

namespace ALRINOR.Renvirio.Devices
{
	/// <summary>
	/// The kind of internet link of an NTRIP source.
	/// </summary>
	internal enum InternetConnectionType
	{
		GPRS,
		CSD,
		ConcurrentNetwork,
		WiFi
	}
}
