using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ALRINOR.Renvirio.GNSS;

namespace ALRINOR.Renvirio.Wizards
{
	/// <summary>
	/// A dialog that leads through wizard pages over one set of objects, which every page is given.
	/// Next leaves a page when the page agrees (Deactivate); after the last page, a page that has a
	/// wizard of its own hands over to that wizard's pages, otherwise the wizard ends with OK. Back
	/// returns to the page before, Cancel ends with Cancel. A page that runs a process runs it when
	/// it is shown.
	/// </summary>
	internal class Wizard : Form, IWizard
	{
		private IWizardPage[] m_arrPages;
		private int m_nPage;
		private readonly Stack<KeyValuePair<IWizardPage[], int>> m_stkBefore = new Stack<KeyValuePair<IWizardPage[], int>>();
		private readonly Panel m_pnlPage = new Panel { Dock = DockStyle.Fill };
		private readonly Button m_btnBack = new Button { Text = "<", Dock = DockStyle.Left };
		private readonly Button m_btnNext = new Button { Dock = DockStyle.Right };
		private readonly Button m_btnCancel = new Button { Dock = DockStyle.Right };

		public Wizard(string strTitle, IWizardPage[] arrPages, object[] arrObjects)
		{
			Text = strTitle;
			m_arrPages = arrPages;
			Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
			m_btnCancel.Text = Resource.CancelButtonText;
			pnlButtons.Controls.AddRange(new Control[] { m_btnBack, m_btnNext, m_btnCancel });
			Controls.Add(m_pnlPage);
			Controls.Add(pnlButtons);
			ClientSize = new Size(240, 296);
			m_btnBack.Click += delegate { Back(); };
			m_btnNext.Click += delegate { Next(); };
			m_btnCancel.Click += delegate { Cancel(); };
			if (arrObjects != null)
				SetObjects(arrObjects);
		}

		/// <summary>
		/// The pages of this wizard.
		/// </summary>
		public IWizardPage[] Pages
		{ get { return m_arrPages; } }

		/// <summary>
		/// Hands the objects to every page.
		/// </summary>
		public void SetObjects(object[] arrObject)
		{
			foreach (IWizardPage page in m_arrPages)
				page.SetObjects(arrObject);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (m_arrPages.Length == 0)
				DialogResult = DialogResult.OK;
			else
				ShowPage(0);
		}

		private void ShowPage(int nPage)
		{
			m_nPage = nPage;
			IWizardPage page = m_arrPages[nPage];
			m_pnlPage.Controls.Clear();
			page.Parent = m_pnlPage;
			foreach (Control control in m_pnlPage.Controls)
				control.Dock = DockStyle.Fill;
			m_btnBack.Enabled = nPage > 0 || m_stkBefore.Count > 0;
			m_btnNext.Text = nPage == m_arrPages.Length - 1 && !page.HasWizard() ? Resource.FinishButtonText : Resource.NextContinue;
			page.Activate();
			if (page is IProcessStatusWizardPage)
				((IProcessStatusWizardPage)page).RunProcess();
		}

		private void Next()
		{
			IWizardPage page = m_arrPages[m_nPage];
			if (!page.Deactivate(PageNavigationType.Next))
				return;
			if (m_nPage < m_arrPages.Length - 1)
			{
				ShowPage(m_nPage + 1);
				return;
			}
			Wizard next = page.HasWizard() ? page.Wizard as Wizard : null;
			if (next == null || next.m_arrPages.Length == 0)
			{
				DialogResult = DialogResult.OK;
				return;
			}
			m_stkBefore.Push(new KeyValuePair<IWizardPage[], int>(m_arrPages, m_nPage));
			m_arrPages = next.m_arrPages;
			ShowPage(0);
		}

		private void Back()
		{
			if (!m_arrPages[m_nPage].Deactivate(PageNavigationType.Back))
				return;
			if (m_nPage > 0)
			{
				ShowPage(m_nPage - 1);
				return;
			}
			KeyValuePair<IWizardPage[], int> before = m_stkBefore.Pop();
			m_arrPages = before.Key;
			ShowPage(before.Value);
		}

		private void Cancel()
		{
			m_arrPages[m_nPage].Deactivate(PageNavigationType.Cancel);
			DialogResult = DialogResult.Cancel;
		}
	}

	/// <summary>
	/// Shows one wizard page to edit the properties it holds: OK keeps them once the page agrees.
	/// </summary>
	internal class EditPropertiesWizardDialog : Form
	{
		private readonly IWizardPage m_Page;

		public EditPropertiesWizardDialog(IWizardPage page)
		{
			m_Page = page;
			Panel pnlPage = new Panel { Dock = DockStyle.Fill };
			Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
			Button btnOK = new Button { Text = Resource.NextContinue, Dock = DockStyle.Right };
			Button btnCancel = new Button { Text = Resource.CancelButtonText, Dock = DockStyle.Right };
			pnlButtons.Controls.AddRange(new Control[] { btnOK, btnCancel });
			Controls.Add(pnlPage);
			Controls.Add(pnlButtons);
			ClientSize = new Size(240, 296);
			page.Parent = pnlPage;
			foreach (Control control in pnlPage.Controls)
				control.Dock = DockStyle.Fill;
			btnOK.Click += delegate
			{
				if (m_Page.Deactivate(PageNavigationType.Next))
					DialogResult = DialogResult.OK;
			};
			btnCancel.Click += delegate
			{
				m_Page.Deactivate(PageNavigationType.Cancel);
				DialogResult = DialogResult.Cancel;
			};
		}

		public DialogResult Run()
		{
			return ShowDialog();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			m_Page.Activate();
		}
	}

	/// <summary>
	/// A wizard page whose controls stand on its own panel; the page keeps the objects it is given.
	/// </summary>
	internal abstract class WizardPage : IWizardPage
	{
		protected readonly Controls.PanelEx m_pnlPage = new Controls.PanelEx { Size = new Size(240, 268) };
		protected object[] m_arrObjects = new object[0];

		public virtual IWizard Wizard
		{ get { return null; } }

		public Control Parent
		{ set { m_pnlPage.Parent = value; } }

		public virtual bool HasWizard()
		{
			return false;
		}

		public virtual void SetObjects(params object[] arrObject)
		{
			m_arrObjects = arrObject ?? new object[0];
		}

		public virtual void Activate()
		{
		}

		public virtual bool Deactivate(PageNavigationType eType)
		{
			return true;
		}

		/// <summary>
		/// The first object of the type among those given.
		/// </summary>
		protected T Find<T>() where T : class
		{
			foreach (object obj in m_arrObjects)
				if (obj is T)
					return (T)obj;
			return null;
		}

		/// <summary>
		/// Adds a control below those added before.
		/// </summary>
		protected T Add<T>(T control) where T : Control
		{
			control.Dock = DockStyle.Top;
			m_pnlPage.Controls.Add(control);
			control.BringToFront();
			return control;
		}
	}
}
