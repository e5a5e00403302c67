using System;
using System.Windows.Forms;
using ALRINOR.Renvirio.GNSS;
using ALRINOR.Renvirio.GNSS.Realtime;

namespace ALRINOR.Renvirio.Wizards
{
	/// <summary>
	/// A page that connects the realtime device of the profile it is given.
	/// </summary>
	internal class ConnectionStatusPage : IProcessStatusWizardPage
	{
		private static log4net.ILog log = log4net.LogManager.GetLogger(typeof(ConnectionStatusPage));
		private readonly Panel m_pnlPage = new Panel();
		private IRealtimeProfile m_Profile;

		public IWizard Wizard
		{ get { return null; } }

		public Control Parent
		{ set { m_pnlPage.Parent = value; } }

		public bool HasWizard()
		{
			return false;
		}

		public void SetObjects(params object[] arrObject)
		{
			foreach (object obj in arrObject)
				if (obj is IRealtimeProfile)
					m_Profile = (IRealtimeProfile)obj;
		}

		public void Activate()
		{
		}

		public bool Deactivate(PageNavigationType eType)
		{
			return true;
		}

		public bool RunProcess()
		{
			try
			{
				if (m_Profile == null || m_Profile.Device == null)
					return false;
				m_Profile.Device.Connect();
				return m_Profile.Device.IsConnected();
			}
			catch (Exception ex)
			{
				AppUtilities.LogError(log, ex);
				return false;
			}
		}
	}
}

namespace ALRINOR.Renvirio.Wizards.Internet
{
	/// <summary>Connects an NTRIP profile.</summary>
	internal class InternetConnectionStatusPage : ConnectionStatusPage { }
}

namespace ALRINOR.Renvirio.Wizards.DialUp
{
	/// <summary>Connects a dial-up profile.</summary>
	internal class DialUpConnectionStatusPage : ConnectionStatusPage { }
}

namespace ALRINOR.Renvirio.Wizards.RadioWizard
{
	/// <summary>Connects a radio profile.</summary>
	internal class RadioConnectionStatusPage : ConnectionStatusPage { }
}
