using System.Windows.Forms;
using ALRINOR.Renvirio.GNSS;
using ALRINOR.Renvirio.GNSS.Realtime;
using ALRINOR.Renvirio.Wizards.Bluetooth;
using ALRINOR.Renvirio.Wizards.Internet;

namespace ALRINOR.Renvirio.Wizards.NewProfile
{
	internal static class NewProfileWizard
	{
		/// <summary>
		/// The choices made in the wizard of a new profile.
		/// </summary>
		internal class Settings
		{
			public RealtimeDeviceConnectionType DeviceConnectionType { get; set; }
		}
	}

	/// <summary>
	/// Chooses how the handheld reaches the profile's realtime device: over Bluetooth, a cable on a
	/// serial port, or the internal GSM modem. Bluetooth goes on to choose the device, the internal
	/// modem to the kind of internet connection.
	/// </summary>
	internal class ConnectionTypeWizardPage : WizardPage
	{
		private readonly RadioButton m_rbtBluetooth = new RadioButton { Text = Resource.WirelessBluetooth, Checked = true };
		private readonly RadioButton m_rbtCable = new RadioButton { Text = Resource.Cable };
		private readonly RadioButton m_rbtInternalGSM = new RadioButton { Text = Resource.InternalGSM };

		public ConnectionTypeWizardPage()
		{
			Add(m_rbtBluetooth);
			Add(m_rbtCable);
			Add(m_rbtInternalGSM);
		}

		private RealtimeDeviceConnectionType Chosen
		{
			get
			{
				return m_rbtBluetooth.Checked ? RealtimeDeviceConnectionType.Bluetooth
					: m_rbtCable.Checked ? RealtimeDeviceConnectionType.ComPort : RealtimeDeviceConnectionType.InternalGSM;
			}
		}

		public override bool HasWizard()
		{
			return Chosen != RealtimeDeviceConnectionType.ComPort;
		}

		public override IWizard Wizard
		{
			get
			{
				IWizardPage next = Chosen == RealtimeDeviceConnectionType.Bluetooth ? (IWizardPage)new BTDevicesWizardPage() : new InternetConnectionTypeWizardPage();
				return new Wizard(string.Empty, new IWizardPage[] { next }, m_arrObjects);
			}
		}

		public override bool Deactivate(PageNavigationType eType)
		{
			if (eType != PageNavigationType.Next)
				return true;
			NewProfileWizard.Settings settings = Find<NewProfileWizard.Settings>();
			if (settings != null)
				settings.DeviceConnectionType = Chosen;
			IRealtimeProfile profile = Find<IRealtimeProfile>();
			if (profile != null && profile.Device != null && (profile.Device.DeviceConnection == null || profile.Device.DeviceConnection.Type != Chosen))
			{
				if (Chosen == RealtimeDeviceConnectionType.Bluetooth)
					profile.Device.DeviceConnection = new BluetoothConnection();
				else if (Chosen == RealtimeDeviceConnectionType.ComPort)
					profile.Device.DeviceConnection = new ComPortConnection();
				else
					profile.Device.DeviceConnection = new InternalGSMConnection();
			}
			return true;
		}
	}

	/// <summary>
	/// Unlocks the SIM of the internal modem with its PIN, then goes on to the kind of internet
	/// connection. A PIN the SIM refuses keeps the wizard on the page.
	/// </summary>
	internal class PinPukCodesWizardPage : WizardPage
	{
		private readonly TextBox m_tbxPIN = new TextBox { PasswordChar = '*' };

		public PinPukCodesWizardPage()
		{
			Add(new Label { Text = Resource.PinPukCode, Height = 40 });
			Add(m_tbxPIN);
		}

		public override bool HasWizard()
		{
			return true;
		}

		public override IWizard Wizard
		{
			get { return new Wizard(string.Empty, new IWizardPage[] { new InternetConnectionTypeWizardPage() }, m_arrObjects); }
		}

		public override bool Deactivate(PageNavigationType eType)
		{
			IRealtimeProfile profile = Find<IRealtimeProfile>();
			InternalGSMConnection gsm = profile == null || profile.Device == null ? null : profile.Device.DeviceConnection as InternalGSMConnection;
			if (eType != PageNavigationType.Next || gsm == null)
				return true;
			try
			{
				if (gsm.SendCommand("AT+CPIN=\"" + m_tbxPIN.Text + "\"", 5000).TrimEnd().EndsWith("OK"))
					return true;
			}
			catch (System.Exception)
			{
			}
			MessageBox.Show(Resource.PINWrong, Resource.MsgCaptionInvalidEntry, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			return false;
		}
	}
}
