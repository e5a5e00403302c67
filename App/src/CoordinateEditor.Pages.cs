/*
 * Drives a map-picking dialog. The page kind is set before the dialog is shown, and it decides
 * whether the toolbar is hidden and whether loading starts a half-second poll timer. On its first
 * tick the timer clears earlier picks and runs the prompt sequence for that page kind. It stores
 * the picks in projection, otherItem, origin or results, sets DialogResult and then closes the
 * form. Callers read the picks afterwards through the public getters, and step through results
 * with GetFirstListItem and GetNextListItem, which share an index passed by ref.
 */
using App.Resources;
namespace App
{
	using System;
	using System.Collections;
	using System.Windows.Forms;

	public sealed partial class CoordinateEditor: ScreenBase
	{
		/// <summary>
		/// Builds a square of side 2*buffer around center and frames it the same way ShowFrame
		/// does. For example, center (100,50) with buffer 10 gives X 90..110 and Y 40..60.
		/// </summary>
		public void ShowPadded(Point2D center, double buffer)
		{
			BoundingBox BB;
			BB.MinX = center.X - buffer;
			BB.MinY = center.Y - buffer;
			BB.MaxX = center.X + buffer;
			BB.MaxY = center.Y + buffer;
			document.DoBox(BB, false, true);
		}
		
		public void ShowFrame(BoundingBox BB)
		{
			document.DoBox(BB, false, true);
		}
		
		public PageKind PageMode
		{
			// The nine picking kinds here must match the list in OnFormLoad. A kind present in
			// only one list would hide the toolbar without starting the poll timer, or the other
			// way round.
			set
			{
				currentPage = value;
				
				if (currentPage == PageKind.Point || currentPage ==
					PageKind.PointOrFeature || currentPage ==
					PageKind.Location || currentPage ==
					PageKind.MultiplePoints || currentPage ==
					PageKind.CandidatesStrict || currentPage ==
					PageKind.Candidates || currentPage ==
					PageKind.Step || currentPage ==
					PageKind.TwoPoints || currentPage ==
					PageKind.Feature)
				{
					toolbar.Visible = false;
					// Shrinks the document to the content height minus the toolbar height.
					document.SetClientSizeCore(document.Width, base.ContentArea.Height - toolbar.Height);
					
					RestoreContentPanel(true);
					return;
				}
				
				contentPanel.Visible = false;
				// Resizes only when the toolbar was hidden, so setting a non-picking kind twice
				// does not resize twice.
				if (!toolbar.Visible)
				{
					toolbar.Visible = true;
					document.SetClientSizeCore(document.Width, base.ContentArea.Height - toolbar.Height);
				}
			}
		}
		
		public int[] PageIndices
		{
			set
			{
				// Passed to FindCandidates on the candidate pages.
				pageIndices = value;
			}
		}
		
		public EntryEventArgs SelectedEntry
		{
			get
			{
				return projection;
			}
		}
		
		public void GetSelectedItems(out EntryEventArgs first, out EntryEventArgs second)
		{
			first = projection;
			second = otherItem;
		}
		
		public Point2D Origin
		{
			get
			{
				return origin;
			}
		}
		
		public BrushTool GetFirstListItem(ref int I)
		{
			I = 0;
			if (results != null)
			{
				if (results.Count > 0)
					return (BrushTool) results[I];
			}
			return null;
		}
		
		public BrushTool GetNextListItem(ref int I)
		{ 
			I = I + 1;
			if (results != null)
			{
				if (I >= 0)
				{
					if (I < results.Count)
						return (BrushTool) results[I];
				}
			}
			return null;
		}
		
		public void SetValidator(ConnectionState state)
		{
			validator = state;
		}
		
		public void SetChecker(AppContext2 context)
		{
			positionTracker = context;
		}
		
		private void OnFormLoad(object Sender, System.EventArgs E)
		{
			document.Language = session.Profile.Translations.Language;

			// Clears the previous run's picks before any poll tick can fill them again.
			projection = null;
			otherItem = null;
			activeSurface = null;
			origin.Reset();

			document.IsPicking = true;
			document.ReadjustListViewWidths();

			if (currentPage == PageKind.Point || currentPage == 
				PageKind.PointOrFeature || currentPage == 
				PageKind.Location || currentPage == 
				PageKind.MultiplePoints || currentPage == 
				PageKind.CandidatesStrict || currentPage == 
				PageKind.Candidates || currentPage == 
				PageKind.Step || currentPage == 
				PageKind.TwoPoints || currentPage == 
				PageKind.Feature)
			{
				document.PositionEnabled = false;
				// The timer is created and its handler attached only once, so later loads reuse it
				// without adding a second handler.
				if (pollTimer == null)
				{
					pollTimer = new Timer();
					pollTimer.Interval = 500;
					pollTimer.Tick += new System.EventHandler(OnPollTimerTick);
				}
				pollTimer.Enabled = true;
			}
			else
			{
				// Outside the picking kinds, position is enabled when a validator is set and the
				// display is connected, or when a tracker is set and the customer has a position.
				document.PositionEnabled =
					(validator != null && session.Display.IsConnected()) ||
					(positionTracker != null && session.Customer.HasPosition);
			}
			Cursor.Current = Cursors.Default;
		}

		private void OnDisposeComponent(object Sender, System.EventArgs E)
		{
			if (dialog != null)
			{
				dialog.Dispose();
				dialog = null;
			}
		}

		private void OnPollTimerTick(object Sender, System.EventArgs E)
		{
			// Disabled first so the prompt sequence runs only once per load, even while later
			// ticks would otherwise arrive.
			pollTimer.Enabled = false;
			projection = null;
			otherItem = null;
			activeSurface = null;
			origin.Reset();

			document.ClearSelection();
			document.BeginPick();

			isBusy = true;

			try
			{
				if (currentPage == PageKind.Location)
				{
					string name;
					EntryEventArgs entry;

					// The picked coordinates are written straight into origin's fields. The name
					// and entry outputs are discarded.
					if (PickLocation(resourceStrings[13], "", default(LocationQuery), ErrorCode.Standard,
						out origin.X, out origin.Y, out origin.Extras, out name, out entry))
					{
						DialogResult = DialogResult.OK;
					}
					else
					{
						DialogResult = DialogResult.Cancel;
					}
				}
				else if (currentPage == PageKind.Step)
				{
					if (TryRunStep(resourceStrings[13], default(LocationQuery), ErrorCode.Standard,
						out origin.X, out origin.Y, out origin.Extras))
					{
						DialogResult = DialogResult.OK;
					}
					else
					{
						DialogResult = DialogResult.Cancel;
					}
				}
				else if (currentPage == PageKind.MultiplePoints)
				{
					// The list is reused across runs, so it is cleared rather than replaced.
					if (results == null)
						results = new ArrayList();
					else
						results.Clear();

					bool done = false;
					EntryEventArgs entry;
					// Keeps prompting until SearchLocation returns false. Each hit is highlighted,
					// marked selected and added to results.
					do
					{
						if (SearchLocation(resourceStrings[14], default(LocationQuery), false, true, true, out entry))
						{
							entry.Selected = true;
							entry.Draw(session, document, UpdateMode.Highlight);
							results.Add(entry);
						}
						else
						{
							done = true;
						}
					} while (!done);

					// Selection flags are cleared only after the loop, so every hit stays marked
					// while later picks are made.
					for (int I = 0; I < results.Count; I++)
					{
						entry = (EntryEventArgs) results[I];
						entry.Selected = false;
					}
					// With no hits DialogResult is left unchanged rather than set to Cancel.
					if (results.Count > 0)
					{
						DialogResult = DialogResult.OK;
					}
				}
				else if (currentPage == PageKind.CandidatesStrict || currentPage == PageKind.Candidates)
				{
					if (results == null)
						results = new ArrayList();
					else
						results.Clear();

					double Xout, Yout;
					Measurement extras;

					// The strict flag comes from the page kind. Success means FindCandidates
					// returned a positive count, and the coordinate outputs are discarded.
					if (FindCandidates("", currentPage == PageKind.CandidatesStrict, true, pageIndices, results, out Xout, out Yout, out extras) > 0)
					{
						DialogResult = DialogResult.OK;
					}
					for (int I = 0; I < results.Count; I++)
					{
						BrushTool B = (BrushTool) results[I];
						B.Selected = false;
					}
				}
				else if (currentPage == PageKind.TwoPoints)
				{
					EntryEventArgs first, second;

					if (SearchLocation(resourceStrings[173], default(LocationQuery), false, true, true, out first))
					{
						// The first pick is stored before the second prompt, so projection stays
						// set even when the second pick is cancelled.
						projection = first;
						first.Draw(session, document, UpdateMode.Highlight);
						if (SearchLocation(resourceStrings[174], default(LocationQuery), false, true, true, out second))
						{
							otherItem = second;
							document.DrawLine(first.Position.X, first.Position.Y, first.Position.Extras.Value,
								second.Position.X, second.Position.Y, second.Position.Extras.Value,
								0, 0, 2, 1f, UpdateMode.Highlight);
							second.Draw(session, document, UpdateMode.Highlight);
							// Keeps the connecting line and highlights visible for a second before
							// the form closes.
							System.Threading.Thread.Sleep(1000);
							DialogResult = DialogResult.OK;
						}
						else
						{
							DialogResult = DialogResult.Cancel;
						}
					}
					else
					{
						DialogResult = DialogResult.Cancel;
					}
				}
				else if (currentPage == PageKind.Point || currentPage == PageKind.Feature || currentPage == PageKind.PointOrFeature)
				{
					EntryEventArgs entry;
					// Point allows only points, Feature allows only features, and PointOrFeature
					// sets both flags.
					bool allowPoints = currentPage == PageKind.Point || currentPage == PageKind.PointOrFeature;
					bool allowFeatures = currentPage == PageKind.Feature || currentPage == PageKind.PointOrFeature;

					if (SearchLocation(resourceStrings[15], default(LocationQuery), false, allowPoints, allowFeatures, out entry))
					{
						entry.Draw(session, document, UpdateMode.Highlight);
						projection = entry;
						DialogResult = DialogResult.OK;
					}
					else
					{
						DialogResult = DialogResult.Cancel;
					}
				}
			}
			catch (Exception Ex)
			{
				// After an exception DialogResult keeps whatever value it had, and the form still
				// closes below.
				Logger.Error(Strings.Get(1290) + DisplayMetrics.ErrorSeparator + Ex.Message);
			}
			finally
			{
				// Runs on success, cancel and exception alike, so isBusy is always cleared and the
				// form always closes.
				isBusy = false;
				Close();
			}
		}
		
		private void OnPageActivated(object Sender, System.EventArgs E)
		{
			// Position is enabled only for the default page kind while the display is connected.
			document.PositionEnabled = currentPage == default(PageKind) && session.Display.IsConnected();
			document.UpdateView();
		}
		
		private void OnFinishPage(object Sender, System.EventArgs E)
		{
			document.ClearSelection();
			ShowToolbar();
			// Pushes the document's current extent to the session map before applying the view
			// state.
			session.Map.Extent = document.GetExtent();
			session.Map.Apply(session.ViewState);

			if (projection != null)
			{
				projection.Selected = false;
			}
			if (otherItem != null)
			{
				otherItem.Selected = false;
			}
			if (activeSurface != null)
			{
				activeSurface.Selected = false;
			}

			// Restores the default toolbar, showing the first four items and hiding the rest.
			firstToolbarItem.Visible = true;
			secondToolbarItem.Visible = true;
			thirdToolbarItem.Visible = true;
			fourthToolbarItem.Visible = true;
			fifthToolbarItem.Visible = false;
			sixthToolbarItem.Visible = false;
			seventhToolbarItem.Visible = false;
			eighthToolbarItem.Visible = false;
			routeLabelItem.Visible = false;
			ninthToolbarItem.Visible = false;

			document.RefreshView();
		}
		
		/// <summary>
		/// Runs the optional callbacks around attaching the session. It then redraws activeSurface,
		/// otherItem and projection in that order, so projection is drawn last.
		/// </summary>
		private void FocusActivePage()
		{
			if (beforeShow != null)
			{
				beforeShow();
			}
			session.Attach(document, currentPage == PageKind.Navigate);
			if (paintHandler != null)
			{
				paintHandler();
			}
			if (activeSurface != null)
			{
				activeSurface.Draw(session, document, UpdateMode.Highlight);
			}
			if (otherItem != null)
			{
				otherItem.Draw(session, document, UpdateMode.Highlight);
			}
			if (projection != null)
			{
				projection.Draw(session, document, UpdateMode.Highlight);
			}
			// A visible busy panel takes focus instead of the form.
			if (busyPanel.Visible)
			{
				busyPanel.Focus();
				return;
			}
			Focus();
		}
		
		private void ProcessInput()
		{
			short count = 0;

			if (inputTimer != null)
			{
				// A marker is added only when the input timer is running, a tracker is set, the
				// customer unit is not Empty and a position exists.
				if (inputTimer.Enabled && positionTracker != null && session.Customer.Unit !=
					RangeUnit.Empty && session.Customer.HasPosition)
				{
					document.AddPointRecords(session.Customer.Choices.X,
						session.Customer.Choices.Y,
						session.Customer.Choices.Extras.Value, "", "",
						session.Customer.Choices.Extras,
						0, 0, 0, 0, default(UpdateMode), DrawMode.Marker,
						false, ref count);
				}
			}
			// Cleared whether or not a marker was added.
			hasPendingMove = false;
		}
		
		private void RunInput()
		{
			ProcessInput();
		}
		
		private void GetCurrentIndex(out int index)
		{
			session.GetPageIndex(document, out index);
		}
		
		private void GetPreviousIndex(out int index)
		{
			session.GetPreviousPageIndex(out index);
		}
	}
}
