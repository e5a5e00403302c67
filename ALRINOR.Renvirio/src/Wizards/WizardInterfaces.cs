using System;
using System.Windows.Forms;

namespace ALRINOR.Renvirio.Wizards
{
	/// <summary>
	/// How a wizard page is left.
	/// </summary>
	internal enum PageNavigationType
	{
		Next,
		Back,
		Cancel
	}

	/// <summary>
	/// A sequence of wizard pages over a shared set of objects.
	/// </summary>
	internal interface IWizard
	{
		void SetObjects(object[] arrObject);
	}

	/// <summary>
	/// A page of a wizard: it shows its panel in the wizard's window, works on the objects it is
	/// given and may lead on to a further wizard.
	/// </summary>
	internal interface IWizardPage
	{
		IWizard Wizard { get; }

		Control Parent { set; }

		bool HasWizard();

		void SetObjects(params object[] arrObject);

		void Activate();

		/// <summary>
		/// Returns false to keep the wizard on this page.
		/// </summary>
		bool Deactivate(PageNavigationType eType);
	}

	/// <summary>
	/// A page that runs a process (such as connecting) and shows its progress.
	/// </summary>
	internal interface IProcessStatusWizardPage : IWizardPage
	{
		/// <summary>
		/// Runs the process; true when it succeeded.
		/// </summary>
		bool RunProcess();
	}
}
