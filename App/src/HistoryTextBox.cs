using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using Resco.Controls.CommonControls;

namespace App
{
	/// <summary>
	/// Summary description for HistoryTextBox.
	/// </summary>
	public sealed partial class HistoryTextBox : DomainTextBox
	{
		DataImporter owner;						// parent form
		public event EventHandler HistorySelected;		// published when databook is selected
		public event EventHandler ValueChanged;		// published when value is changed
		PickerDialog dialog;						// databook window
		int historyId;							// databook ID
		bool valueAdded;							// indicates that valueis added to databook
		static bool dialogMaximized;							// indicates maximize of databook dialog
		static bool historyUsed;							// indicates if databook is used
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Form where it is located</param>
		public HistoryTextBox(DataImporter parent) : base()
		{
			owner = parent;
			HistorySelected = null;
			dialog = null;
			historyId = 0;
			valueAdded = false;
			Initialize();
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Form where it is located</param>
		/// <param name="listId">Databook ID that is used</param>
		public HistoryTextBox(DataImporter parent, int listId) : base()
		{
			owner = parent;
			HistorySelected = null;
			dialog = null;
			historyId = listId;
			Initialize();
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Form where it is located</param>
		/// <param name="target">Label to use as text source</param>
		public HistoryTextBox(DataImporter parent, Label target) : base(target)
		{
			owner = parent;
			historyId = 0;
			Initialize();
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Form where it is located</param>
		/// <param name="target">Label to use as text source</param>
		public HistoryTextBox(DataImporter parent, TransparentLabel target) : base(target)
		{
			owner = parent;
			historyId = 0;
			Initialize();
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Form where it is located</param>
		/// <param name="listId">Databook ID that is used</param>
		/// <param name="target">Label to use as text source</param>
		public HistoryTextBox(DataImporter parent, int listId, Label target) : base(target)
		{
			owner = parent;
			historyId = listId;
			Initialize();
		}
		/// <summary>
		/// Clears databook
		/// </summary>
		public void DisposeDialog()
		{
			if (dialog != null)
			{
				dialog.Dispose();
				dialog = null;
			}
		}
		/// <summary>
		/// Returns infomation about if databook was opened.
		/// </summary>
		public bool HistoryUsed
		{
			get { return historyUsed; }
		}
		private void Initialize()
		{
			// With the history list enabled, the box shows the databook button and becomes
			// multi-line; otherwise it shows an ellipsis button.
			if (owner.Items2.Settings.UseHistoryList)
			{
				ButtonType = ButtonDisplayMode.DataBookButton;
				MultiLine = true;
			}
			else
				ButtonType = ButtonDisplayMode.EllipsisButton;
			ButtonSpace = -1;
			ContentMargin = new Rectangle(0, 0, 0, 0);
			ValueChanged = null;
			historyUsed = false;
		}
		/// <summary>
		/// OnButtonClick event override. 
		/// Shows last opened databook if no databook is specified.
		/// </summary>
		protected override void OnButtonClick(TouchTextBoxButtonEventArgs e)
		{
			base.OnButtonClick (e);
			ShowPicker();

		}
		/// <summary>
		/// Shows DataBook Dialog
		/// </summary>
		public void ShowPicker()
		{
			// Static and shared by all instances: HistoryUsed shows only whether the most recent
			// picker on any box selected a list.
			historyUsed = false;
			//Cleanup
			int selLength = SelectionLength;
			int selStart = SelectionStart;
			// Runs the lost-focus handler by hand so the typed text is stored in the databook
			// before the dialog opens; valueAdded is set there and read below.
			OnLostFocus(null);
			ConfigEntry dbItem = null;
			if (dialog == null)
				dialog = new PickerDialog(owner, historyId, dialogMaximized && historyId == 0, Text);
			else
			{
				dialog.SearchText = Text;
				// A reused dialog is told whether a value was added since it was built, so it can
				// refresh its list; the flag is cleared once passed on.
				dialog.ListChanged = valueAdded;
				valueAdded = false;
			}
			RaiseHistory(true);
			DialogResult answer = NavigationForm.ShowModal(dialog);
			RaiseHistory(false);
			if (answer == DialogResult.OK)
			{
				dbItem = dialog.SelectedItem;
				if (dbItem != null)
					dbItem.Size = DateTime.Now.Ticks;
				historyUsed = dialog.ListSelected;
				// call dbSelect event
				if (dialog.ListSelected && HistorySelected != null)
					HistorySelected(this, null);
				// insert text into text box
				if (dbItem != null)
				{
					SelectionStart = selStart;
					SelectionLength = selLength;
					// A full selection, including empty text with an empty selection, replaces the
					// whole text. A partial selection is replaced in place, and no selection
					// appends with the chat separator.
					if (SelectionLength == Text.Length)
					{
						Text = dbItem.Label;
						SelectAll();
					}
					else
					{
						if (SelectionLength > 0)
						{
							string text = "";
							if (SelectionStart > 0)
								text = Text.Substring(0, SelectionStart);
							// Example: Text "abcdef", SelectionStart 2, SelectionLength 2, Label
							// "X" gives "abXef".
							text += dbItem.Label + Text.Substring(SelectionStart + SelectionLength);
							Text = text;
						}
						else
						{
							Text = Text.Trim();
							if (Text.Length > 0)
								Text += owner.Chat.Separator + dbItem.Label;
							else
								Text = dbItem.Label;
						}
					}
				}
				else
					Text = "";
				// call value change event
				if (ValueChanged != null)
					ValueChanged.Invoke(null, null);
			}
			// Static, so the maximized state carries over to every HistoryTextBox.
			dialogMaximized = dialog.Maximized;
		}
		/// <summary>
		/// OnLostFocus event override.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			string val = Text.Trim();
			ConfigEntry dbItem;
			HistoryList db = owner.GetHistoryList(historyId);
			// Only databooks with a positive ID store typed values. ID 0 never gains entries here.
			if (historyId > 0)
			{
				if (val.Length > 0 && db != null)
				{
					// Whitespace is trimmed first, so text of only spaces adds nothing, and a
					// value already found is not added again.
					if (!db.TryFind(val, null, out dbItem))
					{
						dbItem = new ConfigEntry();
						if (historyId > 0)
							dbItem.Kind = BaudRate.Manual;
						dbItem.Label = val;
						db.Items.Add(dbItem);
						valueAdded = true;
					}
				}
			}
			base.OnLostFocus (e);
		}
		/// <summary>
		/// Dispose override
		/// </summary>
		/// <param name="disposing">Indicates if dispose is called</param>
		protected override void Dispose(bool disposing)
		{
			if (dialog != null)
				dialog.Dispose();
			base.Dispose(disposing);
		}
		/// <summary>
		/// Key up event override
		/// </summary>
		/// <param name="e">Event data</param>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
			{
				string text = "";
				if (e.KeyCode == Keys.Left)
					text = owner.ValueCycler.Previous(Text);
				else
					text = owner.ValueCycler.Next(Text);
				// An empty result from the cycler leaves the text unchanged and passes the key on
				// to the base handler.
				if (text.Length > 0)
					Text = text;
				else
					base.OnKeyUp (e);
			}
			else
				base.OnKeyUp (e);
		}
	}

	/// <summary>
	/// Delegate comparer for databook items
	/// </summary>
	public sealed class ValueComparer : IComparer
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ValueComparer() {}
		/// <summary>
		/// Compare method 
		/// </summary>
		int IComparer.Compare(object x, object y) 
		{
			ConfigEntry left = (ConfigEntry) x;
			ConfigEntry right = (ConfigEntry)y;
			// Orders by Label with the string's CompareTo, so the order follows the current
			// culture.
			return left.Label.CompareTo(right.Label);
		}
	}
	/// <summary>
	/// Delegate comparer for databook items
	/// </summary>
	public sealed class RecencyComparer : IComparer
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public RecencyComparer() {}
		/// <summary>
		/// Compare method 
		/// </summary>
		int IComparer.Compare(object x, object y) 
		{
			ConfigEntry left = (ConfigEntry)x;
			ConfigEntry right = (ConfigEntry)y;
			// Entries with a nonzero Size sort first, newest first; zero-Size entries follow.
			// Label breaks ties in both groups. Example: Sizes 500, 0, 900 sort as 900, 500, 0.
			if (left.Size != 0 && right.Size != 0)
			{
				if (left.Size < right.Size)
					return 1;
				if (left.Size > right.Size)
					return -1;
				return left.Label.CompareTo(right.Label);
			}
			else
			{
				if (left.Size != 0)
					return -1;
				if (right.Size != 0)
					return 1;
				return left.Label.CompareTo(right.Label);
			}
		}
	}
}
