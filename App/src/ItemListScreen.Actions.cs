/*
 * Runs the item list screen's actions: drawing the graph overlay, cancelling, the three-choice
 * actions menu, starting and stopping a measurement, and saving and resetting the page.
 * DrawOverlay draws only in graph view, and what it draws depends on itemSource. ShowActionsMenu
 * runs each chosen action between BeginOperation and EndOperation. ToggleMeasurement and
 * SaveAndReset share pageIndex, scrollState, pageLoader and pageState, and both finish through
 * UpdateControls with the current pageIndex.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace App
{
	internal sealed partial class ItemListScreen : ScreenBase
	{
		private void DrawOverlay()
		{
			// isScrolling is cleared on every call, even when the view is not Graph and nothing is
			// drawn.
			isScrolling = false;
			if (viewMode == InternalState.Graph)
			{
				if (context.Chat.ClearBeforeDraw)
				{
					context.ClearCanvas(itemFormatter);
				}
				if (itemSource == RenderMode.Normal)
				{
					// The selection's mode is forced to 0 only for this draw and then restored, so
					// the selection keeps its mode afterwards.
					short savedMode = selection.Mode;
					selection.Mode = 0;
					selection.Draw(context, itemFormatter, UpdateMode.Overlay);
					selection.Mode = savedMode;
				}
				else if (itemSource == RenderMode.Outline)
				{
					itemFormatter.DrawLine(origin.X, origin.Y, 0d, target.X, target.Y, 0d, 0, 0, 2, 1f, UpdateMode.Immediate);
				}
				else if (itemSource == RenderMode.Filled)
				{
					// Both arcs share the centre and the range. One takes !isLoaded and the other
					// isLoaded, and they differ in the trailing style arguments, so two arcs are
					// drawn whatever isLoaded is.
					itemFormatter.DrawArc(offset.X, offset.Y, 0d, minValue, maxValue, stepValue, !isLoaded, 7, 0, 1, 1f, UpdateMode.Immediate);
					itemFormatter.DrawArc(offset.X, offset.Y, 0d, minValue, maxValue, stepValue, isLoaded, 0, 0, 2, 1f, UpdateMode.Immediate);
				}
				if (isBusy)
				{
					double dx, dy, angle1, angle2, angle3, scale;
					if (itemSource == RenderMode.Normal)
					{
						// As in the draw above, the mode is forced to 0 for this draw and restored.
						short savedMode = selection.Mode;
						selection.Mode = 0;
						selection.Draw(context, itemFormatter, UpdateMode.Overlay);
						selection.Mode = savedMode;
					}
					else if (itemSource == RenderMode.Outline)
					{
						// The line is centred on backupPath and runs dx*scale and dy*scale to each
						// side, with its direction taken from origin and target. For example,
						// backupPath (10,5), dx 0.6, dy 0.8 and scale 20 give a line from (-2,-11)
						// to (22,21).
						scale = itemFormatter.PixelsToUnits(itemFormatter.Width);
						Geometry.GetCircleAngles(origin, target, out dx, out dy, out angle1, out angle2, out angle3);
						itemFormatter.DrawLine(backupPath.X - dx * scale, backupPath.Y - dy * scale, 0d, backupPath.X + dx * scale, backupPath.Y + dy * scale, 0d, 7, 0, 1, 1f, UpdateMode.Immediate);
					}
					else if (itemSource == RenderMode.Filled)
					{
						itemFormatter.DrawArc(offset.X, offset.Y, 0d, minValue, maxValue, stepValue, !isLoaded, 7, 0, 1, 1f, UpdateMode.Immediate);
						itemFormatter.DrawArc(offset.X, offset.Y, 0d, minValue, maxValue, stepValue, isLoaded, 0, 0, 2, 1f, UpdateMode.Immediate);
					}
					// DrawPoint needs pointIndex by reference; it starts at 0 and is not read
					// afterwards.
					short pointIndex = 0;
					itemFormatter.DrawPoint(backupPath.X, backupPath.Y, backupPath.Data.Height, "", "", backupPath.Data, 6, -1, -1, 1, UpdateMode.Deferred, DrawMode.Default, true, ref pointIndex);
				}
			}
		}
		private void OnCancelClick(object sender, EventArgs e)
		{
			// The formatter is released only if it exists, and the Cancel result is set before the
			// form closes.
			if (itemFormatter != null)
			{
				itemFormatter.Release();
			}
			base.DialogResult = DialogResult.Cancel;
			base.Close();
		}
		private bool TryGetValues(short index, ref float[] values)
		{
			// If the filter returns null, the method returns false and leaves values untouched.
			// Any other non-RowItem result makes the cast throw.
			RowItem item = (RowItem)context.Filter.GetItem(index);
			if (item != null)
			{
				values = item.Values;
				return true;
			}
			return false;
		}
		private void ShowActionsMenu()
		{
			// The ids 1 to 3 given here are the values the switch below acts on. The icon size
			// depends on the display resolution.
			Resco.Controls.MessageBox.MenuItem[] items = new Resco.Controls.MessageBox.MenuItem[3];
			items[0] = new Resco.Controls.MessageBox.MenuItem(labels[23], 1);
			items[1] = new Resco.Controls.MessageBox.MenuItem(labels[24], 2);
			items[2] = new Resco.Controls.MessageBox.MenuItem(labels[25], 3);
			if (DisplayMetrics.IsHighResolution)
			{
				items[0].Image = ImageResources4.ImportHuge;
				items[1].Image = ImageResources4.ChartHuge;
				items[2].Image = (Bitmap)IconGalleryForm.Instance.GetHugeImage(25);
			}
			else
			{
				items[0].Image = ImageResources4.ImportMedium;
				items[1].Image = ImageResources4.ChartMedium;
				items[2].Image = (Bitmap)IconGalleryForm.Instance.GetMediumImage(25);
			}
			int choice = MessageDialog.Show<int>(MessageBoxIcon.Exclamation, labels[26], labels[27], 0, false, false, items);
			// Pending window messages are processed after the dialog closes and before the
			// operation begins.
			Application.DoEvents();
			BeginOperation(false);
			// The finally block runs EndOperation even if an action throws. Any choice other than
			// 1 to 3 does nothing.
			try
			{
				switch (choice)
				{
				case 1:
					ItemModel model = new ItemModel(context, null);
					if (NavigationForm.ShowDialog(model) == DialogResult.OK)
					{
						ProjectItem newItem = model.CreateItem();
						newItem.SetOwner(context.Owner);
						// A new item is inserted at the front of the project's list, and only when
						// the dialog returns OK.
						context.Project.Items.Insert(0, newItem);
					}
					break;
				case 2:
					ChartReportWriter writer = new ChartReportWriter(context);
					NavigationForm.ShowDialog(writer);
					writer.Dispose();
					break;
				case 3:
					ShowDetailScreen();
					break;
				}
			}
			finally
			{
				EndOperation(false);
			}
		}
		private void ShowDetailScreen()
		{
			DetailScreen screen = new DetailScreen(context, NavigationForm.Current, 4, false);
			// Only an OK result resets the state, redraws the plot, reapplies the button styles
			// and reloads the formatter. The screen is disposed in both cases.
			if (NavigationForm.ShowDialog(screen) == DialogResult.OK)
			{
				ResetState();
				UpdatePlot();
				okButton.Style = context.Chat.ButtonStyle;
				cancelButton.Style = context.Chat.ButtonStyle;
				helpButton.Style = context.Chat.HelpButtonStyle;
				itemFormatter.Reload();
			}
			screen.Dispose();
		}
		private void ToggleMeasurement()
		{
			// A running or editable measurement is stopped. In Manual trigger mode the progress
			// bar is then hidden and the method returns; in other modes it returns with nothing
			// more done.
			if (Context.IsRunning || isEditable)
			{
				Context.Stop();
				if (Context.Instrument.Config.TriggerMode == TriggerMode.Manual)
				{
					scrollState.Visible = false;
					UpdateControls(true, pageIndex);
					return;
				}
			}
			else
			{
				isDragging = false;
				toolbar.SelectedIndex = -1;
				Measurement measurement = pageLoader.Measurement;
				measurement.Clear();
				if (pageState != null)
				{
					pageState.Measurement.Clear();
				}
				UpdateControls(false, pageIndex);
				scrollState.Value = 0;
				scrollState.Visible = true;
				scrollState.ShowText = false;
				// isDragging holds Measure's result, and the out values feed the propagation
				// below.
				isDragging = Context.Measure(true, out left, out pointerY, out lastMeasure);
				if (Context.Instrument.Config.TriggerMode == TriggerMode.Manual)
				{
					// In Manual mode the bar stays visible and the controls stay disabled while
					// the measurement is still running.
					if (!Context.IsRunning)
					{
						scrollState.Visible = false;
						UpdateControls(true, pageIndex);
						return;
					}
				}
				else
				{
					scrollState.Visible = false;
					if (isDragging)
					{
						pageLoader.Measurement = lastMeasure;
						pageLoader.TargetHeight = GetTargetHeight();
						if (pageState != null)
						{
							pageState.Measurement = lastMeasure;
						}
						// On success the measured values and anchorPoint are stored and pageIndex
						// becomes 1. A failed propagation or measurement sets pageIndex to 0 and
						// clears the plots instead.
						if (GeodeticMath.Propagate(context.Channel.Origin, context.Channel.StationHeight, GetTargetHeight(), left, context.Channel.Orientation, pointerY, lastMeasure.Height, true, context.Chat.StationMeasurement, context.Chat.ReferenceMeasurement, Context.Instrument.Config.Correction, out anchorPoint))
						{
							pageLoader.Left = left;
							pageLoader.PointerY = pointerY;
							pageLoader.AnchorPoint = anchorPoint;
							isDirty = true;
							ResetState();
							UpdatePlot();
							pageIndex = 1;
						}
						else
						{
							pageIndex = 0;
							ClearPlots();
						}
					}
					else
					{
						pageIndex = 0;
						ClearPlots();
					}
					UpdateControls(true, pageIndex);
				}
			}
		}
		private void SaveAndReset()
		{
			// Nothing happens unless SavePage succeeds.
			if (SavePage())
			{
				pageIndex = 0;
				// When tab 0 is already selected, OnTabChanged is called directly; otherwise
				// selecting tab 0 is left to trigger it.
				if (tabControl.SelectedIndex == 0)
				{
					OnTabChanged(null, null);
				}
				else
				{
					tabControl.SelectedIndex = 0;
				}
				ClearPlots();
				UpdateControls(true, pageIndex);
			}
		}
	}
}
