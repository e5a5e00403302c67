using System.Windows.Forms;
using ALRINOR.Renvirio.GNSS;
using ALRINOR.Renvirio.GNSS.Realtime;

namespace ALRINOR.Renvirio.Wizards.Internet
{
	/// <summary>
	/// The wizard of an NTRIP profile whose network is already there: it connects the profile.
	/// </summary>
	internal class InternetWizard : Wizard
	{
		public InternetWizard() : base(string.Empty, new IWizardPage[] { new InternetConnectionStatusPage() }, null)
		{
		}
	}

	/// <summary>
	/// Chooses how the modem reaches the internet: a GPRS packet connection to an access point, or a
	/// circuit-switched dial-up call; the profile's device gets that source connection.
	/// </summary>
	internal class InternetConnectionTypeWizardPage : WizardPage
	{
		private readonly RadioButton m_rbtGPRS = new RadioButton { Text = Devices.InternetConnectionType.GPRS.ToString(), Checked = true };
		private readonly RadioButton m_rbtCSD = new RadioButton { Text = Devices.InternetConnectionType.CSD.ToString() };

		public InternetConnectionTypeWizardPage()
		{
			Add(m_rbtGPRS);
			Add(m_rbtCSD);
		}

		public override bool Deactivate(PageNavigationType eType)
		{
			IRealtimeProfile profile = Find<IRealtimeProfile>();
			if (eType != PageNavigationType.Next || profile == null || profile.Device == null)
				return true;
			InternetConnection old = profile.Device.SourceConnection as InternetConnection;
			InternetConnection conn = m_rbtGPRS.Checked ? (InternetConnection)new InternetConnectionAPN() : new InternetConnectionDialUp();
			if (old != null)
				conn.DeviceType = old.DeviceType;
			profile.Device.SourceConnection = conn;
			return true;
		}
	}
}
