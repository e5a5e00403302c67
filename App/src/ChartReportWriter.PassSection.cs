/*
 * Writes one pass record into a report table as a run of rows: a title, its timestamp, its unit,
 * an optional name pair, its length and a station coordinate row. Loop, line, point and bearing
 * passes then get a block of their own and a repeated station row. Everything goes through one
 * ReportBuilder, where NewRow starts a row and AddCell appends cells left to right, so the order
 * of calls sets the layout. The profile's VoltageFirst flag is read at every coordinate row so
 * that header labels and values line up. Entry and selection data come from context.Repository
 * lookups, and entries that cannot be resolved are skipped.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace App
{
	internal sealed partial class ChartReportWriter : ScreenBase
	{
		/// <summary>
		/// Appends this pass's rows after whatever the builder already holds. It relies on
		/// builder.Table already having at least five columns, which are taken here by position.
		/// </summary>
		private void AppendPassSection(ReportBuilder builder, PassRecord pass)
		{
			string firstLabel;
			string secondLabel;
			// Columns are taken by index: 0 for titles, 1 for formatted values, 2 for column
			// headers, 3 for the loop's extra cell and 4 for labels and free text. Reordering the
			// table's columns changes every row below.
			ColumnRef titleColumn = builder.Table.Columns[0];
			ColumnRef valueColumn = builder.Table.Columns[1];
			ColumnRef headerColumn = builder.Table.Columns[2];
			ColumnRef extraColumn = builder.Table.Columns[3];
			ColumnRef textColumn = builder.Table.Columns[4];
			// firstLabel and secondLabel feed every coordinate header row. The value rows test the
			// same flag again, so each value lands under its matching label.
			if (AppContext.Profile.Translations.VoltageFirst)
			{
				firstLabel = AppContext.Profile.Translations.VoltageLabel;
				secondLabel = AppContext.Profile.Translations.CurrentLabel;
			}
			else
			{
				firstLabel = AppContext.Profile.Translations.CurrentLabel;
				secondLabel = AppContext.Profile.Translations.VoltageLabel;
			}
			// Two NewRow calls with no cells between them leave an empty row as a gap before the
			// section title. The same pattern separates the later blocks.
			builder.NewRow();
			builder.NewRow();
			builder.AddCell(CellKind2.Text, itemLabels[106], titleColumn, 60);
			builder.NewRow();
			builder.AddCell(CellKind2.Text, itemLabels[107], textColumn, 60);
			// The timestamp is converted to local time once for the date and once for the time,
			// and the two parts are joined by a fixed string from Strings.
			builder.AddCell(CellKind2.Text, DisplayMetrics.FormatDate(pass.Timestamp.ToLocalTime()) + Strings.Get(3306) + DisplayMetrics.FormatTime(pass.Timestamp.ToLocalTime()), textColumn, 60);
			builder.NewRow();
			builder.AddCell(CellKind2.Text, itemLabels[108], textColumn, 60);
			builder.AddCell(CellKind2.Text, GetUnitText(pass.Unit), textColumn, 60);
			string firstName;
			string secondName;
			// The pair is shown only when both names are non-empty. If either is empty, no row is
			// written at all, not even the label.
			ItemStorage.GetNamePair(pass.ItemId, out firstName, out secondName);
			if (firstName.Length > 0)
			{
				if (secondName.Length > 0)
				{
					builder.NewRow();
					builder.AddCell(CellKind2.Text, itemLabels[109], textColumn, 60);
					builder.AddCell(CellKind2.Text, firstName + Strings.Get(5462) + secondName);
				}
			}
			builder.NewRow();
			builder.AddCell(CellKind2.Text, itemLabels[110], textColumn, 60);
			builder.AddCell(CellKind2.Text, AppContext.Profile.FormatLength(pass.Length), valueColumn, 60);
			builder.NewRow();
			// Header row for the station coordinates. For example, with VoltageFirst false the
			// header reads CurrentLabel then VoltageLabel, and the row below writes
			// Station.Current then Station.Voltage.
			builder.AddCell(CellKind2.Text, itemLabels[111], titleColumn, 30);
			builder.AddCell(CellKind2.Text, firstLabel, headerColumn, 30);
			builder.AddCell(CellKind2.Text, secondLabel, headerColumn, 30);
			builder.AddCell(CellKind2.Text, AppContext.Profile.Translations.ElevationLabel, headerColumn, 30);
			builder.NewRow();
			if (AppContext.Profile.Translations.VoltageFirst)
			{
				builder.AddCell(CellKind2.Text, pass.StationName, textColumn, 30);
				builder.AddCell(CellKind2.Text, AppContext.Profile.FormatCoordinate(pass.Station.Voltage), valueColumn, 30);
				builder.AddCell(CellKind2.Text, AppContext.Profile.FormatCoordinate(pass.Station.Current), valueColumn, 30);
				// A missing elevation becomes an empty cell, so the row still has four cells under
				// the four headers.
				builder.AddCell(CellKind2.Text, pass.Station.Elevation.HasValue ? AppContext.Profile.FormatLength(pass.Station.Elevation.Value) : "", valueColumn, 30);
			}
			else
			{
				builder.AddCell(CellKind2.Text, pass.StationName, textColumn, 30);
				builder.AddCell(CellKind2.Text, AppContext.Profile.FormatCoordinate(pass.Station.Current), valueColumn, 30);
				builder.AddCell(CellKind2.Text, AppContext.Profile.FormatCoordinate(pass.Station.Voltage), valueColumn, 30);
				builder.AddCell(CellKind2.Text, pass.Station.Elevation.HasValue ? AppContext.Profile.FormatLength(pass.Station.Elevation.Value) : "", valueColumn, 30);
			}
			// Only these four units get a detail block and the trailing station rows. Any other
			// unit ends the section after the station row above.
			if (pass.Unit == RangeUnit.Loop || pass.Unit == RangeUnit.Point || pass.Unit == RangeUnit.Bearing || pass.Unit == RangeUnit.Line)
			{
				if (pass.Unit == RangeUnit.Loop)
				{
					builder.NewRow();
					builder.NewRow();
					// The entry header row is written inside the loop at index 0, so it appears
					// only when Entries has at least one item; an empty list leaves just this
					// title. The header comes before the first lookup, so it shows even if that
					// entry is not found.
					builder.AddCell(CellKind2.Text, itemLabels[112], titleColumn, 30);
					EntryHandle entry;
					int index = 0;
					while (index < pass.Entries.Count)
					{
						if (index == 0)
						{
							builder.NewRow();
							builder.AddCell(CellKind2.Text, itemLabels[105], titleColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[114], headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[115], headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[116], headerColumn, 20);
							// This blank header sits above the extra cell that each loop row
							// writes into extraColumn. The line branch has neither, so the rest of
							// its cells sit one position earlier in each row.
							builder.AddCell(CellKind2.Text, "", headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[118], headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[119], titleColumn, 35);
							builder.AddCell(CellKind2.Text, itemLabels[133], headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[134], headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[135], headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[136], headerColumn, 20);
						}
						// Entries that the repository cannot resolve get no row, so the number of
						// rows can be less than Entries.Count.
						if (context.Repository.TryGetEntry(pass.Entries[index], out entry))
						{
							// extra is not assigned anywhere else, so the loop's extraColumn cell
							// is blank for every entry.
							string extra = "";
							string description = ((PageRecord)(object)entry).GetDescription();
							builder.NewRow();
							// Row cells in order: name, direction, inclination, distance, extra,
							// offset, description, symbol, then three residuals. This matches the
							// header row written at index 0.
							builder.AddCell(CellKind2.Text, ((PageRecord)(object)entry).Name, textColumn, 20);
							builder.AddCell(CellKind2.Text, AppContext.Profile.FormatAngle(((PageRecord)(object)entry).Direction), valueColumn, 20);
							builder.AddCell(CellKind2.Text, AppContext.Profile.FormatInclination(((PageRecord)(object)entry).Inclination), valueColumn, 20);
							builder.AddCell(CellKind2.Text, AppContext.Profile.FormatDistance(((PageRecord)(object)entry).Distance.Value), valueColumn, 20);
							builder.AddCell(CellKind2.Text, extra, extraColumn, 20);
							builder.AddCell(CellKind2.Text, AppContext.Profile.FormatDistance((double)((PageRecord)(object)entry).Offset), valueColumn, 20);
							builder.AddCell(CellKind2.Text, description, textColumn, 35);
							// The symbol cell is built by SymbolFormatter from Symbol, AnchorCode
							// cast to JobKind, and SymbolSize.
							builder.AddCell(CellKind2.Text, SymbolFormatter.Format(((PageRecord)(object)entry).Symbol, (JobKind)((PageRecord)(object)entry).AnchorCode, ((PageRecord)(object)entry).SymbolSize), valueColumn, 20);
							// Residual cells are filled only for entries in the Residual state.
							// Otherwise three blank cells keep the row as wide as the header.
							if (((PageRecord)(object)entry).State == StateKind.Residual)
							{
								builder.AddCell(CellKind2.Text, FormatResidual(((PageRecord)(object)entry).Residual), valueColumn, 20);
								builder.AddCell(CellKind2.Text, FormatResidual(((PageRecord)(object)entry).CrossResidual), valueColumn, 20);
								builder.AddCell(CellKind2.Text, FormatResidual(((PageRecord)(object)entry).ElevationResidual), valueColumn, 20);
							}
							else
							{
								builder.AddCell(CellKind2.Text, "", valueColumn, 20);
								builder.AddCell(CellKind2.Text, "", valueColumn, 20);
								builder.AddCell(CellKind2.Text, "", valueColumn, 20);
							}
						}
						index++;
					}
					builder.NewRow();
					builder.NewRow();
					// Closure rows are printed with one more decimal than the profile's usual
					// setting: with Decimals of 2, a closure shows 3 decimals.
					builder.AddCell(CellKind2.Text, itemLabels[120] + Strings.Get(3306) + AppContext.Profile.Translations.VoltageLabel + Strings.Get(17951), textColumn, 30);
					builder.AddCell(CellKind2.Text, Geometry.FormatDistance(pass.VoltageClosure.Value, AppContext.Profile.Headings.DistanceUnit, AppContext.Profile.Metrics.Decimals + 1, true), valueColumn, 30);
					builder.NewRow();
					builder.AddCell(CellKind2.Text, itemLabels[120] + Strings.Get(3306) + AppContext.Profile.Translations.CurrentLabel + Strings.Get(17951), textColumn, 30);
					builder.AddCell(CellKind2.Text, Geometry.FormatDistance(pass.CurrentClosure.Value, AppContext.Profile.Headings.DistanceUnit, AppContext.Profile.Metrics.Decimals + 1, true), valueColumn, 30);
					// The elevation closure row appears only when the pass has one, and it uses
					// ElevationDecimals + 1 rather than Decimals + 1.
					if (pass.ElevationClosure.HasValue)
					{
						builder.NewRow();
						builder.AddCell(CellKind2.Text, itemLabels[120] + Strings.Get(3306) + AppContext.Profile.Translations.ElevationLabel + Strings.Get(17951), textColumn, 30);
						builder.AddCell(CellKind2.Text, Geometry.FormatDistance(pass.ElevationClosure.Value, AppContext.Profile.Headings.DistanceUnit, AppContext.Profile.Metrics.ElevationDecimals + 1, true), valueColumn, 30);
					}
					builder.NewRow();
					builder.AddCell(CellKind2.Text, itemLabels[121], textColumn, 30);
					builder.AddCell(CellKind2.Text, AppContext.Profile.FormatAngle(pass.AngleClosure.Value), valueColumn, 30);
				}
				else if (pass.Unit == RangeUnit.Line)
				{
					// Same entry table as the loop branch, but without the extra column and its
					// blank header.
					builder.NewRow();
					builder.NewRow();
					builder.AddCell(CellKind2.Text, itemLabels[112], titleColumn, 30);
					EntryHandle openEntry;
					int openIndex = 0;
					while (openIndex < pass.Entries.Count)
					{
						if (openIndex == 0)
						{
							builder.NewRow();
							builder.AddCell(CellKind2.Text, itemLabels[105], titleColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[114], headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[115], headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[116], headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[118], headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[119], titleColumn, 35);
							builder.AddCell(CellKind2.Text, itemLabels[133], headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[134], headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[135], headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[136], headerColumn, 20);
						}
						if (context.Repository.TryGetEntry(pass.Entries[openIndex], out openEntry))
						{
							string openDescription = ((PageRecord)(object)openEntry).GetDescription();
							builder.NewRow();
							builder.AddCell(CellKind2.Text, ((PageRecord)(object)openEntry).Name, textColumn, 20);
							builder.AddCell(CellKind2.Text, AppContext.Profile.FormatAngle(((PageRecord)(object)openEntry).Direction), valueColumn, 20);
							builder.AddCell(CellKind2.Text, AppContext.Profile.FormatInclination(((PageRecord)(object)openEntry).Inclination), valueColumn, 20);
							builder.AddCell(CellKind2.Text, AppContext.Profile.FormatDistance(((PageRecord)(object)openEntry).Distance.Value), valueColumn, 20);
							builder.AddCell(CellKind2.Text, AppContext.Profile.FormatDistance((double)((PageRecord)(object)openEntry).Offset), valueColumn, 20);
							builder.AddCell(CellKind2.Text, openDescription, textColumn, 35);
							builder.AddCell(CellKind2.Text, SymbolFormatter.Format(((PageRecord)(object)openEntry).Symbol, (JobKind)((PageRecord)(object)openEntry).AnchorCode, ((PageRecord)(object)openEntry).SymbolSize), valueColumn, 20);
							if (((PageRecord)(object)openEntry).State == StateKind.Residual)
							{
								builder.AddCell(CellKind2.Text, FormatResidual(((PageRecord)(object)openEntry).Residual), valueColumn, 20);
								builder.AddCell(CellKind2.Text, FormatResidual(((PageRecord)(object)openEntry).CrossResidual), valueColumn, 20);
								builder.AddCell(CellKind2.Text, FormatResidual(((PageRecord)(object)openEntry).ElevationResidual), valueColumn, 20);
							}
							else
							{
								builder.AddCell(CellKind2.Text, "", valueColumn, 20);
								builder.AddCell(CellKind2.Text, "", valueColumn, 20);
								builder.AddCell(CellKind2.Text, "", valueColumn, 20);
							}
						}
						openIndex++;
					}
					builder.NewRow();
					// Unlike the loop branch, the line branch writes no distance closures, only
					// the angle closure.
					builder.AddCell(CellKind2.Text, itemLabels[121], textColumn, 30);
					builder.AddCell(CellKind2.Text, AppContext.Profile.FormatAngle(pass.AngleClosure.Value), valueColumn, 30);
				}
				else if (pass.Unit == RangeUnit.Point)
				{
					EntryEventArgs selection;
					bool found = context.Repository.TryGetSelection(pass.SelectionId, out selection);
					// The selection block, with its own coordinate header ordered by VoltageFirst,
					// is written only when the lookup yields a selection.
					if (selection != null)
					{
						builder.NewRow();
						builder.NewRow();
						builder.AddCell(CellKind2.Text, itemLabels[122], titleColumn, 30);
						builder.AddCell(CellKind2.Text, firstLabel, headerColumn, 30);
						builder.AddCell(CellKind2.Text, secondLabel, headerColumn, 30);
						builder.AddCell(CellKind2.Text, AppContext.Profile.Translations.ElevationLabel, headerColumn, 30);
						builder.NewRow();
						if (AppContext.Profile.Translations.VoltageFirst)
						{
							builder.AddCell(CellKind2.Text, selection.Name, textColumn, 30);
							builder.AddCell(CellKind2.Text, AppContext.Profile.FormatCoordinate(selection.Position.Voltage), valueColumn, 30);
							builder.AddCell(CellKind2.Text, AppContext.Profile.FormatCoordinate(selection.Position.Current), valueColumn, 30);
							builder.AddCell(CellKind2.Text, selection.Position.Elevation.HasValue ? AppContext.Profile.FormatLength(selection.Position.Elevation.Value) : "", valueColumn, 30);
						}
						else
						{
							builder.AddCell(CellKind2.Text, selection.Name, textColumn, 30);
							builder.AddCell(CellKind2.Text, AppContext.Profile.FormatCoordinate(selection.Position.Current), valueColumn, 30);
							builder.AddCell(CellKind2.Text, AppContext.Profile.FormatCoordinate(selection.Position.Voltage), valueColumn, 30);
							builder.AddCell(CellKind2.Text, selection.Position.Elevation.HasValue ? AppContext.Profile.FormatLength(selection.Position.Elevation.Value) : "", valueColumn, 30);
						}
					}
					// Only the first entry of a point pass is listed, under the same header as the
					// loop and line tables. Nothing is written if Entries is empty or that entry
					// cannot be found.
					if (pass.Entries.Count > 0)
					{
						EntryHandle firstEntry;
						if (context.Repository.TryGetEntry(pass.Entries[0], out firstEntry))
						{
							builder.NewRow();
							builder.NewRow();
							builder.AddCell(CellKind2.Text, itemLabels[112], titleColumn, 30);
							builder.NewRow();
							builder.AddCell(CellKind2.Text, itemLabels[105], titleColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[114], headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[115], headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[116], headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[118], headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[119], titleColumn, 35);
							builder.AddCell(CellKind2.Text, itemLabels[133], headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[134], headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[135], headerColumn, 20);
							builder.AddCell(CellKind2.Text, itemLabels[136], headerColumn, 20);
							string firstDescription = ((PageRecord)(object)firstEntry).GetDescription();
							builder.NewRow();
							builder.AddCell(CellKind2.Text, ((PageRecord)(object)firstEntry).Name, textColumn, 20);
							builder.AddCell(CellKind2.Text, AppContext.Profile.FormatAngle(((PageRecord)(object)firstEntry).Direction), valueColumn, 20);
							builder.AddCell(CellKind2.Text, AppContext.Profile.FormatInclination(((PageRecord)(object)firstEntry).Inclination), valueColumn, 20);
							builder.AddCell(CellKind2.Text, AppContext.Profile.FormatDistance(((PageRecord)(object)firstEntry).Distance.Value), valueColumn, 20);
							builder.AddCell(CellKind2.Text, AppContext.Profile.FormatDistance((double)((PageRecord)(object)firstEntry).Offset), valueColumn, 20);
							builder.AddCell(CellKind2.Text, firstDescription, textColumn, 35);
							builder.AddCell(CellKind2.Text, SymbolFormatter.Format(((PageRecord)(object)firstEntry).Symbol, (JobKind)((PageRecord)(object)firstEntry).AnchorCode, ((PageRecord)(object)firstEntry).SymbolSize), valueColumn, 20);
							if (((PageRecord)(object)firstEntry).State == StateKind.Residual)
							{
								builder.AddCell(CellKind2.Text, FormatResidual(((PageRecord)(object)firstEntry).Residual), valueColumn, 20);
								builder.AddCell(CellKind2.Text, FormatResidual(((PageRecord)(object)firstEntry).CrossResidual), valueColumn, 20);
								builder.AddCell(CellKind2.Text, FormatResidual(((PageRecord)(object)firstEntry).ElevationResidual), valueColumn, 20);
							}
							else
							{
								builder.AddCell(CellKind2.Text, "", valueColumn, 20);
								builder.AddCell(CellKind2.Text, "", valueColumn, 20);
								builder.AddCell(CellKind2.Text, "", valueColumn, 20);
							}
							// The comparison rows need both the selection and the first entry.
							if (selection != null)
							{
								builder.NewRow();
								builder.NewRow();
								builder.AddCell(CellKind2.Text, itemLabels[123], titleColumn, 30);
								// Difference between the pass bearing and the entry's corrected
								// direction (Direction plus DirectionCorrection), normalized by
								// Geometry.NormalizeAngle.
								double angleDifference = Geometry.NormalizeAngle(pass.Bearing - (((PageRecord)(object)firstEntry).Direction + ((PageRecord)(object)firstEntry).DirectionCorrection), ExponentKind.Positive);
								// Values above π are shifted down by a full turn so the difference
								// prints as a signed angle. For example, a normalized 5.0 rad
								// becomes about 5.0 − 6.2832 = −1.2832 rad.
								if (angleDifference > Math.PI)
								{
									angleDifference -= 6.283185307179586;
								}
								builder.NewRow();
								builder.AddCell(CellKind2.Text, itemLabels[113], textColumn, 30);
								builder.AddCell(CellKind2.Text, AppContext.Profile.FormatAngle(angleDifference), valueColumn, 30);
								builder.NewRow();
								builder.AddCell(CellKind2.Text, itemLabels[124], textColumn, 30);
								// Distance from the selected position to the entry's Details, as
								// computed by Geometry.CenterDistance.
								builder.AddCell(CellKind2.Text, AppContext.Profile.FormatDistance(Geometry.CenterDistance(selection.Position, ((PageRecord)(object)firstEntry).Details)), valueColumn, 30);
								// The height difference is printed only when both elevations are
								// known. It is the selection's elevation minus the entry's, so a
								// selection above the entry gives a positive value.
								if (selection.Position.Elevation.HasValue && ((PageRecord)(object)firstEntry).Details.Elevation.HasValue)
								{
									builder.NewRow();
									builder.AddCell(CellKind2.Text, itemLabels[125], textColumn, 30);
									builder.AddCell(CellKind2.Text, AppContext.Profile.FormatLength(selection.Position.Elevation.Value - ((PageRecord)(object)firstEntry).Details.Elevation.Value), valueColumn, 30);
								}
							}
						}
					}
				}
				else if (pass.Unit == RangeUnit.Bearing)
				{
					// Bearing passes add only a single row with the formatted bearing.
					builder.NewRow();
					builder.NewRow();
					builder.AddCell(CellKind2.Text, itemLabels[126], textColumn, 30);
					builder.AddCell(CellKind2.Text, AppContext.Profile.FormatAngle(pass.Bearing), valueColumn, 30);
				}
				// After their own rows, all four units end with the station block again under its
				// own title.
				builder.NewRow();
				builder.NewRow();
				builder.AddCell(CellKind2.Text, itemLabels[127], titleColumn, 30);
				builder.NewRow();
				builder.AddCell(CellKind2.Text, itemLabels[111], titleColumn, 30);
				builder.AddCell(CellKind2.Text, firstLabel, headerColumn, 30);
				builder.AddCell(CellKind2.Text, secondLabel, headerColumn, 30);
				builder.AddCell(CellKind2.Text, AppContext.Profile.Translations.ElevationLabel, headerColumn, 30);
				builder.NewRow();
				if (AppContext.Profile.Translations.VoltageFirst)
				{
					builder.AddCell(CellKind2.Text, pass.StationName, textColumn, 30);
					builder.AddCell(CellKind2.Text, AppContext.Profile.FormatCoordinate(pass.Station.Voltage), valueColumn, 30);
					builder.AddCell(CellKind2.Text, AppContext.Profile.FormatCoordinate(pass.Station.Current), valueColumn, 30);
					builder.AddCell(CellKind2.Text, pass.Station.Elevation.HasValue ? AppContext.Profile.FormatLength(pass.Station.Elevation.Value) : "", valueColumn, 30);
					// The VoltageFirst order returns here. The other order writes the same four
					// cells with the two coordinates swapped and reaches the end of the method.
					return;
				}
				builder.AddCell(CellKind2.Text, pass.StationName, textColumn);
				builder.AddCell(CellKind2.Text, AppContext.Profile.FormatCoordinate(pass.Station.Current), valueColumn, 30);
				builder.AddCell(CellKind2.Text, AppContext.Profile.FormatCoordinate(pass.Station.Voltage), valueColumn, 30);
				builder.AddCell(CellKind2.Text, pass.Station.Elevation.HasValue ? AppContext.Profile.FormatLength(pass.Station.Elevation.Value) : "", valueColumn, 30);
			}
		}
	}
}
