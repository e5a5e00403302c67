// Stand-in for the handheld's device manager (coredll.dll ActivateDevice/DeactivateDevice), which is
// not available here. Compiled into ALRINOR.Renvirio with RENVIRIO_MANAGED, where it replaces the
// engine's two imports. A machine without the virtual COM port driver loads nothing: ActivateDevice
// returns a null handle, as the device manager does for a driver key it cannot load.
#if RENVIRIO_MANAGED
using System;

namespace ALRINOR.Renvirio.GNSS
{
	internal static partial class GNSSMeasurementEngine
	{
		public static IntPtr ActivateDevice(string lpszDevKey, uint dwClientInfo)
		{
			return IntPtr.Zero;
		}

		public static bool DeactivateDevice(IntPtr hDevice)
		{
			return hDevice != IntPtr.Zero;
		}
	}
}
#endif
