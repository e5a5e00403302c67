/*
 * Refreshes the page content, then sets the current page text to the account name or the
 * empty-selection caption while auth is suspended.
 */
using System.Windows.Forms;

#pragma warning disable 1591

namespace App
{
	internal sealed partial class PageEditorForm : ScreenBase
	{
		#region Private Methods

		private void UpdateStatusText(bool b)
		{
			PrepareRefresh();
			// b picks what is held off during the refresh: true clears isUpdatingText, false
			// suspends auth instead.
			if (b)
			{
				isUpdatingText = false;
				RefreshContent(true);
				isUpdatingText = true;
			}
			else
			{
				presenter.Auth.Suspend();
				RefreshContent(true);
				presenter.Auth.Resume();
			}
			presenter.Auth.Suspend();
			isUpdatingText = false;
			if (NavigationForm.Instance.Settings.ShowAccountName)
			{
				if (presenter.Auth.IsSignedIn || presenter.Auth.IsCached)
				{
					currentPage.Text = presenter.Auth.Account.DisplayName;
				}
				else
				{
					currentPage.Text = emptySelection.Caption;
				}
			}
			else
			{
				currentPage.Text = emptySelection.Caption;
			}
			// Set to true whatever its value was on entry.
			isUpdatingText = true;
			presenter.Auth.Resume();
			if (isEnabled)
			{
				presenter.Auth.Refresh();
			}
		}

		#endregion Private Methods
	}
}
