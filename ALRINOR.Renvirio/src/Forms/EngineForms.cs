using System;
using System.Drawing;
using System.Windows.Forms;
using ALRINOR.Renvirio.GNSS;
using ALRINOR.Renvirio.GNSS.Controls;
using ALRINOR.Renvirio.GNSS.Devices;
using ALRINOR.Renvirio.Wizards;

namespace ALRINOR.Renvirio.GNSS.Devices
{
	/// <summary>
	/// A control of the GNSS status bar; it shows a state of the device it is given.
	/// </summary>
	internal interface ISurveyStatusbarControl
	{
		ISurveyDevice Device { get; set; }
	}
}

namespace ALRINOR.Renvirio.Forms
{
	/// <summary>
	/// The window that holds the GNSS status controls in a row (realtime source, solution type,
	/// satellites used, battery); a device change is handed to each of them.
	/// </summary>
	internal class GNSSStatusBar : Form
	{
		private readonly IntPtr m_hwndParent;

		public GNSSStatusBar(IntPtr hwndParent)
		{
			m_hwndParent = hwndParent;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			Control[] arrControls = { new BatteryStatusControl(), new NumUsedSatellitesStatusControl(), new SolutionTypeControl(), new RealtimeSourceControl() };
			foreach (Control control in arrControls)
			{
				control.Dock = DockStyle.Left;
				Controls.Add(control);
			}
			ClientSize = new Size(46 * arrControls.Length, 46);
		}

		/// <summary>
		/// Whether the bar docks itself again to its parent when moved away.
		/// </summary>
		public bool AutoRedock { get; set; } = true;

		public void OnDeviceChanged(IGNSSDevice device)
		{
			foreach (Control control in Controls)
				if (control is ISurveyStatusbarControl)
					((ISurveyStatusbarControl)control).Device = device;
		}
	}

	/// <summary>
	/// Shows the product's version and release date.
	/// </summary>
	internal class AboutDialog : Form
	{
		public AboutDialog(ProductType eProductType)
		{
			Product info = Product.Info(eProductType);
			Label lblVersion = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = info.Version + "  " + info.ReleaseDate.ToShortDateString() };
			Controls.Add(lblVersion);
			Size = new Size(240, 120);
		}
	}

	/// <summary>
	/// Edits the engine's settings; OK saves them.
	/// </summary>
	internal class GNSSSettingsDialog : Form
	{
		private readonly GNSSSettings m_Settings;

		public GNSSSettingsDialog(GNSSSettings settings, ProductType eProductType)
		{
			m_Settings = settings;
			PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = settings.General };
			Button btnOK = new Button { Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
			Controls.Add(grid);
			Controls.Add(btnOK);
			AcceptButton = btnOK;
		}

		protected override void OnClosed(EventArgs e)
		{
			if (DialogResult == DialogResult.OK)
				m_Settings.Save();
			base.OnClosed(e);
		}
	}

	/// <summary>
	/// Asks whether the receiver of the antenna manager's driver is the one to use; OK makes it the
	/// manager's device.
	/// </summary>
	internal class SelectAntennaDialog : Form
	{
		private readonly AntennaManager m_Manager;

		public SelectAntennaDialog(AntennaManager manager)
		{
			m_Manager = manager;
			ListBox lbxDevices = new ListBox { Dock = DockStyle.Fill };
			if (manager.Driver != null && manager.Driver.Device != null)
				lbxDevices.Items.Add(manager.Driver.GetType().Name);
			Button btnOK = new Button { Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
			Controls.Add(lbxDevices);
			Controls.Add(btnOK);
			AcceptButton = btnOK;
		}

		public new DialogResult Show()
		{
			DialogResult result = ShowDialog();
			if (result == DialogResult.OK && m_Manager.Driver != null)
				m_Manager.Device = m_Manager.Driver.Device;
			return result;
		}
	}

	/// <summary>
	/// Shows a process page and runs its process; the result is OK when the process succeeded.
	/// </summary>
	internal class ProcessStatusWizardDialog : Form
	{
		private readonly IProcessStatusWizardPage m_Page;

		public ProcessStatusWizardDialog(IProcessStatusWizardPage page)
		{
			m_Page = page;
			page.Parent = this;
		}

		public DialogResult Run()
		{
			return ShowDialog();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			m_Page.Activate();
			bool bSuccess = m_Page.RunProcess();
			m_Page.Deactivate(PageNavigationType.Next);
			DialogResult = bSuccess ? DialogResult.OK : DialogResult.Abort;
		}
	}
}
