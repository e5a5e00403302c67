/*
 * Keeps the editor dialog's toolbar images, readouts and graph overlay in step with its state
 * fields, and runs the follow-up screens for the dialog's menu choices. The three image methods
 * read viewMode, primaryScheme or secondaryScheme and pick a large image on high-resolution
 * displays, writing it to ImageVgaDefault when DisplayMetrics.UseLeadtools is set and to
 * ImageDefault otherwise. UpdateLayout fills three inputs only while isVisibleHint is set, and
 * ResetView clears those inputs and the flag. ShowChoiceDialog calls OnExit(false) before the
 * chosen screen and OnEnter(false) after it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;
using Resco.Controls.CommonControls;
using Resco.Controls.OutlookControls;
using Resco.Controls.MessageBox;

namespace App 
{ 
	internal sealed partial class EditorDialog : ScreenBase
	{ 
		/// <summary>
		/// While isVisibleHint is false nothing is written, so the inputs keep what they last
		/// showed until ResetView clears them.
		/// </summary>
		private void UpdateLayout() 
{ 
 if (isVisibleHint) 
 { 
 // The caption gets the absolute value of currentMeasure, so -12.5 and 12.5 display the same.
 captionState.SetValue(Math.Abs(currentMeasure.Value), appContext.Items2.FormatMeasure(Math.Abs(currentMeasure.Value), false)); 
 // The raw elapsedSeconds is stored, but the shown text is formatted from its absolute value.
 priceInput.SetValue(elapsedSeconds, appContext.Items2.FormatDuration(Math.Abs(elapsedSeconds), false)); 
 // With no pending measure the discount input is cleared rather than left showing an older value.
 if (pendingMeasure.HasValue) 
 discountInput.SetValue(pendingMeasure.Value, appContext.Items2.FormatPendingMeasure(pendingMeasure.Value, false)); 
 else 
 discountInput.Clear(); 
 } 
} 
 
private void ResetView() 
{ 
 captionState.Clear(); 
 priceInput.Clear(); 
 discountInput.Clear(); 
 isVisibleHint = false; 
 elapsedSeconds = 0; 
 // Only one panel's selection is reset: detailPanel's when it is visible, otherwise footerPanel's
 // if that one is visible.
 if (detailPanel != null && detailPanel.Visible) 
 { 
 detailPanel.ResetSelection(); 
 } 
 else if (footerPanel != null) 
 { 
 if (footerPanel.Visible) 
 { 
 footerPanel.ClearSelection(); 
 } 
 } 
} 
 
/// <summary>
/// A viewMode other than Table or Graph leaves the current image untouched.
/// </summary>
private void UpdateToolbarImage() 
{ 
 if (viewMode == InternalState.Table) 
 { 
 if (DisplayMetrics.IsHighResolution) 
 { 
 if (DisplayMetrics.UseLeadtools) 
 noteEdit.ImageVgaDefault = ImageResources4.TableLarge; 
 else 
 noteEdit.ImageDefault = ImageResources4.TableLarge; 
 } 
 else 
 { 
 noteEdit.ImageDefault = ImageResources4.TableSmall; 
 } 
 } 
 else if (viewMode == InternalState.Graph) 
 { 
 if (DisplayMetrics.IsHighResolution) 
 { 
 if (DisplayMetrics.UseLeadtools) 
 noteEdit.ImageVgaDefault = ImageResources4.GraphLarge; 
 else 
 noteEdit.ImageDefault = ImageResources4.GraphLarge; 
 } 
 else 
 { 
 noteEdit.ImageDefault = ImageResources4.GraphSmall; 
 } 
 } 
} 
 
/// <summary>
/// Besides the button image, the caption's text, value and unit colours follow the toggle;
/// captionState is null-checked, nameEdit is not. Values other than On and Off change nothing.
/// </summary>
private void UpdateNavigationButton() 
{ 
 if (primaryScheme == Toggle.Off) 
 { 
 if (DisplayMetrics.IsHighResolution) 
 { 
 if (DisplayMetrics.UseLeadtools) 
 nameEdit.ImageVgaDefault = ThemeColors.NavigateOffLarge; 
 else 
 nameEdit.ImageDefault = ThemeColors.NavigateOffLarge; 
 if (captionState != null) 
 { 
 captionState.TextColor = ThemeColors.OffColorLarge; 
 captionState.ValueColor = ThemeColors.OffColorLarge; 
 captionState.UnitColor = ThemeColors.OffColorLarge; 
 } 
 } 
 else 
 { 
 nameEdit.ImageDefault = ThemeColors.NavigateOff; 
 if (captionState != null) 
 { 
 captionState.TextColor = ThemeColors.OffColor; 
 captionState.ValueColor = ThemeColors.OffColor; 
 captionState.UnitColor = ThemeColors.OffColor; 
 } 
 } 
 } 
 else if (primaryScheme == Toggle.On) 
 { 
 if (DisplayMetrics.IsHighResolution) 
 { 
 if (DisplayMetrics.UseLeadtools) 
 nameEdit.ImageVgaDefault = ThemeColors.NavigateOnLarge; 
 else 
 nameEdit.ImageDefault = ThemeColors.NavigateOnLarge; 
 if (captionState != null) 
 { 
 captionState.TextColor = ThemeColors.OnColorLarge; 
 captionState.ValueColor = ThemeColors.OnColorLarge; 
 captionState.UnitColor = ThemeColors.OnColorLarge; 
 } 
 } 
 else 
 { 
 nameEdit.ImageDefault = ThemeColors.NavigateOn; 
 if (captionState != null) 
 { 
 captionState.TextColor = ThemeColors.OnColor; 
 captionState.ValueColor = ThemeColors.OnColor; 
 captionState.UnitColor = ThemeColors.OnColor; 
 } 
 } 
 } 
} 
 
private void UpdateSortButtonImage() 
{ 
 // Each of the three toggle states has its own small and large sort image; any other value leaves
 // the button as it is.
 if (secondaryScheme == Toggle.Off) 
 { 
 if (DisplayMetrics.IsHighResolution) 
 { 
 if (DisplayMetrics.UseLeadtools) 
 codeEdit.ImageVgaDefault = ThemeColors.SortOffLarge; 
 else 
 codeEdit.ImageDefault = ThemeColors.SortOffLarge; 
 } 
 else 
 { 
 codeEdit.ImageDefault = ThemeColors.SortOff; 
 } 
 } 
 else if (secondaryScheme == Toggle.On) 
 { 
 if (DisplayMetrics.IsHighResolution) 
 { 
 if (DisplayMetrics.UseLeadtools) 
 codeEdit.ImageVgaDefault = ThemeColors.SortOnLarge; 
 else 
 codeEdit.ImageDefault = ThemeColors.SortOnLarge; 
 } 
 else 
 { 
 codeEdit.ImageDefault = ThemeColors.SortOn; 
 } 
 } 
 else if (secondaryScheme == Toggle.Alternate) 
 { 
 if (DisplayMetrics.IsHighResolution) 
 { 
 if (DisplayMetrics.UseLeadtools) 
 codeEdit.ImageVgaDefault = ThemeColors.SortAlternateLarge; 
 else 
 codeEdit.ImageDefault = ThemeColors.SortAlternateLarge; 
 } 
 else 
 { 
 codeEdit.ImageDefault = ThemeColors.SortAlternate; 
 } 
 } 
} 
 
private void DrawSelection() 
{ 
 // The grid goes down first, so the selection below is drawn over it.
 if (viewMode == InternalState.Graph) 
 { 
 if (appContext.Chat.ShowGrid) 
 appContext.DrawGrid(detailPanel); 
 if (isVisibleHint) 
 { 
 short savedLayer; 
 double cosine; 
 double sine; 
 double startAngle; 
 double endAngle; 
 double sweep; 
 double scale; 
 // The selection is drawn on layer 0 and its own layer is restored afterwards, so the change is
 // not kept.
 if (deviceInfo == RenderMode.Normal) 
 { 
 savedLayer = selection.Layer; 
 selection.Layer = 0; 
 Boolean drawn = selection.Draw(appContext, detailPanel, UpdateMode.Selected); 
 selection.Layer = savedLayer; 
 } 
 else if (deviceInfo == RenderMode.Outline) 
 { 
 // scale is the panel width in map units, so with a width of 50 units the line runs from
 // viewOffset minus 50 times (cosine, sine) to viewOffset plus the same, along the direction from
 // GetCircleAngles.
 scale = detailPanel.PixelsToUnits(detailPanel.Width); 
 Geometry.GetCircleAngles(minimumBounds, maximumBounds, out cosine, out sine, out startAngle, out endAngle, out sweep); 
 Boolean lineDrawn = detailPanel.DrawLine(viewOffset.X - cosine * scale, viewOffset.Y - sine * scale, 0.0, viewOffset.X + cosine * scale, viewOffset.Y + sine * scale, 0.0, 7, 0, 1, 1f, UpdateMode.Normal); 
 // A second line joins the minimum and maximum bounds directly.
 Boolean boundsDrawn = detailPanel.DrawLine(minimumBounds.X, minimumBounds.Y, 0.0, maximumBounds.X, maximumBounds.Y, 0.0, 0, 0, 2, 1f, UpdateMode.Normal); 
 } 
 else if (deviceInfo == RenderMode.Filled) 
 { 
 // Both ellipses share one geometry; isDirty picks which of the two gets the fill flag.
 Boolean outerDrawn = detailPanel.DrawEllipse(currentPosition.X, currentPosition.Y, 0.0, scaleX, scaleY, scaleZ, !isDirty, 7, 0, 1, 1f, UpdateMode.Normal); 
 Boolean innerDrawn = detailPanel.DrawEllipse(currentPosition.X, currentPosition.Y, 0.0, scaleX, scaleY, scaleZ, isDirty, 0, 0, 2, 1f, UpdateMode.Normal); 
 } 
 // The point symbol at viewOffset is drawn in every render mode, after the mode-specific shapes.
 short symbolId = 0; 
 Boolean pointDrawn = detailPanel.DrawSymbol(viewOffset.X, viewOffset.Y, viewOffset.Elevation.Value, "", "", viewOffset.Elevation, 6, -1, -1, 1, UpdateMode.Hide, DrawMode.New, true, ref symbolId); 
 } 
 } 
} 
 
private void OnCancelClick(object sender, EventArgs e) 
{ 
 if (detailPanel != null) 
 { 
 // Pending panel edits are cancelled before the dialog reports Cancel and closes.
 detailPanel.CancelEdit(); 
 } 
 DialogResult = DialogResult.Cancel; 
 Close(); 
} 
 
/// <summary>
/// On a hit the caller's array is replaced with the row's Values and true is returned; on a miss
/// values is left as passed.
/// </summary>
private Boolean TryGetCachedValues(short id, ref Single[] values) 
{ 
 RowItem row = (RowItem)appContext.Filter.GetItem(id); 
 if (row != null) 
 { 
 values = row.Values; 
 return true; 
 } 
 return false; 
} 
 
private void ShowChoiceDialog() 
{ 
 // The ids 1, 2 and 3 given to the menu items are the values the switch below handles.
 Resco.Controls.MessageBox.MenuItem[] menuItems = new Resco.Controls.MessageBox.MenuItem[] { new Resco.Controls.MessageBox.MenuItem(labels[23], 1), new Resco.Controls.MessageBox.MenuItem(labels[24], 2), new Resco.Controls.MessageBox.MenuItem(labels[25], 3) }; 
 if (DisplayMetrics.IsHighResolution) 
 { 
 menuItems[0].Image = ImageResources4.NewItemLarge; 
 menuItems[1].Image = ImageResources4.ReportLarge; 
 menuItems[2].Image = (Bitmap)IconGalleryForm.Instance.GetHugeImage(25); 
 } 
 else 
 { 
 menuItems[0].Image = ImageResources4.NewItemSmall; 
 menuItems[1].Image = ImageResources4.ReportSmall; 
 menuItems[2].Image = (Bitmap)IconGalleryForm.Instance.GetMediumImage(25); 
 } 
 Int32 choice = MessageDialog.Show<int>(MessageBoxIcon.Exclamation, labels[26], labels[27], 0, false, false, menuItems); 
 // Pending window messages are processed after the message box closes and before OnExit(false).
 Application.DoEvents(); 
 OnExit(false); 
 // The finally block ensures OnEnter(false) follows OnExit(false) even if a screen throws; a
 // choice outside 1 to 3 runs no screen.
 try 
 { 
 switch(choice) 
 { 
 case 1: 
 { 
 ItemModel model = new ItemModel(appContext, null); 
 // Only an OK result creates the item, which is owned by the current user and inserted at the top
 // of the project's list.
 if (NavigationForm.ShowModal(model) == DialogResult.OK) 
 { 
 var item = model.CreateItem(); 
 item.SetOwner(appContext.CurrentUser); 
 appContext.Project.Items.Insert(0, item); 
 } 
 } 
 break; 
 case 2: 
 { 
 ChartReportWriter writer = new ChartReportWriter(appContext); 
 DialogResult result = NavigationForm.ShowModal(writer); 
 // The report writer is disposed as soon as its modal screen returns.
 writer.Dispose(); 
 } 
 break; 
 case 3: 
 { 
 ShowSaveDialog(); 
 } 
 break; 
 } 
 } 
 finally 
 { 
 OnEnter(false); 
 } 
} 
 
private void ShowSaveDialog() 
{ 
 DetailScreen settingsScreen = new DetailScreen(appContext, NavigationForm.Current, 5, true); 
 if (NavigationForm.ShowModal(settingsScreen) == DialogResult.OK) 
 { 
 // The controller is told to show the position only when showing is on and centring is off.
 controller.ApplySettings(appContext.Chat.PortName, appContext.Chat.BaudRate, appContext.Chat.Timeout, appContext.Chat.Protocol, appContext.Chat.Interval, appContext.Chat.ShowPosition && !appContext.Chat.CenterOnPosition, appContext.Chat.PositionSymbolSize); 
 if (preview != null) 
 { 
 // The preview is visible only while position display is on and the connection is up.
 preview.Visible = appContext.Chat.ShowPosition && connectionState.IsConnected; 
 preview.SymbolSize = appContext.Chat.PositionSymbolSize; 
 preview.Centered = appContext.Chat.CenterOnPosition; 
 } 
 connectionState.CenterOnPosition = appContext.Chat.CenterOnPosition; 
 // The detail panel is refreshed after all the settings above are applied.
 detailPanel.UpdatePosition(); 
 } 
 // The settings screen is disposed whatever the dialog result.
 settingsScreen.Dispose(); 
} 
	} 
} 
