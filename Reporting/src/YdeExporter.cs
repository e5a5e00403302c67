/*
 * Writes survey measurements to text files in two layouts, reading each measurement through three
 * caller-supplied delegates: one for the record count, one for a record's type and flags, and one
 * for its full details. YdeWriter walks the records from the last index to the first and keeps
 * only PointRecordType records that have no object code. It groups them into StationGroup blocks
 * by point name, then writes each block's header followed by its forward and reverse SurveyRecord
 * lines. YdeExporter walks the same records in the same order and writes fixed-width ten-character
 * columns directly, adding a header row whenever the hole name changes. ResourceDecryptor reads a
 * byte stream with a short header and, when a flag bit is set, DES-decrypts the rest into a shared
 * buffer under a lock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace Reporting
{

    /// <summary>
    /// Export stores the three delegates in fields and writePolylinesToTextFile reads them from
    /// there, so Export is the only entry point. Each call replaces the delegates stored by the
    /// previous call.
    /// </summary>
    public sealed class YdeWriter
    {
        /// <summary>
        /// Tested against nFlags in writePolylinesToTextFile; either bit marks a record hidden. For
        /// example, nFlags 0x44 has both bits set and 0x01 has neither, but a record can still be
        /// hidden through its method string.
        /// </summary>
        private const int FlagMaskLow = 4;
        private const int FlagMaskHigh = 0x40;
        private const int PointRecordType = 306;

        private string fileName;
        private MeasurementCountGetter countGetter;
        private MeasurementStateGetter stateGetter;
        private MeasurementDetailsGetter detailsGetter;

        /// <summary>
        /// One output block per consecutive run of kept records that share a point name. Order
        /// tells apart later runs of a name that was already seen.
        /// </summary>
        internal sealed class StationGroup
        {
            public string Label;
            public double Distance;
            /// <summary>
            /// Positions in recordList, filled in the second pass in ascending record order.
            /// </summary>
            public System.Collections.Generic.List<int> forwardIndices;
            public System.Collections.Generic.List<int> reverseIndices;
            /// <summary>
            /// 0 for the first run of a label, otherwise one more than the highest Order already
            /// used for that label.
            /// </summary>
            public int Order;

            public StationGroup(string label, double distance, int order)
            {
                Label = label;
                Distance = distance;
                Order = order;
                forwardIndices = new System.Collections.Generic.List<int>();
                reverseIndices = new System.Collections.Generic.List<int>();
            }
            public string ToLine()
            {
                return Label + EmbeddedStrings.GetString(15) + Distance.ToString(EmbeddedStrings.GetString(4));
            }
        }

        /// <summary>
        /// One kept measurement. Name ties it to a StationGroup Label and Order ties it to that
        /// group's Order; both must match for the record to be written.
        /// </summary>
        internal sealed class SurveyRecord
        {
            public string FromName;
            public string Name;
            public double Length;
            public double Offset;
            public double X;
            public double Y;
            public string Note;
            public bool IsHidden;
            public int Order;

            public SurveyRecord(string fromName, string name, double length, double offset, double x, double y, string note,  bool isHidden, int order)
            {
                FromName = fromName;
                Name = name;
                Length = length;
                Offset = offset;
                X = x;
                Y = y;
                Note = note;
                IsHidden = isHidden;
                Order = order;
            }
            /// <summary>
            /// Length and Offset share one format string while X and Y share another. The note and
            /// its prefix are appended only when Note is non-empty.
            /// </summary>
            public string ToText()
            {
                return FromName + EmbeddedStrings.GetString(15) +
                    Length.ToString(EmbeddedStrings.GetString(4)) +
                    EmbeddedStrings.GetString(15) +
                    Offset.ToString(EmbeddedStrings.GetString(4)) +
                    EmbeddedStrings.GetString(15) +
                    X.ToString(EmbeddedStrings.GetString(18)) +
                    EmbeddedStrings.GetString(15) +
                    Y.ToString(EmbeddedStrings.GetString(18)) +
                    (!string.IsNullOrEmpty(Note) ? (EmbeddedStrings.GetString(2186)) + Note : "");
            }
        }

        /// <summary>
        /// Only stores the path; the file is not opened until Export runs.
        /// </summary>
        public YdeWriter(string aFileName)
        {
            fileName = aFileName;
        }

        /// <summary>
        /// The StreamWriter is created before writePolylinesToTextFile checks the delegates, so the
        /// file is created or overwritten even when a delegate is null and the method returns
        /// false. Exceptions become a message box and a false result.
        /// </summary>
        public bool Export(MeasurementCountGetter measurementCount, MeasurementStateGetter measurementState, MeasurementDetailsGetter measurementDetails)
        {
            countGetter = measurementCount;
            stateGetter = measurementState;
            detailsGetter = measurementDetails;

            // Restored in the finally block, so the wait cursor goes away on success and on
            // failure.
            System.Windows.Forms.Cursor originalCursor = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            bool result = true;
            System.IO.StreamWriter sw = null;
            try
            {
                sw = new System.IO.StreamWriter(fileName);
                result = writePolylinesToTextFile(sw);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                result = false;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = originalCursor;
                // Closing flushes the buffered text; without it the end of the output could be
                // lost.
                if (sw != null) sw.Close();
            }
            return result;
        }

        /// <summary>
        /// Runs two passes. The first collects groups and records from the delegates, and the
        /// second assigns each record to its group. It then writes every group and a closing line,
        /// and returns true only when all three delegates are set.
        /// </summary>
        private bool writePolylinesToTextFile(System.IO.StreamWriter a)
        {
            bool written = false;
            if ((countGetter != null))
            {
                if ((stateGetter != null) && (detailsGetter != null))
                {
                    System.Collections.Generic.List<StationGroup> polyLineList = new System.Collections.Generic.List<StationGroup>(0);
                    System.Collections.Generic.List<SurveyRecord> recordList = new System.Collections.Generic.List<SurveyRecord>(0);

                    int npath;
                    int i = 0;
                    int nType, nFlags;
                    uint nStatus;
                    uint nCode;
                    string sobjectCode, sMethod, pointName, sFileCategory, sRemark;
                    double UTM_N, UTM_E, dMeasuredDepth, UTM_EW, UTM_NS, UTM_TV, sanityCheckedUTM_TV;
                    bool hasObjectCode, isGood;
                    DateTime dwhen;
                    Point3D startPoint;
                    Point3D endPoint;

                    int nRemarks;
                    // Name of the group opened most recently. A new group starts only when a kept
                    // record's name differs from it.
                    string polylineCode = "";
                    countGetter.Invoke(out npath);
                    // Walks indices from highest to lowest. With a count of zero or less, nothing
                    // is collected and only the final closing line is written.
                    for (int pntInd = npath - 1; pntInd >= 0; pntInd--)
                    {
                        stateGetter.Invoke(pntInd, out nType, out nFlags);


                        if (nType == PointRecordType)
                        {

                            // Fills the values used below: UTM_NS becomes the group distance, and
                            // dMeasuredDepth, UTM_EW, UTM_N, UTM_E and sMethod become the record's
                            // length, offset, X, Y and note.
                            detailsGetter.Invoke(pntInd, true, out nStatus, out nCode, out sobjectCode, out sMethod, out pointName, out sFileCategory, out UTM_N, out UTM_E, out dMeasuredDepth, out UTM_EW, out UTM_NS, out UTM_TV, out isGood, out hasObjectCode, out dwhen, out startPoint, out endPoint, out sRemark, out sanityCheckedUTM_TV, out sanityCheckedUTM_TV, out sanityCheckedUTM_TV, out sanityCheckedUTM_TV, out nRemarks);

                            // Records that have an object code are dropped. Because polylineCode
                            // is left alone, they do not split the current run.
                            if (hasObjectCode == false)
                            {
                                if (pointName != polylineCode)
                                {
                                    // For names A, A, B, A in walk order, this produces groups A
                                    // with Order 0, B with Order 0, and A with Order 1.
                                    if (System.Linq.Enumerable.Count<StationGroup>(System.Linq.Enumerable.Where<StationGroup>(polyLineList, group => group.Label == pointName)) > 0)
                                    {
                                        // Takes the group with the highest Order among those with
                                        // this label and adds one.
                                        i = System.Linq.Enumerable.FirstOrDefault<StationGroup>(System.Linq.Enumerable.OrderByDescending<StationGroup, int>(System.Linq.Enumerable.Where<StationGroup>(polyLineList, group => group.Label == pointName), GetOrder)).Order + 1;
                                    }
                                    else
                                    {
                                        // When the name matches polylineCode, this block is
                                        // skipped and i keeps the current group's Order, so the
                                        // record joins that group.
                                        i = 0;
                                    }
                                    polyLineList.Add(new StationGroup(pointName, UTM_NS, i));
                                    polylineCode = pointName;
                                }

                                // A record is hidden when either flag bit is set or its method
                                // equals a fixed embedded string. Hidden records go to the forward
                                // list.
                                bool dipFlag = ((nFlags & FlagMaskHigh) == FlagMaskHigh) || ((nFlags & FlagMaskLow) == FlagMaskLow) || (sMethod == EmbeddedStrings.GetString(2113));
                                recordList.Add(new SurveyRecord(sobjectCode, pointName, dMeasuredDepth, UTM_EW, UTM_N, UTM_E, sMethod, dipFlag, i));
                            }
                        }
                    }

                    bool sameName;
                    // Each group scans the whole record list and takes the records whose Name and
                    // Order both match. The work grows with groups times records.
                    foreach (StationGroup group in polyLineList)
                    {
                        for (int ix = 0; ix < recordList.Count; ix++)
                        {
                            if (recordList[ix].Name == group.Label)
                            {
                                if (recordList[ix].Order == group.Order)
                                {
                                    sameName = group.Label == recordList[ix].FromName;

                                    // A record goes forward when it is hidden or its FromName
                                    // equals the group label; any other record goes to the reverse
                                    // list.
                                    if ((recordList[ix].Name == group.Label && recordList[ix].IsHidden) || (sameName))
                                    {
                                        group.forwardIndices.Add(ix);
                                    }
                                    else
                                    {
                                        group.reverseIndices.Add(ix);
                                    }
                                }
                            }
                        }
                    }

                    // Each group is written as its header line, its forward records, a separator
                    // line, its reverse records, and a closing line. One final line follows all
                    // groups.
                    foreach (StationGroup group in polyLineList)
                    {
                        a.WriteLine(group.ToLine());
                        foreach (int forwardIndex in group.forwardIndices)
                        {
                            a.WriteLine(recordList[forwardIndex].ToText());
                        }
                        a.WriteLine(EmbeddedStrings.GetString(2173));
                        foreach (int reverseIndex in group.reverseIndices)
                        {
                            a.WriteLine(recordList[reverseIndex].ToText());
                        }
                        a.WriteLine(EmbeddedStrings.GetString(2178));
                    }
                    a.WriteLine(EmbeddedStrings.GetString(2181));

                    written = true;
                }
            }
            return written;
        }
        /// <summary>
        /// Key selector for the OrderByDescending call that finds a label's highest Order.
        /// </summary>
        private static int GetOrder(StationGroup a)
        {
            return a.Order;
        }
    }
    /// <summary>
    /// The static MemoryStream buffer is reused across calls. Decrypt holds syncRoot for the whole
    /// decode so that concurrent calls do not overwrite each other's data in it.
    /// </summary>
    internal sealed class ResourceDecryptor
    {
        static ResourceDecryptor()
        {
            buffer = null;
            outputBuffer = null;
            bufferLimit = int.MaxValue;
            lowerLimit = int.MinValue;

            buffer = new System.IO.MemoryStream(0);
            outputBuffer = new System.IO.MemoryStream(0);
            syncRoot = new object();
        }

        private static readonly object syncRoot;
        private static readonly int bufferLimit;
        private static readonly int lowerLimit;
        private static readonly System.IO.MemoryStream buffer;
        private static readonly System.IO.MemoryStream outputBuffer;
        private static readonly byte reservedByte;

        /// <summary>
        /// Returns the simple name, which is the text of FullName before the first comma, or the
        /// whole FullName if there is no comma.
        /// </summary>
        private static string GetAssemblyName(System.Reflection.Assembly assembly)
        {
            string name = assembly.FullName;
            int index = name.IndexOf(',');
            if (index >= 0)
            {
                name = name.Substring(0, index);
            }
            return name;
        }
        /// <summary>
        /// Reads the 16 hex digits after the token key in the assembly's full name; 15 is the
        /// length of that key text. It returns null when the key is absent, when its value starts
        /// with n or N, or when parsing fails. GetBytes gives machine byte order, and on
        /// little-endian machines the reverse restores text order: "0123456789abcdef" yields bytes
        /// 01 23 45 67 89 ab cd ef.
        /// </summary>
        private static byte[] GetPublicKeyToken(System.Reflection.Assembly assembly)
        {
            try
            {
                string fullName = assembly.FullName;
                int index = fullName.IndexOf(@"PublicKeyToken=");
                if (index < 0)
                {
                    index = fullName.IndexOf(@"publickeytoken=");
                }
                if (index < 0)
                {
                    return null;
                }
                index += 15;
                if ((fullName[index] == 'n') || (fullName[index] == 'N'))
                {
                    return null;
                }
                string tokenText = fullName.Substring(index, 16);
                long tokenValue = long.Parse(tokenText, global::System.Globalization.NumberStyles.HexNumber);
                byte[] tokenBytes = System.BitConverter.GetBytes(tokenValue);
                System.Array.Reverse(tokenBytes);
                return tokenBytes;
            }
            catch
            {
            }
#pragma warning disable 0162
            return null;
#pragma warning restore 0162
        }
        /// <summary>
        /// The lock covers DecryptCore entirely, because DecryptCore resets and refills the shared
        /// buffer.
        /// </summary>
        internal static byte[] Decrypt(System.IO.Stream input)
        {
            byte[] result;
            lock (syncRoot) result = DecryptCore(97L, input);
            return result;
        }
        internal static byte[] DecryptWithLength(long length, System.IO.Stream input)
        {
            return Decrypt(input);
        }
        /// <summary>
        /// The first byte is inverted to form flags and the next two bytes are skipped. When bit 1
        /// of flags is set, the rest is DES-decrypted; otherwise the remaining bytes are returned
        /// unchanged. For example, first byte 0xFD gives 0xFF02, so it decrypts, while 0xFF gives
        /// 0xFF00 and it does not. At end of stream, ReadByte returns -1, which gives flags 0, so
        /// no decryption happens.
        /// </summary>
        internal static byte[] DecryptCore(long length, System.IO.Stream input)
        {
            System.IO.Stream source = input;
            System.IO.MemoryStream result = null;
            ushort flags = (ushort)input.ReadByte();
            flags = (ushort)~flags;
            for (int n = 1; n < 3; n += 1)
            {
                int tmp = input.ReadByte();
            }
            if ((flags & (1 << 1)) != 0)
            {
                System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();
                byte[] lIV = new byte[2 * 4];
                // The header continues with an 8-byte IV and then an 8-byte key, read in that
                // order.
                int ivRead = input.Read(lIV, 0, 2 * 4);
                des.IV = lIV;
                byte[] lKey = new byte[2 * 4];
                int keyRead = input.Read(lKey, 0, 2 * 4);
                // Becomes nonzero at the first nonzero key byte. If every byte read is zero, the
                // key comes from the executing assembly's public key token instead.
                byte keyMarker = 0;
                foreach (byte keyByte in lKey)
                {
                    if (keyByte != 0)
                    {
                        keyMarker = 0x40;
                        break;
                    }
                }
                if (keyMarker == 0)
                {
                    lKey = GetPublicKeyToken(System.Reflection.Assembly.GetExecutingAssembly());
                }
                des.Key = lKey;
                if (buffer == null)
                {
                    if (bufferLimit == int.MaxValue)
                        buffer.Capacity = (int)input.Length;
                    else
                        buffer.Capacity = bufferLimit;
                }
                // Clears whatever the previous call left in the shared buffer before writing new
                // output.
                buffer.Position = 0;
                buffer.SetLength(0);
                int outputBlockSize, lastRead;
                {
                    System.Security.Cryptography.ICryptoTransform decryptor = des.CreateDecryptor();
#pragma warning disable 0168
                    int inLen = decryptor.InputBlockSize;
#pragma warning restore 0168
                    outputBlockSize = decryptor.OutputBlockSize;
                    {
                        byte[] outbuff = new byte[decryptor.OutputBlockSize];
                        {
                            byte[] frag = new byte[decryptor.InputBlockSize];
                            {
                                int left = (int)input.Position;
                                {
                                    int justRead;
                                    // Decrypts whole blocks while more than one block remains,
                                    // leaving the last block for TransformFinalBlock. With
                                    // position 20, length 44 and block size 8, blocks at 20 and 28
                                    // go through this loop and the block at 36 is handled as the
                                    // final one.
                                    for (; left + inLen < input.Length; left += inLen)
                                    {
                                        int blockRead = input.Read(frag, 0, inLen);
                                        justRead = decryptor.TransformBlock(frag, 0, inLen, outbuff, 0);
                                        buffer.Write(outbuff, 0, justRead);
                                    }
                                    // The loop guarantees the remaining tail is at most one block,
                                    // so it fits in frag.
                                    lastRead = input.Read(frag, 0, (int)(input.Length - left));
                                    {
                                        byte[] TempB = decryptor.TransformFinalBlock(frag, 0, (int)(input.Length - left));
                                        buffer.Write(TempB, 0, TempB.Length);
                                        source = buffer;
                                        source.Position = 0;
                                        result = buffer;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (result != null)
            {
                // ToArray returns a new array, so the caller's bytes do not change when the next
                // call reuses the buffer.
                return result.ToArray();
            }
            int remainingRead;
            {
                // Unencrypted path: returns every byte after the three header bytes already read.
                byte[] bytes = new byte[input.Length - input.Position];
                remainingRead = input.Read(bytes, 0, bytes.Length);
                return bytes;
            }
        }
    }
    /// <summary>
    /// Writes one fixed-width row per kept measurement. Numbers are formatted through
    /// AngleFormatter using the export format, angle unit and decimal format given to the
    /// constructor.
    /// </summary>
    public sealed class YdeExporter
    {
        public const string FileExtension = ".yde";
        /// <summary>
        /// Lists the same description three times, with lower-case, capitalised and upper-case
        /// extensions.
        /// </summary>
        public const string FileFilter = "NetCadYDE file (*.yde)|*.yde|NetCadYDE file (*.yde)|*.Yde|NetCadYDE file (*.yde)|*.YDE";
        /// <summary>
        /// Fills the three zero columns of each hole header row.
        /// </summary>
        private const double ZeroValue = 0.0;
        private string fileName; 
        private MeasurementCountGetter countGetter;
        private MeasurementStateGetter stateGetter;
        private MeasurementDetailsGetter detailsGetter;
        private ExportFormat exportFormat;
        private AngleUnit angleUnit;
        private DecimalFormat decimalFormat;
        public YdeExporter(string aFileName, ExportFormat aFormat, AngleUnit aUnit, DecimalFormat aDecimalFormat)
        {
            exportFormat = aFormat;
            angleUnit = aUnit;
            decimalFormat = aDecimalFormat;
            fileName = aFileName;
            countGetter = null;
            stateGetter = null;
            detailsGetter = null;
        }
        /// <summary>
        /// Returns true when the file was written, and false otherwise. Errors are shown in a message box
        /// and not rethrown.
        /// </summary>
        public bool Export(MeasurementCountGetter measurementCount, MeasurementStateGetter measurementState, MeasurementDetailsGetter measurementDetails)
        {
            // Stays false when any delegate is null; in that case no file is created, unlike
            // YdeWriter.
            bool result = false;
            countGetter = measurementCount;
            stateGetter = measurementState;
            detailsGetter = measurementDetails;
            if ((countGetter != null))
            {
                if ((stateGetter != null) && (detailsGetter != null))
                {
                    System.Windows.Forms.Cursor originalCursor = System.Windows.Forms.Cursor.Current;
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    System.IO.StreamWriter sw = null;
                    try
                    {
                        sw = new System.IO.StreamWriter(fileName);
                        string pointName, sMethod, holeName, sDescription, sUTM_N;
                        double dNorthing, dEasting, dElevation, dDepth, dHeight, dAzim,
                            dX, dY, dZ, dM;
                        System.DateTime dwhen;
                        int nRemarks;
                        bool hasObjectCode, isSkipped;
                        Point3D startPoint;
                        Point3D endPoint;
                        uint nStatus;
                        uint nFlags;
                        int nType;
                        int nn;
                        // Reused for each record and cleared with Length = 0, so each write holds
                        // only the current record's rows.
                        System.Text.StringBuilder stormy = new System.Text.StringBuilder(0);

                        int count;
                        {
                            countGetter.Invoke(out count);
                            string lastHoleID = "";

                            // Walks from the last index to the first, in the same order as
                            // YdeWriter.
                            for (int i = count - 1; i >= 0; i -= 1)
                            {
                                stateGetter.Invoke(i, out nType, out nn);
                                // Defaults keep every local assigned on the branch where the
                                // details delegate is not called.
                                hasObjectCode = false;
                                dNorthing = 0;
                                dEasting = 0;
                                dElevation = 0;
                                dDepth = 0;
                                dHeight = 0;
                                dAzim = 0;
                                holeName = "";
                                sMethod = "";
                                pointName = "";
                                dwhen = System.DateTime.Now;
                                nStatus = 0;
                                nFlags = 0;
                                int recordType = nType;
                                if (recordType == 306)
                                {
                                    // The third string slot fills pointName and the fifth fills
                                    // holeName; these are the slots YdeWriter reads as FromName
                                    // and as the group label.
                                    detailsGetter.Invoke(i, true, out nStatus, out nFlags, out pointName, out sMethod, out holeName, out sDescription, out dNorthing, out dEasting, out dElevation, out dDepth, out dHeight, out dAzim, out isSkipped, out hasObjectCode, out dwhen, out startPoint, out endPoint, out sUTM_N, out dX, out dY, out dZ, out dM, out nRemarks);
                                }
                                else
                                {
                                    isSkipped = true;
                                }

                                // Skipped records and records with an object code write nothing
                                // and leave lastHoleID unchanged.
                                if (!isSkipped && !hasObjectCode)
                                {
                                    stormy.Length = 0;

                                    //export the hole name
                                    if (holeName != lastHoleID)
                                    {
                                        // Header row: the hole name, three zero columns and the
                                        // height formatted to 3 places. Each column is left-padded
                                        // to 10, so "H1" becomes eight spaces then H1. PadLeft
                                        // never truncates, so a longer value widens the row.
                                        lastHoleID = holeName;
                                        stormy.Append(holeName.PadLeft(10)).Append(ZeroValue.ToString(EmbeddedStrings.GetString(18)).PadLeft(10)).Append(ZeroValue.ToString(EmbeddedStrings.GetString(18)).PadLeft(10)).Append(ZeroValue.ToString(EmbeddedStrings.GetString(4)).PadLeft(10)).Append(AngleFormatter.FormatNumber(dHeight, exportFormat, 3, false).PadLeft(10) + LineBreaks.NewLine);
                                    }
                                    // Point row: the name, then northing and easting formatted as
                                    // coordinates with 4 places, then elevation and depth with 3
                                    // places, each left-padded to 10 characters.
                                    stormy.Append(pointName.PadLeft(10) + AngleFormatter.FormatCoordinate(dNorthing, angleUnit, decimalFormat, 4, true, false).PadLeft(10) + AngleFormatter.FormatCoordinate(dEasting, angleUnit, decimalFormat, 4, true, false).PadLeft(10) + AngleFormatter.FormatNumber(dElevation, exportFormat, 3, false).PadLeft(10) + AngleFormatter.FormatNumber(dDepth, exportFormat, 3, false).PadLeft(10) + LineBreaks.NewLine);
                                    sw.Write(stormy);
                                }
                            }
                        }
                        // Set only after every record is written. An exception leaves it false,
                        // and any rows already written stay in the file once it is closed.
                        result = true;
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message);
                    }
                    finally
                    {
                        if (sw != null) sw.Close();
                        System.Windows.Forms.Cursor.Current = originalCursor;
                    }
                }
            }
            return result;
        }
    }
}
