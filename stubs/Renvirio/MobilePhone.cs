// Stand-in for the handheld's mobile phone (GSM/CDMA modem) driver, which is not available here.
// Compiled into ALRINOR.Renvirio. Holds what the part's code uses of it.
namespace ALRINOR.Renvirio.Devices
{
	/// <summary>
	/// The mobile phone of the handheld.
	/// </summary>
	internal partial class MobilePhone
	{
		/// <summary>
		/// Reports whether the phone's device came up.
		/// </summary>
		public delegate void OnDeviceConnectedEventHandler(bool Success);
	}
}
