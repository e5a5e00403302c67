using System;

namespace ALRINOR.Renvirio.GNSS.Devices
{
	/// <summary>
	/// Kind of position solution, from worst to best. GPS names the same autonomous solution as
	/// Pseudorange.
	/// </summary>
	internal enum GNSSSolutionType
	{
		Invalid,
		Pseudorange,
		GPS = Pseudorange,
		SBAS,
		DifferentialRTCM,
		DifferentialRTK_Float,
		DifferentialRTK_Fixed
	}

	internal enum GNSSSystem
	{
		GPS,
		GLONASS
	}

	[Flags]
	internal enum GNSSSystemFlag
	{
		None = 0,
		GPS = 1,
		Glonass = 2,
		GPS_Glonass = GPS | Glonass
	}

	/// <summary>
	/// The receiver's GNSS chip.
	/// </summary>
	internal enum GNSSSensorType
	{
		Unknown,
		RueCell980GGTO,
		UbloxMCLM4
	}

	/// <summary>
	/// The antenna set-up of the receiver.
	/// </summary>
	internal enum AlrinorAntennaConfigType
	{
		Unknown,
		GPS,
		GPSGLONASS,
		SequerMA950Dual
	}

	/// <summary>
	/// How the receiver masks obstructed parts of the sky.
	/// </summary>
	internal enum SkyViewObstruction
	{
		None,
		AngleBased
	}

	internal enum GNSSDeviceOperationMode
	{
		Rover,
		Base
	}

	internal enum SurveyDeviceDriverType
	{
		GNSS
	}
}
