/*
 * Rebuilds a drawing file one segment at a time. First it copies the source to a timestamped
 * backup in the same folder. It then reads that backup through one IPathStream and writes a new
 * file through a second IPathStream. Repair drives the copy: it dispatches on each segment's type
 * code to a private Read… handler, which consumes that segment from the reader and writes a
 * rebuilt record, usually with its timestamp or record id reset to zero. Several handlers reuse
 * objects held by the shared DataImporter, so the constructor must install those objects before
 * Repair runs. On failure the output is overwritten with a copy of the backup; on success the
 * backup is deleted.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// Holds one DataImporter and one file path. Repair is the only public operation that touches
    /// the file system. The private handlers share the importer's Dataset, Items2, Channel, Clock,
    /// Chat, Guild, FirstStage and Project.Record objects with it, so state loaded into those
    /// objects during a repair stays on the importer afterwards.
    /// </summary>
    public sealed class DatabaseRepairer
    {
        /// <summary>
        /// Starts as the file to repair. Repair overwrites it with the output path (same name,
        /// DrawingExtension), so later calls on the same instance work from the output path rather
        /// than the original input.
        /// </summary>
        private string filePath;
        /// <summary>
        /// Shared importer. The constructor replaces several of its members, and the Read… handlers
        /// load into and save from those members during Repair.
        /// </summary>
        private DataImporter importer;
        /// <summary>
        /// Strings returned by ResourceStrings.GetStrings for id 0x001E, fetched once when the
        /// object is built.
        /// </summary>
        private string[] labelTexts;

        /* Metody */
        public DatabaseRepairer(DataImporter importer, string filePath)
        {
            this.labelTexts = ResourceStrings.GetStrings(0x001E);

            this.importer = importer;
            this.filePath = filePath;

            // The concrete types matter. ReadPaperSize casts Dataset to ClampedSaveRecord,
            // ReadMapCenter casts Items2 to StateReader and ReadLineWidth casts Channel to
            // FrameDecoder. Any other type would throw InvalidCastException inside the segment
            // loop, and Repair would then treat the repair as failed.
            this.importer.Dataset = new ClampedSaveRecord();
            this.importer.Items2 = new StateReader();
            this.importer.Channel = new FrameDecoder();
            // Reads Items2.Translations.Offset, so Items2 must already be assigned above. Moving
            // this call earlier would configure the Clock from whatever Items2 the importer held
            // before.
            this.importer.Clock.Configure(
                 this.importer.Items2.Translations.Offset);

            // These four objects receive the importer itself. They are built after Dataset,
            // Items2, Channel and Clock are set up, so the importer they get already holds the new
            // instances.
            this.importer.Items = new ItemList2(this.importer); 
            this.importer.Trade = new TradeHandler(this.importer); 
            this.importer.Party = new PartyHandler(this.importer); 
            this.importer.Quest = new PlotLayer(this.importer); 

            this.importer.Replay = new ReplayRecorder();
            this.importer.Filter = new KeyNames();
            // ReadProjectRecord casts Project.Record to ProjectRecord, so this assignment must
            // stay of that type for segment 350 to load.
            this.importer.Project.Record = new ProjectRecord();
        }


        /* Vlastnosti */
        public DataImporter Importer
        {
            // Exposes the same importer passed in, so callers can read the state the handlers
            // loaded into it after Repair returns.
            get { return this.importer; }
        }


        /* Metody */
        public bool Repair()
        {
            // Starts true and is overwritten with the result of opening the backup. After that,
            // only the failure paths (a failed NextSegment, a handler exception or an outer
            // exception) set it back to false.
            bool result = true;

            // TMP soubor pro zálohu (v témže adresáři)
        string backupPath = Path.Combine(              
                Path.GetDirectoryName(this.filePath), 
                string.Format("BCKP TEMP {0:yyyyMMdd HHmmss}", DateTime.Now) + "_" + Path.GetFileName(this.filePath));

            // The backup name is built from DateTime.Now, written as digits only so that it makes a
            // valid file name whatever the device's culture.
            backupPath = Path.ChangeExtension(backupPath, "lseld");

            // není dvěřen odkaz. pokud je, kopiruj pro zpet adresar ...
                  string extraPath = Path.ChangeExtension(
                             this.filePath, DataImporter.BackupExtension);

                  // The companion file's backup keeps the companion's own extension; only the main
                  // backup's extension is changed to "lseld".
                  string extraBackupPath;
                  // A companion file is the input path with DataImporter.BackupExtension. It is
                  // copied only when it exists; when it is absent nothing is created and no error
                  // is raised.
                  if (File.Exists(extraPath))
                  {
                      extraBackupPath = Path.Combine(
                          Path.GetDirectoryName(extraPath),
                          string.Format("BCKP TEMP {0:yyyyMMdd HHmmss}", DateTime.Now) + "_" + Path.GetFileName(extraPath));

                       // File.Copy without an overwrite flag throws IOException when the target
                       // exists. A copy made earlier with the same second-resolution stamp is
                       // therefore deleted first.
                       if (File.Exists(extraBackupPath)) 
                      File.Delete(extraBackupPath);

                       File.Copy(extraPath, extraBackupPath);
                   }

               // Same reason as for the companion copy: the delete lets File.Copy succeed when a
               // backup with this exact name already exists. The backup is taken before any stream
               // is opened, so it always holds the input as it was before the repair.
               if (File.Exists(backupPath)) File.Delete(backupPath);
              File.Copy(this.filePath, backupPath);

            // Vstupní soubor
            // Původní soubor ze kterého se načítají data.
            IPathStream reader = new IPathStream(DataImporter.DefaultChunkSize); 
            // The Opened and Closed handlers are attached to the reader only; the writer gets no
            // such subscriptions.
            reader.Opened += new OpenedHandler(DataImporter.OnOpened); 
            reader.Closed += new ClosedHandler(DataImporter.OnClosed);

            // If the backup cannot be opened nothing is written or restored, the backup file is
            // left on disk, and the repair has failed.
            bool opened = reader.Open(backupPath, false);
            // When the open fails, result becomes false and the whole block below is skipped,
            // including the finally that would restore or delete files.
            result = opened;

            if (opened)
            {
                // Zapis výsledného souboru
                IPathStream writer = new IPathStream(DataImporter.DefaultChunkSize); 

                // From here on this.filePath is the output file. It is also the file that the
                // finally block deletes and refills from the backup on failure.
                this.filePath = Path.ChangeExtension(
                                       this.filePath, DataImporter.DrawingExtension);

                // If DrawingExtension equals the input's extension, this deletes the original
                // input. That is why every read goes through the backup copy rather than the
                // original.
                if (File.Exists(this.filePath)) 
                   File.Delete(this.filePath);

                // If the writer cannot open, nothing below runs: no segment is copied, and neither
                // the restore nor the backup deletion in the finally block happens, so the backup
                // stays on disk.
                if (writer.Open(this.filePath, true))
                {
                    // The header is copied into the writer before the reader's ReadHeader call and
                    // before any segment is written.
                    writer.CopyHeaderFrom(reader);

                    // Collects the highest version that any handler reports through
                    // UpdateMaxVersion. It is passed by ref through every handler call in the
                    // loop.
                    uint maxVersion = 0; // Maximální verze formátu.
                    try
                    {
                        // Clock auto-update stays off for the whole copy and is switched back on
                        // in the finally block, whether the copy succeeds or throws.
                        this.importer.Clock.AutoUpdate = false; 

                        // Uložit originální hodnotu "Created in version"
                        writer.UpdateCreatedVersion = false;            

                        // Mohla by přejít do readonly ...
                        bool headerRead = reader.ReadHeader(); 

                        // Načtení chybějících bytů.
                        bool segmentFailed = false;

                        // Načteme záznam.
                        while (!reader.IsEndOfFile())
                        {
                            // Načtení segmentu ...
                            try
                            {
                                // Switch jako rychlejší forma if-else (pouze s konstantními výrazy)
                                switch (reader.SegmentType)
                                {
                                    #region .
                                    // Nastavení barvy pozadí
                                    case 109:
                                        // Every case passes the current segment's SegmentUtc,
                                        // CreatedInProgramVersion and CreatedInFileVersion with
                                        // both streams. Segment type codes with no case fall
                                        // through the switch without anything being written for
                                        // them, and the loop then moves on through NextSegment.
                                        this.ReadBackgroundColor(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Nastavení barvy objektu.
                                    case 104:
                                        ReadObjectColor(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Nastavení barvy papíru.
                                    case 105:
                                        ReadPaperColor(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Nastavení barvy výplní.
                                    case 108:
                                        ReadFillColor(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Nastavení měřítka.
                                    case 114:
                                        ReadReferencedAsset(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Nastavení rozměru papíru.
                                    case 102:
                                        ReadPaperSize(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Nastavení souřadnic středu mapy.
                                    case 103:
                                        ReadMapCenter(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Nastavení měřítka.
                                    case 106:
                                        ReadScale(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Nastavení pole obsahu.
                                    case 107:
                                        ReadContentArea(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Nastavení tloušťky vybraných linií.
                                    case 110:
                                        ReadLineWidth(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Nastavení barvy vybraných linií.
                                    case 113:
                                        ReadLineColor(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Styl vybraných linií.
                                    case 111:
                                        ReadLineStyleTree(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Styl okraje
                                    case 112:
                                        ReadBorderStyle(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Tloušťka okraje
                                    case 100:
                                        ReadBorderWidth(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Nastavení stylu linií.
                                    case 101:
                                        ReadLineStyle(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Bod Start
                                    case 200: // Starý bod
                                        // Codes 200, 205, 202 and 203 share handlers with 600,
                                        // 602, 601 and 604. The first argument, false for the
                                        // 200-range codes and true for the 600-range codes, tells
                                        // the handler which form of the record to build.
                                        ReadPointStart(false, reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Přímka start
                                    case 205: // Starý bod
                                        ReadLineStart(false, reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Bod do
                                    case 202: // Starý bod
                                        ReadPointTo(false, reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Přímka do
                                    case 203: // Starý bod
                                        ReadLineTo(false, reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Oblouk
                                    case 204: // Starý bod
                                        // Code 204 goes to ReadArcSegment, a path piece. Code 304
                                        // goes to ReadArc, a separate record type.
                                        ReadArcSegment(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Polygon start
                                    case 201: // Starý bod
                                        ReadPolygonStart(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Bod Start
                                    case 600:
                                        ReadPointStart(true, reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Bod do
                                    case 601:
                                        ReadPointTo(true, reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Přímka start
                                    case 602:
                                        ReadLineStart(true, reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Přímka do
                                    case 604:
                                        ReadLineTo(true, reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Řetěz
                                    case 300:
                                        ReadChain(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Text
                                    case 301:
                                        ReadText(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Bod
                                    case 305:
                                        ReadPointObject(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Blok
                                    case 306:
                                        ReadBlock(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Elipsa
                                    case 302:
                                        ReadEllipse(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Obdélník
                                    case 303:
                                        ReadRectangle(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Oblouk
                                    case 304:
                                        ReadArc(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Kružnice
                                    case 320:
                                        ReadCircle(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Atributy
                                    case 307:
                                        ReadAttributes(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Grafici
                                    case 308:
                                        ReadGraphics(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    case 350:
                                        ReadProjectRecord(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Konec
                                    case 400:
                                    // Codes 400 and 500 both end up in ReadEnd, which swallows its
                                    // own exceptions, so a bad end record never fails the repair.
                                    case 500:
                                        ReadEnd(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    // Konec datového segmentu ...
                                    case -3:
                                        // Codes -3 and 206 are accepted without reading or writing
                                        // anything; only NextSegment runs for them.
                                        break;
                                    // Jména vrstev
                                    case 206:
                                        break;
                                    // Barevná paleta
                                    case 312:
                                        ReadPalette(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    case 401:
                                        // Codes 401 through 419 use handlers that build and load
                                        // their records with CreatedInFileVersion instead of the
                                        // program version. The fileVersion argument is the only
                                        // version those handlers use.
                                        ReadSymbolPointV3(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    case 402:
                                        ReadSymbolPointV4(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    case 403:
                                        ReadSymbolLabelV4(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    case 411:
                                        ReadModelLabel(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    case 412:
                                        ReadModelPointV3(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    case 413:
                                        ReadModelPoint(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    case 414:
                                        ReadModelLine(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    case 415:
                                        ReadLineMultiVertex(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    case 416:
                                        ReadPolygonMultiVertex(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    case 417:
                                        ReadSymbolLine(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    case 418:
                                        ReadSymbolPoint(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    case 419:
                                        ReadSymbolMultiVertex(reader.SegmentUtc, reader.CreatedInProgramVersion, reader.CreatedInFileVersion, reader, writer, ref maxVersion);
                                        break;
                                    #endregion
                                }

                                // A false return from NextSegment ends the copy as a failure. The
                                // loop only completes successfully when IsEndOfFile reports true
                                // at the top of the loop after a successful advance.
                                if (!reader.NextSegment() || segmentFailed == true)
                                {
                                    result = false; // Bez Kompresnih dat nemuzem pokracovat, tak aspon vytvorime zalohu
                                    break;
                                }
                            }
                            catch (Exception)
                            {
                                // Any exception from a handler or from NextSegment stops the copy
                                // at that segment. No later segment is processed, and the finally
                                // block then replaces the output with the backup.
                                segmentFailed = true; // Nepodařlo se načíst jen jeden záznam.
                                result = false;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only exceptions thrown outside the per-segment try reach this catch:
                        // setting AutoUpdate or UpdateCreatedVersion, ReadHeader, or IsEndOfFile.
                        // The inner catch takes every Exception raised while handling a segment.
                        // The message box appears before the finally block restores files.
                        result = false;
                        DialogResult dialogResult = MessageBox.Show(
                            "Export Compressed LSELD file\n" + DisplayMetrics.ErrorSeparator + ex.Message);
                    }
                    finally
                    {
                        // Both streams are closed before the files below are deleted or copied, so
                        // neither stream holds the files open during those operations.
                        this.importer.Clock.AutoUpdate = true;
                        reader.Close();
                        writer.Close();

                        // On failure the partly written output is discarded. The output path then
                        // receives a byte copy of the backup, which is the untouched input
                        // content, and the backup stays on disk.
                        if (!result)
                        {
                            File.Delete(this.filePath);
                            File.Copy(backupPath, this.filePath);
                        }
                        else
                        {
                            // On success only the timestamped backup is removed. The input at its
                            // original path is left as it was unless DrawingExtension matches its
                            // extension.
                            File.Delete(backupPath);
                        }
                    }
                }
            }

            // False when the backup could not be opened or the segment copy failed in any of the
            // ways above.
            return result;
        }
        /// <summary>
        /// Handles code 104. An Aggregator bound to the importer loads the segment using the
        /// program version. Its Timestamp is zeroed so the written copy no longer carries the
        /// loaded value, and its FileVersion is then fed into the running maximum.
        /// </summary>
        private void ReadObjectColor(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            Aggregator record = new Aggregator(
                this.importer, string.Empty);

            record.Load(reader, utc, programVersion);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.FileVersion, ref maxVersion);
        }

        /// <summary>
        /// Handles code 105 with a Project record, following the same load, zero timestamp, save
        /// and version update sequence.
        /// </summary>
        private void ReadPaperColor(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            Project record = new  Project(
                this.importer, string.Empty);

            record.Load(reader, utc, programVersion);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.FileVersion, ref maxVersion);
        }

        /// <summary>
        /// Handles code 108. PathResolvedEntry reads through ReadState rather than Load, but
        /// otherwise follows the same sequence.
        /// </summary>
        private void ReadFillColor(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            PathResolvedEntry record = new PathResolvedEntry(
                this.importer, string.Empty);

            record.ReadState(reader, utc, programVersion);
            record.Timestamp = 0L;
            record.Save(writer);

            this.UpdateMaxVersion(record.FileVersion, ref maxVersion);
        }

        /// <summary>
        /// Handles code 114. The ReferencedAsset is built with empty strings, zero and false for
        /// every constructor argument, and Load then fills it from the segment before it is written
        /// back.
        /// </summary>
        private void ReadReferencedAsset(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            ReferencedAsset record = new ReferencedAsset(
                this.importer, string.Empty, false, string.Empty, 0, false, false, string.Empty);

            record.Load(reader, utc, programVersion);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.FileVersion, ref maxVersion);
        }

        /// <summary>
        /// Handles code 102 using the importer's shared Dataset rather than a new object, so the
        /// loaded values remain on the importer after the repair. This handler does not update
        /// maxVersion.
        /// </summary>
        private void ReadPaperSize(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            ((ClampedSaveRecord)(this.importer.Dataset)).Load(reader, utc, programVersion);
            this.importer.Dataset.Timestamp = 0;
            this.importer.Dataset.Save(writer);
        }

        /// <summary>
        /// Handles code 109 using the importer's FirstStage. The constructor does not replace
        /// FirstStage, so this handler loads into whatever instance the importer already held.
        /// </summary>
        private void ReadBackgroundColor(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            this.importer.FirstStage.Load(reader, utc, programVersion);
            this.importer.FirstStage.Timestamp = 0;
            this.importer.FirstStage.Save(writer);
        }

        /// <summary>
        /// Handles code 103 by deserializing into the shared Items2, the same object whose
        /// Translations.Offset configured the Clock in the constructor.
        /// </summary>
        private void ReadMapCenter(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            ((StateReader)(this.importer.Items2)).Deserialize(reader, utc, programVersion);
            this.importer.Items2.Timestamp = 0;
            this.importer.Items2.Save(writer);
        }

        /// <summary>
        /// Handles code 107 on the shared Clock. Here LastSaveAt, not Timestamp, is reset to zero
        /// before saving, while auto-update is off for the whole copy.
        /// </summary>
        private void ReadContentArea(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            // kvuli readonly create datum + LastSaveAt.
            this.importer.Clock.Load(reader, utc, programVersion);

            // Nastavení stránkování
            this.importer.Clock.LastSaveAt = 0; // pro generovani datumu
            this.importer.Clock.Save(writer);
        }

        /// <summary>
        /// Runs the same Clock load, LastSaveAt reset and save steps as ReadContentArea.
        /// </summary>
        private void ReadPaging(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            // Nastavení stránkování
            this.importer.Clock.Load(reader, utc, programVersion);
            this.importer.Clock.LastSaveAt = 0; // pro generovani datumu

            this.importer.Clock.Save(writer);
        }

        /// <summary>
        /// Handles code 106 by loading into and saving from the importer's shared Chat object;
        /// maxVersion is not touched.
        /// </summary>
        private void ReadScale(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            this.importer.Chat.Load(reader, utc, programVersion);
            this.importer.Chat.Timestamp = 0;
            this.importer.Chat.Save(writer);
        }

        /// <summary>
        /// Handles code 110 through the shared Channel, which must be the FrameDecoder installed by
        /// the constructor for the cast to succeed.
        /// </summary>
        private void ReadLineWidth(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            ((FrameDecoder)(this.importer.Channel)).Deserialize(reader, utc, programVersion);
            this.importer.Channel.Timestamp = 0;
            this.importer.Channel.Save(writer);

        }

        /// <summary>
        /// Handles code 113 through the importer's shared Guild object, without updating
        /// maxVersion.
        /// </summary>
        private void ReadLineColor(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            this.importer.Guild.Load(reader, utc, programVersion);
            this.importer.Guild.Timestamp = 0;
            this.importer.Guild.Save(writer);
        }

        /// <summary>
        /// Handles code 111, a parent record followed by optional vertex and node data. Load
        /// reports how many vertices and nodes follow, and the parent is written before any of its
        /// nodes.
        /// </summary>
        private void ReadLineStyleTree(long utc, ushort programVersion, uint NotUUused, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            int styleIndex;
            int pointCount;
            int nodeCount;

            TreeRecordWriter record = new TreeRecordWriter(
                this.importer,
                string.Empty);

            // Besides filling the record, Load returns the style index and the vertex and node
            // counts through out parameters. These drive the reads below.
            record.Load(reader, utc, programVersion, out styleIndex, out pointCount, out nodeCount);
            record.Timestamp = 0;

            this.UpdateMaxVersion(record.FileVersion, ref maxVersion);
            record.Save(writer);

            // For programVersion 0 or 1 only the parent is consumed, and the returned counts are
            // ignored. For example, with programVersion 2, pointCount 3 and nodeCount 2, the
            // method reads three vertices and then two nodes, writing the parent, node one and
            // node two in that order.
            if (programVersion >= 2)
            {
                // The vertices are consumed from the reader but not written by this method. They
                // are only handed to each node through this shared list.
                List<Point2D> points = new List<Point2D>();
                this.ReadVertices(points, pointCount, reader, utc);
                this.ReadStyleNodes(record, points, nodeCount, styleIndex, utc, reader, writer, ref maxVersion);
            }
        }

        /// <summary>
        /// Reads count child nodes in stream order. Each node is zero-stamped and written
        /// immediately after it is loaded, so the output keeps the input order. No node version is
        /// added to maxVersion here.
        /// </summary>
        private void ReadStyleNodes(TreeRecordWriter parent, List<Point2D> points, int count, int styleIndex, long utc, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            for (int index = 0; index < count; index++)
            {
                // Every node shares the same points list and receives the parent's FileVersion,
                // the style index and the parent's LineStyle narrowed to short.
                TreeNodeRecord node = new TreeNodeRecord(points, parent.FileVersion, styleIndex, (short)parent.LineStyle);
                node.Load(reader, utc);
                node.Timestamp = 0;
                node.Save(writer);

                if (node != null)
                {
                    // Nodes are appended to the parent's Children in read order, so the in-memory
                    // parent ends up mirroring what was written.
                    int position = parent.Children.Add(node); 
                }
            }
        }

        /// <summary>
        /// Appends count vertices to the list in stream order; a count of zero or less reads
        /// nothing.
        /// </summary>
        private void ReadVertices(List<Point2D> points, int count, IPathStream reader, long utc)
        {
            for (int index = 0; index < count; index++)
            {
                points.Add(this.ReadVertex(reader, utc));
            }
        }

        /// <summary>
        /// Builds a vertex from three consecutive doubles read in order.
        /// </summary>
        private Point2D ReadVertex(IPathStream reader, long utc)
        {
            Point2D point = new Point2D(reader.ReadDouble(),
                     reader.ReadDouble(),
                     reader.ReadDouble(),
                     true);

            // The three colour bytes are read so the reader moves past them before the next
            // vertex. Their values are discarded and do not reach the returned point.
            byte red = reader.ReadByte();
            byte green = reader.ReadByte();
            byte blue = reader.ReadByte();

           
            return point;
        }

        /// <summary>
        /// Handles code 112 with an AltRecordWriter, using the usual load, zero timestamp, save and
        /// version update sequence.
        /// </summary>
        private void ReadBorderStyle(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            AltRecordWriter record = new AltRecordWriter(
                this.importer, string.Empty);

            record.Load(reader, utc, programVersion);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.FileVersion, ref maxVersion);
        }

        /// <summary>
        /// Handles code 100. BorderWidthRecord loads without any version argument, and its version
        /// is not added to maxVersion.
        /// </summary>
        private void ReadBorderWidth(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            BorderWidthRecord record = new BorderWidthRecord();

            record.Load(reader, utc);
            record.Timestamp = 0;
            record.Save(writer);
        }

        /// <summary>
        /// Handles code 101 with a RowItem that, like the border width record, loads without a
        /// version and does not contribute to maxVersion.
        /// </summary>
        private void ReadLineStyle(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            RowItem record = new RowItem();

            record.Load(reader, utc);
            record.Timestamp = 0;
            record.Save(writer); 
        }

        /// <summary>
        /// Handles codes 200 and 600. The record reads itself through ReadExtended with no program
        /// version, and isNew alone decides which form is expected.
        /// </summary>
        private void ReadPointStart(bool isNew, long utc, ushort NotUsed, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            StylePacket record = new StylePacket(isNew);

            record.ReadExtended(reader, utc);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles codes 205 and 602. isNew selects the record form and Load also receives the
        /// program version.
        /// </summary>
        private void ReadLineStart(bool isNew, long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            LineStartRecord record = new LineStartRecord(isNew);

            record.Load(reader, utc, programVersion);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }


        /// <summary>
        /// Reads a StartSegment and writes it through the two-argument Save with true as the second
        /// argument. maxVersion is not updated.
        /// </summary>
        private void ReadPathStart(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            StartSegment record = new StartSegment();

            record.Read(reader, utc, programVersion);
            record.Timestamp = 0;
            record.Save(writer, true); 
        }
        /// <summary>
        /// Handles codes 202 and 601, with isNew chosen by the switch as for the other old and new
        /// pairs.
        /// </summary>
        private void ReadPointTo(bool isNew, long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            PointToRecord record = new PointToRecord(isNew);

            record.Load(reader, utc, programVersion);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles codes 203 and 604. Load decides whether the segment is straight, and that result
        /// chooses what gets written.
        /// </summary>
        private void ReadLineTo(bool isNew, long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            LineToRecord record = new LineToRecord(isNew);

            record.Load(reader, utc);
            // A straight segment is written as the record itself and contributes the record's
            // Version.
            if (record.IsStraight == true)
            {
                record.Timestamp = 0;
                record.Save(writer);

                this.UpdateMaxVersion(record.Version, ref maxVersion);
            }
            else
            {
                // A non-straight segment is written as its ArcPart alone. The zeroed timestamp and
                // the reported version both come from ArcPart rather than the outer record.
                record.ArcPart.Timestamp = 0;
                record.ArcPart.Save(writer);

                this.UpdateMaxVersion(record.ArcPart.Version, ref maxVersion);
            }
        }

        /// <summary>
        /// Handles code 204, a path arc piece, with a parameterless record whose Load takes no
        /// version.
        /// </summary>
        private void ReadArcSegment(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            ArcSegmentRecord record = new ArcSegmentRecord();

            record.Load(reader, utc);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 201 the same way as the arc segment: a parameterless record, a versionless
        /// Load, then the usual save and version update.
        /// </summary>
        private void ReadPolygonStart(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            PolygonStartRecord record = new PolygonStartRecord();

            record.Load(reader, utc);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 300. After loading, a geometry angle above pi is wrapped into the lower
        /// half-turn before saving.
        /// </summary>
        private void ReadChain(long utc, ushort programVersion, uint NotUsedE, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            ChainRecord record = new ChainRecord();

            record.Load(reader, utc, programVersion);
            record.Timestamp = 0;

            // Subtracting 2 pi wraps the angle: an angle of 4.0 becomes 4.0 − 6.2832 = −2.2832. An
            // angle of exactly pi or less is kept as loaded.
            if (record.Geometry.Angle > Math.PI) 
            {
                record.Geometry.Angle = record.Geometry.Angle - 6.283185307179586; 
                record.Save(writer);
            }

            record.Save(writer);
          
            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 301 with the standard load, zero timestamp, save and version update
        /// sequence.
        /// </summary>
        private void ReadText(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            TextRecord record = new TextRecord();

            record.Load(reader, utc, programVersion);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 305 with the same sequence as text records.
        /// </summary>
        private void ReadPointObject(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            PointObjectRecord record = new PointObjectRecord();

            record.Load(reader, utc, programVersion);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 306. Here RecordId, not Timestamp, is reset to zero before the block is
        /// saved.
        /// </summary>
        private void ReadBlock(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            BlockRecord record = new BlockRecord();

            record.Load(reader, utc, programVersion);
            record.RecordId = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 302. RecordId is reset and Shape.Angle is wrapped with the same above-pi
        /// rule used for chains.
        /// </summary>
        private void ReadEllipse(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            ColorFrameUpdater record = new ColorFrameUpdater();

            record.Load(reader, utc, programVersion);
            record.RecordId = 0;

            // An angle such as 3.5 becomes 3.5 − 6.2832 = −2.7832; values up to pi stay as loaded.
            if (record.Shape.Angle > Math.PI) 
            {
                record.Shape.Angle = record.Shape.Angle - 6.283185307179586; 
                record.Save(writer);
            }

            record.Save(writer);
            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 303; the Load call takes no version argument.
        /// </summary>
        private void ReadRectangle(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            RectangleRecord record = new RectangleRecord();

            record.Load(reader, utc);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 304, the standalone arc, as opposed to the path arc piece handled by
        /// ReadArcSegment.
        /// </summary>
        private void ReadArc(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            ArcRecord record = new ArcRecord();

            record.Load(reader, utc);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 312. RecordId is zeroed and maxVersion is left unchanged.
        /// </summary>
        private void ReadPalette(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            PaletteRecord record = new PaletteRecord();

            record.Load(reader, utc, programVersion);
            record.RecordId = 0;
            record.Save(writer);
        }

        /// <summary>
        /// Handles code 320. Unlike the other early codes, it loads and saves using the file
        /// version rather than the program version.
        /// </summary>
        private void ReadCircle(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            MarketSnapshot record = new MarketSnapshot();

            // The file version given here is also passed back to Save, so the record is written
            // for the same version it was read with.
            record.Load(reader, utc, fileVersion);
            record.RecordId = 0;
            record.Save(writer, (uint)fileVersion);

            // The value added to the running maximum is the record's Channel converted to uint.
            this.UpdateMaxVersion((uint)record.Channel, ref maxVersion);
        }

        /// <summary>
        /// Handles code 350 by loading into the importer's shared Project.Record, which the
        /// constructor set to a ProjectRecord.
        /// </summary>
        private void ReadProjectRecord(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            ((ProjectRecord)(this.importer.Project.Record)).Load(reader, utc, programVersion);
            this.importer.Project.Record.Timestamp = 0;
            this.importer.Project.Record.Save(writer);
        }

        /// <summary>
        /// Handles code 307; Load takes no version, and the record's Version feeds maxVersion.
        /// </summary>
        private void ReadAttributes(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            AttributeRecord record = new AttributeRecord();

            record.Load(reader, utc);
            record.Timestamp = 0;
            record.Save(writer);
            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 308 the same way as attribute records.
        /// </summary>
        private void ReadGraphics(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            GraphicsRecord record = new GraphicsRecord();

            record.Load(reader, utc);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles codes 400 and 500. Every exception, whether from construction, Load or Save, is
        /// swallowed, so this segment never fails Repair. Anything already written to the writer
        /// before the failure stays there.
        /// </summary>
        private void ReadEnd(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            PendingAction record = null;

            try
            {
                record = new PendingAction(
                     this.importer, string.Empty);

                record.Load(reader, utc, programVersion);
                record.Timestamp = 0;
                record.Save(writer);

                this.UpdateMaxVersion(record.FileVersion, ref maxVersion);
            }
            catch { }
        }

        /// <summary>
        /// Handles code 401. The file version is used both to construct the record and to load it;
        /// the program version parameter is ignored.
        /// </summary>
        private void ReadSymbolPointV3(long utc, ushort NotUsed, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            SavedMotionState record = new SavedMotionState(fileVersion);

            record.Load(reader, utc, fileVersion);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 402, using the file version for both the constructor and Load.
        /// </summary>
        private void ReadSymbolPointV4(long utc, ushort NotUsed, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            SymbolPointRecord record = new SymbolPointRecord(fileVersion);

            record.Load(reader, utc, fileVersion);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 403 with a ColorLineRecord created and loaded for the segment's file
        /// version.
        /// </summary>
        private void ReadSymbolLabelV4(long utc, ushort NotUsed, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            ColorLineRecord record = new ColorLineRecord(fileVersion);

            record.Load(reader, utc, fileVersion);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 411 with a record created and loaded for the file version.
        /// </summary>
        private void ReadModelLabel(long utc, ushort NotUsed, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            StraightTrackSegmentRecord record = new StraightTrackSegmentRecord(fileVersion);

            record.Load(reader, utc, fileVersion);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 412. The program version is received but only the file version is used.
        /// </summary>
        private void ReadModelPointV3(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            CurvedTrackSegmentRecord record = new CurvedTrackSegmentRecord(fileVersion);

            record.Load(reader, utc, fileVersion);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 413 with a ModelPointRecord, following the same file-version pattern.
        /// </summary>
        private void ReadModelPoint(long utc, ushort NotUsed, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            ModelPointRecord record = new ModelPointRecord(fileVersion);

            record.Load(reader, utc, fileVersion);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 414 by loading an ImageHandle for the file version and saving it back.
        /// </summary>
        private void ReadModelLine(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            ImageHandle record = new ImageHandle(fileVersion);

            record.Load(reader, utc, fileVersion);
            record.Timestamp = 0;
            record.Save(writer); 

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 415. The Track is constructed with the file version and a second argument
        /// of 0 before loading.
        /// </summary>
        private void ReadLineMultiVertex(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            Track record = new Track(fileVersion, 0);

            record.Load(reader, utc, fileVersion);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 416. The Marker is constructed with the file version and 0, mirroring the
        /// Track case.
        /// </summary>
        private void ReadPolygonMultiVertex(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            Marker record = new Marker(fileVersion, 0);

            record.Load(reader, utc, fileVersion);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 417 with the same file-version load and save sequence.
        /// </summary>
        private void ReadSymbolLine(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            SymbolLineRecord record = new SymbolLineRecord(fileVersion);

            record.Load(reader, utc, fileVersion);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 418. The record is written through Flush instead of Save.
        /// </summary>
        private void ReadSymbolPoint(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            SampleRecord record = new SampleRecord(fileVersion);

            record.Load(reader, utc, fileVersion);
            record.Timestamp = 0;
            record.Flush(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Handles code 419 with a Link created for the file version, following the shared
        /// file-version pattern.
        /// </summary>
        private void ReadSymbolMultiVertex(long utc, ushort programVersion, uint fileVersion, IPathStream reader, IPathStream writer, ref uint maxVersion)
        {
            Link record = new Link(fileVersion);

            record.Load(reader, utc, fileVersion);
            record.Timestamp = 0;
            record.Save(writer);

            this.UpdateMaxVersion(record.Version, ref maxVersion);
        }

        /// <summary>
        /// Keeps the larger of the two values. With maxVersion 3, a version of 5 raises it to 5,
        /// while a version of 2 leaves it at 3.
        /// </summary>
        private void UpdateMaxVersion(uint version, ref uint maxVersion)
        {
            if (version > maxVersion)
            {
                maxVersion = version;
            }
        }

        /// <summary>
        /// Maps a numeric column type code to a RangeUnit. Text, Memo and Binary (10–12) become
        /// Empty, Double (8) becomes Integer and DateTime (9) becomes DateTime. Every other code is
        /// cast straight across by number: code 3 becomes (RangeUnit)3.
        /// </summary>
        public static RangeUnit ToColumnType(short code)
        {
            switch ((ColumnTypeCode)code)
            {
                case DatabaseRepairer.ColumnTypeCode.Text:
                case DatabaseRepairer.ColumnTypeCode.Memo:
                case DatabaseRepairer.ColumnTypeCode.Binary:
                    return RangeUnit.Empty;
                case DatabaseRepairer.ColumnTypeCode.Double:
                    return RangeUnit.Integer;
                case DatabaseRepairer.ColumnTypeCode.DateTime:
                    return RangeUnit.DateTime;
                // Enum casts do not validate, so a code outside 0–12, such as 42, returns
                // (RangeUnit)42 without any error.
                default:
                    return (RangeUnit)code;
            }
        }


        // Vnořené typy
        public enum ColumnTypeCode : int
        {
            /// <summary>
            /// Type codes 0 through 12 that ToColumnType reads from a short. Only Text, Memo,
            /// Binary, Double and DateTime get an explicit mapping there.
            /// </summary>
            Empty = 0x0000,
            Bit = 0x0001,
            Byte = 0x0002,
            Short = 0x0003,
            Integer = 0x0004,
            Long = 0x0005,
            Currency = 0x0006,
            Single = 0x0007,
            Double = 0x0008,
            DateTime = 0x0009,
            Text = 0x000a,
            Memo = 0x000b,
            Binary = 0x000c,
        }
    }
}
