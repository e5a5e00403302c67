// Stand-in for the handheld's power status call (coredll.dll GetSystemPowerStatusEx), which is not
// available here. Compiled into ALRINOR.Renvirio. It reads this machine's battery from the Linux power
// supply class (PowerSupplyPath, /sys/class/power_supply unless set): the charge of the first supply
// of type Battery, or 255 (unknown), as the device reports, when there is none.
using System;
using System.IO;

namespace ALRINOR.Renvirio
{
	internal static class NativeMethods
	{
		/// <summary>
		/// The power status the call fills in.
		/// </summary>
		internal class SYSTEM_POWER_STATUS_EX
		{
			public byte BatteryLifePercent;
		}

		/// <summary>The folder of the power supplies.</summary>
		internal static string PowerSupplyPath = "/sys/class/power_supply";

		/// <summary>
		/// Fills in the battery charge in percent; returns non-zero on success.
		/// </summary>
		internal static int GetSystemPowerStatusEx(SYSTEM_POWER_STATUS_EX pStatus, bool fUpdate)
		{
			pStatus.BatteryLifePercent = 255;
			if (!Directory.Exists(PowerSupplyPath))
				return 1;
			string[] arrSupplies = Directory.GetDirectories(PowerSupplyPath);
			Array.Sort(arrSupplies, StringComparer.Ordinal);
			foreach (string strSupply in arrSupplies)
			{
				string strType = Path.Combine(strSupply, "type");
				string strCapacity = Path.Combine(strSupply, "capacity");
				if (File.Exists(strType) && File.ReadAllText(strType).Trim() == "Battery" && File.Exists(strCapacity))
				{
					pStatus.BatteryLifePercent = (byte)Math.Min(100, Math.Max(0, int.Parse(File.ReadAllText(strCapacity).Trim())));
					return 1;
				}
			}
			return 1;
		}
	}
}
