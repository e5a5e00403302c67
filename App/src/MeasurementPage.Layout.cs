/*
 * Reads a single GPS value on request and builds the controls of the second tab page of the
 * measurement screen. The refresh handler connects the receiver only if it was disconnected, reads
 * one point, copies its value into the secondValue editor, and then restores the earlier
 * connection state. BuildLayout2 reuses or creates the shared panel and builds the item list view.
 * It then builds a bottom panel holding two labelled numeric editors, a hidden progress bar and a
 * status label. A landscape pass moves these controls and adds a details strip at the top. Every
 * size and position is multiplied by DisplayMetrics.Factor.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.OutlookControls;
using Resco.Controls.CommonControls;
using ArrayList = System.Collections.ArrayList;
using OpenNETCF.Drawing;
using Resco.Controls.AdvancedComboBox;
using GpsToolsNET;

namespace App
{
	/// <summary>
	/// Measurement page: screen layout and GPS reading
	/// </summary>
	public sealed partial class MeasurementPage : ScreenBase
	{
        #region events that observe Tab controls

        #region refreshButton onClick

        /// <summary>
        /// Keeps the button disabled while the reading runs, so a second click cannot start another
        /// read on the same session.
        /// </summary>
        private void HandleRefreshClick(object sender, System.EventArgs e)
		{
			refreshButton.Enabled = false;

			// The connection state is saved first so that the receiver is left exactly as it was
			// found.
			bool gpsIsConnected = dataSession.Receiver.Filter.IsConnected;
			if(!gpsIsConnected)
			{
				dataSession.SetConnected(true);
			}

			double  GPSX;
			double  GPSY;
			Measurement gpsref;
			// Only the success flag and the returned measurement are used; the GPSX and GPSY
			// coordinates are discarded.
			bool result = dataSession.GetPoint(true, out GPSX, out GPSY, out gpsref);

			if(result)
			{
				((IValueEditor) secondValue).Value = gpsref.Value;
			}

			// Disconnects only when this handler made the connection; passing the saved value,
			// which is false here, restores the original state.
			if (!gpsIsConnected)
			{
				dataSession.SetConnected(gpsIsConnected);
			}

			refreshButton.Enabled = true;

		}
		#endregion
		#endregion

		#region BuildLayout2 code
		/// <summary>
		/// Builds tabPage2 in portrait geometry first, then overrides the positions and sizes when
		/// the screen is in landscape mode. Controls are added to the tab page only at the end,
		/// after their final bounds are set.
		/// </summary>
		private void BuildLayout2()
		{
            controlButton();
			Rectangle tabPage2IDs = tabPage2.ClientRectangle;

			// The shared panel is built once; on later calls, setting Parent moves the existing
			// panel onto this tab page instead of creating a second one.
			if (sharedPanel == null)
			{
				BuildTabPageMeasureImage(tabPage2IDs);
				tabPage2.Controls.Add(sharedPanel);
			}
			else sharedPanel.Parent = tabPage2;
			graphPanel = new ItemListView(hostContext.Items2.Headings.Values, hostContext.Items2.Translations.Values);
			// In portrait the list starts 39 units below the top and leaves 147 units free. For
			// example, with Factor 2 and a client height of 500, the list is 500 - 294 = 206
			// pixels tall.
			graphPanel.Location = new System.Drawing.Point(0, tabPage2IDs.Top + 39 * DisplayMetrics.Factor);
			graphPanel.Size = new System.Drawing.Size(tabPage2IDs.Width, tabPage2IDs.Height - 147 * DisplayMetrics.Factor);
			graphPanel.ShowHeader = false;
			graphPanel.TextChangedOnCalibration += new CallbackQueue(graphPanel_TextChangedOnCalibration);
			graphPanel.ChangeImageText += new CallbackQueue(graphPanel_ChangeImageText);
			graphPanel.ChangeImage += new CallbackQueue(graphPanel_ChangeImage);
			graphPanel.ImageDeleted += new CallbackQueue(graphPanel_ImageDeleted);
			graphPanel.SelectionChanged += new SelectionChangedHandler(graphPanel_SelectionChanged);
			graphPanel.ImageOpened += new EventHandler(graphPanel_ImageOpened);
			// Filled after the handlers are attached.
			FillGraphPanel();

			titleLabel = new TransparentLabel();

			titleLabel.Font = DisplayMetrics.DialogFont;
			titleLabel.Location =new System.Drawing.Point(2 * DisplayMetrics.Factor, 8 * DisplayMetrics.Factor);
			titleLabel.Size = new System.Drawing.Size(46 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			titleLabel.Text = this.captions[17];

			// The label is passed into the editor, which shows it on its left side.
			valueEditor = new InputBox(titleLabel);
			valueEditor.Size = new Size(tabPage2IDs.Width - 52 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
			valueEditor.Location = new Point(48 * DisplayMetrics.Factor, 4 * DisplayMetrics.Factor );
						
			valueEditor.InputState = ViewState.Numeric;
			valueEditor.LostFocus += new EventHandler(numBoxOrientation_LostFocus);
			valueEditor.LabelMode = LabelKind.Left;
			valueEditor.Border  = BorderKind.Single;
			valueEditor.GotFocus += new EventHandler(tabPage_GotFocus);
			valueEditor.KeyDown += new KeyEventHandler(numOrienteering_KeyDown);

            captionLabel = new TransparentLabel();
			captionLabel.Font = DisplayMetrics.DialogFont;
			captionLabel.Location = new System.Drawing.Point(
				2 * DisplayMetrics.Factor, 36 * DisplayMetrics.Factor);
			captionLabel.Size = new System.Drawing.Size(46 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			captionLabel.Text = this.captions[18];

			secondEditor = new HistoryTextBox(hostContext, captionLabel);
            secondEditor.Location = new Point(48 * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
			secondEditor.Size = new System.Drawing.Size(tabPage2IDs.Width - 52 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
			secondEditor.InputState = ViewState.Numeric;
			secondEditor.LostFocus += new EventHandler(numBox_LostFocusPointInc);
			secondEditor.GotFocus += new EventHandler(tabPage_GotFocus);
			
			secondEditor.NumValueChanged +=new EventHandler(numBoxTargetAngle_NumValueChanged);
			secondEditor.NumValueChanging +=new EventHandler(numBoxTargetAngle_NumValueChanging);
			secondEditor.KeyDown += new KeyEventHandler(numBoxTargetAngle_KeyDown);
				
			// Starts hidden with a range of 0 to 10 and shares the second row with captionLabel
			// and secondEditor in portrait.
			progressBar = new ProgressIndicator();
			progressBar.Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, 32 * DisplayMetrics.Factor);
			progressBar.Size = new System.Drawing.Size(tabPage2IDs.Width/2, 24 * DisplayMetrics.Factor);
			progressBar.Font = DisplayMetrics.DialogFont;
			progressBar.Value = 0;
			progressBar.Visible = false;
			progressBar.Maximum = 10;

			statusLabel = new TransparentLabel();
			statusLabel.Font = DisplayMetrics.DialogFont;
			// The status label fills the space to the right of the progress bar. With Factor 1 and
			// a width of 240, the bar ends at 2 + 120 = 122, so the label starts at 126 and is 240
			// - 122 - 6 = 112 wide.
			statusLabel.Location = new System.Drawing.Point(progressBar.Right + 4*DisplayMetrics.Factor, 36 * DisplayMetrics.Factor);
			statusLabel.Size = new System.Drawing.Size(tabPage2IDs.Width - progressBar.Right - 6 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
			statusLabel.Text = "";
			statusLabel.TextAlign  = ContentAlignment.TopCenter;		

			contentPanel = new BrushStyle();
			// Anchored to the portrait bottom of the list; the landscape branch re-anchors it
			// after the list is resized.
			contentPanel.Location = new System.Drawing.Point(0, graphPanel.Bottom);
			contentPanel.Size = new System.Drawing.Size(tabPage2IDs.Width, 62 * DisplayMetrics.Factor);
			// Leadtools mode gets a vertical grey gradient; otherwise a flat grey is used and any
			// gradient is cleared.
			if (DisplayMetrics.UseLeadtools)
			{
				contentPanel.GradientBackColor = new GradientColor(Color.FromArgb(229, 229, 229), Color.FromArgb(200, 200, 200), FillDirection.Vertical);
			}
			else
			{
				contentPanel.BackColor = Color.FromArgb(200, 200, 200);
				contentPanel.GradientBackColor = null;
			}

			contentPanel.Controls.Add(titleLabel);
			contentPanel.Controls.Add(valueEditor);
			contentPanel.Controls.Add(captionLabel);
			contentPanel.Controls.Add(secondEditor);
			contentPanel.Controls.Add(progressBar);
			contentPanel.Controls.Add(statusLabel);

			// landscape layout
			if (!DisplayMetrics.PortraitMode)
			{
				// Landscape reserves 16 units at the top for detailsList and 50 units on the
				// right, so the list is narrower and starts lower than in portrait.
				graphPanel.Location = new System.Drawing.Point(0, tabPage2IDs.Top + 16 * DisplayMetrics.Factor);
				graphPanel.Size = new System.Drawing.Size(tabPage2IDs.Width - 50 * DisplayMetrics.Factor, tabPage2IDs.Height-76 * DisplayMetrics.Factor);
				titleLabel.Size = new System.Drawing.Size(30 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
                titleLabel.Text = this.captions[19];

				// Both editors share one row, each one's position following the previous control's
				// right edge. On Qvga with Factor 1, valueEditor spans 32 to 179, captionLabel
				// starts at 181, and secondEditor starts at 211 with a width of 187.
				if (DisplayMetrics.Mode == DeviceModel.Qvga)
				{
					// edit boxes
					valueEditor.Location = new System.Drawing.Point(32 * DisplayMetrics.Factor, 4 * DisplayMetrics.Factor);
					valueEditor.Size = new System.Drawing.Size(147 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);

					captionLabel.Location = new System.Drawing.Point(valueEditor.Right + 2 * DisplayMetrics.Factor,
						titleLabel.Location.Y);
				
					captionLabel.Size = new System.Drawing.Size(30 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
					captionLabel.Text = this.captions[20];

					secondEditor.Location = new System.Drawing.Point(captionLabel.Location.X + 30 * DisplayMetrics.Factor, 
						valueEditor.Location.Y);
					secondEditor.Size = new System.Drawing.Size(187 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				}
				else
				{
					valueEditor.Location = new System.Drawing.Point(32 * DisplayMetrics.Factor, 4 * DisplayMetrics.Factor);
					valueEditor.Size = new System.Drawing.Size(107 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);

					captionLabel.Location = new System.Drawing.Point(valueEditor.Right + 2 * DisplayMetrics.Factor,
						titleLabel.Location.Y);
				
					captionLabel.Size = new System.Drawing.Size(30 * DisplayMetrics.Factor, 16 * DisplayMetrics.Factor);
					captionLabel.Text = this.captions[20];

					secondEditor.Location = new System.Drawing.Point(captionLabel.Location.X + 30 * DisplayMetrics.Factor, 
						valueEditor.Location.Y);
					secondEditor.Size = new System.Drawing.Size(147 * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);
				}

				// progress bar
				progressBar.Location = new System.Drawing.Point(2 * DisplayMetrics.Factor, 4 * DisplayMetrics.Factor);
				progressBar.Size = new System.Drawing.Size(tabPage2IDs.Width/2, 24 * DisplayMetrics.Factor);

				// status label
				statusLabel.Location = new System.Drawing.Point(progressBar.Right + 4 * DisplayMetrics.Factor, 8 * DisplayMetrics.Factor);
				statusLabel.Size = new System.Drawing.Size(tabPage2IDs.Width - progressBar.Right - 6 * DisplayMetrics.Factor, 
					16 * DisplayMetrics.Factor);

				// details list
				detailsList = new CanvasRenderer(hostContext.Items2, dataSession, false);
				detailsList.Size = new System.Drawing.Size(tabPage2IDs.Width - 50*DisplayMetrics.Factor , 16*DisplayMetrics.Factor);
				detailsList.Location = new System.Drawing.Point(0, tabPage2IDs.Top);
                // Shrinks to 36 units and is placed under the resized list.
                contentPanel.Size = new System.Drawing.Size(tabPage2IDs.Width, 36 * DisplayMetrics.Factor);
                contentPanel.Location = new System.Drawing.Point(0, graphPanel.Bottom);
				tabPage2.Controls.Add(detailsList);
			}
			// Added last so that each control is inserted with its final layout.
			tabPage2.Controls.Add(graphPanel);
			tabPage2.Controls.Add(contentPanel);

		}
		#endregion
	}
}
