/*
 * Turns screen picks into drawing records, in loops that repeat until a pick or a dialog is
 * cancelled. Three picked points are solved into a circle by Geometry.SolveQuadratic. The circle
 * is stored as a PointEntry holding its center and radius, as two arc values in a batch, or as one
 * CircleEntry arc. A picked location plus a name dialog gives a NameRecord, and a location plus
 * the point picker gives a numbered point. Each entry built here goes through the same steps: fill
 * its fields, Bind to session.Store, append or insert it into a session list, RegisterEntry, then
 * Apply to the document.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace App
{
	// A,CoordinateEditor coordinate edit screen
	public sealed partial class CoordinateEditor : ScreenBase
	{
		// B,BuildTangentCircles circle or arcs through three points
		private void BuildTangentCircles( 
			bool b)				// B,bArcs true to create arcs instead of a circle
		{
			// The picks come in the order p1, p3, p2, so p1 starts the run, p3 is the middle point
			// and p2 ends it. p0 receives the solved center.
			Point2D p1 = default( Point2D), p3 = default( Point2D), p2 = default( Point2D);
			Point2D p0 = default( Point2D);
			p0.Reset();
			while( true)
			{
				// A,Ask for coordinates
				if( PickLocation( resourceStrings[42], "", LocationQuery.First, ErrorCode.Standard,
					out p1.X, out p1.Y, out p1.State, out _, out EntryEventArgs o) == false)
					break;													// A,failed to start dialog
				// A pick whose event args are null gives group 0.
				uint uGroup1 = 0;
				if( o != null)
					uGroup1 = o.GroupId;
				if( PickLocation( resourceStrings[43], "", LocationQuery.Next, ErrorCode.Standard,
					out p3.X, out p3.Y, out p3.State, out _, out EntryEventArgs o3) == false)
					break;													// A,failed to start dialog
				uint uGroup3 = 0;
				if( o3 != null)
					uGroup3 = o3.GroupId;
				if( PickLocation( resourceStrings[44], "", LocationQuery.Next, ErrorCode.Standard,
					out p2.X, out p2.Y, out p2.State, out _, out EntryEventArgs o2) == false)
					break;													// A,failed to start dialog
				uint uGroup2 = 0;
				if( o2 != null)
					uGroup2 = o2.GroupId;

				// A,Have coordinates
				if( Geometry.SolveQuadratic(
					p1.X, p1.Y, p3.X, p3.Y, p2.X, p2.Y,
					out p0.X, out p0.Y,
					out double x0Rad) == true)
				{
					// A,If arcs are needed
					if( b == true)
					{
						// A,Test the turn direction of the three points
						Geometry.SolveTangentParams(
							p1.X, p1.Y, p3.X, p3.Y, p2.X, p2.Y,
							out _, out _, out _, out double crossVal);
						// A zero turn value creates nothing, and the loop asks for a new triple.
						if( Math.Abs( crossVal) > 0)
						{
							// The sign of the turn sets the sweep direction. A positive sign
							// negates both arc values below and makes the single arc clockwise.
							bool bFirstBigger = crossVal > 0;
							// A,Two arcs
							if( p1.State.IsMeasured == true && p3.State.IsMeasured == true && p2.State.IsMeasured == true)
							{
								// When all three picks are measured, the circle is written as an
								// arc value on p1, an arc value on p3 and 0 on p2, all in one
								// batch.
								Batch m2 = CreateBatch( true);
								// A,Start arc
								Geometry.SolveTangentParams(
									p1.X, p1.Y, p3.X, p3.Y, p0.X, p0.Y,
									out _, out _, out _, out double crossArc);
								// bStart is true when the center's turn sign differs from the
								// three-point sign. If the center lies exactly on the chord,
								// Math.Sign gives 0, so bStart is true.
								bool bStart = !( Math.Sign( crossVal) == Math.Sign( crossArc));
								// A,Chord between the points
								double xChord = Geometry.CenterDistance(
									p1, p3);
								double xHalfChord = xChord / 2;
								double zCenter;
								// zCenter is sagitta over half-chord. With R=5 and half-chord 3
								// the root is 4, so the result is (5+4)/3=3 for the larger arc or
								// (5-4)/3≈0.33 for the smaller one. A semicircle, where R equals
								// the half-chord, gives 1 either way.
								if( bStart == true)
									zCenter = ( x0Rad + Math.Sqrt( x0Rad * x0Rad - xHalfChord * xHalfChord)) / xHalfChord;
								else
									zCenter = ( x0Rad - Math.Sqrt( x0Rad * x0Rad - xHalfChord * xHalfChord)) / xHalfChord;
								if( bFirstBigger == true)
									zCenter = -zCenter;
								AddFieldValue( m2, p1, zCenter, uGroup1);
								// A,End arc
								Geometry.SolveTangentParams(
									p3.X, p3.Y, p2.X, p2.Y, p0.X, p0.Y,
									out _, out _, out _, out crossArc);
								// The second segment repeats the same steps on the chord from p3
								// to p2, reusing crossArc.
								bStart = !( Math.Sign( crossVal) == Math.Sign( crossArc));
								// A,Chord between the points
								xChord = Geometry.CenterDistance(
									p3, p2);
								xHalfChord = xChord / 2;
								if( bStart == true)
									zCenter = ( x0Rad + Math.Sqrt( x0Rad * x0Rad - xHalfChord * xHalfChord)) / xHalfChord;
								else
									zCenter = ( x0Rad - Math.Sqrt( x0Rad * x0Rad - xHalfChord * xHalfChord)) / xHalfChord;
								if( bFirstBigger == true)
									zCenter = -zCenter;
								AddFieldValue( m2, p3, zCenter, uGroup3);
								// A,Last point
								AddFieldValue( m2, p2, 0, uGroup2);
								// A,Stop
								ExecuteBatch( m2);
							}
							else
							{
								// A,Start directions
								Geometry.GetCircleAngles(
									p0.X, p0.Y, p1.X, p1.Y,
									out double xDirX, out double xDirY,
									out _, out _,
									out _);
								// Unmeasured picks give one arc from p1's angle to p2's angle
								// about p0. p3 only shaped the circle.
								double  xAngle1 = Geometry.ComputeAngle(
									xDirX, xDirY);
								Geometry.GetCircleAngles(
									p0.X, p0.Y, p2.X, p2.Y,
									out xDirX, out xDirY,
									out _, out _,
									out _);
								double xAngle2 = Geometry.ComputeAngle(
									xDirX, xDirY);
								// The end angle is shifted by a full turn so the sweep runs in the
								// chosen direction. For example, with start 0.5, end 1.0 and a
								// clockwise sweep, the end becomes 1.0-2π≈-5.28.
								if( bFirstBigger == true && xAngle2 > xAngle1)
									xAngle2 -= Math.PI * 2;
								if( bFirstBigger == false && xAngle2 < xAngle1)
									xAngle2 += Math.PI * 2;
								// A,Create and add operation
								CircleEntry s2 = new CircleEntry();
								s2.Layer = session.Dataset.DefaultLayer;
								s2.Center = p0;
								s2.Radius = x0Rad;
								s2.StartAngle = xAngle1;
								s2.EndAngle = xAngle2;
								s2.StartGroup = uGroup1;
								s2.EndGroup = uGroup2;
								s2.Group = 0;
								s2.Clockwise = bFirstBigger;
								s2.Bind( session.Store);
								session.Aggregator.Entries.Append( s2);
								session.RegisterEntry( s2);
								bool b20 = s2.Apply( session, document, UpdateMode.None);

							}
						}
					}
					else
					{
						// Without arcs, a full circle is recorded with both groups set to 0, and
						// the picked group ids are not used.
						AddCircleRecord( p0, x0Rad, 0, 0);
					}
				}
				else
				{
					// When the solver fails, the error is logged and the loop asks for three new
					// points.
					Logger.Error( resourceStrings[45]);
				}
			}
		}
		// B,AddCircleRecord add full circle
		private void AddCircleRecord( 
			Point2D b,		// B,cPoint point
			double c,		// B,zRad radius
			uint d,		// B,uGroup1 group
			uint e)		// B,uGroup2 group
		{
			// The center and radius are stored on a PointEntry in the default layer, with d going
			// to Group and e to SecondGroup.
			PointEntry s1 = new PointEntry();
			s1.Layer = session.Dataset.DefaultLayer;
			s1.Center = b;
			s1.Radius = c;
			s1.Group = d;
			s1.SecondGroup = e;
			s1.Bind( session.Store);
			session.Aggregator.Entries.Append( s1);
			session.RegisterEntry( s1);
			bool b21 = s1.Apply( session, document, UpdateMode.None);
		}
		// B,EditTangentNames text add dialog
		private void EditTangentNames()
		{
			// The dialog is created on the first successful pick and reused after that, so prefix
			// and suffix edits carry over from one name to the next.
			NameDialog oDouble = null;
			Point2D wPoint = default( Point2D);
			while( true)
			{
				// A,Ask for coordinates
				if( PickLocation( resourceStrings[46], "", LocationQuery.First, ErrorCode.Standard,
					out wPoint.X, out wPoint.Y, out wPoint.State, out _, out EntryEventArgs o) == false)
					break;													// A,failed to start dialog
				uint uGroup = 0;
				if (o != null)
					uGroup = o.GroupId;
				if( oDouble == null)
				{
					oDouble = new NameDialog( session);
					oDouble.Prefix =
						session.Dataset.Prefix;
					oDouble.Suffix =
						session.Dataset.Suffix;
				}
				if( NavigationForm.ShowModal( oDouble) == DialogResult.OK)
				{
					// OK with empty text adds nothing but keeps looping. Any result other than OK
					// ends the loop.
					if ( oDouble.NameText.Length > 0)
					{
						// A,Create and add operation
						NameRecord s4 = new NameRecord();
						s4.Layer = session.Dataset.DefaultLayer;
						s4.Position = wPoint;
						s4.Scale = 1;
						s4.Prefix = oDouble.Prefix;
						s4.Suffix = oDouble.Suffix;
						s4.Text = oDouble.NameText;
						s4.Group =  uGroup;
						s4.Bind( session.Store);
						session.Aggregator.Entries.Append( s4);
						session.RegisterEntry( s4);
						bool b22 = s4.Apply( session, document, UpdateMode.None);
					}
					continue;
				}
				break;	// while exit
			}
			// This runs only if at least one pick succeeded. The edited prefix and suffix are
			// written back to the dataset, then the dialog is disposed.
			if( oDouble != null)
			{
				session.Dataset.Prefix =
					oDouble.Prefix;
				session.Dataset.Suffix =
					oDouble.Suffix;
				oDouble.Dispose();
			}
		}
		// B,PointAdd point dialog
		private void AddPointRecords( 
			bool b, 						// B,bGetFromObjects get from objects
			bool c)		// B,bContinue continuous add
		{			
			// A,Rest
			Point2D wPoint = new Point2D();
			// wPoint starts at default coordinates and is marked measured. When b is false it is
			// never picked again, so every added point gets this same position.
			wPoint.State.IsMeasured = true;
			// A,Create dialog
			EntryEventArgs oPointAdd;
			// The shared picker is prepared again on each pass with fresh event args.
			Picker oPoints = NavigationForm.PointPicker;
			while( true)
			{
				// A,Get from measured objects
				if (b == true)
				{
					if (PickLocation( resourceStrings[47], "", LocationQuery.First, ErrorCode.Standard,
						out wPoint.X, out wPoint.Y, out wPoint.State, out _, out _) == false)
						break;												// A,failed to start dialog
				}
				oPointAdd = new EntryEventArgs();
				oPointAdd.Layer = session.Dataset.PointLayer;
				oPointAdd.Position = wPoint;
				oPointAdd.IsNew = true;
				// The number is taken from session.NextPointNumber, and after OK it is stored as
				// Counter.LastNumber.
				oPointAdd.Number = session.NextPointNumber();
				oPointAdd.Filter = FilterKind.Points;
				oPoints.Prepare( session, true, false, true, oPointAdd);
				if( NavigationForm.ShowModal( oPoints) == DialogResult.OK)
				{
					// A,Create and add operation
					oPointAdd.Bind( session.Store);
					// Each new point is inserted at index 0, so the newest point is first in the
					// list.
					session.Project.Points.InsertAt( 
						0, oPointAdd);
					session.RegisterEntry( oPointAdd);
					bool b23 = oPointAdd.Apply( session, document, UpdateMode.None);
					// A,Save current point
					session.Items2.Counter.LastNumber =
						oPointAdd.Number;
					session.Items2.Bind(
						session.Store);
					// When c is true, each accepted point leads to another prompt. Cancel ends the
					// loop whatever c is.
					if( c == true)
						continue;
				}
				break;	// while exit
			}
		}
	}
}
