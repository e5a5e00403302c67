using System;
using System.Windows.Forms;
using ALRINOR.Renvirio.Connections.Bluetooth;
using ALRINOR.Renvirio.GNSS;
using ALRINOR.Renvirio.GNSS.Realtime;

namespace ALRINOR.Renvirio.Wizards.Bluetooth
{
	/// <summary>
	/// The last page of the Bluetooth wizard: whether the device can be used.
	/// </summary>
	internal class BTResultWizardPage : WizardPage
	{
		private readonly PictureBox m_pbxResult = new PictureBox { Height = 48, SizeMode = PictureBoxSizeMode.CenterImage };
		private readonly Label m_lblResult = new Label { Height = 60 };

		public BTResultWizardPage()
		{
			Add(m_pbxResult);
			Add(m_lblResult);
		}

		public bool ConnectionSuccess { get; set; }

		public override void Activate()
		{
			m_pbxResult.Image = ConnectionSuccess ? Resource.ProcessSuccess : Resource.ProcessFailed;
			m_lblResult.Text = ConnectionSuccess ? Resource.BTConnectionSuccess : Resource.BTConnectionFailed;
		}
	}

	/// <summary>
	/// Pairs the chosen Bluetooth device with the passkey entered; a radio of an RTCM radio profile
	/// is kept as a serial port device. The result page follows.
	/// </summary>
	internal class BTPasskeyWizardPage : WizardPage
	{
		private readonly TextBox m_tbxPasskey = new TextBox { PasswordChar = '*' };
		private bool m_bPaired;

		public BTPasskeyWizardPage()
		{
			Add(new Label { Text = Resource.PINAuthentication, Height = 40 });
			Add(m_tbxPasskey);
		}

		public override IWizard Wizard
		{
			get
			{
				BTResultWizardPage page = new BTResultWizardPage { ConnectionSuccess = m_bPaired };
				return new Wizard(string.Empty, new IWizardPage[] { page }, m_arrObjects);
			}
		}

		public override bool HasWizard()
		{
			return true;
		}

		public override bool Deactivate(PageNavigationType eType)
		{
			BluetoothDevice device = Find<BluetoothDevice>();
			if (eType != PageNavigationType.Next || device == null)
				return true;
			m_bPaired = device.PairDevice(m_tbxPasskey.Text);
			IRealtimeProfile profile = Find<IRealtimeProfile>();
			if (m_bPaired && profile != null && profile.Type == RealtimeProfileType.RtcmRadio)
				GNSSMeasurementEngine.PairedBluetoothDevicesManager.AddSerialPortDevice(device.Address);
			return true;
		}
	}
}
