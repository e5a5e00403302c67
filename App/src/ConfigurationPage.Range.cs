/*
 * Handles the range part of a configuration screen. Two value editors supply start and end values,
 * which are parsed through the importer's Chat.ParseValue on each read. Editor, combo and option
 * events make the item list redraw. The combo selection sets the header text and control
 * visibility, and the option box sets the label text, both taken from the texts array. CheckRange
 * marks whether a point is nearer leftPage than endRange, then refreshes the list and rebuilds its
 * rows.
 */
using Resco.Controls.AdvancedComboBox;
using Resco.Controls.CommonControls;
using Resco.Controls.OutlookControls;
using System;
using System.Windows.Forms;

namespace App
{
	internal sealed partial class ConfigurationPage : ScreenBase
	{

		private Resco.Controls.CommonControls.TabControl tabControl;

		private AmountComboBox comboBox;

		private ValueField startItem;

		private CaptionLabel label;

		private ValueField endItem;

		private Axis optionsBox;

		private ItemListView host;

		private DataImporter context;
		private DataImporter AppContext { get { return this.context; } }

		private bool headerEnabled;

		private Point2D leftPage;

		private bool isLocked;

		private Point2D endRange;

		private bool isInside;

		private string[] texts;

		/// <summary>
		/// Parsed again from the start editor's current value on every read; no result is cached.
		/// </summary>
		public double StartValue
		{
			get
			{
				return this.context.Chat.ParseValue(((IValueEditor)this.startItem).Value);
			}
		}

		public double EndValue
		{
			get
			{
				return this.context.Chat.ParseValue(((IValueEditor)this.endItem).Value);
			}
		}

		private void CheckRange(double b, double c)
		{
			// Because && binds tighter than ||, isLocked alone is enough to run the check,
			// whatever tab is selected.
			if (this.tabControl.SelectedIndex == 2 && this.headerEnabled || this.isLocked)
			{
				// When both distances are equal, the comparison fails and isInside is set to
				// false.
				if (Geometry.CenterDistance(b, c, this.leftPage.X, this.leftPage.Y) < Geometry.CenterDistance(b, c, this.endRange.X, this.endRange.Y))
				{
					this.isInside = true;
				}
				else
				{
					this.isInside = false;
				}
				this.host.RefreshItems();
				this.RebuildRows();
			}
		}

		private void ReadCurrentIndex(out int b)
		{
			this.context.GetCurrentIndex(this.host, out b);
		}

		private void ReadIndex(out int b)
		{
			this.context.GetIndex(out b);
		}

		private void OnStartItemChanged(object b, EventArgs c)
		{
			this.host.Redraw();
		}

		private void OnEndItemChanged(object b, EventArgs c)
		{
			this.host.Redraw();
		}

		private void OnComboIndexChanged(object b, EventArgs c)
		{
			// Index 3 takes texts[27] for the header; every other index takes texts[28].
			if (((AdvancedComboBox)this.comboBox).SelectedIndex == 3)
			{
				base.HeaderText = this.texts[27];
			}
			else
			{
				base.HeaderText = this.texts[28];
			}
			this.UpdateControlVisibility();
			this.host.Redraw();
		}

		private void OnRangeChanged(object b, EventArgs c)
		{
			this.host.Redraw();
		}

		private void OnOptionChanged(object b, EventArgs c)
		{
			if (((ICheckable)this.optionsBox).Checked)
			{
				this.label.Text = this.texts[29];
			}
			else
			{
				this.label.Text = this.texts[30];
			}
			this.host.Redraw();
		}
	}
}
