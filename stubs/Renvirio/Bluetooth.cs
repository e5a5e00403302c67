// Stand-in for the handheld's Bluetooth stack (discovery, pairing, and the links to paired devices),
// which is not available here. Compiled into ALRINOR.Renvirio. A machine without a Bluetooth radio sees
// no device, so the stack starts empty; BluetoothStack.InRange(device, passkey, services) stands for a
// device coming into range, as NativeEventQueue.Post stands for the stack's events in BlueTools. The
// stack then finds it in a scan, pairs it given its passkey, and links to it while it is paired.
using System;
using System.Collections.Generic;

namespace ALRINOR.Renvirio.Connections.Bluetooth
{
	/// <summary>
	/// The service class IDs of the Bluetooth profiles the engine uses.
	/// </summary>
	internal static class BluetoothServices
	{
		public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
		public static readonly Guid DialupNetworking = new Guid("00001103-0000-1000-8000-00805F9B34FB");
	}

	/// <summary>
	/// A remote Bluetooth device.
	/// </summary>
	[Serializable]
	internal class BluetoothDevice
	{
		private string m_strAddress;
		private string m_strDeviceName;

		public BluetoothDevice(string strAddress, string strDeviceName)
		{
			m_strAddress = strAddress;
			m_strDeviceName = strDeviceName;
		}

		/// <summary>The device address, twelve hex digits.</summary>
		public string Address
		{ get { return m_strAddress; } }

		public string DeviceName
		{ get { return m_strDeviceName; } }

		/// <summary>
		/// Opens the link to the paired device; true when it answers.
		/// </summary>
		public bool ActivateDevice()
		{
			return BluetoothStack.IsPaired(m_strAddress) && BluetoothStack.Find(m_strAddress) != null;
		}

		public void DeactivateDevice()
		{
		}

		/// <summary>
		/// Pairs the device; true when it is in range and takes the passkey.
		/// </summary>
		public bool PairDevice(string strPasskey)
		{
			return BluetoothStack.Pair(m_strAddress, strPasskey);
		}

		public void RemovePairedDevice()
		{
			BluetoothStack.Unpair(m_strAddress);
		}
	}

	internal class BluetoothClient : IDisposable
	{
		/// <summary>
		/// The devices in range that offer the service (any service for Guid.Empty), at most nMax.
		/// </summary>
		public BluetoothDevice[] ScanDevices(int nMax, Guid guidService)
		{
			List<BluetoothDevice> lstFound = BluetoothStack.Devices(guidService, false);
			return lstFound.GetRange(0, Math.Min(nMax, lstFound.Count)).ToArray();
		}

		/// <summary>
		/// The paired devices that offer the service (any service for Guid.Empty).
		/// </summary>
		public BluetoothDevice[] GetPairedDevices(Guid guidService)
		{
			return BluetoothStack.Devices(guidService, true).ToArray();
		}

		public void Dispose()
		{
		}
	}

	/// <summary>
	/// What the stand-in stack knows: the devices in range, their passkeys and services, and which
	/// of them are paired.
	/// </summary>
	internal static class BluetoothStack
	{
		private class Remote
		{
			public BluetoothDevice Device;
			public string Passkey;
			public Guid[] Services;
		}

		private static readonly List<Remote> s_lstInRange = new List<Remote>();
		private static readonly List<string> s_lstPaired = new List<string>();

		/// <summary>
		/// A device comes into range, taking the passkey (any with null) and offering the services.
		/// </summary>
		public static void InRange(BluetoothDevice device, string strPasskey, params Guid[] arrServices)
		{
			lock (s_lstInRange)
				s_lstInRange.Add(new Remote { Device = device, Passkey = strPasskey, Services = arrServices });
		}

		/// <summary>
		/// Every device goes out of range and is forgotten.
		/// </summary>
		public static void Clear()
		{
			lock (s_lstInRange)
			{
				s_lstInRange.Clear();
				s_lstPaired.Clear();
			}
		}

		internal static BluetoothDevice Find(string strAddress)
		{
			lock (s_lstInRange)
				return s_lstInRange.Find(r => r.Device.Address == strAddress)?.Device;
		}

		internal static bool IsPaired(string strAddress)
		{
			lock (s_lstInRange)
				return s_lstPaired.Contains(strAddress);
		}

		internal static bool Pair(string strAddress, string strPasskey)
		{
			lock (s_lstInRange)
			{
				Remote remote = s_lstInRange.Find(r => r.Device.Address == strAddress);
				if (remote == null || (remote.Passkey != null && remote.Passkey != strPasskey))
					return false;
				if (!s_lstPaired.Contains(strAddress))
					s_lstPaired.Add(strAddress);
				return true;
			}
		}

		internal static void Unpair(string strAddress)
		{
			lock (s_lstInRange)
				s_lstPaired.Remove(strAddress);
		}

		internal static List<BluetoothDevice> Devices(Guid guidService, bool bPairedOnly)
		{
			lock (s_lstInRange)
				return s_lstInRange.FindAll(r => (guidService == Guid.Empty || Array.IndexOf(r.Services, guidService) >= 0)
					&& (!bPairedOnly || s_lstPaired.Contains(r.Device.Address))).ConvertAll(r => r.Device);
		}
	}
}
