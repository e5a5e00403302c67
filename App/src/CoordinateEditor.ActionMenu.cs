/*
 * Shows an action menu whose length depends on two module options and runs the chosen command. The
 * toolbar is disabled and the busy flag is set for the whole command, and a finally block restores
 * them. ProcessItems loops over found candidates, asks for a count or a distance and a name,
 * divides the item (or an entry it refers to) into points, and creates a layer at each point.
 * ProcessSelection asks for one distance and then repeatedly picks items, previews a point at that
 * distance, and stores it once the user confirms. UpdateSecondItem is the paint callback that
 * redraws the preview point at results[1], so the shared results list, activeSurface and
 * cancelButton.Tag link these methods.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using App.Resources;

namespace App
{
	public sealed partial class CoordinateEditor : ScreenBase
	{
		private void ShowActionMenu()
		{
			// num is the menu length: 10 when either module option is set, otherwise 4, so the
			// array holds only the items that can be shown.
			int num;
			if (AppHost.Instance.Options.IsSet((int)AppHost.ProModule) || AppHost.Instance.Options.IsSet((int)AppHost.ExpertModule))
				num = 10;
			else
				num = 4;
			Resco.Controls.MessageBox.MenuItem[] menuItems = new Resco.Controls.MessageBox.MenuItem[num];
			//
			menuItems[0] = new Resco.Controls.MessageBox.MenuItem(this.resourceStrings[48], 1);
			// The second argument is the value ShowMenu returns for the item, so values 1 to 10
			// line up with the switch cases below. Item 1 is menuItems[0].
			menuItems[1] = new Resco.Controls.MessageBox.MenuItem(this.resourceStrings[138], 2);
			menuItems[2] = new Resco.Controls.MessageBox.MenuItem(this.resourceStrings[139], 3);
			menuItems[3] = new Resco.Controls.MessageBox.MenuItem(this.resourceStrings[158], 4);
			// Slots 4 to 9 exist only in the 10-item array, so every block that touches them
			// repeats the same option test to stay inside the array bounds.
			if (AppHost.Instance.Options.IsSet((int)AppHost.ProModule) || AppHost.Instance.Options.IsSet((int)AppHost.ExpertModule))
			{
				menuItems[4] = new Resco.Controls.MessageBox.MenuItem(this.resourceStrings[160], 5);
				menuItems[5] = new Resco.Controls.MessageBox.MenuItem(this.resourceStrings[161], 6);
				menuItems[6] = new Resco.Controls.MessageBox.MenuItem(this.resourceStrings[159], 7);
				menuItems[7] = new Resco.Controls.MessageBox.MenuItem(this.resourceStrings[187], 8);
				menuItems[8] = new Resco.Controls.MessageBox.MenuItem(this.resourceStrings[203], 9);
				menuItems[9] = new Resco.Controls.MessageBox.MenuItem(this.resourceStrings[206], 10);
			}
			// Icons
			if (DisplayMetrics.IsHiDpi)
			{
				// On high-DPI displays the huge icon set is used. Items 0 and 2 come from the icon
				// gallery and the rest come from resources.
				menuItems[0].Image = (Bitmap)IconGalleryForm.Instance.GetHugeImage(19);
				menuItems[1].Image = ImageResources4.MenuIcon2Huge;
				menuItems[2].Image = (Bitmap)IconGalleryForm.Instance.GetHugeImage(29);
				menuItems[3].Image = ImageResources4.MenuIcon4Huge;
				if (AppHost.Instance.Options.IsSet((int)AppHost.ProModule) || AppHost.Instance.Options.IsSet((int)AppHost.ExpertModule))
				{
					menuItems[4].Image = ImageResources4.MenuIcon5Huge;
					menuItems[5].Image = ImageResources4.MenuIcon6Huge;
					menuItems[6].Image = ImageResources4.MenuIcon7Huge;
					menuItems[7].Image = ImageResources4.MenuIcon8Huge;
					menuItems[8].Image = ImageResources4.MenuIcon9Huge;
					menuItems[9].Image = ImageResources4.MenuIcon10Huge;
				}
			}
			else
			{
				menuItems[0].Image = (Bitmap)IconGalleryForm.Instance.GetMediumImage(19);
				menuItems[1].Image = ImageResources4.MenuIcon2Medium;
				menuItems[2].Image = (Bitmap)IconGalleryForm.Instance.GetMediumImage(29);
				menuItems[3].Image = ImageResources4.MenuIcon4Medium;
				if (AppHost.Instance.Options.IsSet((int)AppHost.ProModule) || AppHost.Instance.Options.IsSet((int)AppHost.ExpertModule))
				{
					menuItems[4].Image = ImageResources4.MenuIcon5Medium;
					menuItems[5].Image = ImageResources4.MenuIcon6Medium;
					menuItems[6].Image = ImageResources4.MenuIcon7Medium;
					menuItems[7].Image = ImageResources4.MenuIcon8Medium;
					menuItems[8].Image = ImageResources4.MenuIcon9Medium;
					menuItems[9].Image = ImageResources4.MenuIcon10Medium;
				}
			}
			//
			int menuItem = MessageDialog.ShowMenu<int>(MessageBoxIcon.Exclamation, this.resourceStrings[49], this.resourceStrings[50], 0, false, false, menuItems);
			// Only a positive result runs a command; any other return leaves the screen unchanged.
			if (menuItem > 0)
			{
				this.document.StopTracking();
				this.document.ClearHighlight();
				// All four toolbar items are disabled and greyed so no other action can start
				// while the command runs. The finally block turns them back to white and enabled.
				this.firstToolbarItem.Enabled = false;
				this.firstToolbarItem.ForeColor = Color.Silver;
				this.secondToolbarItem.Enabled = false;
				this.secondToolbarItem.ForeColor = Color.Silver;
				this.thirdToolbarItem.Enabled = false;
				this.thirdToolbarItem.ForeColor = Color.Silver;
				this.fourthToolbarItem.Enabled = false;
				this.fourthToolbarItem.ForeColor = Color.Silver;
				this.isBusy = true;
				// The argument is true for every command except item 1, which loads routes.
				bool bo = RestoreContentPanel(menuItem != 1);
				try
				{
					switch (menuItem)
					{
						case 1:
							LoadRoutes(false);
							break;
						case 2:
							Execute();
							break;
						case 3:
							CaptureRoute();
							break;
						case 4:
							ConfigureSnapOnCreate();
							break;
						case 5:
							// Cases 5 to 8 test the module options again, so they do nothing
							// without those options. Cases 9 and 10 have no such test; the menu
							// only offers them when the options are set.
							if (AppHost.Instance.Options.IsSet((int)AppHost.ProModule) || AppHost.Instance.Options.IsSet((int)AppHost.ExpertModule))
								ProcessItems(true);
							break;
						case 6:
							if (AppHost.Instance.Options.IsSet((int)AppHost.ProModule) || AppHost.Instance.Options.IsSet((int)AppHost.ExpertModule))
								ProcessItems(false);
							break;
						case 7:
							if (AppHost.Instance.Options.IsSet((int)AppHost.ProModule) || AppHost.Instance.Options.IsSet((int)AppHost.ExpertModule))
								ConfigureFilters();
							break;
						case 8:
							if (AppHost.Instance.Options.IsSet((int)AppHost.ProModule) || AppHost.Instance.Options.IsSet((int)AppHost.ExpertModule))
								ProcessSelection();
							break;
						case 9:
							ExportRoutes();
							break;
						case 10:
							ToggleParallelSnap();
							break;
					}
				}
				finally
				{
					// These steps sit in finally, so the toolbar, ShowToolbar and isBusy are
					// restored even if a command throws.
					this.firstToolbarItem.Enabled = true;
					this.firstToolbarItem.ForeColor = Color.White;
					this.secondToolbarItem.Enabled = true;
					this.secondToolbarItem.ForeColor = Color.White;
					this.thirdToolbarItem.Enabled = true;
					this.thirdToolbarItem.ForeColor = Color.White;
					this.fourthToolbarItem.Enabled = true;
					this.fourthToolbarItem.ForeColor = Color.White;
					ShowToolbar();
					this.isBusy = false;
				}
			}
		}

		/// <summary>
		/// byCount selects integer division into parts through DivideIntoParts. Otherwise
		/// DivideByDistance is used with a spacing value.
		/// </summary>
		private void ProcessItems(bool byCount)
		{
			double x, y;
			Measurement measurement;
			BrushTool item = null;
			PendingAction target = null;
			// results is shared with the other methods, so it is created lazily and emptied before
			// each use.
			if (this.results == null)
				this.results = new ArrayList();
			else
				this.results.Clear();
			int[] kinds;
			// With the survey option set, kinds 403, 402 and 401 can also be found. These are the
			// kinds redirected to a target further down.
			if (AppHost.Instance.Options.IsSet((int)AppHost.SurveyModule))
				kinds = new int[] { 203, 202, 200, 301, 205, 403, 402, 401 };
			else
				kinds = new int[] { 203, 202, 200, 301, 205 };
			try
			{
				bool done = false;
				bool accepted;
				double value;
				// value is passed by ref to the prompts, so each later prompt starts from the last
				// entered value. The first defaults are 10 parts or 2.0.
				if (byCount)
					value = 10.0;
				else
					value = 2.0;
				do
				{
					// If no candidate is found, done becomes true and the outer loop ends.
					if (this.FindCandidates("", true, true, kinds, this.results, out x, out y, out measurement) > 0)
					{
						item = (BrushTool)this.results[0];
						item.IsCalculated = false;
						bool linesAdded = item.AddToView(this.session, this.document, UpdateMode.Lines);
						bool pointsAdded = item.AddToView(this.session, this.document, UpdateMode.Points);
						this.activeSurface = item;
						// For kinds 403, 402 and 401, the division runs on the entry found by the
						// item's LayerId in session.Quest. Other kinds are divided directly.
						if (item.GetKind() == 403 || item.GetKind() == 402 || item.GetKind() == 401)
						{
							target = this.session.Quest.Find(item.LayerId);
						}
						else
							target = null;
						do
						{
							if (byCount)
								accepted = PromptForDistance(this.resourceStrings[168], ErrorCode.Default, 0, ref value);
							else
								accepted = PromptForPoint(this.resourceStrings[169], ErrorCode.Default, ref value, false, default(Point2D));
							if (accepted)
							{
								// In count mode the value is truncated first, so 0.7 or -3 gives a
								// count of 0 or less. A notice is shown and, since done is still
								// false, the prompt repeats.
								if (byCount && (int)value <= 0)
									Logger.Notify(this.resourceStrings[170]);
								else
								{
									// The absolute value matters only in distance mode: an entered
									// -2.5 becomes a spacing of 2.5.
									value = Math.Abs(value);
									// Both branches below set done to true, so this loop body runs
									// once.
									do
									{
										string layerName;
										if (PromptForText(this.resourceStrings[171], this.session.GetCurrentName(), LabelKind.Feature, out layerName))
										{
											// Each returned point becomes one layer. layerName is
											// passed by ref, so CreateUniqueLayer can change it
											// between points.
											ArrayList points = new ArrayList();
											if (target != null)
											{
												if (byCount)
													accepted = target.DivideIntoParts((int)value, points);
												else
													accepted = target.DivideByDistance(value, points);
											}
											else
											{
												if (byCount)
													accepted = item.DivideIntoParts((int)value, points);
												else
													accepted = item.DivideByDistance(value, points);
											}
											if (accepted)
											{
												Cursor.Current = Cursors.WaitCursor;
												try
												{
													for (int i = 0; i < points.Count; i++)
													{
														EntryEventArgs entry = this.CreateUniqueLayer(ref layerName, (Point2D)points[i], true);
													}
												}
												finally
												{
													Cursor.Current = Cursors.Default;
												}
											}
											else
												Logger.Notify(this.resourceStrings[172]);
											// done is set whether or not the division succeeded,
											// so each candidate gets one division attempt.
											done = true;
										}
										else
										{
											done = true;
											accepted = false;
										}
									} while (!done);
									// A cancel button tagged 1 leaves the prompt loop at once.
									if ((int)this.cancelButton.Tag == 1)
										break;
								}
							}
							else
							{
								done = true;
								accepted = false;
							}
						} while (!done);
						// When the cancel button is tagged 1, done is forced back to false, so the
						// current candidate is dropped and the outer loop searches again.
						// Otherwise processing ends.
						if ((int)this.cancelButton.Tag == 1)
							done = false;
						if (!done)
						{
							this.results.RemoveAt(0);
							this.activeSurface = null;
							this.document.Refresh();
						}
					}
					else
						done = true;
				} while (!done);
			}
			finally
			{
				// On every exit the shared list and the active surface are reset, so
				// UpdateSecondItem and later searches see no stale items.
				this.results.Clear();
				this.activeSurface = null;
			}
		}

		private void ProcessSelection()
		{
			// One distance, defaulting to 1.0, is asked for once and reused for every pass. A
			// distance of zero ends the method before any picking.
			double distance = 1.0;
			bool done = false;
			bool found;
			double restX, restY;
			Point2D picked = default(Point2D), target = default(Point2D);
			BoundingBox bounds;
			BrushTool item = null;
			EntryEventArgs first, second;
			int[] kinds = new int[] { 203, 200, 205, 300 };
			if (this.results == null)
				this.results = new ArrayList();
			// While this handler is set, repaints call UpdateSecondItem, which redraws the preview
			// point stored at results[1].
			this.paintHandler = new CallbackQueue(UpdateSecondItem);
			try
			{
				if (PromptForPoint(this.resourceStrings[188], ErrorCode.Standard, ref distance, false, default(Point2D)))
				{
					if (Math.Abs(distance) > 0.0)
					{
						do
						{
							this.results.Clear();
							// results is emptied each pass, so after FindCandidates the picked
							// item sits at index 0.
							if (this.FindCandidates(this.resourceStrings[189], true, false, kinds, this.results, out picked.X, out picked.Y, out picked.Z) > 0)
							{
								item = (BrushTool)this.results[0];
								item.IsCalculated = false;
								bool linesAdded = item.AddToView(this.session, this.document, UpdateMode.Lines);
								bool pointsAdded = item.AddToView(this.session, this.document, UpdateMode.Points);
								this.activeSurface = item;
								found = false;
								// For kind 300 a second location is required. The target is then
								// computed from that location and the first result, using the
								// negated distance.
								if (item.GetKind() == 300)
								{
									if (SearchLocation(this.resourceStrings[190], LocationQuery.Any, true, true, false, out second))
									{
										first = (EntryEventArgs)this.results[0];
										Geometry.PointAtDistance(second.Point.X, second.Point.Y, second.Point.Z, first.Point.X, first.Point.Y, first.Point.Z, -distance, 0.0, out target.X, out target.Y, out restX, out restY, out target.Z);
										found = true;
									}
									else
									{
										// When no location is chosen, the target is reset. A
										// cancel button tagged 1 keeps the loop going; otherwise
										// the loop ends.
										target.X = 0.0;
										target.Y = 0.0;
										target.Z.HasValue = false;
										target.Z.Value = 0.0;
										if ((int)this.cancelButton.Tag == 1)
											done = false;
										else
											done = true;
										this.results.Clear();
										this.activeSurface = null;
										this.document.Refresh();
									}
								}
								else
									found = item.FindPointAtDistance(picked.X, picked.Y, distance, out target.X, out target.Y, out target.Z, false);
								if (found)
								{
									// The item is already at index 0, so the target lands at index
									// 1, where UpdateSecondItem reads it.
									int index = this.results.Add(target);
									bounds = this.document.GetVisibleBounds();
									// A target outside the visible area makes the view zoom to a
									// box covering both the picked point and the target. Otherwise
									// the point is drawn directly.
									if (!Geometry.Contains(target, bounds))
									{
										bounds = Geometry.BoundsOf(picked, target);
										this.document.ZoomTo(bounds, true, true);
									}
									else
									{
										short errorCode = 0;
										bool added = this.document.AddPoint(target.X, target.Y, target.Z.Value, Strings.Get(1442), "", target.Z, 6, 0, 255, 1, UpdateMode.Points, DrawMode.Normal, true, ref errorCode);
									}
									if (WaitForChoice(this.resourceStrings[153], ErrorCode.Default))
									{
										if (item.GetKind() == 300)
										{
											EditLayerProperties(target);
										}
										else
										{
											// The second FindPointAtDistance call passes true as
											// its last argument. Kinds 200, 203 and 205 are then
											// saved to the session store through their own types.
											bool stored = item.FindPointAtDistance(picked.X, picked.Y, distance, out target.X, out target.Y, out target.Z, true);
											if (item.GetKind() == 200)
												((IndexedRecordWriter)item).Save(this.session.Store);
											else if (item.GetKind() == 203)
												((CircleEntry)item).Save(this.session.Store);
											else if (item.GetKind() == 205)
												((Batch)item).Save(this.session.Store);
										}
										// After a confirmed point, the loop continues so the user
										// can pick the next item.
										done = false;
									}
									else if ((int)this.cancelButton.Tag == 1)
										done = false;
									else
										done = true;
									this.results.Clear();
									this.activeSurface = null;
									this.document.Refresh();
								}
							}
							else
							{
								done = true;
							}
						} while (!done);
					}
				}
			}
			finally
			{
				this.paintHandler = null;
				// The cleanup refreshes the document only when something is left in results.
				if (this.results.Count > 0)
				{
					this.results.Clear();
					this.activeSurface = null;
					this.document.Refresh();
				}
			}
		}

		private void UpdateSecondItem()
		{
			if (this.results != null)
			{
				// The preview is drawn only when a target has been stored after the item, that is,
				// when the list has at least two entries.
				if (this.results.Count > 1)
				{
					Point2D point = (Point2D)this.results[1];
					short errorCode = 0;
					bool added = this.document.AddPoint(point.X, point.Y, point.Z.Value, Strings.Get(1442), "", point.Z, 6, 0, 255, 1, UpdateMode.Points, DrawMode.Normal, true, ref errorCode);
				}
			}
		}
	}
}
