/*
 * Reads a saved parameter set from an XML file into the exporter's state. The root element's
 * attributes choose Mode and Header. The root's first child is parsed according to Mode, and
 * optional sibling elements fill Tempo and the two out measurements. Parsing runs as one long
 * chain guarded by a boolean error flag: once the flag is set, the later required reads also fail,
 * so values stop being assigned after the first missing attribute or element, while the method
 * still runs to its end. Exceptions from loading or parsing are caught and logged, and fields
 * assigned before a failure keep their new values.
 */
using System;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace App
{
	/// <summary>
	/// Parameters for GeoForce
	/// </summary>
	public sealed partial class ReportExporter
	{
		/// <summary>
		/// Load geoforce parameters XML file
		/// </summary>
		public bool LoadParameters(string fileName, bool dispError
			, out Measurement test, out Measurement clip)
		{
			// Both out measurements get a zero, disabled value before any check, so callers
			// receive defined values even when the file is missing or rejected. Only the optional
			// element read near the end overwrites them.
			clip = new Measurement(0, false);
			test = new Measurement(0, false);
			// Stays false unless a check fails. A file that does not exist leaves it false, so the
			// method then returns true without reading anything or touching the exporter's state.
			bool error = false;

			if (File.Exists(fileName))
			{
				// The wait cursor is reset both on the normal path and in the catch below. Any new
				// exit from the try block must reset it too.
				Cursor.Current = Cursors.WaitCursor;
				// Called once for each load of an existing file, and a second time below when a
				// failure is logged with dispError set.
				IncrementLoadCount();
				XmlDocument session = new XmlDocument();
                // The try covers loading and all parsing. Malformed XML, an unreadable file, or
                // any parse call that throws ends in the catch instead of propagating to the
                // caller.
                try
			{
				session.Load(fileName);

                // Exactly two top-level nodes are accepted, and the second is taken as the root
                // element. A file with an XML declaration followed by the root element has this
                // shape. A file holding only the element has a single top-level node and is
                // rejected.
                if (session.ChildNodes.Count == 2)
                {
					if (session.ChildNodes[1].Name
						== XmlName(14304))
					{
						// The root needs at least one child, because its first child is read below
						// as the mode-specific section.
						if (session.ChildNodes[1].ChildNodes.Count >= 1)
						{
							// Both the mode attribute and the header attribute must exist on the
							// root. Checking them here means the GetNamedItem(...).Value reads
							// below cannot hit a null node.
							if (session.ChildNodes[1].Attributes.GetNamedItem
								(XmlName(15500)) != null)
							{
								if (session.ChildNodes[1].Attributes.GetNamedItem
									(XmlName(15713)) != null)
								{
									string defaultParamString =
										session.ChildNodes[1].Attributes.GetNamedItem
											(XmlName(15500)).Value;

									// The mode text is compared exactly, case included, against
									// six resource strings. Any other value, including an empty
									// one, gives CommandKind.None, for which none of the mode
									// sections below parse anything.
									if (defaultParamString == Strings.GetString
										(15521))
									{
										this.Mode
											= CommandKind.Forward;
									}
									else if (defaultParamString == Strings.GetString
										(15554))
									{
										this.Mode
											= CommandKind.Backward;
									}
									else if (defaultParamString == Strings.GetString
										(15587))
									{
										this.Mode
											= CommandKind.Reverse;
									}
									else if (defaultParamString == Strings.GetString
										(15620))
									{
										this.Mode
											= CommandKind.FirstSeries;
									}
									else if (defaultParamString == Strings.GetString
										(15655))
									{
										this.Mode
											= CommandKind.SecondSeries;
									}
									else if (defaultParamString == Strings.GetString
										(15688))
									{
										this.Mode
											= CommandKind.ReverseSeries;
									}
									else
									{
										this.Mode
											= CommandKind.None;
									}

									defaultParamString =
										session.ChildNodes[1].Attributes.GetNamedItem
											(XmlName(15713)).Value;

									// Two header values are matched exactly, then a third by
									// prefix. No match gives SurveyMethod.None and leaves Path as
									// it was.
									if (defaultParamString == Strings.GetString
										(15730))
									{
										this.Header
											= SurveyMethod.Standard;
									}
									else if (defaultParamString == Strings.GetString
										(15741))
									{
										this.Header
											= SurveyMethod.Extended;
									}
									else if (defaultParamString.IndexOf
										(Strings.GetString(15778)) == 0)
									{
										// IndexOf(string) returning 0 means the value starts with
										// the prefix; the comparison is culture-sensitive. Path
										// receives everything after the prefix. For example, a
										// 12-character value with a 4-character prefix gives an
										// 8-character Path, and a value equal to the prefix gives
										// an empty Path.
										this.Header
											= SurveyMethod.Player;
										this.Path
											= defaultParamString.Substring(Strings.GetString(15778).Length);
									}
									else
									{
										this.Header
											= SurveyMethod.None;
									}

									XmlNode nd;

									// Volume is optional. When the attribute is absent, Volume
									// keeps its current value and no error is raised.
									nd = session.ChildNodes[1].Attributes.GetNamedItem
										(XmlName(15791));
									if (nd != null)
									{
										Volume = DisplayMetrics.ParseDouble(nd.Value);
									}

									XmlNode nt;
									XmlNode nsm;
									XmlNode nsr;

									// Only the root's first child is examined, and each mode block
									// checks that child's element name. If the name does not match
									// the mode, the block is skipped without setting error, so
									// such a file still returns true with only the root-level
									// values and the optional elements applied.
									XmlNode n = session.ChildNodes[1].ChildNodes[0];
																				
									// Forward: the first child supplies the pattern's name,
									// description and ten values, followed by a required settings
									// element and a required limits element.
									if (this.Mode ==
										CommandKind.Forward)
									{
										if (n.Name == XmlName(15521))
										{
											nd = n.Attributes.GetNamedItem
												(XmlName(13839));

											if (nd != null)
											{
												this.Pattern.Name = nd.Value;
											}
											else
											{
												error = true;
											}

											nd = n.Attributes.GetNamedItem
												(XmlName(13878));

											// From here on each required read tests !error first.
											// Once one attribute is missing, every later one also
											// lands in its else branch and sets error again, so
											// nothing after the first failure is assigned.
											if (!error && nd != null)
											{
												this.Pattern.Description = nd.Value;
											}
											else
											{
												error = true;
											}

											if (!error)
											{

												// Attribute names are built by appending the index
												// to a base name, giving ten names for indices 0
												// through 9. The loop stops at the first missing
												// one: values before it are already stored, and
												// later slots keep their old contents.
												// Pattern.Values must hold at least ten entries.
												for (int i = 0; i < 10; i++)
												{
													nd = n.Attributes.GetNamedItem
														(XmlName(15812) + i.ToString());

													if (!error && nd != null)
													{
														this.Pattern.Values[i] =
															DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
														break;
													}
												}
											}

											if (!error)
											{
												// SelectSingleNode treats the name as an XPath
												// expression relative to n, so it returns the first
												// matching child element or null.
												nt = n.SelectSingleNode
													(XmlName(13848));

												if (nt != null)
												{

													nd = nt.Attributes.GetNamedItem
														(XmlName(13839));

													if (nd != null)
													{
														this.Pattern.Settings.Name = nd.Value;
													}
													else
													{
														error = true;
													}

													nd = nt.Attributes.GetNamedItem
														(XmlName(14008));

													if (!error && nd != null)
													{
														this.Pattern.Settings.Width =
															DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}

													nd = nt.Attributes.GetNamedItem
														(XmlName(14021));

													if (!error && nd != null)
													{
														this.Pattern.Settings.Length =
															DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}

													nd = nt.Attributes.GetNamedItem
														(XmlName(14034));

													if (!error && nd != null)
													{
														this.Pattern.Settings.Depth =
															DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}

													nd = nt.Attributes.GetNamedItem
														(XmlName(14047));

													if (!error && nd != null)
													{
														this.Pattern.Settings.Spacing =
															DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}

													nd = nt.Attributes.GetNamedItem
														(XmlName(14056));

													if (!error && nd != null)
													{
														this.Pattern.Settings.Angle =
															DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}

													nd = nt.Attributes.GetNamedItem
														(XmlName(14065));

													if (!error && nd != null)
													{
														this.Pattern.Settings.Height =
															DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}

													nd = nt.Attributes.GetNamedItem
														(XmlName(13949));

													if (!error && nd != null)
													{
														this.Pattern.Settings.Offset =
															DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}

													nd = nt.Attributes.GetNamedItem
														(XmlName(14131));

													// Option, ShiftX, ShiftY and ShiftZ are optional.
													// When the attribute is absent, or error is already
													// set, each gets a default instead of setting error.
													// The parsed integer is cast to OnOffSetting without
													// a range check, so any number in the file is stored
													// as is.
													if (!error && nd != null)
													{
														this.Pattern.Settings.Option =
															(OnOffSetting)DisplayMetrics.ParseInt(nd.Value);
													}
													else
													{
														this.Pattern.Settings.Option
															= OnOffSetting.Default;
													}

													nd = nt.Attributes.GetNamedItem
														(XmlName(14074));

													if (!error && nd != null)
													{
														this.Pattern.Settings.ShiftX =
															DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														this.Pattern.Settings.ShiftX =
															0d;
													}

													nd = nt.Attributes.GetNamedItem
														(XmlName(14093));

													if (!error && nd != null)
													{
														this.Pattern.Settings.ShiftY =
													DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														this.Pattern.Settings.ShiftY =
															0d;
													}

													nd = nt.Attributes.GetNamedItem
														(XmlName(14112));

													if (!error && nd != null)
													{
														this.Pattern.Settings.ShiftZ =
															DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														this.Pattern.Settings.ShiftZ =
															0d;
													}
												}
												else
												{
													error = true;
												}
											}

											if (!error)
											{
												// The limits element is looked up only when
												// everything before it succeeded, and its absence
												// makes the whole load fail.
												nsm = n.SelectSingleNode
												(XmlName(13859));

												if (nsm != null)
												{

													nd = nsm.Attributes.GetNamedItem
														(XmlName(13839));

													if (nd != null)
													{
														this.Pattern.Limits.Name = nd.Value;
													}
													else
													{
														error = true;
													}

													nd = nsm.Attributes.GetNamedItem
														(XmlName(14163));

													if (!error && nd != null)
													{
														this.Pattern.Limits.Minimum =
															DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}

													nd = nsm.Attributes.GetNamedItem
														(XmlName(15840));

													if (!error && nd != null)
													{
														this.Pattern.Limits.Maximum =
															DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}
												}
												else
												{
													error = true;
												}
											}
										}
									}

									// Backward: n must contain two elements. One gives a reference
									// point name and its X, Y and Z position. The other gives a
									// target name with distance, angle and height.
									if (this.Mode ==
										CommandKind.Backward)
									{
										if (n.Name == XmlName(15554))
										{

											nt = n.SelectSingleNode(XmlName(8255));

											if (nt != null)
											{
												nd = nt.Attributes.GetNamedItem
													(XmlName(13839));

												if (nd != null)
												{
													this.Envelope.Reference.PointName = nd.Value;
												}
												else
												{
													error = true;
												}

												nd = nt.Attributes.GetNamedItem
													(XmlName(15849));

												if (!error && nd != null)
												{
													this.Envelope.Reference.Position.X =
														DisplayMetrics.ParseDouble(nd.Value);
												}
												else
												{
													error = true;
												}

												nd = nt.Attributes.GetNamedItem
													(XmlName(15856));

												if (!error && nd != null)
												{
													this.Envelope.Reference.Position.Y =
														DisplayMetrics.ParseDouble(nd.Value);
												}
												else
												{
													error = true;
												}

												nd = nt.Attributes.GetNamedItem
													(XmlName(15865));

												if (!error && nd != null)
												{
													this.Envelope.Reference.Position.Z =
														DisplayMetrics.ParseDouble(nd.Value);
												}
												else
												{
													error = true;
												}
											}
											else
											{
												error = true;
											}

											// The second element is looked up even after an error,
											// but the !error test keeps it from being read.
											nt = n.SelectSingleNode(XmlName(15730));

											if (!error && nt != null)
											{
												nd = nt.Attributes.GetNamedItem
													(XmlName(13839));

												if (nd != null)
												{
													this.Envelope.Reference.TargetName = nd.Value;
												}
												else
												{
													error = true;
												}

												nd = nt.Attributes.GetNamedItem
													(XmlName(15878));

												if (!error && nd != null)
												{
													this.Envelope.Reference.Target.Distance =
														DisplayMetrics.ParseDouble(nd.Value);
												}
												else
												{
													error = true;
												}

												nd = nt.Attributes.GetNamedItem
													(XmlName(15881));

												if (!error && nd != null)
												{
													this.Envelope.Reference.Target.Angle =
														DisplayMetrics.ParseDouble(nd.Value);
												}
												else
												{
													error = true;
												}

												nd = nt.Attributes.GetNamedItem
													(XmlName(15884));

												if (!error && nd != null)
												{
													this.Envelope.Reference.Target.Height.Value =
														DisplayMetrics.ParseDouble(nd.Value);

													// Height is marked enabled only when its value was
													// actually read from the file. On failure, Enabled
													// keeps whatever state it had before.
													this.Envelope.Reference.Target.Height.Enabled = true;
												}
												else
												{
													error = true;
												}
											}
											else
											{
												error = true;
											}
										}
									}

									// Reverse and ReverseSeries share one element layout and both
									// fill Channel.
									if (this.Mode == CommandKind.Reverse ||
										this.Mode == CommandKind.ReverseSeries)
									{
										if (n.Name == XmlName(15587))
										{
											// ShowLabels and ShowPoints are optional and never
											// affect error. The text is upper-cased before
											// comparing, so the flag is true only when the
											// upper-cased text equals the resource string, and
											// false for any other value that is present.
											nd = n.Attributes.GetNamedItem
												(XmlName(15887));

											if (nd != null)
											{
												this.Channel.ShowLabels = nd.Value.ToUpper()
													== Strings.GetString(16290);
											}

											nd = n.Attributes.GetNamedItem
												(XmlName(16299));

											if (nd != null)
											{
												this.Channel.ShowPoints = nd.Value.ToUpper()
													== Strings.GetString(16290);
											}

											// Entries are looked up by a base name plus index 0,
											// 1, 2, and so on up to EndIndex - 1. The first
											// missing index ends the loop without an error, so
											// entries after a gap are ignored, and a section with
											// no entries is accepted.
											for (int k = 0; k < EndIndex; k++)
											{
												nt = n.SelectSingleNode
													(XmlName(15934) + k.ToString());

												if (error || nt == null)
												{
													break;
												}

												// The observation is added before any of its
												// attributes are checked. An entry that fails part
												// way therefore remains in Channel holding only the
												// fields read before the failure, and the loop stops
												// on the next pass. This method does not clear
												// Channel before appending.
												Observation r =
													this.Channel.AddObservation();

												nd = nt.Attributes.GetNamedItem
													(XmlName(15945));

												if (nd != null)
												{
													// Active and Visible compare the raw text exactly,
													// with no upper-casing, unlike the two channel flags
													// above.
													r.Active
														= nd.Value == Strings.GetString(16318);
												}
												else
												{
													error = true;
												}

												nd = nt.Attributes.GetNamedItem
													(XmlName(15954));

												if (!error && nd != null)
												{
													r.Visible
														= nd.Value == Strings.GetString(16318);
												}
												else
												{
													error = true;
												}

												// The nested point element uses the same attribute
												// names for name and X, Y, Z as the Backward
												// reference point.
												nsr = nt.SelectSingleNode
													(XmlName(8255));

												if (!error && nsr != null)
												{
													nd = nsr.Attributes.GetNamedItem
														(XmlName(13839));

													if (nd != null)
													{
														r.PointName = nd.Value;
													}
													else
													{
														error = true;
													}

													nd = nsr.Attributes.GetNamedItem
														(XmlName(15849));

													if (!error && nd != null)
													{
														r.Position.X
															= DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}

													nd = nsr.Attributes.GetNamedItem
														(XmlName(15856));

													if (!error && nd != null)
													{
														r.Position.Y
															= DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}

													nd = nsr.Attributes.GetNamedItem
														(XmlName(15865));

													if (!error && nd != null)
													{
														r.Position.Z
															= DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}
												}
												else
												{
													error = true;
												}

												// The nested target element mirrors the Backward
												// target: name, distance, angle and height are all
												// required.
												nsr = nt.SelectSingleNode
													(XmlName(15730));

												if (!error && nsr != null)
												{
													nd = nsr.Attributes.GetNamedItem
														(XmlName(13839));

													if (nd != null)
													{
														r.TargetName = nd.Value;
													}
													else
													{
														error = true;
													}

													nd = nsr.Attributes.GetNamedItem
														(XmlName(15878));

													if (!error && nd != null)
													{
														r.Target.Distance
															= DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}

													nd = nsr.Attributes.GetNamedItem
														(XmlName(15881));

													if (!error && nd != null)
													{
														r.Target.Angle
															= DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}

													nd = nsr.Attributes.GetNamedItem
														(XmlName(15884));

													if (!error && nd != null)
													{
														r.Target.Height.Value
															= DisplayMetrics.ParseDouble(nd.Value);

														// As in the Backward block, Enabled is set only
														// together with a height value that was read
														// successfully.
														r.Target.Height.Enabled = true;
													}
													else
													{
														error = true;
													}
												}
												else
												{
													error = true;
												}
											}
										}
									}

									// FirstSeries and SecondSeries expect the same element name as
									// each other, and the same per-entry layout as the reverse
									// modes without the two channel flags. They differ only in
									// filling FirstVoice or SecondVoice.
									if (this.Mode == CommandKind.FirstSeries)
									{
										if (n.Name == XmlName(15998))
										{
											for (int k = 0; k < EndIndex; k++)
											{
												nt = n.SelectSingleNode
													(XmlName(15934) + k.ToString());

												if (error || nt == null)
												{
													break;
												}

												Observation r =
													this.FirstVoice.AddObservation();

												nd = nt.Attributes.GetNamedItem
													(XmlName(15945));

												if (nd != null)
												{
													r.Active
														= nd.Value == Strings.GetString(16318);
												}
												else
												{
													error = true;
												}

												nd = nt.Attributes.GetNamedItem
													(XmlName(15954));

												if (!error && nd != null)
												{
													r.Visible
														= nd.Value == Strings.GetString(16318);
												}
												else
												{
													error = true;
												}

												nsr = nt.SelectSingleNode
													(XmlName(8255));

												if (!error && nsr != null)
												{
													nd = nsr.Attributes.GetNamedItem
														(XmlName(13839));

													if (nd != null)
													{
														r.PointName = nd.Value;
													}
													else
													{
														error = true;
													}

													nd = nsr.Attributes.GetNamedItem
														(XmlName(15849));

													if (!error && nd != null)
													{
														r.Position.X
															= DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}

													nd = nsr.Attributes.GetNamedItem
														(XmlName(15856));

													if (!error && nd != null)
													{
														r.Position.Y
															= DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}

													nd = nsr.Attributes.GetNamedItem
														(XmlName(15865));

													if (!error && nd != null)
													{
														r.Position.Z
															= DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}
												}
												else
												{
													error = true;
												}

												nsr = nt.SelectSingleNode
													(XmlName(15730));

												if (!error && nsr != null)
												{
													nd = nsr.Attributes.GetNamedItem
														(XmlName(13839));

													if (nd != null)
													{
														r.TargetName = nd.Value;
													}
													else
													{
														error = true;
													}

													nd = nsr.Attributes.GetNamedItem
														(XmlName(15878));

													if (!error && nd != null)
													{
														r.Target.Distance
															= DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}

													nd = nsr.Attributes.GetNamedItem
														(XmlName(15881));

													if (!error && nd != null)
													{
														r.Target.Angle
															= DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}

													nd = nsr.Attributes.GetNamedItem
														(XmlName(15884));

													if (!error && nd != null)
													{
														r.Target.Height.Value
															= DisplayMetrics.ParseDouble(nd.Value);

														r.Target.Height.Enabled = true;
													}
													else
													{
														error = true;
													}
												}
												else
												{
													error = true;
												}
											}
										}
									}

									if (this.Mode == CommandKind.SecondSeries)
									{
										if (n.Name == XmlName(15998))
										{
											for (int k = 0; k < EndIndex; k++)
											{
												nt = n.SelectSingleNode
													(XmlName(15934) + k.ToString());

												if (error || nt == null)
												{
													break;
												}

												// Observations are appended to SecondVoice. This
												// method does not clear it first, so entries from
												// earlier calls stay ahead of the new ones.
												Observation r =
													this.SecondVoice.AddObservation();

												nd = nt.Attributes.GetNamedItem
													(XmlName(15945));

												if (nd != null)
												{
													r.Active
														= nd.Value == Strings.GetString(16318);
												}
												else
												{
													error = true;
												}

												nd = nt.Attributes.GetNamedItem
													(XmlName(15954));

												if (!error && nd != null)
												{
													r.Visible
														= nd.Value == Strings.GetString(16318);
												}
												else
												{
													error = true;
												}

												nsr = nt.SelectSingleNode
													(XmlName(8255));

												if (!error && nsr != null)
												{
													nd = nsr.Attributes.GetNamedItem
														(XmlName(13839));

													if (nd != null)
													{
														r.PointName = nd.Value;
													}
													else
													{
														error = true;
													}

													nd = nsr.Attributes.GetNamedItem
														(XmlName(15849));

													if (!error && nd != null)
													{
														r.Position.X
															= DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}

													nd = nsr.Attributes.GetNamedItem
														(XmlName(15856));

													if (!error && nd != null)
													{
														r.Position.Y
															= DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}

													nd = nsr.Attributes.GetNamedItem
														(XmlName(15865));

													if (!error && nd != null)
													{
														r.Position.Z
															= DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}
												}
												else
												{
													error = true;
												}

												nsr = nt.SelectSingleNode
													(XmlName(15730));

												if (!error && nsr != null)
												{
													nd = nsr.Attributes.GetNamedItem
														(XmlName(13839));

													if (nd != null)
													{
														r.TargetName = nd.Value;
													}
													else
													{
														error = true;
													}

													nd = nsr.Attributes.GetNamedItem
														(XmlName(15878));

													if (!error && nd != null)
													{
														r.Target.Distance
															= DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}

													nd = nsr.Attributes.GetNamedItem
														(XmlName(15881));

													if (!error && nd != null)
													{
														r.Target.Angle
															= DisplayMetrics.ParseDouble(nd.Value);
													}
													else
													{
														error = true;
													}

													nd = nsr.Attributes.GetNamedItem
														(XmlName(15884));

													if (!error && nd != null)
													{
														r.Target.Height.Value
															= DisplayMetrics.ParseDouble(nd.Value);

														r.Target.Height.Enabled = true;
													}
													else
													{
														error = true;
													}
												}
												else
												{
													error = true;
												}
											}
										}
									}

									// The Tempo element is looked up on the root whatever the
									// mode, and is optional. Once present, its X, Y and Z are all
									// required, and an earlier error also prevents Tempo from
									// being assigned.
									nt = session.ChildNodes[1].SelectSingleNode
										(XmlName(16037));

									if (nt != null)
									{
										nd = nt.Attributes.GetNamedItem
											(XmlName(15849));

										if (!error && nd != null)
										{
											this.Tempo.X =
												DisplayMetrics.ParseDouble(nd.Value);
										}
										else
										{
											error = true;
										}

										nd = nt.Attributes.GetNamedItem
											(XmlName(15856));

										if (!error && nd != null)
										{
											this.Tempo.Y =
												DisplayMetrics.ParseDouble(nd.Value);
										}
										else
										{
											error = true;
										}

										nd = nt.Attributes.GetNamedItem
											(XmlName(15865));

										if (!error && nd != null)
										{
											this.Tempo.Z =
												DisplayMetrics.ParseDouble(nd.Value);
										}
										else
										{
											error = true;
										}
									}

									// The last element is optional, and none of its four
									// attributes is required or gated by error. So test and clip
									// can still be filled after an earlier failure.
									nt = session.ChildNodes[1].SelectSingleNode
											(XmlName(16056));

									if (nt != null)
									{
										nd = nt.Attributes.GetNamedItem
											(XmlName(16091));

										if (nd != null)
										{
											// Each flag is true only when the text equals the
											// resource string exactly. A value attribute without
											// its flag leaves Enabled false, as set by the initial
											// Measurement(0, false).
											test.Enabled = nd.Value
												== Strings.GetString(16318);
										}

										nd = nt.Attributes.GetNamedItem
											(XmlName(16112));

										if (nd != null)
										{
											test.Value =
												DisplayMetrics.ParseDouble(nd.Value);
										}

										nd = nt.Attributes.GetNamedItem
											(XmlName(16139));

										if (nd != null)
										{
											clip.Enabled = nd.Value
												== Strings.GetString(16318);
										}

										nd = nt.Attributes.GetNamedItem
											(XmlName(16178));

										if (nd != null)
										{
											clip.Value =
												DisplayMetrics.ParseDouble(nd.Value);
										}
									}
								}
								else
								{
									// This and the enclosing else branches reject the file when
									// the root lacks the header attribute, lacks the mode
									// attribute, has no child, has an unexpected name, or when the
									// document does not have exactly two top-level nodes.
									error = true;
								}
							}
							else
							{
								error = true;
							}
						}
						else
						{
							error = true;
						}
					}
					else
					{
						error = true;
					}
				}
				else
				{
					error = true;
				}

				// Normal completion resets the cursor before logging, whether or not parsing
				// failed.
				Cursor.Current = Cursors.Default;

				// Logging here happens only when dispError is set. With it false, a failed load is
				// reported only through the return value.
				if (dispError)
				{
					if (error)
					{
						// The failure message joins two labels with the error separator, so labels
						// must hold at least eight entries for the indices used in both branches.
						Logger.Write(
							labels[5]
							+ DisplayMetrics.ErrorSeparator
							+ labels[6]);

						// The counter is bumped again on a logged failure, so that path increments
						// it twice in one call. A failure with dispError false increments it once.
						IncrementLoadCount();
					}
					else
					{
						Logger.Write(
							labels[7]);
					}
				}
			}
			catch(Exception err) 
			{
				// The catch logs through WriteError whether or not dispError is set, and skips the
				// success or failure messages above.
				error = true;
				Cursor.Current = Cursors.Default;
				Logger.WriteError(Strings.GetString(16327)
					+ DisplayMetrics.ErrorSeparator + err.Message);
			}
			}

			// True means the file was absent, or was parsed without any required item missing.
			// False means the file was rejected, incomplete, or threw while loading or parsing.
			return !error;
		}
	}
}
