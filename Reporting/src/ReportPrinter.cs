/*
 * Builds a tabular survey report in a ReportDocument2, pulling point, measurement and
 * coordinate-system data through caller-supplied delegates and appending rows and cells in reading
 * order. PrintReport stores the delegates in fields and then runs the sections in a fixed
 * sequence: header blocks, linked stakeout measurements, the remaining measurements, detail
 * points, logged points, optional control points and a closing explanation. The linked section
 * fills the shared links list. The plain measurement section then reads that list to leave out
 * measurements already shown, so the two must run in that order. Column styles are created once in
 * the constructor and read back by position, and the built document is exported only through
 * SetListener.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Reporting
{
    /// <summary>
    /// One instance holds one document and one links list. Neither is reset by PrintReport, so a
    /// second call on the same instance appends its rows after the first call's rows, and links
    /// keeps the entries added earlier.
    /// </summary>
    public sealed class ReportPrinter
    {
        /// <summary>
        /// Handed to the document as its FileName in the constructor.
        /// </summary>
        private string fileName;
        /// <summary>
        /// The delegate fields from here on start null and are filled by PrintReport. Most private
        /// writers call them with no null check, so they are only usable from within a PrintReport
        /// call.
        /// </summary>
        private PointCountGetter pointCountGetter;
        private PointDetailedCallback pointDetailed;
        private DatumCountGetter datumCountGetter;
        private PointRecordCallback pointRecordCallback;
        private MeasurementCountGetter measurementCountGetter;
        private MeasurementStateGetter measurementStateGetter;
        /// <summary>
        /// Called for kind-302 measurements by index. It is also called with the indexes that
        /// pointReferenceResolver returns, in AveragePrecision and WriteControlRows.
        /// </summary>
        private GnssMeasurementCallback gnssMeasurement;
        private GpsModelCallback gpsModel;
        /// <summary>
        /// Maps a point id to an ArrayList of measurement indexes. AveragePrecision only uses ids
        /// that map to exactly one index, while WriteControlPoints uses ids that map to any
        /// non-empty list.
        /// </summary>
        private PointReferenceResolver pointReferenceResolver;
        private PointDetailsGetter pointDetailsGetter;
        private GeoidModeGetter geoidModeGetter;
        private ProjectionDefinitionReader projectionReader;
        private CountGetter stakeoutCountGetter;
        private StakeoutPointGetter stakeoutPointGetter;
        private ScaleGetter scaleGetter;
        private PointRecordProvider pointRecordProvider;
        /// <summary>
        /// When true, X values and headings come before Y; when false, Y comes first. In every pair
        /// written here, Z follows the two. The solution columns of the mode-2 table are an
        /// exception: they are always X, Y, Z.
        /// </summary>
        private bool xFirst;
        /// <summary>
        /// Heading texts for the three coordinates. They are also built into composite headings,
        /// such as the base-point line and the difference columns prefixed with a fixed text.
        /// </summary>
        private string xLabel;
        private string yLabel;
        private string zLabel;
        /// <summary>
        /// Holds stakeout pairs of kind 0 taken from stakeoutPointGetter at the start of
        /// WriteLinkedMeasurements. FindByTarget and FindByLabel search it in both measurement
        /// sections, and entries are only ever appended.
        /// </summary>
        private List<LinkEntry> links;
        /// <summary>
        /// Created in the constructor and never reassigned. Every section appends to it, and
        /// SetListener exports it.
        /// </summary>
        private ReportDocument2 document;

        /// <summary>
        /// Only stores display settings and builds the styled document. The data delegates arrive
        /// later through PrintReport, so the instance has nothing to write until then.
        /// </summary>
        public ReportPrinter(string fileName, bool xFirst, string xLabel, string yLabel, string zLabel)
        {
            this.fileName = fileName;
            this.xFirst = xFirst;
            this.xLabel = xLabel;
            this.yLabel = yLabel;
            this.zLabel = zLabel;
            // All delegates stay null until PrintReport assigns them.
            this.pointCountGetter = null;
            this.pointDetailed = null;
            this.datumCountGetter = null;
            this.pointRecordCallback = null;
            this.measurementCountGetter = null;
            this.measurementStateGetter = null;
            this.gnssMeasurement = null;
            this.gpsModel = null;
            this.pointReferenceResolver = null;
            this.pointDetailsGetter = null;
            this.geoidModeGetter = null;
            this.projectionReader = null;
            this.scaleGetter = null;
            this.pointRecordProvider = null;
            this.stakeoutCountGetter = null;
            this.stakeoutPointGetter = null;
            this.links = new List<LinkEntry>();
            // The document title is a fixed embedded string, set once here.
            this.document = new ReportDocument2(EmbeddedStrings.GetString(14454));
            this.document.FileName = this.fileName;
            // Styles must exist before any write method runs, because those methods fetch them by
            // index from Catalog.Pages.
            this.CreateStyles();
        }

        /// <summary>
        /// Adds the ten column styles in a fixed order. The write methods fetch styles by position
        /// from Catalog.Pages (0, 1, 4, 5, 6, 7, 8, 9), so inserting, removing or reordering an
        /// AddColumn call shifts the style every one of those calls gets.
        /// </summary>
        private void CreateStyles()
        {
            // Index 0: bold and left-aligned. It is used for section titles and group headings.
            ReportItem aStyle = this.document.AddColumn(HorizontalAlignment.Left, TextAlignment.Center);
            aStyle.Style.Bold = true;

            // Index 1: plain and left-aligned. It is used for full-width body lines and for the
            // empty spacer cells of title rows.
            ReportItem aStyle2 = this.document.AddColumn(HorizontalAlignment.Left, TextAlignment.Center);
            aStyle2.Style.Bold = false;

            // Index 2: right-aligned.
            ReportItem aStyle3 = this.document.AddColumn(HorizontalAlignment.Right, TextAlignment.Center);
            aStyle2.Style.Bold = false;
            aStyle2.Note = EmbeddedStrings.GetString(13198) + "".PadRight(3, '0');

            // Indexes 3 to 9 all carry the same State value, the combination of the four
            // PointFlags options. Index 3 is bold and left-aligned.
            ReportItem ls1 = this.document.AddColumn(HorizontalAlignment.Left, TextAlignment.Center);
            ls1.Style.Bold = true;
            ls1.State = PointFlags.Option1 | PointFlags.Option2 | PointFlags.Option4 | PointFlags.Option8;

            // Index 4: plain and left-aligned. Row writers use it for names, time texts, free text
            // and the nine-space placeholders.
            ReportItem ls2 = this.document.AddColumn(HorizontalAlignment.Left, TextAlignment.Center);
            ls2.Style.Bold = false;
            ls2.State = PointFlags.Option1 | PointFlags.Option2 | PointFlags.Option4 | PointFlags.Option8;

            // Index 5: right-aligned, with a Note made of the GetString(13198) text followed by
            // three '0' characters. It is used for most coordinate, delta and difference cells.
            ReportItem ls3 = this.document.AddColumn(HorizontalAlignment.Right, TextAlignment.Center);
            ls3.Style.Bold = false;
            ls3.State = PointFlags.Option1 | PointFlags.Option2 | PointFlags.Option4 | PointFlags.Option8;
            ls3.Note = EmbeddedStrings.GetString(13198) + "".PadRight(3, '0');

            // Index 6: bold and centred. Every column heading row uses it.
            ReportItem ls6_1 = this.document.AddColumn(HorizontalAlignment.Center, TextAlignment.Center);
            ls6_1.Style.Bold = true;
            ls6_1.State = PointFlags.Option1 | PointFlags.Option2 | PointFlags.Option4 | PointFlags.Option8;

            // Index 7: right-aligned, with the Note ending in one '0'. It is used for the scaled
            // precision cells of detail and logged rows, and for extent and offsets in measurement
            // rows.
            ReportItem ls5_1 = this.document.AddColumn(HorizontalAlignment.Right, TextAlignment.Center);
            ls5_1.Style.Bold = false;
            ls5_1.State = PointFlags.Option1 | PointFlags.Option2 | PointFlags.Option4 | PointFlags.Option8;
            ls5_1.Note = EmbeddedStrings.GetString(13198) + "".PadRight(1, '0');

            // Index 8: right-aligned, with the Note ending in two '0' characters. Among the write
            // methods, only WriteMeasurementRow fetches it, for the amount of the measured row.
            ReportItem ls4_1 = this.document.AddColumn(HorizontalAlignment.Right, TextAlignment.Center);
            ls4_1.Style.Bold = false;
            ls4_1.State = PointFlags.Option1 | PointFlags.Option2 | PointFlags.Option4 | PointFlags.Option8;
            ls4_1.Note = EmbeddedStrings.GetString(13198) + "".PadRight(2, '0');

            // Index 9: right-aligned, with the GetString(3012) text as Note. It is used for the
            // category and page-number cells of measurement rows.
            ReportItem ls3_1 = this.document.AddColumn(HorizontalAlignment.Right, TextAlignment.Center);
            ls3_1.Style.Bold = false;
            ls3_1.State = PointFlags.Option1 | PointFlags.Option2 | PointFlags.Option4 | PointFlags.Option8;
            ls3_1.Note = EmbeddedStrings.GetString(3012);
        }

        /// <summary>
        /// Returns true only when no exception reaches this method's own catch. It returns false
        /// without writing anything when measurementCount, measurementState, gnssMeasurement or
        /// gpsModel is null. Most sections swallow their own exceptions, so true does not mean
        /// every row was written. The document is not exported here; SetListener does that
        /// afterwards.
        /// </summary>
        public bool PrintReport(string title, DateTime date,
            string dateText, string project,
            string client, string location, string surveyor, string instrument,
            short code,
            PointCountGetter pointCount,
            PointDetailedCallback pointDetailed,
            DatumCountGetter datumCount,
            PointRecordCallback pointRecord,
            MeasurementCountGetter measurementCount,
            MeasurementStateGetter measurementState,
            GnssMeasurementCallback gnssMeasurement,
            GpsModelCallback gpsModel,
            PointReferenceResolver pointReferenceResolver,
            PointDetailsGetter pointDetails,
            GeoidModeGetter geoidMode,
            ProjectionDefinitionReader projectionReader,
            CountGetter stakeoutCount,
            StakeoutPointGetter stakeoutPoint,
            ScaleGetter scale,
            PointRecordProvider pointRecordProvider)
        {
            bool result = false;
            // Each call overwrites all sixteen delegate fields, with null where the caller passes
            // null. Delegates from an earlier call are therefore never reused.
            this.pointCountGetter = pointCount;
            this.pointDetailed = pointDetailed;
            this.datumCountGetter = datumCount;
            this.pointRecordCallback = pointRecord;
            this.measurementCountGetter = measurementCount;
            this.measurementStateGetter = measurementState;
            this.gnssMeasurement = gnssMeasurement;
            this.gpsModel = gpsModel;
            this.pointReferenceResolver = pointReferenceResolver;
            this.pointDetailsGetter = pointDetails;
            this.geoidModeGetter = geoidMode;
            this.projectionReader = projectionReader;
            this.scaleGetter = scale;
            this.pointRecordProvider = pointRecordProvider;
            this.stakeoutCountGetter = stakeoutCount;
            this.stakeoutPointGetter = stakeoutPoint;
            // The measurement sections call these four delegates without checking them. When one
            // is missing the report is skipped entirely and result stays false.
            if (this.measurementCountGetter != null)
            {
                if (this.measurementStateGetter != null && this.gnssMeasurement != null && this.gpsModel != null)
                {
                    // The current cursor is saved before the wait cursor is shown. The finally
                    // block puts it back on success and on failure alike.
                    System.Windows.Forms.Cursor cursor = System.Windows.Forms.Cursor.Current;
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    try
                    {
                        // Writes three blocks in order: identification, coordinate-system
                        // characteristics and date. The characteristics block has no try of its
                        // own, so its failures land in the catch below.
                        this.WriteHeader(title, date, dateText, project,
                            client, location, surveyor, instrument,
                            code);
                        // Must run before WriteMeasurements: it fills links, and WriteMeasurements
                        // leaves out every measurement whose name matches an entry there.
                        this.WriteLinkedMeasurements(instrument);
                        this.WriteMeasurements(instrument);
                        this.WriteDetailPoints();
                        this.WriteLoggedPoints();
                        // Control points need the point count, point detail and reference
                        // delegates. Without any one of them this section is left out, while the
                        // rest of the report is still written.
                        if (this.pointCountGetter != null && this.pointDetailed != null && this.pointReferenceResolver != null)
                        {
                            this.WriteControlPoints();
                        }
                        // The explanation block is always the last thing written on success.
                        this.WriteExplanation();
                        // Reached only when no exception escaped the sections above.
                        result = true;
                    }
                    catch (Exception exception)
                    {
                        // Only exceptions that escape a section land here, and the sections after
                        // the failing one are not written. Examples are a null geoidMode,
                        // projectionReader or stakeoutCount delegate, whose calls sit outside any
                        // inner try. The message is shown and false is returned.
                        System.Windows.Forms.DialogResult dialogResult = System.Windows.Forms.MessageBox.Show(exception.Message);
                    }
                    finally
                    {
                        System.Windows.Forms.Cursor.Current = cursor;
                    }
                }
            }
            // The rows written before a failure stay in the document even when false is returned.
            return result;
        }

        /// <summary>
        /// Centres text by left-padding to half the free space plus the text length, then
        /// right-padding to width. For example, "ab" with width 6 gives PadLeft(4) then
        /// PadRight(6), i.e. "  ab  ". "abc" with width 6 gives " abc  ", with the odd space on the
        /// right. Text as long as or longer than width is returned unchanged.
        /// </summary>
        private string CenterText(string text, int width)
        {
            return text.PadLeft((width - text.Length) / 2 + text.Length).PadRight(width);
        }

        /// <summary>
        /// Writes the three header blocks in a fixed order. The code argument only reaches the
        /// mode-3 part of the characteristics block.
        /// </summary>
        private void WriteHeader(string title, DateTime date,
            string dateText, string project,
            string client, string location, string surveyor, string instrument,
            short code)
        {
            this.WriteIdentification(project, client, location, surveyor, instrument);
            this.WriteCharacteristics(code);
            this.WriteDate(date, dateText);
        }

        /// <summary>
        /// Writes one full-width cell (width 200) per line: a fixed label, with the caller's
        /// project, client, location, surveyor or instrument text appended where given. Three lines
        /// carry only a label. The final AddRow and the next block's own first AddRow leave a row
        /// with no cells between the blocks.
        /// </summary>
        private void WriteIdentification(string project, string client, string location, string surveyor, string instrument)
        {
            // Pages[0] is the bold title style and Pages[1] the plain body style, following the
            // order in CreateStyles.
            ReportItem aStyle = this.document.Catalog.Pages[0];
            ReportItem aStyle2 = this.document.Catalog.Pages[1];

            this.document.AddRow();
            // This first cell is the bold block title; every later line uses the plain style.
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(14467), aStyle, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(14524) + project, aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(14585) + client, aStyle2, 200);
            this.document.AddRow();
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(14636) + location, aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(14687) + surveyor, aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(14772), aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(14837), aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(14898) + instrument, aStyle2, 200);
            this.document.AddRow();
        }

        /// <summary>
        /// Maps twelve specific label strings to replacement texts by exact, case-sensitive
        /// comparison, and returns the replacement for the first match. Any other input is returned
        /// as it is. Only the mode-3 block of WriteCharacteristics calls it, on the system name
        /// from projectionReader.
        /// </summary>
        private string TranslateLabel(string label)
        {
            if (label == EmbeddedStrings.GetString(14979))
            {
                return EmbeddedStrings.GetString(14984);
            }
            if (label == EmbeddedStrings.GetString(15025))
            {
                return EmbeddedStrings.GetString(15030);
            }
            if (label == EmbeddedStrings.GetString(15061))
            {
                return EmbeddedStrings.GetString(15066);
            }
            if (label == EmbeddedStrings.GetString(15093))
            {
                return EmbeddedStrings.GetString(15116);
            }
            if (label == EmbeddedStrings.GetString(15139))
            {
                return EmbeddedStrings.GetString(15162);
            }
            if (label == EmbeddedStrings.GetString(15185))
            {
                return EmbeddedStrings.GetString(15224);
            }
            if (label == EmbeddedStrings.GetString(15249))
            {
                return EmbeddedStrings.GetString(15278);
            }
            if (label == EmbeddedStrings.GetString(15307))
            {
                return EmbeddedStrings.GetString(15338);
            }
            if (label == EmbeddedStrings.GetString(15373))
            {
                return EmbeddedStrings.GetString(15392);
            }
            if (label == EmbeddedStrings.GetString(15421))
            {
                return EmbeddedStrings.GetString(15444);
            }
            if (label == EmbeddedStrings.GetString(15481))
            {
                return EmbeddedStrings.GetString(15506);
            }
            if (label == EmbeddedStrings.GetString(15531))
            {
                return EmbeddedStrings.GetString(15554);
            }
            // No match: the label is printed as given.
            return label;
        }

        /// <summary>
        /// Reads the geoid settings and projection definition, writes the common lines, then adds a
        /// block chosen by mode. Mode 2 adds a scale block and, when scaleGetter reports records, a
        /// point comparison table. Mode 3 adds projection parameters, and any other mode adds
        /// nothing more. Nothing here catches exceptions, so a null geoidMode, projectionReader or
        /// scaleGetter delegate stops the whole report in PrintReport.
        /// </summary>
        private void WriteCharacteristics(short code)
        {
            ReportItem aStyle = this.document.Catalog.Pages[0];
            ReportItem aStyle2 = this.document.Catalog.Pages[1];
            // Pages[4], [5] and [6] serve as the name, number and heading styles of the mode-2
            // table.
            ReportItem aStyle3 = this.document.Catalog.Pages[4];
            ReportItem aStyle4 = this.document.Catalog.Pages[5];
            ReportItem aStyle5 = this.document.Catalog.Pages[6];

            int zoneCount; int mode; int variant;
            string modeName = "";
            string sourceName = "";
            string modelFile = "";
            string modelName; string sourceModel;
            string projectionName = "";
            string projectionId = "";
            string datumName = "";
            string ellipsoidName = "";
            string ellipsoidId = "";
            string systemName = "";
            // These initial values are overwritten by the out arguments of projectionReader below.
            double parameter1 = 0.0; double parameter2 = 0.0; double parameter3 = 0.0; double parameter4 = 0.0;
            double parameter5 = 0.0; double parameter6 = 0.0; double parameter7 = 0.0;
            double extra1 = 0.0; double extra2 = 0.0; double extra3 = 0.0;
            double datumValue = 0.0; double datumExtra = 0.0;
            double angleA = 0.0; double angleB = 0.0;
            double valueA = 0.0; double valueB = 0.0; double valueC = 0.0; double valueD = 0.0; double valueE = 0.0;

            // mode selects the block written further down. modeName and modelName feed the mode-2
            // lines, and modelFile decides which pair of model lines appears.
            this.geoidModeGetter(out mode, out variant, out modeName, out modelName, out sourceName,
                out sourceModel, out modelFile);

            // Of the many outputs, only projectionName, datumName, datumValue, systemName, the two
            // angles and valueA to valueC are printed. The rest are read and left aside.
            this.projectionReader(out projectionName, out projectionId, out parameter1, out parameter2, out parameter3, out parameter4, out parameter5,
                out parameter6, out parameter7, out datumName, out datumValue, out datumExtra, out ellipsoidName, out ellipsoidId, out systemName, out angleA, out angleB, out valueA,
                out valueB, out valueC, out valueD, out valueE, out zoneCount, out extra1, out extra2, out extra3);

            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(15577), aStyle, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(15620) + projectionName, aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(15663) + datumName, aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(15698) + datumValue.ToString(EmbeddedStrings.GetString(2330)), aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(15733), aStyle2, 200);
            // With a model file path, two lines appear: its name without extension and its file
            // name with extension. For example, a path ending in geoid.bin gives geoid and
            // geoid.bin. With an empty path, two fixed lines are written instead.
            if (modelFile.Length > 0)
            {
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(15798) + Path.GetFileNameWithoutExtension(modelFile), aStyle2, 200);
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(15827) + Path.GetFileName(modelFile), aStyle2, 200);
            }
            else
            {
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(15854), aStyle2, 200);
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(15881), aStyle2, 200);
            }
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(15906), aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(15955), aStyle2, 200);
            this.document.AddRow();
            // Mode 2 block. scaleGetter returns how many point records exist and outputs the scale
            // value printed in this block.
            if (mode == 2)
            {
                double scaleValue; int recordCount;
                recordCount = this.scaleGetter(out scaleValue);
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16008), aStyle, 200);
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16043) + modeName, aStyle2, 200);
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16058) + modelName, aStyle2, 200);
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16069), aStyle2, 200);
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16132) + scaleValue.ToString(EmbeddedStrings.GetString(1972)), aStyle2, 200);
                this.document.AddRow();
                this.document.AddRow();
                // The comparison table, including its headings, appears only when scaleGetter
                // reports at least one record.
                if (recordCount > 0)
                {
                    // First heading row: bold group titles placed among empty spacer cells in the
                    // plain style.
                    this.document.AddRow();
                    this.document.AddCell(ValueKind.String, "", aStyle2, 25);
                    this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16147), aStyle, 25);
                    this.document.AddCell(ValueKind.String, "", aStyle2, 19);
                    this.document.AddCell(ValueKind.String, "", aStyle2, 19);
                    this.document.AddCell(ValueKind.String, "", aStyle2, 25);
                    this.document.AddCell(ValueKind.String, "", aStyle2, 25);
                    this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16178), aStyle, 25);
                    this.document.AddCell(ValueKind.String, "", aStyle2, 19);
                    this.document.AddCell(ValueKind.String, "", aStyle2, 0);
                    this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16203), aStyle, 25);
                    // Second heading row, with eleven cells of widths 25, 19, 19, 19, 25, 25, 19,
                    // 19, 14, 14, 14. These match the eleven cells of each record row below, so a
                    // change to one layout must be made to the other.
                    this.document.AddRow();
                    this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16220), aStyle5, 25);
                    this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16231), aStyle5, 19);
                    this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16234), aStyle5, 19);
                    this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16237), aStyle5, 19);
                    this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(12151), aStyle2, 25);
                    this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16220), aStyle5, 25);

                    // Only the reference-coordinate headings follow xFirst. The three solution
                    // headings before them are fixed texts, matching the fixed X, Y, Z order of
                    // the solution values.
                    if (this.xFirst)
                    {
                        this.document.AddCell(ValueKind.String, this.xLabel, aStyle5, 19);
                        this.document.AddCell(ValueKind.String, this.yLabel, aStyle5, 19);
                    }
                    else
                    {
                        this.document.AddCell(ValueKind.String, this.yLabel, aStyle5, 19);
                        this.document.AddCell(ValueKind.String, this.xLabel, aStyle5, 19);
                    }
                    this.document.AddCell(ValueKind.String, this.zLabel, aStyle5, 14);

                    this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16240), aStyle5, 14);
                    this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16245), aStyle5, 14);
                    // This AddRow opens the row for the first record. Each written record ends
                    // with another AddRow, so the last record leaves an open row with no cells.
                    this.document.AddRow();

                    bool hasFirst; bool hasSecond;
                    double firstValue; double secondValue;
                    PointXYZ solution;
                    GpsPosition position;
                    Point3D reference;
                    string pointName; string referenceName;

                    // Records are read in ascending index order. A record is skipped when the
                    // provider returns false, or when neither of its two optional values is
                    // present.
                    for (int index = 0; index < recordCount; index++)
                    {
                        if (this.pointRecordProvider(index, out pointName, out solution, out position,
                            out referenceName, out reference, out firstValue, out secondValue, out hasFirst, out hasSecond))
                        {
                            if (hasFirst || hasSecond)
                            {
                                // Names longer than 16 characters are cut to their first 16; a
                                // 20-character name loses its last four. Shorter names pass
                                // through unchanged. The same rule is used for names in the other
                                // row writers, except WriteControlRows.
                                if (pointName.Length > 16)
                                {
                                    this.document.AddCell(ValueKind.String, pointName.Substring(0, 16), aStyle3, 25);
                                }
                                else
                                {
                                    this.document.AddCell(ValueKind.String, pointName, aStyle3, 25);
                                }
                                // Solution coordinates are always written X, Y, Z, regardless of
                                // xFirst.
                                this.document.AddCell(ValueKind.Number, solution.X.ToString(EmbeddedStrings.GetString(4)), aStyle4, 19);
                                this.document.AddCell(ValueKind.Number, solution.Y.ToString(EmbeddedStrings.GetString(4)), aStyle4, 19);
                                this.document.AddCell(ValueKind.Number, solution.Z.ToString(EmbeddedStrings.GetString(4)), aStyle4, 19);
                                // The same fixed text as in the heading row, so the two halves of
                                // the row stay under their group titles.
                                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(12151), aStyle2, 25);
                                if (referenceName.Length > 16)
                                {
                                    this.document.AddCell(ValueKind.String, referenceName.Substring(0, 16), aStyle3, 25);
                                }
                                else
                                {
                                    this.document.AddCell(ValueKind.String, referenceName, aStyle3, 25);
                                }
                                // Reference coordinates follow xFirst, like their headings.
                                if (this.xFirst)
                                {
                                    this.document.AddCell(ValueKind.Number, reference.X.ToString(EmbeddedStrings.GetString(4)), aStyle4, 19);
                                    this.document.AddCell(ValueKind.Number, reference.Y.ToString(EmbeddedStrings.GetString(4)), aStyle4, 19);
                                }
                                else
                                {
                                    this.document.AddCell(ValueKind.Number, reference.Y.ToString(EmbeddedStrings.GetString(4)), aStyle4, 19);
                                    this.document.AddCell(ValueKind.Number, reference.X.ToString(EmbeddedStrings.GetString(4)), aStyle4, 19);
                                }
                                this.document.AddCell(ValueKind.Number, reference.Z.Value.ToString(EmbeddedStrings.GetString(4)), aStyle4, 14);
                                // A missing value becomes nine spaces in the left-aligned text
                                // style. The cell keeps its width of 14 and the row keeps its
                                // eleven cells.
                                if (hasFirst)
                                {
                                    this.document.AddCell(ValueKind.Number, firstValue.ToString(EmbeddedStrings.GetString(4)), aStyle4, 14);
                                }
                                else
                                {
                                    this.document.AddCell(ValueKind.String, new string(' ', 9), aStyle3, 14);
                                }
                                if (hasSecond)
                                {
                                    this.document.AddCell(ValueKind.Number, secondValue.ToString(EmbeddedStrings.GetString(4)), aStyle4, 14);
                                }
                                else
                                {
                                    this.document.AddCell(ValueKind.String, new string(' ', 9), aStyle3, 14);
                                }
                                this.document.AddRow();
                            }
                        }
                    }
                }
            }
            else if (mode == 3)
            {
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16250), aStyle, 200);
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16283) + projectionName, aStyle2, 200);
                this.document.AddRow();
                // systemName passes through TranslateLabel, so a known label prints as its
                // replacement text.
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16058) + this.TranslateLabel(systemName), aStyle2, 200);
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16324) + valueA.ToString(EmbeddedStrings.GetString(2330)), aStyle2, 200);
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16363) + valueB.ToString(EmbeddedStrings.GetString(2330)), aStyle2, 200);
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16402) + AngleFormatter.Format(angleB, AngleUnit.DegreesMinutesSeconds, 0, true, true), aStyle2, 200);
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16439) + AngleFormatter.Format(angleA, AngleUnit.DegreesMinutesSeconds, 0, true, true), aStyle2, 200);
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16478), aStyle2, 200);
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16132) + valueC.ToString(EmbeddedStrings.GetString(2330)), aStyle2, 200);
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16531), aStyle2, 200);
                this.document.AddRow();
                this.document.AddCell(ValueKind.String,
                    EmbeddedStrings.GetString(16594) + code.ToString() + EmbeddedStrings.GetString(16643), aStyle2, 200);
            }
        }

        /// <summary>
        /// Three AddRow calls put space before the bold title. The caller's date text is then
        /// written after a fixed label, exactly as supplied.
        /// </summary>
        private void WriteDate(DateTime date, string dateText)
        {
            ReportItem aStyle = this.document.Catalog.Pages[0];
            ReportItem aStyle2 = this.document.Catalog.Pages[1];

            this.document.AddRow();
            this.document.AddRow();
            this.document.AddRow();

            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16646), aStyle, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16715), aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16732) + dateText, aStyle2, 200);
        }

        /// <summary>
        /// Closes the report with a bold title and twelve fixed text lines, each a full-width cell
        /// in its own row. Nothing here reads the data delegates.
        /// </summary>
        private void WriteExplanation()
        {
            ReportItem aStyle = this.document.Catalog.Pages[0];
            ReportItem aStyle2 = this.document.Catalog.Pages[1];

            this.document.AddRow();
            this.document.AddRow();
            this.document.AddRow();

            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16755), aStyle, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16796), aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16905), aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(16946), aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(17017), aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(17130), aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(17292), aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(17397), aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(17474), aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(17553), aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(17719), aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(17830), aStyle2, 200);
            this.document.AddRow();
            this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18052), aStyle2, 200);
            this.document.AddRow();
        }

        /// <summary>
        /// Pairs stakeout targets with measurements. First, each stakeout record of kind 0 is
        /// copied into links. Then the measurements are walked from the highest index down. For
        /// kind 302, a match on an entry's Label writes a linked row pair, and a match on an
        /// entry's Target stores the measurement's values in that entry for its pair row to show.
        /// </summary>
        private void WriteLinkedMeasurements(string instrument)
        {
            int stakeoutCount;
            // This call sits outside the try below. A null delegate or a failure here propagates
            // to PrintReport and stops the report.
            this.stakeoutCountGetter(out stakeoutCount);

            for (int index = 0; index < stakeoutCount; index++)
            {
                int kind;
                string target; string label;
                Point3D startPoint; Point3D endPoint;
                // A record is kept only if the getter returns true and its kind is 0. Because &&
                // short-circuits, kind is tested only after a successful call.
                if (this.stakeoutPointGetter(index, out kind, out target, out label,
                    out startPoint, out endPoint) && kind == 0)
                {
                    LinkEntry entry = new LinkEntry();
                    entry.Target = target;
                    entry.Label = label;
                    entry.StartPoint = startPoint;
                    entry.EndPoint = endPoint;
                    this.links.Add(entry);
                }
            }

            // Any exception in the measurement walk ends this section silently. Rows already
            // written stay in the document, and links keeps the values filled so far.
            try
            {
                bool flag; bool deleted;
                int count; int kind2; int state; int pageIndex; int category; int quality; int setupId; int lastSetupId; int pageOffset;
                uint id;
                DateTime measuredTime; DateTime time;
                string name; string code; string setupName; string description; string note;
                string lastSetupName = "";
                // Starting from -1 and an empty name, the first written row gets a setup header,
                // unless its setup id is -1 and its setup name is empty.
                lastSetupId = -1;
                this.measurementCountGetter(out count);

                string modelText1; string modelText2; string modelText3;
                double baseX, baseY, baseZ, pointX, pointY, pointZ;
                double value7, value8, value9, value10, value11, value12, value13, value14, value15, value16;
                double adjustX, adjustY, amount, value20, offsetX, offsetY, extent;
                double value24, value25, value26, value27, value28, value29, value30;
                LinkEntry linkEntry;
                // The walk from count - 1 down to 0 matters: a target measurement must be visited
                // before its label measurement to appear on the label's row. With the label at
                // index 3 and the target at index 4, index 4 fills the entry first and index 3
                // prints it. With the target at index 1, the row written at index 3 shows blank
                // target cells.
                for (int index = count - 1; index >= 0; index--)
                {
                    this.measurementStateGetter(index, out kind2, out state);
                    // Kind 302 is the measurement kind read through gnssMeasurement, here and in
                    // WriteMeasurements. All other kinds are passed over.
                    if (kind2 == 302)
                    {
                        this.gnssMeasurement(index, true, out id,
                            out name, out code, out description,
                            out note, out setupName, out baseX,
                            out baseY, out baseZ, out pointX,
                            out pointY, out pointZ, out value7,
                            out value8, out value9, out value10,
                            out value11, out value12, out value13,
                            out value14, out value15, out value16,
                            out adjustX, out adjustY, out amount,
                            out value20, out offsetX, out offsetY,
                            out extent, out value24, out value25,
                            out value26, out value27, out value28,
                            out value29, out value30,
                            out pageIndex, out pageOffset, out flag,
                            out deleted, out measuredTime);
                        // gpsModel supplies the setup id, category, quality and time used for
                        // grouping and for the row.
                        this.gpsModel(index, out setupId, out modelText1,
                            out modelText2, out modelText3, out category,
                            out quality, out time);
                        // Deleted measurements skip the label check but still reach the target
                        // match below. A deleted target measurement can therefore still supply
                        // values to its entry.
                        if (!deleted)
                        {
                            if (this.FindByLabel(name, out linkEntry))
                            {
                                // A setup header is written whenever the setup id or name differs
                                // from the previous linked row. For example, rows from setups A,
                                // A, B, A get headers before rows 1, 3 and 4.
                                if (setupId != lastSetupId || setupName != lastSetupName)
                                {
                                    this.WriteSetupHeader(setupName, time, baseX, baseY, baseZ, instrument, true);
                                    lastSetupName = setupName;
                                    lastSetupId = setupId;
                                }
                                // Deltas are point minus base on each axis; base X 1000.000 and
                                // point X 1012.345 give 12.345. The offsets are passed as offsetY
                                // then offsetX, matching the parameter order of
                                // WriteMeasurementRow.
                                this.WriteMeasurementRow(name, time, quality, amount,
                                    pointX - baseX, pointY - baseY, pointZ - baseZ, pointX, pointY,
                                    pointZ, category, pageIndex + pageOffset,
                                    extent, offsetY, offsetX, amount, description, true, linkEntry);
                                // continue skips the target check, so a measurement matched by
                                // label never also fills a target entry.
                                continue;
                            }
                        }

                        // FindByTarget hands back the LinkEntry object held in links. The
                        // assignments below therefore change that list element, which
                        // WriteMeasurementRow reads later.
                        if (this.FindByTarget(name, out linkEntry))
                        {
                            // Marks the entry as carrying measured values. WriteMeasurementRow
                            // prints them only when this flag is set.
                            linkEntry.HasTimestamp = true;
                            linkEntry.Timestamp = time;
                            linkEntry.OffsetX = offsetX;
                            linkEntry.OffsetY = offsetY;
                            linkEntry.Amount = amount;
                            // True when either adjust component is non-zero. Only then does the
                            // target row print the deltas stored below.
                            linkEntry.HasAdjustment = (adjustX != 0.0) || (adjustY != 0.0);
                            linkEntry.DeltaX = pointX - baseX;
                            linkEntry.DeltaY = pointY - baseY;
                            linkEntry.DeltaZ = pointZ - baseZ;
                            linkEntry.Category = category;
                            linkEntry.Extent = extent;
                            // As for the measured rows, the page number is the sum of the two page
                            // values.
                            linkEntry.PageNumber = pageIndex + pageOffset;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Linear search of links for the first entry whose Target equals name exactly,
        /// case-sensitive. With duplicate targets, the earliest added entry wins. On a miss it
        /// returns false with a fresh LinkEntry rather than null, so callers rely on the return
        /// value.
        /// </summary>
        private bool FindByTarget(string name, out LinkEntry entry)
        {
            bool found = false;
            entry = new LinkEntry();
            foreach (LinkEntry candidate in this.links)
            {
                if (candidate.Target == name)
                {
                    entry = candidate;
                    found = true;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// The same search as FindByTarget, but on Label. On a miss it returns false with a fresh
        /// LinkEntry, and with duplicate labels the first added entry wins.
        /// </summary>
        private bool FindByLabel(string name, out LinkEntry entry)
        {
            bool found = false;
            entry = new LinkEntry();
            foreach (LinkEntry candidate in this.links)
            {
                if (candidate.Label == name)
                {
                    entry = candidate;
                    found = true;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Lists records of kind 303, highest index first, through pointDetailsGetter. If that
        /// delegate is null, every such record is passed over and no section appears. The header is
        /// written lazily before the first non-deleted record, so a list with none leaves no
        /// heading. Any exception ends the section, keeping the rows already written.
        /// </summary>
        private void WriteDetailPoints()
        {
            try
            {
                string name; string text1; string text2; string modelText1; string modelText2; string modelText3;
                double pointX; double pointY; double pointZ; double extra1; double extra2; double extra3;
                double extra4; double extra5; double extra6; double valueA; double valueB; double valueC; double valueD;
                double horizontal; double vertical;
                int count; int kind; int state; int status; int category; int quality; int setupId;
                uint firstId; uint secondId;
                bool flag; bool deleted;
                DateTime time;
                bool first = true;
                this.measurementCountGetter(out count);
                for (int index = count - 1; index >= 0; index--)
                {
                    this.measurementStateGetter(index, out kind, out state);
                    if (kind == 303)
                    {
                        if (this.pointDetailsGetter != null)
                        {
                            // Only the name, coordinates, the two ids, the two texts, status and
                            // the first two values are used from this call.
                            this.pointDetailsGetter(index, out name, out pointX,
                                out pointY, out pointZ, out extra1, out extra2,
                                out extra3, out extra4, out extra5, out extra6,
                                out firstId, out secondId, out text1, out text2,
                                out status, out valueA, out valueB, out valueC,
                                out valueD, out flag, out deleted);

                            // Deleted records neither trigger the header nor produce a row.
                            if (!deleted)
                            {
                                if (first)
                                {
                                    first = false;
                                    this.WriteDetailHeader();
                                }
                                // Precision comes from the measurements that the resolver links to
                                // firstId and secondId. A null resolver throws here, and the catch below then
                                // ends the section.
                                this.AveragePrecision(firstId, secondId, out horizontal,
                                    out vertical);
                                // From gpsModel, only the time reaches the row.
                                this.gpsModel(index, out setupId, out modelText1,
                                    out modelText2, out modelText3, out category, out quality, out time);

                                this.WriteDetailRow(name, time, text1, text2,
                                    valueA, valueB, status, pointX, pointY,
                                    pointZ, horizontal, vertical);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes a title row and a heading row. The title row has four empty spacers of widths 25,
        /// 32, 25 and 25, then a bold title. The heading row has twelve cells of widths 25, 32, 25,
        /// 25, 14, 14, 24, 19, 19, 14, 12, 12, matching WriteDetailRow cell for cell.
        /// </summary>
        private void WriteDetailHeader()
        {
            try
            {
                ReportItem aStyle = this.document.Catalog.Pages[0];
                ReportItem aStyle2 = this.document.Catalog.Pages[1];
                ReportItem aStyle3 = this.document.Catalog.Pages[6];

                this.document.AddRow();
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, "", aStyle2, 25);
                this.document.AddCell(ValueKind.String, "", aStyle2, 32);
                this.document.AddCell(ValueKind.String, "", aStyle2, 25);
                this.document.AddCell(ValueKind.String, "", aStyle2, 25);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18286), aStyle, 150);
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, "", aStyle3, 25);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18351), aStyle3, 32);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18354), aStyle3, 25);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18369), aStyle3, 25);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18384), aStyle3, 14);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18397), aStyle3, 14);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18410), aStyle3, 24);
                // Coordinate headings follow xFirst so that they line up with the values in
                // WriteDetailRow.
                if (this.xFirst)
                {
                    this.document.AddCell(ValueKind.String, this.xLabel, aStyle3, 19);
                    this.document.AddCell(ValueKind.String, this.yLabel, aStyle3, 19);
                }
                else
                {
                    this.document.AddCell(ValueKind.String, this.yLabel, aStyle3, 19);
                    this.document.AddCell(ValueKind.String, this.xLabel, aStyle3, 19);
                }
                this.document.AddCell(ValueKind.String, this.zLabel, aStyle3, 14);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18429), aStyle3, 12);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18440), aStyle3, 12);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills one row in the column order set by WriteDetailHeader. A status below zero selects
        /// one fixed status text, and zero or above selects the other.
        /// </summary>
        private void WriteDetailRow(string name, DateTime time,
            string text1, string text2, double valueA, double valueB, int status, double pointX,
            double pointY, double pointZ, double horizontal, double vertical)
        {
            try
            {
                ReportItem aStyle4 = this.document.Catalog.Pages[4];
                ReportItem aStyle5 = this.document.Catalog.Pages[5];
                ReportItem aStyle6 = this.document.Catalog.Pages[7];

                this.document.AddRow();
                if (name.Length > 16)
                {
                    this.document.AddCell(ValueKind.String,
                        name.Substring(0, 16), aStyle4, 25);
                }
                else
                {
                    this.document.AddCell(ValueKind.String,
                        name, aStyle4, 25);
                }

                // The time is converted with ToLocalTime and formatted twice, with two format
                // strings joined by a separator. A value of Kind Local is left as is, while one of
                // Kind Unspecified is treated as UTC by the framework.
                string timeText = time.ToLocalTime().ToString(EmbeddedStrings.GetString(18451)) +
                     EmbeddedStrings.GetString(15) + time.ToLocalTime().ToString(EmbeddedStrings.GetString(5897));

                this.document.AddCell(ValueKind.String, timeText, aStyle4, 32);
                this.document.AddCell(ValueKind.String, text1, aStyle4, 25);
                this.document.AddCell(ValueKind.String, text2, aStyle4, 25);
                this.document.AddCell(ValueKind.Number, valueA.ToString(EmbeddedStrings.GetString(4)), aStyle5, 14);
                this.document.AddCell(ValueKind.Number, valueB.ToString(EmbeddedStrings.GetString(4)), aStyle5, 14);
                if (status < 0)
                {
                    this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18472), aStyle4, 24);
                }
                else
                {
                    this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18493), aStyle4, 24);
                }

                if (this.xFirst)
                {
                    this.document.AddCell(ValueKind.Number, pointX.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                    this.document.AddCell(ValueKind.Number, pointY.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                }
                else
                {
                    this.document.AddCell(ValueKind.Number, pointY.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                    this.document.AddCell(ValueKind.Number, pointX.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                }

                this.document.AddCell(ValueKind.Number, pointZ.ToString(EmbeddedStrings.GetString(4)), aStyle5, 14);
                // Precision values are multiplied by 1000 before formatting, so 0.0125 becomes
                // 12.5.
                this.document.AddCell(ValueKind.Number, (horizontal * 1000.0).ToString(EmbeddedStrings.GetString(18516)), aStyle6, 12);
                this.document.AddCell(ValueKind.Number, (vertical * 1000.0).ToString(EmbeddedStrings.GetString(18516)), aStyle6, 12);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Follows the same walk as WriteDetailPoints, but for kind 304 and with its own header and
        /// row writers. It reads the same delegates, so a null pointDetailsGetter suppresses this
        /// section too.
        /// </summary>
        private void WriteLoggedPoints()
        {
            try
            {
                string name; string text1; string text2; string modelText1; string modelText2; string modelText3;
                double pointX; double pointY; double pointZ; double extra1; double extra2; double extra3;
                double extra4; double extra5; double extra6; double valueA; double valueB; double valueC; double valueD;
                double horizontal; double vertical;
                int count; int kind; int state; int status; int category; int quality; int setupId;
                uint firstId; uint secondId;
                bool flag; bool deleted;
                DateTime time;
                bool first = true;
                this.measurementCountGetter(out count);
                for (int index = count - 1; index >= 0; index--)
                {
                    this.measurementStateGetter(index, out kind, out state);
                    if (kind == 304)
                    {
                        if (this.pointDetailsGetter != null)
                        {
                            this.pointDetailsGetter(index, out name, out pointX,
                                out pointY, out pointZ, out extra1, out extra2,
                                out extra3, out extra4, out extra5, out extra6,
                                out firstId, out secondId, out text1, out text2,
                                out status, out valueA, out valueB, out valueC,
                                out valueD, out flag, out deleted);

                            if (!deleted)
                            {
                                if (first)
                                {
                                    first = false;
                                    this.WriteLoggedHeader();
                                }
                                // Precision comes from the measurements linked to the two ids, as
                                // in the detail section.
                                this.AveragePrecision(firstId, secondId, out horizontal,
                                    out vertical);
                                this.gpsModel(index, out setupId, out modelText1,
                                    out modelText2, out modelText3, out category, out quality, out time);
                                this.WriteLoggedRow(name, time, text1, text2,
                                    valueA, valueB, status, pointX, pointY,
                                    pointZ, horizontal, vertical);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Differs from the detail header only in the title and the texts of the two 14-wide
        /// headings. The widths are the same and match WriteLoggedRow.
        /// </summary>
        private void WriteLoggedHeader()
        {
            try
            {
                ReportItem aStyle = this.document.Catalog.Pages[0];
                ReportItem aStyle2 = this.document.Catalog.Pages[1];
                ReportItem aStyle6 = this.document.Catalog.Pages[6];

                this.document.AddRow();
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, "", aStyle2, 25);
                this.document.AddCell(ValueKind.String, "", aStyle2, 32);
                this.document.AddCell(ValueKind.String, "", aStyle2, 25);
                this.document.AddCell(ValueKind.String, "", aStyle2, 25);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18521), aStyle, 150);

                this.document.AddRow();
                this.document.AddCell(ValueKind.String, "", aStyle6, 25);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18351), aStyle6, 32);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18354), aStyle6, 25);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18369), aStyle6, 25);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18594), aStyle6, 14);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18609), aStyle6, 14);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18410), aStyle6, 24);

                if (this.xFirst)
                {
                    this.document.AddCell(ValueKind.String, this.xLabel, aStyle6, 19);
                    this.document.AddCell(ValueKind.String, this.yLabel, aStyle6, 19);
                }
                else
                {
                    this.document.AddCell(ValueKind.String, this.yLabel, aStyle6, 19);
                    this.document.AddCell(ValueKind.String, this.xLabel, aStyle6, 19);
                }

                this.document.AddCell(ValueKind.String, this.zLabel, aStyle6, 14);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18429), aStyle6, 12);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18440), aStyle6, 12);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Lays out the same twelve cells as WriteDetailRow.
        /// </summary>
        private void WriteLoggedRow(string name, DateTime time,
            string text1, string text2, double valueA, double valueB, int status, double pointX,
            double pointY, double pointZ, double horizontal, double vertical)
        {
            try
            {
                ReportItem aStyle4 = this.document.Catalog.Pages[4];
                ReportItem aStyle5 = this.document.Catalog.Pages[5];
                ReportItem aStyle7 = this.document.Catalog.Pages[7];

                this.document.AddRow();
                if (name.Length > 16)
                {
                    this.document.AddCell(ValueKind.String,
                        name.Substring(0, 16), aStyle4, 25);
                }
                else
                {
                    this.document.AddCell(ValueKind.String,
                        name, aStyle4, 25);
                }

                string timeText = time.ToLocalTime().ToString(EmbeddedStrings.GetString(18451)) +
                     EmbeddedStrings.GetString(15) + time.ToLocalTime().ToString(EmbeddedStrings.GetString(5897));
                this.document.AddCell(ValueKind.String, timeText, aStyle4, 32);
                this.document.AddCell(ValueKind.String, text1, aStyle4, 25);
                this.document.AddCell(ValueKind.String, text2, aStyle4, 25);
                this.document.AddCell(ValueKind.Number, valueA.ToString(EmbeddedStrings.GetString(4)), aStyle5, 14);
                this.document.AddCell(ValueKind.Number, valueB.ToString(EmbeddedStrings.GetString(4)), aStyle5, 14);
                // The status cell shows one fixed text: the one WriteDetailRow uses for a status
                // of zero or above.
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18493), aStyle4, 24);
                if (this.xFirst)
                {
                    this.document.AddCell(ValueKind.Number, pointX.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                    this.document.AddCell(ValueKind.Number, pointY.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                }
                else
                {
                    this.document.AddCell(ValueKind.Number, pointY.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                    this.document.AddCell(ValueKind.Number, pointX.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                }

                this.document.AddCell(ValueKind.Number, pointZ.ToString(EmbeddedStrings.GetString(4)), aStyle5, 14);
                // These cells keep the same width of 12 as the detail rows.
                this.document.AddCell(ValueKind.Number, (horizontal * 1000.0).ToString(EmbeddedStrings.GetString(18516)), aStyle7, 12);
                this.document.AddCell(ValueKind.Number, (vertical * 1000.0).ToString(EmbeddedStrings.GetString(18516)), aStyle7, 12);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Averages offsetX and offsetY over the measurements referenced by the two ids. An id
        /// contributes only when the resolver returns exactly one index; zero or several contribute
        /// nothing. Offsets 0.02 and 0.04 average to 0.03. With only the first id resolved, the
        /// result is 0.02. With neither, both stay 0, since a count of 0 skips the division.
        /// </summary>
        private void AveragePrecision(uint firstId, uint secondId, out double horizontal, out double vertical)
        {
            horizontal = 0.0;
            vertical = 0.0;
            int count = 0;
            bool flag; bool deleted;
            int pageIndex; int pageOffset;
            uint id;
            DateTime measuredTime;
            string name; string code; string description; string note; string setupName;
            double baseX, baseY, baseZ, pointX, pointY, pointZ;
            double value7, value8, value9, value10, value11, value12, value13, value14, value15, value16;
            double adjustX, adjustY, amount, value20, offsetX, offsetY, extent;
            double value24, value25, value26, value27, value28, value29, value30;
            // List entries are converted with Convert.ToInt32 and used as gnssMeasurement indexes.
            // A null list throws on Count, and the caller's catch then ends its section.
            ArrayList references = this.pointReferenceResolver(firstId, true);
            if (references.Count == 1)
            {
                // Reads the same full set of measurement values as elsewhere, but only offsetX and
                // offsetY are used.
                this.gnssMeasurement(Convert.ToInt32(references[0]), true, out id,
                    out name, out code, out description, out note, out setupName,
                    out baseX, out baseY, out baseZ, out pointX, out pointY, out pointZ,
                    out value7, out value8, out value9, out value10, out value11, out value12,
                    out value13, out value14, out value15, out value16, out adjustX, out adjustY,
                    out amount, out value20, out offsetX, out offsetY, out extent,
                    out value24, out value25, out value26, out value27, out value28, out value29, out value30,
                    out pageIndex, out pageOffset, out flag, out deleted, out measuredTime);
                horizontal += offsetX;
                vertical += offsetY;
                count++;
            }

            ArrayList secondReferences = this.pointReferenceResolver(secondId, true);
            // The second id is handled the same way. If it equals the first, the same measurement
            // is counted twice, which leaves the average unchanged.
            if (secondReferences.Count == 1)
            {
                this.gnssMeasurement(Convert.ToInt32(secondReferences[0]), true, out id,
                    out name, out code, out description, out note, out setupName,
                    out baseX, out baseY, out baseZ, out pointX, out pointY, out pointZ,
                    out value7, out value8, out value9, out value10, out value11, out value12,
                    out value13, out value14, out value15, out value16, out adjustX, out adjustY,
                    out amount, out value20, out offsetX, out offsetY, out extent,
                    out value24, out value25, out value26, out value27, out value28, out value29, out value30,
                    out pageIndex, out pageOffset, out flag, out deleted, out measuredTime);
                horizontal += offsetX;
                vertical += offsetY;
                count++;
            }

            // count is 0, 1 or 2 here.
            if (count > 0)
            {
                horizontal /= count;
                vertical /= count;
            }
        }

        /// <summary>
        /// Writes kind-302 measurements that are not deleted and whose name matches neither a
        /// Target nor a Label in links. Rows are grouped under setup headers in the same way as in
        /// the linked section. The last-setup tracking starts fresh, so the first row here gets its
        /// own header even when its setup matches the last linked row.
        /// </summary>
        private void WriteMeasurements(string instrument)
        {
            try
            {
                bool flag; bool deleted;
                int count; int kind; int state; int pageIndex; int category; int quality; int setupId; int lastSetupId; int pageOffset;
                uint id;
                DateTime measuredTime; DateTime time;
                string name; string code; string setupName; string description; string note;
                string lastSetupName = "";
                lastSetupId = -1;
                this.measurementCountGetter(out count);

                string modelText1; string modelText2; string modelText3;
                double baseX, baseY, baseZ, pointX, pointY, pointZ;
                double value7, value8, value9, value10, value11, value12, value13, value14, value15, value16;
                double adjustX, adjustY, amount, value20, offsetX, offsetY, extent;
                double value24, value25, value26, value27, value28, value29, value30;
                LinkEntry linkEntry;
                // Walks from the highest index down, so rows appear in the same order as in the
                // linked section.
                for (int index = count - 1; index >= 0; index--)
                {
                    this.measurementStateGetter(index, out kind, out state);
                    if (kind == 302)
                    {
                        this.gnssMeasurement(index, true, out id,
                            out name, out code, out description, out note, out setupName,
                            out baseX, out baseY, out baseZ, out pointX, out pointY, out pointZ,
                            out value7, out value8, out value9, out value10, out value11, out value12,
                            out value13, out value14, out value15, out value16, out adjustX, out adjustY,
                            out amount, out value20, out offsetX, out offsetY, out extent,
                            out value24, out value25, out value26, out value27, out value28, out value29, out value30,
                            out pageIndex, out pageOffset, out flag, out deleted, out measuredTime);

                        if (!deleted)
                        {
                            // Both lookups must miss. Label matches were written in the linked
                            // section, and target matches appear on their pair rows there, so
                            // neither is repeated here.
                            if (!this.FindByTarget(name, out linkEntry))
                            {
                                if (!this.FindByLabel(name, out linkEntry))
                                {
                                    // Unlike the linked section, gpsModel is called only after
                                    // both lookups miss.
                                    this.gpsModel(index, out setupId, out modelText1,
                                        out modelText2, out modelText3, out category, out quality,
                                        out time);
                                    if (setupId != lastSetupId || setupName != lastSetupName)
                                    {
                                        this.WriteSetupHeader(setupName, time, baseX, baseY,
                                            baseZ, instrument, false);

                                        lastSetupName = setupName;
                                        lastSetupId = setupId;
                                    }
                                    // linked is false and the entry is null, so
                                    // WriteMeasurementRow writes a single row without difference
                                    // columns.
                                    this.WriteMeasurementRow(name, time, quality, amount,
                                        pointX - baseX, pointY - baseY, pointZ - baseZ,
                                        pointX, pointY, pointZ, category, pageIndex + pageOffset,
                                        extent, offsetY, offsetX, amount, description, false, null);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the setup name, the base coordinates, an instrument line, a title row and a
        /// column heading row. With linked set, the title text differs and three difference
        /// headings are added, giving 18 heading cells instead of 15. These counts match the cells
        /// WriteMeasurementRow writes in each mode.
        /// </summary>
        private void WriteSetupHeader(string setupName, DateTime time,
            double baseX, double baseY, double baseZ,
            string instrument, bool linked)
        {
            try
            {
                ReportItem aStyle = this.document.Catalog.Pages[0];
                ReportItem aStyle2 = this.document.Catalog.Pages[1];
                ReportItem aStyle3 = this.document.Catalog.Pages[6];

                this.document.AddRow();
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18622) + setupName, aStyle2, 200);
                this.document.AddRow();
                if (this.xFirst)
                {
                    // The base coordinates go into one cell, in xFirst order, each as label,
                    // separator and value, with Z after its own fixed text.
                    this.document.AddCell(ValueKind.Number,
                        EmbeddedStrings.GetString(18665) + this.xLabel + EmbeddedStrings.GetString(18720) + baseX.ToString(EmbeddedStrings.GetString(4)) +
                        EmbeddedStrings.GetString(15) + this.yLabel + EmbeddedStrings.GetString(18720) + baseY.ToString(EmbeddedStrings.GetString(4)) +
                        EmbeddedStrings.GetString(18723) + baseZ.ToString(EmbeddedStrings.GetString(4)), aStyle2, 200);
                }
                else
                {
                    this.document.AddCell(ValueKind.Number,
                        EmbeddedStrings.GetString(18665) + this.yLabel + EmbeddedStrings.GetString(18720) + baseY.ToString(EmbeddedStrings.GetString(4)) +
                        EmbeddedStrings.GetString(15) + this.xLabel + EmbeddedStrings.GetString(18720) + baseX.ToString(EmbeddedStrings.GetString(4)) +
                        EmbeddedStrings.GetString(18723) + baseZ.ToString(EmbeddedStrings.GetString(4)), aStyle2, 200);
                }
                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18730) + instrument, aStyle2, 200);
                this.document.AddRow();
                this.document.AddRow();
                // Both branches write the same six spacer widths (25, 32, 9, 10, 19, 19) before a
                // 70-wide bold title. Only the title text differs.
                if (linked)
                {
                    this.document.AddCell(ValueKind.String, "", aStyle2, 25);
                    this.document.AddCell(ValueKind.String, "", aStyle2, 32);
                    this.document.AddCell(ValueKind.String, "", aStyle2, 9);
                    this.document.AddCell(ValueKind.String, "", aStyle2, 10);
                    this.document.AddCell(ValueKind.String, "", aStyle2, 19);
                    this.document.AddCell(ValueKind.String, "", aStyle2, 19);
                    this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18807), aStyle, 70);
                }
                else
                {
                    this.document.AddCell(ValueKind.String, "", aStyle2, 25);
                    this.document.AddCell(ValueKind.String, "", aStyle2, 32);
                    this.document.AddCell(ValueKind.String, "", aStyle2, 9);
                    this.document.AddCell(ValueKind.String, "", aStyle2, 10);
                    this.document.AddCell(ValueKind.String, "", aStyle2, 19);
                    this.document.AddCell(ValueKind.String, "", aStyle2, 19);
                    this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18880), aStyle, 70);
                }

                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18923), aStyle3, 25);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18351), aStyle3, 32);
                // Widths 10 then 9, the same order as the fixed-text cell and the amount cell in
                // WriteMeasurementRow.
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18926), aStyle3, 10);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18929), aStyle3, 9);
                // Delta headings: the coordinate labels wrapped in two fixed texts, in xFirst
                // order.
                if (this.xFirst)
                {
                    this.document.AddCell(ValueKind.String,
                        EmbeddedStrings.GetString(13850) + this.xLabel + EmbeddedStrings.GetString(18938), aStyle3, 19);
                    this.document.AddCell(ValueKind.String,
                        EmbeddedStrings.GetString(13850) + this.yLabel + EmbeddedStrings.GetString(18938), aStyle3, 19);
                }
                else
                {
                    this.document.AddCell(ValueKind.String,
                        EmbeddedStrings.GetString(13850) + this.yLabel + EmbeddedStrings.GetString(18938), aStyle3, 19);
                    this.document.AddCell(ValueKind.String,
                        EmbeddedStrings.GetString(13850) + this.xLabel + EmbeddedStrings.GetString(18938), aStyle3, 19);
                }
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18949), aStyle3, 14);
                // Coordinate headings for the measured point, also in xFirst order.
                if (this.xFirst)
                {
                    this.document.AddCell(ValueKind.String, this.xLabel, aStyle3, 19);
                    this.document.AddCell(ValueKind.String, this.yLabel, aStyle3, 19);
                }
                else
                {
                    this.document.AddCell(ValueKind.String, this.yLabel, aStyle3, 19);
                    this.document.AddCell(ValueKind.String, this.xLabel, aStyle3, 19);
                }

                this.document.AddCell(ValueKind.String, this.zLabel, aStyle3, 14);
                // The three difference headings exist only in linked mode. They match the
                // difference cells WriteMeasurementRow adds when linked and given an entry.
                if (linked)
                {
                    if (this.xFirst)
                    {
                        this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(13850) + this.xLabel, aStyle3, 19);
                        this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(13850) + this.yLabel, aStyle3, 19);
                    }
                    else
                    {
                        this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(13850) + this.yLabel, aStyle3, 19);
                        this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(13850) + this.xLabel, aStyle3, 19);
                    }
                    this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(13850) + this.zLabel, aStyle3, 14);
                }
                // The last five headings (6, 6, 9, 12, 12) stand over category, page number,
                // extent and the two scaled offsets.
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18964), aStyle3, 6);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18967), aStyle3, 6);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(13863), aStyle3, 9);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18429), aStyle3, 12);
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18440), aStyle3, 12);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes one measured row. In linked mode with an entry, it first writes a row for the
        /// stakeout target. That row shows the target measurement's time, amount, deltas and
        /// offsets when the entry has a timestamp, and blanks otherwise. It then shows the entry's
        /// StartPoint and three blank cells under the difference headings. Any exception stops part
        /// way, leaving the rows incomplete.
        /// </summary>
        private void WriteMeasurementRow(string name, DateTime time,
            int quality, double amount, double deltaX, double deltaY, double deltaZ, double pointX,
            double pointY, double pointZ, int category, int pageNumber,
            double extent, double offsetY, double offsetX, double amount2,
            string description, bool linked, LinkEntry entry)
        {
            try
            {
                ReportItem aStyle3 = this.document.Catalog.Pages[4];
                ReportItem aStyle5 = this.document.Catalog.Pages[5];
                ReportItem aStyle6 = this.document.Catalog.Pages[7];
                ReportItem aStyle7 = this.document.Catalog.Pages[8];
                ReportItem aStyle8 = this.document.Catalog.Pages[9];

                // With linked set but a null entry, only the measured row is written, without
                // difference cells.
                if (linked)
                {
                    if (entry != null)
                    {
                        this.document.AddRow();
                        if (entry.Target.Length > 16)
                        {
                            this.document.AddCell(ValueKind.String,
                                entry.Target.Substring(0, 16), aStyle3, 25);
                        }
                        else
                        {
                            this.document.AddCell(ValueKind.String,
                                entry.Target, aStyle3, 25);
                        }
                        // HasTimestamp is set only when WriteLinkedMeasurements found a target
                        // measurement. Without it, the six time, amount and delta cells are blank
                        // but keep their widths.
                        if (entry.HasTimestamp)
                        {
                            DateTime localTime = entry.Timestamp.ToLocalTime();
                            string linkTimeText = localTime.ToString(EmbeddedStrings.GetString(18451)) +
                                 EmbeddedStrings.GetString(15) + localTime.ToString(EmbeddedStrings.GetString(5897));
                            this.document.AddCell(ValueKind.String,
                                linkTimeText, aStyle3, 32);
                            this.document.AddCell(ValueKind.String,
                                EmbeddedStrings.GetString(18974), aStyle3, 10);
                            this.document.AddCell(ValueKind.String,
                                entry.Amount.ToString(EmbeddedStrings.GetString(1507)), aStyle5, 9);
                            // Deltas are shown only when HasAdjustment is set; otherwise three
                            // empty cells keep the alignment.
                            if (entry.HasAdjustment)
                            {
                                if (this.xFirst)
                                {
                                    this.document.AddCell(ValueKind.String,
                                        entry.DeltaX.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                                    this.document.AddCell(ValueKind.String,
                                        entry.DeltaY.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                                }
                                else
                                {
                                    this.document.AddCell(ValueKind.String,
                                        entry.DeltaY.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                                    this.document.AddCell(ValueKind.String,
                                        entry.DeltaX.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                                }
                                this.document.AddCell(ValueKind.String,
                                    entry.DeltaZ.ToString(EmbeddedStrings.GetString(4)), aStyle5, 14);
                            }
                            else
                            {
                                this.document.AddCell(ValueKind.String, "", aStyle5, 19);
                                this.document.AddCell(ValueKind.String, "", aStyle5, 19);
                                this.document.AddCell(ValueKind.String, "", aStyle5, 14);
                            }
                        }
                        else
                        {
                            this.document.AddCell(ValueKind.String, "", aStyle3, 32);
                            this.document.AddCell(ValueKind.String, "", aStyle3, 10);
                            this.document.AddCell(ValueKind.String, "", aStyle5, 9);
                            this.document.AddCell(ValueKind.String, "", aStyle5, 19);
                            this.document.AddCell(ValueKind.String, "", aStyle5, 19);
                            this.document.AddCell(ValueKind.String, "", aStyle5, 14);
                        }

                        // StartPoint of the stakeout entry fills the coordinate columns of the
                        // target row, in xFirst order.
                        if (this.xFirst)
                        {
                            this.document.AddCell(ValueKind.Number,
                                entry.StartPoint.X.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                            this.document.AddCell(ValueKind.Number,
                                entry.StartPoint.Y.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                        }
                        else
                        {
                            this.document.AddCell(ValueKind.Number,
                                entry.StartPoint.Y.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                            this.document.AddCell(ValueKind.Number,
                                entry.StartPoint.X.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                        }
                        this.document.AddCell(ValueKind.Number,
                            entry.StartPoint.Z.Value.ToString(EmbeddedStrings.GetString(4)), aStyle5, 14);
                        // Three blank cells stand under the difference headings, which only the
                        // measured row fills.
                        this.document.AddCell(ValueKind.String, "", aStyle5, 19);
                        this.document.AddCell(ValueKind.String, "", aStyle5, 19);
                        this.document.AddCell(ValueKind.String, "", aStyle5, 14);
                        // Category, page number, extent and offsets of the target measurement,
                        // with offsets scaled by 1000. These cells are blank when no target
                        // measurement was found.
                        if (entry.HasTimestamp)
                        {
                            this.document.AddCell(ValueKind.String, entry.Category.ToString(), aStyle5, 6);
                            this.document.AddCell(ValueKind.String, entry.PageNumber.ToString(), aStyle5, 6);
                            this.document.AddCell(ValueKind.String,
                                entry.Extent.ToString(EmbeddedStrings.GetString(18516)), aStyle5, 9);
                            this.document.AddCell(ValueKind.Number, (entry.OffsetX * 1000.0).ToString(EmbeddedStrings.GetString(18516)), aStyle5, 12);
                            this.document.AddCell(ValueKind.Number, (entry.OffsetY * 1000.0).ToString(EmbeddedStrings.GetString(18516)), aStyle5, 12);
                        }
                        else
                        {
                            this.document.AddCell(ValueKind.String, "", aStyle5, 6);
                            this.document.AddCell(ValueKind.String, "", aStyle5, 6);
                            this.document.AddCell(ValueKind.String, "", aStyle5, 9);
                            this.document.AddCell(ValueKind.String, "", aStyle5, 12);
                            this.document.AddCell(ValueKind.String, "", aStyle5, 12);
                        }
                    }
                }

                // The measured row follows, laid out like the heading row from WriteSetupHeader.
                this.document.AddRow();
                if (name.Length > 16)
                {
                    this.document.AddCell(ValueKind.String,
                        name.Substring(0, 16), aStyle3, 25);
                }
                else
                {
                    this.document.AddCell(ValueKind.String,
                        name, aStyle3, 25);
                }

                string timeText = time.ToLocalTime().ToString(EmbeddedStrings.GetString(18451)) +
                     EmbeddedStrings.GetString(15) + time.ToLocalTime().ToString(EmbeddedStrings.GetString(5897));
                this.document.AddCell(ValueKind.String,
                    timeText, aStyle3, 32);
                this.document.AddCell(ValueKind.String,
                    EmbeddedStrings.GetString(18974), aStyle3, 10);
                this.document.AddCell(ValueKind.Number,
                    amount.ToString(EmbeddedStrings.GetString(1507)), aStyle7, 9);
                if (this.xFirst)
                {
                    this.document.AddCell(ValueKind.Number,
                        deltaX.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                    this.document.AddCell(ValueKind.Number,
                        deltaY.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                }
                else
                {
                    this.document.AddCell(ValueKind.Number,
                        deltaY.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                    this.document.AddCell(ValueKind.Number,
                        deltaX.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                }
                this.document.AddCell(ValueKind.Number, deltaZ.ToString(EmbeddedStrings.GetString(4)), aStyle5, 14);

                if (this.xFirst)
                {
                    this.document.AddCell(ValueKind.Number,
                        pointX.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                    this.document.AddCell(ValueKind.Number,
                        pointY.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                }
                else
                {
                    this.document.AddCell(ValueKind.Number,
                        pointY.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                    this.document.AddCell(ValueKind.Number,
                        pointX.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                }
                this.document.AddCell(ValueKind.Number, pointZ.ToString(EmbeddedStrings.GetString(4)), aStyle5, 14);

                // Differences are the stakeout entry's StartPoint minus EndPoint, not values from
                // this measurement. Start X 500.000 and end X 499.980 give 0.020.
                if (linked && entry != null)
                {
                    if (this.xFirst)
                    {
                        double differenceX = entry.StartPoint.X - entry.EndPoint.X;
                        this.document.AddCell(ValueKind.Number, differenceX.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                        double differenceY = entry.StartPoint.Y - entry.EndPoint.Y;
                        this.document.AddCell(ValueKind.Number, differenceY.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                    }
                    else
                    {
                        double differenceY = entry.StartPoint.Y - entry.EndPoint.Y;
                        this.document.AddCell(ValueKind.Number, differenceY.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                        double differenceX = entry.StartPoint.X - entry.EndPoint.X;
                        this.document.AddCell(ValueKind.Number, differenceX.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                    }
                    double differenceZ = entry.StartPoint.Z.Value - entry.EndPoint.Z.Value;
                    this.document.AddCell(ValueKind.Number, differenceZ.ToString(EmbeddedStrings.GetString(4)), aStyle5, 14);
                }
                // Category and page number use Pages[9]. Extent and the offsets, scaled by 1000,
                // use Pages[7].
                this.document.AddCell(ValueKind.Number, category.ToString(), aStyle8, 6);
                this.document.AddCell(ValueKind.Number, pageNumber.ToString(), aStyle8, 6);
                this.document.AddCell(ValueKind.Number, extent.ToString(EmbeddedStrings.GetString(18516)), aStyle6, 9);
                this.document.AddCell(ValueKind.Number, (offsetX * 1000.0).ToString(EmbeddedStrings.GetString(18516)), aStyle6, 12);
                this.document.AddCell(ValueKind.Number, (offsetY * 1000.0).ToString(EmbeddedStrings.GetString(18516)), aStyle6, 12);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Walks points from the highest index down. Each non-deleted point of type 8192 with at
        /// least one reference from the resolver gets a heading row, one row per referenced
        /// non-deleted measurement, and a closing row for the point itself. The section title
        /// appears once, before the first such point; with none, nothing is written. Any exception
        /// ends the section.
        /// </summary>
        private void WriteControlPoints()
        {
            try
            {
                ReportItem aStyle = this.document.Catalog.Pages[0];
                ReportItem aStyle2 = this.document.Catalog.Pages[1];

                uint id;
                short pointType;
                string name; string code; string description;
                double pointX; double pointY; double pointZ; double value4; double value5;
                double value6; double value7; double value8; double value9;
                DateTime time;
                bool flag;
                bool deleted = false;
                int count = 0;
                this.pointCountGetter(out count);
                bool first = true;

                for (int index = count - 1; index >= 0; index--)
                {
                    // Only the id, type, name, coordinates and deleted flag are used from this
                    // call.
                    this.pointDetailed(index, out id, out pointType,
                        out name, out code, out description, out pointX, out pointY, out pointZ,
                        out value4, out value5, out value6, out value7, out value8, out value9,
                        out time, out deleted, out flag);

                    if (pointType == 8192)
                    {
                        if (!deleted)
                        {
                            // The resolver maps the point id to measurement indexes, which
                            // WriteControlRows reads through gnssMeasurement.
                            ArrayList references = this.pointReferenceResolver(id, true);
                            if (references.Count > 0)
                            {
                                // The two AddRow calls and the title are written only for the
                                // first qualifying point.
                                if (first)
                                {
                                    first = false;
                                    this.document.AddRow();
                                    this.document.AddRow();
                                    this.document.AddCell(ValueKind.String, "", aStyle2, 25);
                                    this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(18985), aStyle, 200);
                                }
                                // The column heading repeats for every control point, not once per
                                // section.
                                this.WriteControlHeader();
                                this.WriteControlRows(name, pointX, pointY, pointZ, references);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Seven heading cells of widths 25, 19, 19, 14, 12, 12, 12: the name, then the coordinate
        /// triple and the difference triple, both in xFirst order. The last heading puts a fixed
        /// text before zLabel.
        /// </summary>
        private void WriteControlHeader()
        {
            try
            {
                ReportItem aStyle6 = this.document.Catalog.Pages[6];

                this.document.AddRow();
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(13745), aStyle6, 25);

                if (this.xFirst)
                {
                    this.document.AddCell(ValueKind.String, this.xLabel, aStyle6, 19);
                    this.document.AddCell(ValueKind.String, this.yLabel, aStyle6, 19);
                }
                else
                {
                    this.document.AddCell(ValueKind.String, this.yLabel, aStyle6, 19);
                    this.document.AddCell(ValueKind.String, this.xLabel, aStyle6, 19);
                }
                this.document.AddCell(ValueKind.String, this.zLabel, aStyle6, 14);

                if (this.xFirst)
                {
                    this.document.AddCell(ValueKind.String, this.xLabel, aStyle6, 12);
                    this.document.AddCell(ValueKind.String, this.yLabel, aStyle6, 12);
                }
                else
                {
                    this.document.AddCell(ValueKind.String, this.yLabel, aStyle6, 12);
                    this.document.AddCell(ValueKind.String, this.xLabel, aStyle6, 12);
                }
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(14066) + this.zLabel, aStyle6, 12);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes one row per non-deleted referenced measurement, with its coordinates and its
        /// difference from the control point. It then writes a row with the control point itself
        /// and a fixed 36-wide text. Any exception ends the block with the rows written so far.
        /// </summary>
        private void WriteControlRows(string name, double controlX, double controlY, double controlZ,
            ArrayList references)
        {
            try
            {
                ReportItem aStyle3 = this.document.Catalog.Pages[4];
                ReportItem aStyle5 = this.document.Catalog.Pages[5];

                // This AddRow opens the first row, and each written measurement ends with another.
                // The control row therefore lands in the row left open by the last one, or in this
                // first row if every reference is deleted.
                this.document.AddRow();
                bool flag; bool deleted;
                int pageIndex; int pageOffset;
                uint id;
                DateTime measuredTime;
                string pointName; string code; string description; string note; string setupName;
                double baseX, baseY, baseZ, pointX, pointY, pointZ;
                double value7, value8, value9, value10, value11, value12, value13, value14, value15, value16;
                double adjustX, adjustY, amount, value20, offsetX, offsetY, extent;
                double value24, value25, value26, value27, value28, value29, value30;
                double differenceX, differenceY, differenceZ;
                int index = 0;

                while (index < references.Count)
                {
                    this.gnssMeasurement(Convert.ToInt32(references[index]), true, out id,
                        out pointName, out code, out description, out note, out setupName,
                        out baseX, out baseY, out baseZ, out pointX, out pointY, out pointZ,
                        out value7, out value8, out value9, out value10, out value11, out value12,
                        out value13, out value14, out value15, out value16, out adjustX, out adjustY,
                        out amount, out value20, out offsetX, out offsetY, out extent,
                        out value24, out value25, out value26, out value27, out value28, out value29, out value30,
                        out pageIndex, out pageOffset, out flag, out deleted, out measuredTime);

                    if (!deleted)
                    {
                        // Differences are measured minus control, so measured Z 51.230 and control
                        // Z 51.200 give 0.030.
                        differenceX = pointX - controlX;
                        differenceY = pointY - controlY;
                        differenceZ = pointZ - controlZ;

                        // Unlike the other row writers, the name is not cut to 16 characters here.
                        this.document.AddCell(ValueKind.String, pointName, aStyle3, 25);

                        if (this.xFirst)
                        {
                            this.document.AddCell(ValueKind.Number, pointX.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                            this.document.AddCell(ValueKind.Number, pointY.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                        }
                        else
                        {
                            this.document.AddCell(ValueKind.Number, pointY.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                            this.document.AddCell(ValueKind.Number, pointX.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                        }
                        this.document.AddCell(ValueKind.Number, pointZ.ToString(EmbeddedStrings.GetString(4)), aStyle5, 14);
                        if (this.xFirst)
                        {
                            this.document.AddCell(ValueKind.Number, differenceX.ToString(EmbeddedStrings.GetString(4)), aStyle5, 12);
                            this.document.AddCell(ValueKind.Number, differenceY.ToString(EmbeddedStrings.GetString(4)), aStyle5, 12);
                        }
                        else
                        {
                            this.document.AddCell(ValueKind.Number, differenceY.ToString(EmbeddedStrings.GetString(4)), aStyle5, 12);
                            this.document.AddCell(ValueKind.Number, differenceX.ToString(EmbeddedStrings.GetString(4)), aStyle5, 12);
                        }
                        this.document.AddCell(ValueKind.Number, differenceZ.ToString(EmbeddedStrings.GetString(4)), aStyle5, 12);
                        this.document.AddRow();
                    }
                    index++;
                }
                // The control point's own row: its name and coordinates, in the same column order
                // as the measurement rows above.
                this.document.AddCell(ValueKind.String, name, aStyle3, 25);

                if (this.xFirst)
                {
                    this.document.AddCell(ValueKind.Number, controlX.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                    this.document.AddCell(ValueKind.Number, controlY.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                }
                else
                {
                    this.document.AddCell(ValueKind.Number, controlY.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                    this.document.AddCell(ValueKind.Number, controlX.ToString(EmbeddedStrings.GetString(4)), aStyle5, 19);
                }
                this.document.AddCell(ValueKind.Number, controlZ.ToString(EmbeddedStrings.GetString(4)), aStyle5, 14);
                // A width of 36 equals the three 12-wide difference columns, so this text spans
                // them.
                this.document.AddCell(ValueKind.String, EmbeddedStrings.GetString(14077), aStyle3, 36);
                this.document.AddRow();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Exports the document built so far, passing status to ReportDocument2.Export. PrintReport
        /// only builds rows, so this is the step that outputs them.
        /// </summary>
        public void SetListener(MeasurementStatus status)
        {
            // document is set in the constructor and not reassigned, so this check passes for any
            // constructed instance.
            if (this.document != null)
            {
                this.document.Export(status);
            }
        }

        /// <summary>
        /// One stakeout pair. Target, Label and the two points come from stakeoutPointGetter, and
        /// the remaining fields are filled from the target measurement. Instances are shared by
        /// reference between links and the lookups, so updates made through FindByTarget stay in
        /// the list.
        /// </summary>
        private sealed class LinkEntry
        {
            public string Target;
            public string Label;
            public Point3D StartPoint;
            public Point3D EndPoint;

            /// <summary>
            /// The fields from here down hold data only once WriteLinkedMeasurements has matched a
            /// target measurement, and this flag records that. WriteMeasurementRow prints blanks in
            /// their place otherwise.
            /// </summary>
            public bool HasTimestamp;
            public DateTime Timestamp;
            public double OffsetX;
            public double OffsetY;
            public double Amount;
            /// <summary>
            /// Set when either adjust component of the target measurement is non-zero. It controls
            /// whether the three deltas are printed.
            /// </summary>
            public bool HasAdjustment;
            public double DeltaX;
            public double DeltaY;
            public double DeltaZ;
            public double Extent;
            public int PageNumber;
            public int Category;
        }
    }
}
