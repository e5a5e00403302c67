/*
 * Runs the coordinate editor's interactive pick-and-measure tools and turns their results into
 * dialogs or new layers. RunEditSession, RunMeasureTool and RunPolygonTool each set isBusy and
 * loop over PickLocation prompts until the user cancels or finishes. Each then restores the
 * default cursor, shows the toolbar and clears isBusy in a finally block. BuildContextMenu and
 * RunMeasureTool build a list of text lines with AddEntryLines and AddPointLines and show it in
 * the shared, lazily created ConfirmDialog. An OK in BuildContextMenu leads on to
 * EditLayerProperties, which inserts a new layer at the top of the project's layer list.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;


namespace App
{
	public sealed partial class CoordinateEditor : ScreenBase
	{
		/// <summary>
		/// Builds the dialog text as an ordered list of lines, with empty strings as group
		/// separators: distance, offset and height first, then horizontal distance and bearing,
		/// then the state and segment texts, then the source and target points. When the chat uses
		/// a scale, the distance and the horizontal distance each get two lines, the scaled value
		/// first and then the raw one.
		/// </summary>
		private void BuildContextMenu(Point2D sourcePoint, EntryEventArgs sourceEntry, double distance, double offset, double bearing, double horizontalDistance, Point2D targetPoint, MotionStateBase state, TrackSegment segment)
		{
			string text;
			ArrayList lines = new ArrayList();
			if (session.Chat.UsesScale)
			{
				double scaledDistance = session.Chat.ToScaled(distance);
				text = this.resourceStrings[195] + session.Items2.FormatDistance(scaledDistance);
				lines.Add(text);
				// Only the label for the raw distance is set here; the raw value is appended after
				// the if/else, so both branches end by adding one more line.
				text = this.resourceStrings[196];
			}
			else
			{
				text = Strings.Get(1481);
			}
			text += session.Items2.FormatDistance(distance);
			lines.Add(text);

			text = Strings.Get(1502);
			text += session.Items2.FormatLength(offset);
			lines.Add(text);

			// The height line appears only when the target's Z is valid, so the first group has
			// two or three lines, or one more with a scale.
			if (targetPoint.Z.IsValid)
			{
				text = Strings.Get(1521);
				text += session.Items2.FormatHeight(targetPoint.Z.Value);
				lines.Add(text);
			}
			lines.Add("");

			if (session.Chat.UsesScale)
			{
				text = Strings.Get(1546);
				text += session.Items2.FormatLength(session.Chat.ToScaled(horizontalDistance));
				lines.Add(text);

				text = Strings.Get(1583);
			}
			else
			{
				text = Strings.Get(1616);
			}
			text += session.Items2.FormatLength(horizontalDistance);
			lines.Add(text);

			text = Strings.Get(1635);
			text += session.Items2.FormatAngle(Geometry.NormalizeAngle(bearing));
			lines.Add(text);

			lines.Add("");
			// State and segment each add exactly one line when not null; kinds other than the
			// three tested fall back to the shared text from Strings.Get(1743).
			if (state != null)
			{
				if (state.GetKind() == 401)
				{
					text = Strings.Get(1656);
				}
				else if(state.GetKind() == 402)
				{
					text = Strings.Get(1687);
				}
				else if(state.GetKind() == 403)
				{
					text = Strings.Get(1712);
				}
				else
				{
					text = Strings.Get(1743);
				}
				lines.Add(text);
			}
			if (segment != null)
			{
				if (segment.GetKind() == 411)
				{
					text = Strings.Get(1750);
				}
				else if(segment.GetKind() == 412)
				{
					text = Strings.Get(1785);
				}
				else if(segment.GetKind() == 413)
				{
					text = Strings.Get(1810);
				}
				else
				{
					text = Strings.Get(1743);
				}
				lines.Add(text);
			}
			lines.Add("");
			// The source is described from its entry when one was picked, and otherwise from its
			// bare coordinates.
			if (sourceEntry != null)
			{
				AddEntryLines(sourceEntry, lines, Strings.Get(57));
			}
			else
			{
				AddPointLines(this.resourceStrings[91], sourcePoint, lines);
			}

			lines.Add("");
			
			AddPointLines(this.resourceStrings[92], targetPoint, lines);

			// The dialog is created once and kept in this.dialog, which RunMeasureTool also
			// reuses.
			if (this.dialog == null)
			{
				this.dialog = new ConfirmDialog(true);
			}

			this.dialog.Setup(this.resourceStrings[93], lines, this.resourceStrings[94]);

			// Only an OK answer goes on to EditLayerProperties with the target point; any other
			// result just closes the dialog.
			if (NavigationForm.ShowModal(this.dialog) == DialogResult.OK)
			{
				this.EditLayerProperties(targetPoint);
			}
		}

		/// <summary>
		/// Lets the user fill a Snapshot form for a new layer at the given point. On OK the layer
		/// is added as the project's first layer, drawn, and its name is remembered as the last
		/// layer name. The snapshot is disposed whether or not the user confirms.
		/// </summary>
		private void EditLayerProperties(Point2D point)
		{
			Snapshot snapshot = new Snapshot(this.session);
			snapshot.Setup(this.session.GetDefaultLayerName(), "", point);
			if (NavigationForm.ShowModal(snapshot) == DialogResult.OK)
			{
				EntryEventArgs layer = new EntryEventArgs();
				// The form's fields are read first, and the lines after it then set visibility,
				// position and filter over whatever was read.
				snapshot.ReadInto(ref layer);
				layer.IsVisible = true;
				layer.Position = point;
				layer.HasPosition = true;
				layer.Filter = FilterKind.Standard;
				layer.SetModifiedBy(this.session.CurrentUser);
				// The layer is inserted at index 0 before Apply and Draw run, so it is already
				// part of the project when they do.
				this.session.Project.Layers.InsertAt(0, layer);
				snapshot.Apply(layer);
				layer.Draw(this.session, this.document, UpdateMode.Normal);
				this.session.Items2.Defaults.LastLayerName = layer.Name;
			}
			snapshot.Dispose();
		}

		/// <summary>
		/// Creates a layer whose name FindLayer does not find, inserts it at index 0 and returns
		/// it. On a clash, the separator from Strings.Get(1841) and a counter are appended to the
		/// original name, not to the previous try. For example, if 'Site' and 'Site'+sep+'1' both
		/// exist, the loop stops at 'Site'+sep+'2'.
		/// </summary>
		private EntryEventArgs CreateUniqueLayer(ref string name, Point2D position, bool draw)
		{
			int counter = 0;
			string uniqueName = name;
			EntryEventArgs layer;
			while (this.session.Project.FindLayer(uniqueName, true, true, out layer))
			{
				counter++;
				uniqueName = name + Strings.Get(1841) + counter.ToString();
			}

			layer = new EntryEventArgs();
			layer.DatasetId = this.session.Dataset.Id;
			layer.Name = uniqueName;
			layer.IsVisible = true;
			layer.Position = position;
			layer.HasPosition = true;
			layer.Filter = FilterKind.Standard;
			layer.SetCreatedBy(this.session.CurrentUser);
			this.session.Project.Layers.InsertAt(0, layer);

			if (draw)
			{
				layer.Draw(this.session, this.document, UpdateMode.Normal);
			}

			// The requested name, not the suffixed one, is stored as the last layer name. The ref
			// argument is then reset to the session's default name, ready for the caller's next
			// layer.
			this.session.Items2.Defaults.LastLayerName = name;

			name = this.session.GetDefaultLayerName();
			return layer;
		}

		/// <summary>
		/// Uses the selected projection entry as the start point when useSelected is true, and
		/// otherwise asks the user to pick one. It then repeatedly finds a candidate object and
		/// hands it, together with the start point, to TrySyncItem or ApplyRotation.
		/// </summary>
		private void RunEditSession(bool useSelected)
		{
			System.Collections.ArrayList t_arrNxtPointsCoords = new ArrayList();
			double t_X, t_Y, t_ReferencDist;
			Point2D t_TmpPt, t_StPoint;
			Measurement t_CntrZ;
			EntryEventArgs t_StOrPointPr;
			string t_strMesg;

			if (useSelected)
			{
				t_StPoint = this.projection.Position;
				t_StOrPointPr = this.projection;
			}
			else
			{
				t_StPoint = new Point2D();
				t_StOrPointPr = null;
			}

			int[] t_ObjTypes;
			// The three extra kinds are searched only when the object module is licensed; they are
			// the same kinds routed to TrySyncItem below.
			if(AppHost.License.Modules.IsEnabled((int)AppHost.ObjectModule))
			{
				t_ObjTypes = new int[]{300, 200, 203, 202, 205, 301, 403, 402, 401};
			}
			else
			{
				t_ObjTypes = new int[]{300, 200, 203, 202, 205, 301};
			}

			this.isBusy = true;
			bool t_SPExpnd = this.RestoreContentPanel(true);

			try
			{
				bool doRepeat;
				do
				{
					doRepeat = true;

					if (useSelected == false)
					{
						// A cancelled pick jumps to the loop test with doRepeat still true, so the
						// whole session ends.
						if (PickLocation(this.resourceStrings[96], "", LocationQuery.Single, ErrorCode.Standard, out t_StPoint.X, out t_StPoint.Y, out t_StPoint.Z, out t_strMesg, out t_StOrPointPr) == false)
						{
							continue;
						}
					}

					if (useSelected == false)
					{
						if (t_StOrPointPr == null)
						{
							this.document.MarkPoint(t_StPoint.X, t_StPoint.Y, t_StPoint.Z.Value);
						}
						else
						{
							t_StOrPointPr.Draw(this.session, this.document, UpdateMode.Highlight);//Show it
						}
					}
					else
					{
						this.document.CenterOn(t_StPoint.X, t_StPoint.Y, t_StPoint.Z);
					}

					// When picking its own start point, each successful nearest-point rotation
					// sets doRepeat false, and another candidate is sought for the same start. No
					// candidate, a FindNearest miss or the other two branches leave doRepeat true
					// and end the loop. With useSelected the inner loop runs once and the outer
					// loop repeats instead.
					do
					{
						doRepeat = true;
						t_arrNxtPointsCoords.Clear();
						// Only the first candidate found is used; the tapped position the out values
						// give is not.
						if (this.FindCandidates("", true, true, t_ObjTypes, t_arrNxtPointsCoords, out t_ReferencDist, out t_Y, out t_CntrZ) > 0)
						{
							t_TmpPt = new Point2D(0, 0, 0, false);
							BrushTool t_StdObj = (BrushTool)t_arrNxtPointsCoords[0];

							// Neither these kinds nor kind 300 set doRepeat false, so handling
							// either one ends the session.
							if ((t_StdObj.GetKind() == 403) || (t_StdObj.GetKind() == 402) || (t_StdObj.GetKind() == 401))
							{
								this.TrySyncItem(t_StdObj, t_StPoint, t_StOrPointPr);
							}
							else if (t_StdObj.GetKind() == 300)
							{
								t_TmpPt = ((EntryEventArgs)t_StdObj).Position;
								this.ApplyRotation(t_StPoint, t_TmpPt, t_StOrPointPr, ((EntryEventArgs)t_StdObj), false, 0);
							}
							else if (t_StdObj.FindNearest(t_StPoint.X, t_StPoint.Y, out t_TmpPt.X, out t_TmpPt.Y, out t_TmpPt.Z, out t_X, out t_Y))//Selected object is found
							{

								// The nearest point on the object is flashed with a strong marker,
								// and DoEvents lets it paint before the 200 ms pause.
								this.document.DrawMarker(Emphasis.Strong, t_TmpPt.X, t_TmpPt.Y, t_TmpPt.Z.Value, 16);
								System.Windows.Forms.Application.DoEvents();
								System.Threading.Thread.Sleep(200);

								this.ApplyRotation(t_StPoint, t_TmpPt, t_StOrPointPr, null, true, t_X);

								this.document.CenterOn(t_StPoint.X, t_StPoint.Y, t_StPoint.Z);

								this.document.Redraw();
								doRepeat = false;

							}
						}
						// Highlights of all found candidates are cleared after every pass,
						// whichever branch ran.
						this.session.ClearHighlights(this.document, t_arrNxtPointsCoords);
					}
					while (doRepeat == false && useSelected == false);

					if (useSelected == false)
					{
						this.document.ClearOverlay();
					}
				}
				while (doRepeat == false);
			}

			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				this.ShowToolbar();
				this.isBusy = false;
			}
		}

		/// <summary>
		/// Measures the angle at a start point between the rays to two picked points and shows it
		/// together with its complement to a full turn. After the first result, the start and first
		/// points are kept, and each further pass only asks for a new second point. Cancelling any
		/// pick ends the tool.
		/// </summary>
		private void RunMeasureTool()
		{			
			double t_Angle;
			Point2D t_StPoint = new Point2D(0, 0, 0, false);
			Point2D t_1stAnglPoint = new Point2D(0, 0, 0, false);
			Point2D t_2ndAnglPoint = new Point2D(0, 0, 0, false);
			string t_strMesg;
			ArrayList t_ArrOfLinePrts = new ArrayList();
			EntryEventArgs t_StOrProPr = null;
			EntryEventArgs t_1stPrProPr = null;
			EntryEventArgs t_2ndPrProPr = null;

			this.isBusy = true;
			bool t_SPExpnd = this.RestoreContentPanel(true);

			try
			{
				bool doRepeat;
				// is_StPoint stays true until the first angle point is picked, so the start and
				// first-point prompts are shown only once.
				bool is_StPoint = true;
				do
				{
					doRepeat = true;

					if (is_StPoint)
					{
						//******** Select start point
						if (PickLocation(this.resourceStrings[97], "", LocationQuery.Single, ErrorCode.Standard, out t_StPoint.X, out t_StPoint.Y, out t_StPoint.Z, out t_strMesg, out t_StOrProPr) == false)
						{
							continue;
						}
					}

					// This runs on every pass, because ClearOverlay at the end of each pass
					// removes the start marker.
					if (t_StOrProPr == null)
					{
						this.document.MarkPoint(t_StPoint.X, t_StPoint.Y, t_StPoint.Z.Value);
					}
					else
					{
						t_StOrProPr.Draw(this.session, this.document, UpdateMode.Highlight);//Show it
					}
					//******** Select 1st angl point
					if ((is_StPoint == false) || PickLocation(this.resourceStrings[98], "", LocationQuery.FromPrevious, ErrorCode.Standard, out t_1stAnglPoint.X, out t_1stAnglPoint.Y, out t_1stAnglPoint.Z, out t_strMesg, out t_1stPrProPr))
					{
						//Draw the angl
						System.Windows.Forms.Application.DoEvents();
						this.document.DrawLine(t_StPoint.X, t_StPoint.Y, t_StPoint.Z.Value, t_1stAnglPoint.X, t_1stAnglPoint.Y, t_1stAnglPoint.Z.Value, 4, 2);
						System.Threading.Thread.Sleep(250);
						is_StPoint = false;

						this.document.CenterOn(t_StPoint.X, t_StPoint.Y, t_StPoint.Z);
						//************ Select 2nd angl point
						if (PickLocation(this.resourceStrings[99], "", LocationQuery.FromPrevious, ErrorCode.Standard, out t_2ndAnglPoint.X, out t_2ndAnglPoint.Y, out t_2ndAnglPoint.Z, out t_strMesg, out t_2ndPrProPr))
						{
							//Draw the angl
							this.document.DrawLine(t_StPoint.X, t_StPoint.Y, t_StPoint.Z.Value, t_1stAnglPoint.X, t_1stAnglPoint.Y, t_1stAnglPoint.Z.Value, 4, 2);
							this.document.DrawLine(t_StPoint.X, t_StPoint.Y, t_StPoint.Z.Value, t_2ndAnglPoint.X, t_2ndAnglPoint.Y, t_2ndAnglPoint.Z.Value, 0, 2);
							System.Threading.Thread.Sleep(250);

							//Calc Angl and show Dialog
							t_Angle = Geometry.AngleBetween(t_StPoint, t_1stAnglPoint, t_2ndAnglPoint);

							//Show dialog
							t_ArrOfLinePrts.Clear();
							t_strMesg = this.resourceStrings[205];
							t_strMesg += Geometry.FormatAngle(t_Angle, AppContext.Profile.Headings.AngleUnit, AppContext.Profile.Headings.AngleFormat, (int)AppContext.Profile.Metrics.Precision, true, true);
							t_ArrOfLinePrts.Add(t_strMesg);

							t_strMesg = this.resourceStrings[101];
							// 6.2831853071795862 is 2π, so the two shown values add up to a full
							// turn; an angle of 1.0 gives 5.283 here.
							t_strMesg += Geometry.FormatAngle(6.2831853071795862 - t_Angle, AppContext.Profile.Headings.AngleUnit, AppContext.Profile.Headings.AngleFormat, (int)AppContext.Profile.Metrics.Precision, true, true);
							t_ArrOfLinePrts.Add(t_strMesg);

							t_ArrOfLinePrts.Add("");
							if (t_StOrProPr != null)
							{
								AddEntryLines(t_StOrProPr, t_ArrOfLinePrts, this.resourceStrings[102]);
							}
							else
							{
								AddPointLines(this.resourceStrings[103], t_StPoint, t_ArrOfLinePrts);
							}

							t_ArrOfLinePrts.Add("");
							if (t_1stPrProPr != null)
							{
								AddEntryLines(t_1stPrProPr, t_ArrOfLinePrts, Strings.Get(57));
							}
							else
							{
								AddPointLines(this.resourceStrings[104], t_1stAnglPoint, t_ArrOfLinePrts);
							}

							t_ArrOfLinePrts.Add("");
							if (t_2ndPrProPr != null)
							{
								AddEntryLines(t_2ndPrProPr, t_ArrOfLinePrts, Strings.Get(54));
							}
							else
							{
								AddPointLines(this.resourceStrings[105], t_2ndAnglPoint, t_ArrOfLinePrts);
							}

							if (this.dialog == null)
							{
								this.dialog = new ConfirmDialog(true);
							}
							this.dialog.Setup(this.resourceStrings[106], t_ArrOfLinePrts);
							DialogResult t_DlgResult = NavigationForm.ShowModal(this.dialog);
							// Setting doRepeat false sends the loop back to ask for another second
							// point, keeping the same start and first points.
							doRepeat = false;
						}
					}
					this.document.ClearOverlay();
				}
				while(doRepeat == false);
			}

			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				this.ShowToolbar();
				this.isBusy = false;
			}
		}

		/// <summary>
		/// Collects tapped points until one lands within 0.001 of the first point or a pick is
		/// cancelled. With more than two points, it then fits a circle through them, draws the
		/// polygon and reports the fit.
		/// </summary>
		private void RunPolygonTool()
		{
			string t_strMesg;
			string t_Msg = this.resourceStrings[107];
			Point2D t_TmpPoint, t_FarestPoint;
			t_TmpPoint = new Point2D();

			// This far-off starting value keeps the distance in the while test above 0.001 until
			// the first real point replaces it.
			t_FarestPoint = new Point2D(100000000000, 100000000000, 0, false);

			EntryEventArgs t_PointPr;
			LocationQuery t_Option = LocationQuery.Single;
			ArrayList t_MarkedPoints = new ArrayList();
			bool cancelled = false;
			int pointsCount = 0;

			this.isBusy = true;
			bool t_SPExpnd = this.RestoreContentPanel(true);

			// While the tool runs, each view refresh redraws the collected points through
			// OnViewRefresh, which reads them from document.Tag. Both the subscription and the Tag
			// are undone in finally.
			this.document.ViewRefreshed += new CallbackQueue(OnViewRefresh);
			this.document.Tag = t_MarkedPoints;

			try
			{
				do
				{
					// From the second prompt on, the first point becomes the closing target, and
					// prompts use LocationQuery.FromPrevious with another message.
					if (pointsCount == 1)
					{
						t_FarestPoint = t_TmpPoint;
						t_Option = LocationQuery.FromPrevious;
						t_Msg = this.resourceStrings[108];
					}

					if (PickLocation(t_Msg, "", t_Option, ErrorCode.Standard, out t_TmpPoint.X, out t_TmpPoint.Y, out t_TmpPoint.Z, out t_strMesg, out t_PointPr))
					{
						pointsCount++;

						// The closing point is added as well, so a closed ring ends with a point
						// within 0.001 of its first.
						t_MarkedPoints.Add(t_TmpPoint);
						if(t_MarkedPoints.Count > 2)
						{
							this.document.RedrawOverlay();
						}
					}
					else
					{
						cancelled = true;
					}

					if (cancelled)
					{
						break;
					}
				}
				while(Geometry.CenterDistance(t_TmpPoint, t_FarestPoint) >= 0.001);
			}

			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				this.ShowToolbar();
				this.isBusy = false;

				// Removing a freshly created delegate works because delegates for the same method
				// and target compare equal.
				this.document.ViewRefreshed -= new CallbackQueue(OnViewRefresh);
				this.document.Tag = null;
			}

			// The fit and report also run after a cancel, as long as more than two points were
			// collected.
			if(t_MarkedPoints.Count > 2)
			{
				double t_Radius, t_StartAngle;
				Measurement t_Height;
				Point2D t_Center;

				bool t_Good = Geometry.FitCircle(t_MarkedPoints, null, true, out t_Radius, out t_StartAngle, out t_Height, out t_Center); 

				this.document.DrawPolygon(t_MarkedPoints, 6, 2, 252);
				System.Threading.Thread.Sleep(100);

				AddItemLines(this.resourceStrings[109], t_Good, t_Radius, t_StartAngle, t_Height, t_Center, null, "");
				this.document.RedrawOverlay();
			}
		}

		/// <summary>
		/// Draws the in-progress points as a polyline whenever the view refreshes. Does nothing
		/// when document.Tag holds no ArrayList, as after RunPolygonTool's finally sets it to null.
		/// </summary>
		private void OnViewRefresh()
		{
			ArrayList t_arr;
			t_arr = this.document.Tag as ArrayList;
			if (t_arr != null)
			{
				this.document.DrawPolyline(t_arr, 6, 2, 139);
			}
		}
	}
}
