// Stand-in for the handheld's remote access service (RAS: phone-book entries, the dial modifier, modem
// devices and dialling), which is not available here. Compiled into ALRINOR.Renvirio. Entries and the
// dial modifier are kept in memory. This machine has no RAS modem device, so GetDevice throws a
// RasException, as RAS does for a device it does not know, and no call is dialled.
using System;
using System.Collections.Generic;

namespace ALRINOR.Renvirio.Connections.Ras
{
	internal class RasException : Exception
	{
		public RasException(string strMessage) : base(strMessage)
		{
		}
	}

	/// <summary>
	/// A modem device RAS dials through.
	/// </summary>
	internal class RasDeviceInfo
	{
		public string DeviceType;
		public string DeviceName;
	}

	/// <summary>
	/// A phone-book entry: the number dialled through a device.
	/// </summary>
	internal class RasEntry
	{
		public readonly string Name;
		public readonly string DeviceName;

		public RasEntry(string strName, string strPhoneNumber, string strDeviceType, string strDeviceName)
		{
			Name = strName;
			DeviceName = strDeviceName;
		}
	}

	/// <summary>
	/// A connection of a phone-book entry.
	/// </summary>
	internal class RasConnection : IDisposable
	{
		private readonly RasEntry m_Entry;

		internal RasConnection(RasEntry entry)
		{
			m_Entry = entry;
		}

		public bool IsConnected()
		{
			return false;
		}

		public void Dial()
		{
			throw new RasException("No RAS device " + m_Entry.DeviceName + " to dial " + m_Entry.Name + " through.");
		}

		public void HangUp()
		{
		}

		public void Dispose()
		{
		}
	}

	internal static class RasClient
	{
		private static readonly Dictionary<string, RasEntry> s_dictEntries = new Dictionary<string, RasEntry>();
		private static string s_strDialModifier = "";

		public static string GetDialModifier()
		{
			return s_strDialModifier;
		}

		public static void SetDialModifier(string strModifier)
		{
			s_strDialModifier = strModifier;
		}

		public static void DeleteDialModifier()
		{
			s_strDialModifier = "";
		}

		public static RasDeviceInfo GetDevice(string strDeviceName, string strDeviceType)
		{
			throw new RasException("RAS device " + strDeviceName + " (" + strDeviceType + ") not found.");
		}

		public static bool EntryExist(string strName)
		{
			lock (s_dictEntries)
				return s_dictEntries.ContainsKey(strName);
		}

		public static void DeleteEntry(string strName)
		{
			lock (s_dictEntries)
				s_dictEntries.Remove(strName);
		}

		public static void SetEntry(RasEntry entry)
		{
			lock (s_dictEntries)
				s_dictEntries[entry.Name] = entry;
		}

		public static RasConnection GetConnection(string strEntryName, string strUser, string strPassword, string strDomain)
		{
			lock (s_dictEntries)
			{
				RasEntry entry;
				if (!s_dictEntries.TryGetValue(strEntryName, out entry))
					throw new RasException("Phone-book entry " + strEntryName + " not found.");
				return new RasConnection(entry);
			}
		}
	}
}
