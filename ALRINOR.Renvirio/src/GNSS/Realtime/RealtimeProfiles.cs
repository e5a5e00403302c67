using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace ALRINOR.Renvirio.GNSS.Realtime
{
	/// <summary>
	/// A named way of getting corrections: its realtime device and that device's connections.
	/// </summary>
	internal interface IRealtimeProfile
	{
		Guid ID { get; }

		string Name { get; set; }

		string Description { get; set; }

		/// <summary>
		/// The kind of profile; unless set, it follows the device's source connection.
		/// </summary>
		RealtimeProfileType Type { get; set; }

		/// <summary>
		/// A locked profile is not edited or deleted by the user.
		/// </summary>
		bool Locked { get; set; }

		/// <summary>
		/// Only an active profile is connected.
		/// </summary>
		bool Active { get; set; }

		IRealtimeDevice Device { get; set; }

		/// <summary>
		/// Writes the profile to its file in the profiles folder.
		/// </summary>
		void Save();

		/// <summary>
		/// Marks the profile as the one in use while the receiver is connected.
		/// </summary>
		void Activate();

		/// <summary>
		/// Ends the use of the profile: its device is disconnected.
		/// </summary>
		void Deactivate();
	}

	[Serializable]
	internal class RealtimeProfile : IRealtimeProfile
	{
		private Guid m_ID = Guid.NewGuid();
		private string m_strName = "";
		private string m_strDescription = "";
		private RealtimeProfileType m_eType = RealtimeProfileType.NONE;
		private bool m_bLocked;
		private bool m_bActive;
		private IRealtimeDevice m_Device;
		[XmlIgnore]
		private string m_strFolder;
		[XmlIgnore]
		private bool m_bActivated;

		internal RealtimeProfile(string strFolder)
		{
			m_strFolder = strFolder;
		}

		public Guid ID
		{ get { return m_ID; } }

		public string Name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}

		public string Description
		{
			get { return m_strDescription; }
			set { m_strDescription = value; }
		}

		public RealtimeProfileType Type
		{
			get
			{
				if (m_eType != RealtimeProfileType.NONE || m_Device == null)
					return m_eType;
				IRealtimeSourceConnection source = m_Device.SourceConnection;
				if (source is SBASConnection) return RealtimeProfileType.SBAS;
				if (source is InternetConnection) return RealtimeProfileType.Internet;
				if (source is DialUpConnection) return RealtimeProfileType.DialUp;
				if (source is RadioConnection) return ((RadioConnection)source).DeviceType == RadioDeviceType.Beacon ? RealtimeProfileType.BEACON : RealtimeProfileType.Radio;
				return RealtimeProfileType.NONE;
			}
			set { m_eType = value; }
		}

		public bool Locked
		{
			get { return m_bLocked; }
			set { m_bLocked = value; }
		}

		public bool Active
		{
			get { return m_bActive; }
			set { m_bActive = value; }
		}

		public IRealtimeDevice Device
		{
			get { return m_Device; }
			set { m_Device = value; }
		}

		internal string Folder
		{
			get { return m_strFolder; }
			set { m_strFolder = value; }
		}

		public void Save()
		{
			SettingsFile.Save(m_strFolder, m_ID.ToString() + ".xml", "RealtimeProfile", this);
		}

		public void Activate()
		{
			m_bActivated = true;
		}

		public void Deactivate()
		{
			m_bActivated = false;
			if (m_Device != null && m_Device.IsConnected())
				m_Device.Disconnect();
		}
	}

	internal class RealtimeProfileManagerEvents
	{
		public delegate void OnCurrentProfileChangedEventHandler(IRealtimeProfile Profile);
	}

	/// <summary>
	/// Holds the realtime profiles, one file each in the Profiles folder below the settings folder,
	/// and which of them is current (kept in CurrentProfile.xml there). Without a settings folder
	/// the profiles are only held in memory.
	/// </summary>
	internal class RealtimeProfileManager
	{
		private const string c_strFolder = "Profiles";
		private const string c_strCurrentFile = "CurrentProfile.xml";
		private readonly string m_strFolder;
		private List<IRealtimeProfile> m_lstProfiles = new List<IRealtimeProfile>();
		private IRealtimeProfile m_CurrentProfile;

		public event RealtimeProfileManagerEvents.OnCurrentProfileChangedEventHandler OnCurrentProfileChanged;

		public RealtimeProfileManager(string strSettingsPath)
		{
			m_strFolder = strSettingsPath == null ? null : Path.Combine(strSettingsPath, c_strFolder);
		}

		public int Count
		{ get { return m_lstProfiles.Count; } }

		public IRealtimeProfile this[int nIndex]
		{ get { return m_lstProfiles[nIndex]; } }

		/// <summary>
		/// The profile in use; setting it stores the choice and raises OnCurrentProfileChanged.
		/// </summary>
		public IRealtimeProfile CurrentProfile
		{
			get { return m_CurrentProfile; }
			set
			{
				m_CurrentProfile = value;
				if (m_strFolder != null)
					SettingsFile.Save(m_strFolder, c_strCurrentFile, "CurrentProfile", value == null ? Guid.Empty : value.ID);
				if (OnCurrentProfileChanged != null)
					OnCurrentProfileChanged(value);
			}
		}

		/// <summary>
		/// Creates a profile that saves into the profiles folder; it is not in the list until
		/// inserted.
		/// </summary>
		public IRealtimeProfile CreateProfile()
		{
			return new RealtimeProfile(m_strFolder);
		}

		public void InsertProfile(int nIndex, IRealtimeProfile profile)
		{
			m_lstProfiles.Insert(nIndex, profile);
		}

		/// <summary>
		/// Reads every profile file, in the order of their names, and the current profile.
		/// </summary>
		public void LoadProfiles()
		{
			m_lstProfiles.Clear();
			m_CurrentProfile = null;
			if (m_strFolder == null || !Directory.Exists(m_strFolder))
				return;
			string[] arrFiles = Directory.GetFiles(m_strFolder, "*.xml");
			Array.Sort(arrFiles, StringComparer.Ordinal);
			foreach (string strFile in arrFiles)
			{
				if (Path.GetFileName(strFile) == c_strCurrentFile)
					continue;
				RealtimeProfile profile = SettingsFile.Load<RealtimeProfile>(m_strFolder, Path.GetFileName(strFile), "RealtimeProfile");
				if (profile == null)
					continue;
				profile.Folder = m_strFolder;
				m_lstProfiles.Add(profile);
			}
			object current = File.Exists(Path.Combine(m_strFolder, c_strCurrentFile))
				? SettingsFile.Load<object>(m_strFolder, c_strCurrentFile, "CurrentProfile") : null;
			if (current is Guid)
				m_CurrentProfile = m_lstProfiles.Find(p => p.ID == (Guid)current);
		}

		/// <summary>
		/// Puts the profiles with the given IDs first, in that order; the others follow in their
		/// present order.
		/// </summary>
		public void RearrangeProfileList(List<Guid> lstProfileIDs)
		{
			if (lstProfileIDs == null)
				return;
			List<IRealtimeProfile> lstOrdered = new List<IRealtimeProfile>();
			foreach (Guid id in lstProfileIDs)
			{
				IRealtimeProfile profile = m_lstProfiles.Find(p => p.ID == id);
				if (profile != null && !lstOrdered.Contains(profile))
					lstOrdered.Add(profile);
			}
			foreach (IRealtimeProfile profile in m_lstProfiles)
				if (!lstOrdered.Contains(profile))
					lstOrdered.Add(profile);
			m_lstProfiles = lstOrdered;
		}
	}
}
