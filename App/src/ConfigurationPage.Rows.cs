/*
 * Handles taps on a list row and fills an advanced list with coordinate rows for one point. Which
 * point is used depends on isInside: leftPage when true, endRange when false. Tapping cell 0 opens
 * a modal Snapshot dialog for that point and, on OK, stores a new manual entry and records its
 * name as the matching caption. Tapping cell 1 shows the stored caption and point. RebuildRows
 * clears the list and refills it through AddRow, depending on the combo box selection, between
 * BeginUpdate and EndUpdate.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;
using Resco.Controls.OutlookControls;


namespace App
{
	internal sealed partial class ConfigurationPage: ScreenBase
	{
		/// <summary>
		/// Cell index 0 creates an entry and cell index 1 shows one; any other index does nothing.
		/// </summary>
		private void OnCellClick(object sender, Resco.Controls.AdvancedList.CellEventArgs e)
		{
			if (e.CellIndex == 0)
			{
				Snapshot dlg = new Snapshot(context);
				
				if (isInside)
					dlg.Initialize(context.GetProject(), "", leftPage);
				else
					dlg.Initialize(context.GetProject(), "", endRange);

				if (NavigationForm.ShowModal(dlg) == DialogResult.OK)
				{
					EntryEventArgs entry = new EntryEventArgs();
					// After GetValues the entry is marked manual and given the page's point, so
					// the position always comes from leftPage or endRange.
					dlg.GetValues(ref entry);
					
					entry.IsManual = true;
					if (isInside)
						entry.Position = leftPage;
					else
						entry.Position = endRange;
					entry.HasPosition = true;

					// Projected coordinates and the Converted flag are only set while the clock is
					// active; otherwise they keep their defaults.
					if (context.Clock.IsActive())
					{
						entry.Converted = context.Clock.Convert(entry.Position.Easting, entry.Position.Northing, entry.Position.Elevation, out entry.Projected.X, out entry.Projected.Y, out entry.Projected.Z);
					}

					entry.Filter = FilterKind.Standard;
					entry.ApplyDefaults(context.Defaults);
					// Index 0 puts the newest entry first, and the entry is already in the project
					// when Complete and Update run.
					context.Project.Entries.Insert(0, entry);
					dlg.Complete(entry);
					entry.Update(context, host, UpdateMode.Default);

					if (isInside)
						leftCaption = entry.Name;
					else
						rightCaption = entry.Name;

					context.Items2.History.LastName = entry.Name;
				}
				// The dialog is disposed whether it returned OK or not.
				dlg.Dispose();
			
			}
			else if (e.CellIndex == 1)
			{
				if (isInside)
				{
					NavigationForm.Current.ShowEntry(ErrorLevel.None, null, leftCaption, leftPage, default(BoundsInfo));
				}
				else
				{
					NavigationForm.Current.ShowEntry(ErrorLevel.None, null, rightCaption, endRange, default(BoundsInfo));
				}
				
			}
		}

		/// <summary>
		/// Each data row has four columns and uses templates 0, 1 and 2 for its normal, alternate
		/// and selected states.
		/// </summary>
		private void AddRow(string txt0, string txt1, string txt2, string txt3)
		{
			Resco.Controls.AdvancedList.Row row0 = new Resco.Controls.AdvancedList.Row();
			row0.StringData = new string[] { txt0, txt1, txt2, txt3 };
			row0.TemplateIndex = 0;
			row0.AlternateTemplateIndex = 1;
			row0.SelectedTemplateIndex = 2;
			int inserted = ((Resco.Controls.AdvancedList.AdvancedList)list).DataRows.Add(row0);
		}

		/// <summary>
		/// Template 3 is used for every state, so the separator looks the same when selected.
		/// </summary>
		private void AddSeparatorRow()
		{
			Resco.Controls.AdvancedList.Row row0 = new Resco.Controls.AdvancedList.Row();
			row0.TemplateIndex = 3;
			row0.AlternateTemplateIndex = 3;
			row0.SelectedTemplateIndex = 3;
			int inserted0 = ((Resco.Controls.AdvancedList.AdvancedList)list).DataRows.Add(row0);
		}

		private void RebuildRows()
		{
			((Resco.Controls.AdvancedList.AdvancedList)list).BeginUpdate();
			((System.Collections.CollectionBase)((Resco.Controls.AdvancedList.AdvancedList)list).DataRows).Clear();

			// Any selection other than 0 to 3 leaves the list empty and ShowHeader unchanged.
			if ((((Resco.Controls.AdvancedComboBox.AdvancedComboBox)comboBox).SelectedIndex == 0) || (((Resco.Controls.AdvancedComboBox.AdvancedComboBox)comboBox).SelectedIndex == 1))
			{
				((Resco.Controls.AdvancedList.AdvancedList)list).ShowHeader = (headerEnabled && isLocked);

				string fieldString = texts[52];
				Point2D point = leftPage;
				if (!isInside)
				{
					point = endRange;
					fieldString = texts[53];
				}

				// In portrait the title gets its own row and is then cleared, so the coordinate
				// rows leave their first column empty. For example, portrait with easting first
				// gives four rows: title, easting, northing, height.
				if (!DisplayMetrics.IsLandscape)
				{
					this.AddRow(fieldString, "", "", "");
					fieldString = ""; 
				}
		
				if (context.Items2.Translations.EastingFirst)
				{    
					this.AddRow(fieldString, context.Items2.Translations.EastingLabel, "", context.Items2.FormatCoordinate(point.Easting));
					this.AddRow("", context.Items2.Translations.NorthingLabel, "", context.Items2.FormatCoordinate(point.Northing));
				}
				else
				{
					this.AddRow(fieldString, context.Items2.Translations.NorthingLabel, "", context.Items2.FormatCoordinate(point.Northing));
					this.AddRow("", context.Items2.Translations.EastingLabel, "", context.Items2.FormatCoordinate(point.Easting));
				}

				// The height row is always added, with an empty value when no elevation is set, so
				// there are always three coordinate rows.
				if (point.Elevation.IsSet)
				{					
					this.AddRow("", context.Items2.Translations.HeightLabel, "", context.Items2.FormatHeight(point.Elevation.Value));
				}
				else
				{
					this.AddRow("", context.Items2.Translations.HeightLabel, "", "");
				}

			}
			else if (((Resco.Controls.AdvancedComboBox.AdvancedComboBox)comboBox).SelectedIndex == 2 || (((Resco.Controls.AdvancedComboBox.AdvancedComboBox)comboBox).SelectedIndex == 3))
			{
				((Resco.Controls.AdvancedList.AdvancedList)list).ShowHeader = false;

				// Selections 2 and 3 always show leftPage, whatever isInside is, and hide the
				// header.
				string fieldString =  texts[54];

				if (!DisplayMetrics.IsLandscape)
				{
					this.AddRow(fieldString, "", "", "");
					fieldString = ""; 
				}

				if (context.Items2.Translations.EastingFirst)
				{    
					this.AddRow(fieldString, context.Items2.Translations.EastingLabel, "", context.Items2.FormatCoordinate(leftPage.Easting));
					this.AddRow("", context.Items2.Translations.NorthingLabel, "", context.Items2.FormatCoordinate(leftPage.Northing));
				}
				else
				{
					this.AddRow(fieldString, context.Items2.Translations.NorthingLabel, "", context.Items2.FormatCoordinate(leftPage.Northing));
					this.AddRow("", context.Items2.Translations.EastingLabel, "", context.Items2.FormatCoordinate(leftPage.Easting));
				}

				if (leftPage.Elevation.IsSet)
				{					
					this.AddRow("", context.Items2.Translations.HeightLabel, "", context.Items2.FormatHeight(leftPage.Elevation.Value));
				}
				else
				{
					this.AddRow("", context.Items2.Translations.HeightLabel, "", "");
				}
			
			}
			((Resco.Controls.AdvancedList.AdvancedList)list).EndUpdate();
		}
	}
}
