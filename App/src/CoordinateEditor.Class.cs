/*
 * Drives two interactive drawing commands. ComputeOffsets asks for a corner, a heading, a length
 * and a width, then adds a closed four-corner outline. ApplyLengthInput adds circles from a center
 * and either a second point or a typed radius, and ShowPromptMenu chooses between it and
 * BuildTangentCircles. While ComputeOffsets waits for the user to pick a side, both candidate
 * outlines sit in the shared results list and paintHandler points at ValidateSegments, so each
 * repaint draws them. The finally block empties results and clears paintHandler and activeSurface
 * however the command ends.
 */
using System ;
using System.Drawing ;
using System.Windows.Forms ;

namespace App
{
	public sealed partial class CoordinateEditor : ScreenBase
	{
		/// <summary>
		/// When centered is true the first picked point becomes the rectangle's center and the side
		/// prompt is skipped; otherwise the point is a corner and the user chooses on which side of
		/// the heading the width lies.
		/// </summary>
		private void ComputeOffsets ( bool centered )
		{
			bool stop ;
			// Never reset inside the outer loop, so once a rectangle is accepted every later
			// corner pick reuses the same heading, size, side and point choice without asking
			// again.
			bool accepted = false ;
			bool useGeometry ;
			bool createPoints = false ;
			// Sign applied to the perpendicular: 1 puts the width on the cosB/sinB side, -1 on the
			// opposite side.
			int side = 1 ;
			double heading = 0d ;
			double cosA = 0d ;
			double sinA = 1d ;
			double cosB = 1d ;
			double sinB = 0d ;
			double length = 1d ;
			double width = 1d ;
			double temp , paramB , paramC , cross ;
			string pointText ;
			string headingText ;
			Point2D probe = default ( Point2D ) , direction = default ( Point2D ) ;
			EntryEventArgs directionEntry ;
			Batch left , right ;
			Point2D [] corners = new Point2D [4] ;
			EntryEventArgs [] entries = new EntryEventArgs [4] ;

			if ( results == null ) results = new System.Collections.ArrayList () ;
			else results.Clear () ;

			// Set before any prompt so previews in results are repainted by ValidateSegments while
			// the user answers.
			paintHandler = new CallbackQueue ( ValidateSegments ) ;
			try
			{
				do
				{
					stop = true ;
					entries[0] = null ;
					if ( PickLocation ( resourceStrings[180] , "" , LocationQuery.Default , ErrorCode.Standard ,
						out corners[0].X2 , out corners[0].Y2 , out corners[0].Anchors , out pointText , out entries[0] ) )
					{
						// Only the first rectangle goes through the heading, length, width and
						// side prompts.
						if ( !accepted )
						{
							do
							{
								PickLocation ( resourceStrings[181] , session.Items2.FormatAngle ( heading ) , LocationQuery.Default , ErrorCode.Secondary ,
									out direction.X2 , out direction.Y2 , out direction.Anchors , out headingText , out directionEntry ) ;
								// The return value of the heading prompt is ignored; the next
								// button's tag decides whether to go on.
								if ( (int) nextButton.Tag == 0 )
								{
									useGeometry = true ;
									if ( headingText.Length > 0 )
										heading = Geometry.ParseAngle ( headingText , session.Items2.Headings.AngleUnit , session.Items2.Headings.AngleFormat , false , out useGeometry ) ;
									// A typed heading is read as FormatAngle shows it: from north
									// clockwise with AngleOrigin 1.
									if ( !useGeometry && session.Items2.Headings.AngleOrigin == 1 )
										heading = Math.PI / 2d - heading ;
									// With no typed text useGeometry stays true and the heading is
									// taken from the direction from the corner to the picked
									// point.
									if ( useGeometry )
									{
										Geometry.GetCircleAngles ( corners[0] , direction , out cosA , out sinA , out cosB , out sinB , out temp ) ;
										heading = Geometry.ComputeAngle ( cosA , sinA ) ;
									}
									// The perpendicular is the heading turned 90 degrees
									// counterclockwise: heading 0 gives (cosA, sinA) = (1, 0) and
									// (cosB, sinB) = (0, 1).
									cosA = Math.Cos ( heading ) ;
									sinA = Math.Sin ( heading ) ;
									cosB = -sinA ;
									sinB = cosA ;
									do
									{
										if ( PromptForPoint ( resourceStrings[182] , ErrorCode.Secondary , ref length , true , corners[0] ) )
										{
											do
											{
												// The width prompt starts with the length as its
												// default value, giving a square unless changed.
												width = length ;
												if ( PromptForPoint ( resourceStrings[183] , ErrorCode.Secondary , ref width , true , corners[0] ) )
												{
													do
													{
														WaitForChoice ( resourceStrings[184] , ErrorCode.Secondary ) ;
														createPoints = (int) startButton.Tag == 1 ;
														if ( centered )
														{
															side = 1 ;
															accepted = true ;
															stop = true ;
														}
														else
														{
															// Preview on the positive perpendicular: heading 0
															// from (0,0) with length 4 and width 2 gives (0,0),
															// (4,0), (4,2), (0,2).
															corners[1].X2 = corners[0].X2 + length * cosA ;
															corners[1].Y2 = corners[0].Y2 + length * sinA ;
															corners[1].Anchors = corners[0].Anchors ;
															corners[2].X2 = corners[0].X2 + length * cosA + width * cosB ;
															corners[2].Y2 = corners[0].Y2 + length * sinA + width * sinB ;
															corners[2].Anchors = corners[0].Anchors ;
															corners[3].X2 = corners[0].X2 + width * cosB ;
															corners[3].Y2 = corners[0].Y2 + width * sinB ;
															corners[3].Anchors = corners[0].Anchors ;
															left = CreateBatch ( false ) ;
															AddFieldValue ( left , corners[0] , 0d , 0u ) ;
															AddFieldValue ( left , corners[1] , 0d , 0u ) ;
															AddFieldValue ( left , corners[2] , 0d , 0u ) ;
															AddFieldValue ( left , corners[3] , 0d , 0u ) ;
															// Repeating the first corner closes the outline.
															AddFieldValue ( left , corners[0] , 0d , 0u ) ;
															left.Finish () ;
															left.Recalculate () ;

															// Mirror preview on the negative perpendicular,
															// reusing corners[1] from above; the same example
															// gives (4,-2) and (0,-2).
															corners[2].X2 = corners[0].X2 + length * cosA - width * cosB ;
															corners[2].Y2 = corners[0].Y2 + length * sinA - width * sinB ;
															corners[2].Anchors = corners[0].Anchors ;
															corners[3].X2 = corners[0].X2 - width * cosB ;
															corners[3].Y2 = corners[0].Y2 - width * sinB ;
															corners[3].Anchors = corners[0].Anchors ;
															right = CreateBatch ( false ) ;
															AddFieldValue ( right , corners[0] , 0d , 0u ) ;
															AddFieldValue ( right , corners[1] , 0d , 0u ) ;
															AddFieldValue ( right , corners[2] , 0d , 0u ) ;
															AddFieldValue ( right , corners[3] , 0d , 0u ) ;
															AddFieldValue ( right , corners[0] , 0d , 0u ) ;
															right.Finish () ;
															right.Recalculate () ;

															// The positive-side preview starts as the selected
															// one, matching the initial side of 1.
															left.Render ( session , document , UpdateMode.Selected ) ;
															right.Render ( session , document , UpdateMode.Normal ) ;
															activeSurface = left ;
															results.Clear () ;
															results.Add ( left ) ;
															results.Add ( right ) ;
															do
															{
																if ( TryRunStep ( resourceStrings[185] , LocationQuery.Default , ErrorCode.Secondary , out probe.X2 , out probe.Y2 , out probe.Anchors ) )
																{
																	Geometry.SolveTangentParams ( corners[0].X2 , corners[0].Y2 , corners[1].X2 , corners[1].Y2 , probe.X2 , probe.Y2 ,
																		out temp , out paramB , out paramC , out cross ) ;
																	// Negative cross selects the positive-side rectangle
																	// with side 1, positive cross the other with side
																	// -1; each probe loops again so the user can keep
																	// switching.
																	side = -Math.Sign ( cross ) ;
																	if ( cross < 0d )
																		activeSurface = left ;
																	else if ( cross > 0d )
																		activeSurface = right ;
																	document.Redraw () ;
																	stop = false ;
																}
																else if ( (int) startButton.Tag == 1 )
																{
																	// Ending the probe prompt with the start button's
																	// tag set accepts the currently chosen side.
																	accepted = true ;
																	stop = true ;
																}
																else
																	stop = true ;
															}
															while ( !stop ) ;
															// The previews are dropped before the final outline
															// is built, so ValidateSegments stops drawing them.
															results.Clear () ;
															activeSurface = null ;
															document.Redraw () ;
															if ( (int) cancelButton.Tag == 1 )
																stop = false ;
														}
													}
													while ( !stop ) ;
													// A cancel tag ends the inner level's loop and each
													// enclosing level then repeats its own prompt, so
													// cancelling steps back one question.
													if ( (int) cancelButton.Tag == 1 )
														stop = false ;
												}
												else if ( (int) cancelButton.Tag == 1 )
													stop = true ;
											}
											while ( !stop ) ;
											if ( (int) cancelButton.Tag == 1 )
												stop = false ;
										}
										else if ( (int) cancelButton.Tag == 1 )
											stop = true ;
									}
									while ( !stop ) ;
									if ( (int) cancelButton.Tag == 1 )
										stop = false ;
								}
								else if ( (int) cancelButton.Tag == 1 )
									stop = true ;
							}
							while ( !stop ) ;
							if ( (int) cancelButton.Tag == 1 )
								stop = false ;
						}
					}
					else
					{
						// Failing to pick a corner ends the whole command.
						accepted = false ;
						stop = true ;
					}

					if ( accepted )
					{
						if ( centered )
						{
							// Shifts by half of each side so the picked point is the middle:
							// picking (10,10) with heading 0, length 4 and width 2 gives corners
							// (8,9) to (12,11). The corner no longer matches a picked entry, so
							// its entry is dropped.
							corners[0].X2 = corners[0].X2 - length * cosA / 2d - width * cosB / 2d ;
							corners[0].Y2 = corners[0].Y2 - length * sinA / 2d - width * sinB / 2d ;
							entries[0] = null ;
						}
						corners[1].X2 = corners[0].X2 + length * cosA ;
						corners[1].Y2 = corners[0].Y2 + length * sinA ;
						corners[1].Anchors = corners[0].Anchors ;
						// With side -1 this yields the mirror rectangle that was previewed as
						// right.
						corners[2].X2 = corners[0].X2 + length * cosA + width * cosB * side ;
						corners[2].Y2 = corners[0].Y2 + length * sinA + width * sinB * side ;
						corners[2].Anchors = corners[0].Anchors ;
						corners[3].X2 = corners[0].X2 + width * cosB * side ;
						corners[3].Y2 = corners[0].Y2 + width * sinB * side ;
						corners[3].Anchors = corners[0].Anchors ;
						if ( createPoints )
						{
							string name = session.GetNextName () ;
							// A new point is made for the first corner only when it did not come
							// from an existing entry; a picked entry keeps its id in the outline.
							if ( entries[0] == null )
								entries[0] = CreateUniqueLayer ( ref name , corners[0] , false ) ;
							// name is passed by reference so each call can change it before the
							// next corner.
							entries[1] = CreateUniqueLayer ( ref name , corners[1] , false ) ;
							entries[2] = CreateUniqueLayer ( ref name , corners[2] , false ) ;
							entries[3] = CreateUniqueLayer ( ref name , corners[3] , false ) ;
							left = CreateBatch ( true ) ;
							// A corner without an entry is added with id 0.
							if ( entries[0] == null )
								AddFieldValue ( left , corners[0] , 0d , 0u ) ;
							else
								AddFieldValue ( left , corners[0] , 0d , entries[0].Id ) ;
							AddFieldValue ( left , corners[1] , 0d , entries[1].Id ) ;
							AddFieldValue ( left , corners[2] , 0d , entries[2].Id ) ;
							AddFieldValue ( left , corners[3] , 0d , entries[3].Id ) ;
							if ( entries[0] == null )
								AddFieldValue ( left , corners[0] , 0d , 0u ) ;
							else
								AddFieldValue ( left , corners[0] , 0d , entries[0].Id ) ;
							left.Finish () ;
							left.Recalculate () ;
							left.Render ( session , document , UpdateMode.Normal ) ;
							// Renders the point entries that exist for the four corners.
							for ( int i = 0 ; i < 4 ; i++ )
							{
								if ( entries[i] != null )
									entries[i].Render ( session , document , UpdateMode.Normal ) ;
							}
						}
						else
						{
							left = CreateBatch ( true ) ;
							AddFieldValue ( left , corners[0] , 0d , 0u ) ;
							AddFieldValue ( left , corners[1] , 0d , 0u ) ;
							AddFieldValue ( left , corners[2] , 0d , 0u ) ;
							AddFieldValue ( left , corners[3] , 0d , 0u ) ;
							AddFieldValue ( left , corners[0] , 0d , 0u ) ;
							left.Finish () ;
							left.Recalculate () ;
							left.Render ( session , document , UpdateMode.Normal ) ;
						}
						ExecuteBatch ( left ) ;
						// Loops back to ask for another corner; because accepted stays true, the
						// next rectangle is placed with the same settings.
						stop = false ;
					}
				}
				while ( !stop ) ;
			}
			finally
			{
				// Runs on every exit, including exceptions, so no preview is left painted or
				// active.
				results.Clear () ;
				paintHandler = null ;
				activeSurface = null ;
			}
		}

		/// <summary>
		/// Paint callback: draws the two side previews only while results holds exactly two items,
		/// so an empty or cleared list draws nothing.
		/// </summary>
		private void ValidateSegments ()
		{
			if ( results != null )
			{
				if ( results.Count == 2 )
				{
					( (BrushTool) results[0] ).Render ( session , document , UpdateMode.Normal ) ;
					( (BrushTool) results[1] ).Render ( session , document , UpdateMode.Normal ) ;
				}
			}
		}

		private void ShowPromptMenu ()
		{
			Resco.Controls.MessageBox.MenuItem [] items = new Resco.Controls.MessageBox.MenuItem [2] ;
			items[0] = new Resco.Controls.MessageBox.MenuItem ( resourceStrings[29] , 1 ) ;
			items[1] = new Resco.Controls.MessageBox.MenuItem ( resourceStrings[30] , 2 ) ;
			// High-resolution displays get the huge icons, others the medium ones, using the same
			// two gallery indices.
			if ( DisplayMetrics.IsHighResolution )
			{
				items[0].Image = (Bitmap) IconGalleryForm.Instance.GetHugeImage ( 12 ) ;
				items[1].Image = (Bitmap) IconGalleryForm.Instance.GetHugeImage ( 13 ) ;
			}
			else
			{
				items[0].Image = (Bitmap) IconGalleryForm.Instance.GetMediumImage ( 12 ) ;
				items[1].Image = (Bitmap) IconGalleryForm.Instance.GetMediumImage ( 13 ) ;
			}
			int choice = MessageDialog.Show<int> ( MessageBoxIcon.Exclamation , resourceStrings[29] , resourceStrings[35] , 0 , false , false , items ) ;
			// Any value other than 1 or 2, such as a dismissed dialog, does nothing.
			switch ( choice )
			{
				case 1 :
					ApplyLengthInput () ;
					break ;
				case 2 :
					BuildTangentCircles ( false ) ;
					break ;
			}
		}

		/// <summary>
		/// Repeats until the center pick fails or the second pick fails with no typed text; every
		/// attempt at a radius, valid or not, asks for a new center.
		/// </summary>
		private void ApplyLengthInput ()
		{
			Point2D start = default ( Point2D ) , end = default ( Point2D ) ;
			bool finished ;
			double radius = 0d ;
			string text ;
			uint startId = 0u ;
			uint endId = 0u ;
			do
			{
				finished = true ;
				EntryEventArgs startEntry ;
				if ( PickLocation ( resourceStrings[39] , "" , LocationQuery.Default , ErrorCode.Standard ,
					out start.X2 , out start.Y2 , out start.Anchors , out text , out startEntry ) )
				{
					// Id 0 marks a location that did not come from an existing entry.
					startId = startEntry != null ? startEntry.Id : 0u ;
					EntryEventArgs endEntry ;
					bool picked = PickLocation ( resourceStrings[40] , "" , LocationQuery.Default , ErrorCode.Standard ,
						out end.X2 , out end.Y2 , out end.Anchors , out text , out endEntry ) ;
					if ( picked )
					{
						endId = endEntry != null ? endEntry.Id : 0u ;
						// A picked second point sets the radius to its distance from the center.
						radius = Geometry.CenterDistance ( start , end ) ;
						finished = false ;
					}
					else if ( text.Length > 0 )
					{
						endId = 0u ;
						bool invalid ;
						// The sign of a typed length is dropped, so "-5" gives 5; zero or
						// unparsable text is reported and adds no circle.
						radius = Math.Abs ( Geometry.ParseLength ( text , session.Items2.Headings.LengthUnit , out invalid ) ) ;
						if ( invalid || radius <= 0d )
						{
							picked = false ;
							Logger.Report ( resourceStrings[41] ) ;
						}
						else
						{
							radius = session.Chat.ConvertLength ( radius ) ;
							picked = true ;
						}
						// Keeps looping even after an invalid length, so the user can try again
						// from the center.
						finished = false ;
					}
					// Adds a circle only when a positive radius came from a picked point or a
					// valid typed length.
					if ( picked && radius > 0d )
						AddCircleRecord ( start , radius , startId , endId ) ;
				}
			}
			while ( !finished ) ;
		}
	}
}
