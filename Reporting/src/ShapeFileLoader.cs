/*
 * Reads a shape file record by record and forwards its geometry to three caller-supplied
 * callbacks. ReadShapes stores the callbacks, opens a ShapeFileReader on the path given to the
 * constructor, and switches on each record's ShapeType to cast it to the matching record class.
 * Point records go to the point callback one point at a time. Line and polygon records go to the
 * 2D or 3D polyline callback, one call per part, with coordinates split into parallel ArrayLists.
 * A wait cursor is shown while reading and restored afterwards.
 */
using System.IO;
using System.Collections;
using System.Windows.Forms;
namespace Reporting
{
 public sealed class ShapeFileLoader
    {
        /// <summary>
        /// Checked with File.Exists on each ReadShapes call; the constructor opens nothing.
        /// </summary>
        private string fileName;
        /// <summary>
        /// The three handler fields are replaced at the start of each ReadShapes call and are used
        /// only inside that call.
        /// </summary>
        private PointWriteCallback pointHandler;
        private PolylineCallback polylineHandler;
        private Polyline3DCallback polyline3DHandler;

        public ShapeFileLoader(string path)
        {
            fileName = path;
            pointHandler = null;
            polylineHandler = null;
            polyline3DHandler = null;
        }

        /// <summary>
        /// Does nothing, without error, when the file does not exist or any of the three callbacks
        /// is null, so all three must be given even if the file holds only one kind of shape.
        /// </summary>
        public void ReadShapes(PointWriteCallback pointCallback, PolylineCallback polylineCallback, Polyline3DCallback polyline3DCallback)
        {
            pointHandler = pointCallback;
            polylineHandler = polylineCallback;
            polyline3DHandler = polyline3DCallback;

            if (File.Exists(fileName))
            {
                if (pointHandler != null && polylineHandler != null && polyline3DHandler != null)
                {
                    // The current cursor is saved so the finally block can put it back whether
                    // reading completes or throws.
                    Cursor previousCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    // Any exception, including a bad header or a failed cast below, reaches the caller;
                    // handlers may already have received part of the file when reading stops.
                    try
                    {
                        ShapeFileReader reader = new ShapeFileReader(fileName);

                        foreach (IShapeRecord record in reader)
                        {
                            ObservationKind kind = record.ShapeType;

                            switch (kind)
                            {
                                case ObservationKind.Value1:
                                    {
                                        SingleKeyRecord pointRecord = record as SingleKeyRecord;

                                        // The three string arguments are passed empty and the
                                        // slots after X and Y as zero; only X and Y come from the
                                        // record.
                                        pointHandler("", "", "", pointRecord.Point.X, pointRecord.Point.Y, 0.0f, 0.0f, 0.0f, 0.0f);
                                    }
                                    break;
                                case ObservationKind.Value8:
                                    {
                                        WrappedKeyRecord multiPointRecord = record as WrappedKeyRecord;

                                        // One point-callback call per point, so a record with
                                        // three points yields three calls, each with the same
                                        // empty strings and zeroed trailing arguments.
                                        for (int i = 0; i < multiPointRecord.PointCount; i++)
                                        {
                                            pointHandler("", "", "", multiPointRecord.Points[i].X, multiPointRecord.Points[i].Y, 0.0f, 0.0f, 0.0f, 0.0f);
                                        }
                                    }
                                    break;
                                case ObservationKind.Value11:
                                    {
                                        RecordKeyBlob point3DRecord = record as RecordKeyBlob;

                                        // Same call shape as a single 2D point, but Z is passed in
                                        // the sixth argument instead of zero.
                                        pointHandler("", "", "", point3DRecord.Point.X, point3DRecord.Point.Y, point3DRecord.Point.Z, 0.0d, 0.0d, 0.0d);
                                    }
                                    break;
                                case ObservationKind.Value5:
                                    {
                                        MultiKeyRecord polygonRecord = record as MultiKeyRecord;
                                        // Only this branch checks the cast result; in the other
                                        // branches a record whose type does not match its declared
                                        // kind throws and ends the whole read.
                                        if (polygonRecord != null)
                                        {
                                            // Each part becomes its own callback call with fresh
                                            // lists, so a record with two parts of five points
                                            // each produces two calls of five X values and five Y
                                            // values.
                                            foreach (PointXY[] part in polygonRecord.Parts)
                                            {
                                                // X and Y go into parallel ArrayLists of boxed
                                                // doubles; index i in both lists is the same point.
                                                ArrayList xs = new ArrayList();
                                                ArrayList ys = new ArrayList();
                                                foreach (PointXY point in part)
                                                {
                                                    int xIndex = xs.Add(point.X);
                                                    int yIndex = ys.Add(point.Y);
                                                }
                                                // The last argument is true here and for the 3D
                                                // polygon branch, and false for both line branches.
                                                polylineHandler(xs, ys, true);
                                            }
                                        }
                                    }
                                    break;
                                case ObservationKind.Value3:
                                    {
                                        KeyRecordBase lineRecord = record as KeyRecordBase;

                                        // Same per-part splitting as the polygon branch, with
                                        // false as the last argument.
                                        foreach (PointXY[] part in lineRecord.Parts)
                                        {
                                            ArrayList xs = new ArrayList();
                                            ArrayList ys = new ArrayList();
                                            foreach (PointXY point in part)
                                            {
                                                int xIndex = xs.Add(point.X);
                                                int yIndex = ys.Add(point.Y);
                                            }
                                            polylineHandler(xs, ys, false);
                                        }
                                    }
                                    break;
                                case ObservationKind.Value13:
                                    {
                                        RecordKeyList line3DRecord = record as RecordKeyList;

                                        // Z values go into a third parallel list, so for every
                                        // part xs, ys and zs have equal counts.
                                        foreach (PointXYZ[] part in line3DRecord.Parts)
                                        {
                                            ArrayList xs = new ArrayList();
                                            ArrayList ys = new ArrayList();
                                            ArrayList zs = new ArrayList();
                                            foreach (PointXYZ point in part)
                                            {
                                                int xIndex = xs.Add(point.X);
                                                int yIndex = ys.Add(point.Y);
                                                int zIndex = zs.Add(point.Z);
                                            }
                                            polyline3DHandler(xs, ys, zs, false);
                                        }
                                    }
                                    break;
                                case ObservationKind.Value15:
                                    {
                                        MultiRecordKey polygon3DRecord = record as MultiRecordKey;

                                        // Same per-part splitting as the 3D line branch, but the
                                        // 3D callback gets true as its last argument, matching the
                                        // 2D polygon branch.
                                        foreach (PointXYZ[] part in polygon3DRecord.Parts)
                                        {
                                            ArrayList xs = new ArrayList();
                                            ArrayList ys = new ArrayList();
                                            ArrayList zs = new ArrayList();
                                            foreach (PointXYZ point in part)
                                            {
                                                int xIndex = xs.Add(point.X);
                                                int yIndex = ys.Add(point.Y);
                                                int zIndex = zs.Add(point.Z);
                                            }
                                            polyline3DHandler(xs, ys, zs, true);
                                        }
                                    }
                                    break;
                                // These four kinds are matched only to be skipped, and any kind
                                // not named in the switch also passes through with no callback.
                                case ObservationKind.Value2:
                                    break;
                                case ObservationKind.Value4:
                                    break;
                                case ObservationKind.Value12:
                                    break;
                                case ObservationKind.Value14:
                                    break;
                            }
                        }

                        // Reached only after every record has been enumerated.
                        reader.Close();
                    }
                    finally
                    {
                        Cursor.Current = previousCursor;
                    }
                }
            }
        }
    }
}
