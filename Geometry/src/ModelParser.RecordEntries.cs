/*
 * Parses two kinds of records from the token stream, each as a loop over group-code/value pairs
 * that ends at the first code-0 token and leaves that token current for the caller. ReadRecord
 * collects counts, flags, an extrusion vector and extended data, and hands the vertex block to
 * ReadEntries. ReadEntries reads that block by position rather than by group code and flattens
 * each vertex to 2D. ReadMetadata builds an Alias from a list of segments, each started by a code
 * 10 and added by a code 20. Both record readers merge extended-data groups by application name
 * and throw on stray codes 1000–1071.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Geometry
{
    internal sealed partial class ModelParser
    {
        /// <summary>
        /// Reads one record into a new Variable and records its name in variableNames. Every case
        /// except 11 (when vertices are read) and 1001 calls ReadToken itself, so each pair is
        /// consumed exactly once before the next switch.
        /// </summary>
        Variable ReadRecord()
        {
            string localName = null;
            // Default of 1.0 is kept as the Scale when no code 40 appears.
            var localElevation = 1.0;
            var localFlag = ElementKind.Default; // flag
            var statusFlag = RecordFlags.None;
            int numVertices = 0;
            int numFaces = 0; // nr faces
            // Filled only by ReadEntries; stays 0.0 when no vertex block is read.
            double cLocalThicknessDefault = 0.0;
            Vector3 localExtrusion = Vector3.UnitZ;
            List<Face> localVertices = new List<Face>();
            // Create XRecord dictionary
            Dictionary<string, NodeGroup> extendedData = new Dictionary<string, NodeGroup>();
            // Primes the loop with the first token after the record's start marker.
            currentToken = ReadToken();
            while (currentToken.Code != 0)
            {
                switch (currentToken.Code)
                {
                    case 2:
                        localName = currentToken.Value;
                        currentToken = ReadToken();
                        break;
                    case 40:
                        localElevation = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    // Coordinates under 10/20/30 are read and discarded.
                    case 10:
                    case 20:
                    case 30:
                        currentToken = ReadToken();
                        break;
                    case 11:
                        // ReadEntries consumes the vertex block itself, starting at this 11 token,
                        // and returns with the token after it current. With no vertices to read,
                        // the 11 token is skipped here.
                        // numVertices, numFaces and localExtrusion are taken as already read, so
                        // codes 72, 73 and 210..230 must come before 11 in the stream.
                        localVertices = ReadEntries(numVertices, numFaces, localExtrusion, out cLocalThicknessDefault);
                        // For example, with numVertices = 2, ReadEntries reads from the 11 token
                        // onward and returns with the token after the block current, so no extra
                        // read is needed here.
                        if (numVertices <= 0)
                            currentToken = ReadToken();
                        break;
                    case 70:
                        // The integer is cast straight to ElementKind with no range check, so
                        // undefined values pass through as-is.
                        localFlag = (ElementKind)(int.Parse(currentToken.Value));
                        currentToken = ReadToken();
                        break;
                    case 71:
                        statusFlag = (RecordFlags)(int.Parse(currentToken.Value));
                        currentToken = ReadToken();
                        break;
                    case 72:
                        numVertices = int.Parse(currentToken.Value);
                        currentToken = ReadToken();
                        break;
                    case 73:
                        numFaces = int.Parse(currentToken.Value);
                        currentToken = ReadToken();
                        break;
                    case 210:
                        localExtrusion.X = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 220:
                        localExtrusion.Y = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 230:
                        localExtrusion.Z = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 38:
                        currentToken = ReadToken(); // local elevation
                        break;
                    case 42:
                        currentToken = ReadToken();
                        break;
                    case 43:
                        currentToken = ReadToken();
                        break;
                    // There is no ReadToken in this case, so the loop depends on ReadExtendedData
                    // to move currentToken past the group. A second group with the same
                    // application name has its items appended to the first group rather than
                    // replacing it.
                    case 1001:
                        var tempXrecord = ReadExtendedData(currentToken.Value);
                        if (extendedData.ContainsKey(tempXrecord.Application.Name))
                            extendedData[tempXrecord.Application.Name].Items.AddRange(tempXrecord.Items);
                        else
                            extendedData.Add(tempXrecord.Application.Name, tempXrecord);
                        break;
                    default:
                        // Extended-data codes are only accepted inside a 1001 group; meeting one
                        // here aborts the parse.
                        if ((currentToken.Code >= 1000) && (currentToken.Code <= 1071))
                            throw new ModelParseException(currentToken.Code, currentToken.Value, TextResources.GetText(3456));
                        currentToken = ReadToken();
                        break;
                }
            }


            // Each bit is tested on its own, so any combination of Closed, HasHoles and
            // ExternalReference may be set.
            var closed = false;
            var includesHoles = false;
            var externalReferenced = false;
            if ((statusFlag & RecordFlags.Closed) == RecordFlags.Closed)
                closed = true;
            if ((statusFlag & RecordFlags.HasHoles) == RecordFlags.HasHoles)
                includesHoles = true;
            if ((statusFlag & RecordFlags.ExternalReference) == RecordFlags.ExternalReference)
                externalReferenced = true;

            Variable result = new Variable();
            result.IsClosed = closed;
            result.HasHoles = includesHoles;
            result.IsExternalReference = externalReferenced;
            // Elevation is the Z of the last vertex ReadEntries processed, while Scale is the
            // code-40 value.
            result.Elevation = cLocalThicknessDefault;
            result.Scale = localElevation;
            result.Kind = localFlag;
            result.Normal = localExtrusion;
            result.Vertices = localVertices;
            result.ExtendedData = extendedData;

            // variableNames is keyed by the Variable instance, so each new result adds its own
            // entry. The name is null when no code 2 was read.
            variableNames.Add(result, localName);

            return result;
        }



        /// <summary>
        /// Reads numVertices fixed-layout entries, starting at the current token (the 11 token's
        /// own value is the first number). Each vertex takes nine doubles: a point, then two more
        /// triples stored as lineColor and fillColor. For each of numFaces faces it then reads a
        /// count, that many doubles, a second count, and that many further doubles, which are
        /// discarded. Example: numVertices = 1, numFaces = 1, edge count 2, second count 0 consumes
        /// 9 + 1 + 2 + 1 = 13 tokens.
        /// </summary>
        List<Face> ReadEntries(int numVertices, int numFaces, Vector3 localExtrusion, out double cLocalThicknessDefault)
        {
            // The out value must be assigned on every path, including numVertices = 0.
            cLocalThicknessDefault = 0.0;
            var vertices = new List<Face>();
            // Arbitrary axis 
            var rotationMatrix = Geometry2.ArbitraryAxis(localExtrusion).Transpose();

            for (var i = 0; i < numVertices; i++)
            {
                var P = default(Vector3);
                // Group codes are not checked here, so a stream with a different layout is misread
                // or throws from Parse rather than being skipped.
                P.X = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                currentToken = ReadToken();
                P.Y = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                currentToken = ReadToken();
                P.Z = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                currentToken = ReadToken();

                var lineColor = default(Vector3);
                lineColor.X = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                currentToken = ReadToken();
                lineColor.Y = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                currentToken = ReadToken();
                lineColor.Z = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                currentToken = ReadToken();

                var fillColor = default(Vector3);
                fillColor.X = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                currentToken = ReadToken();
                fillColor.Y = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                currentToken = ReadToken();
                fillColor.Z = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                currentToken = ReadToken();


                var faceList = new List<List<double>>();
                // edges comprising a face
                for (var j = 0; j < numFaces; j++)
                {
                    var edges = new List<double>();
                    faceList.Add(edges);
                    // A non-integer count throws FormatException from int.Parse.
                    var numEdges = int.Parse(currentToken.Value);
                    currentToken = ReadToken();
                    for (var k = 0; k < numEdges; k++)
                    {
                        edges.Add(double.Parse(currentToken.Value, CultureInfo.InvariantCulture));
                        currentToken = ReadToken();
                    }
                    // Ignored values
                    var magicNumber = int.Parse(currentToken.Value);
                    currentToken = ReadToken();
                    for (var k = 0; k < magicNumber; k++)
                    {
                        var magicDouble = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                    }
                }
                var faces = faceList.ToArray();
                // With the default extrusion (0,0,1) the points keep their raw coordinates; any
                // other normal rotates all three triples into the transposed arbitrary-axis frame
                // first.
                if (!localExtrusion.IsApproximately(Vector3.UnitZ))
                {
                    P = Matrix3x3.Multiply(rotationMatrix, P);
                    lineColor = Matrix3x3.Multiply(rotationMatrix, lineColor);
                    fillColor = Matrix3x3.Multiply(rotationMatrix, fillColor);
                }
                // Only X and Y of each triple survive; the Z of lineColor and fillColor is
                // dropped.
                var vertex = new Face(
                    new Vector2(P.X, P.Y),
                    new Vector2(lineColor.X, lineColor.Y),
                    new Vector2(fillColor.X, fillColor.Y),
                 faces);

                // Overwritten on each pass, so the caller sees the last vertex's Z.
                cLocalThicknessDefault = P.Z; 
                vertices.Add(vertex);
            }
            return vertices;
        }

        /// <summary>
        /// Reads a segment-list record into a new Alias, collecting vertices, elevation, thickness,
        /// closed flag, normal and extended data.
        /// </summary>
        Alias ReadMetadata()
        {
            var result = new Alias();
            // Holds the X from the latest code 10 until its code 20 arrives.
            var localNumVerts = 0.0; // 10
            var localBulge = new Segment();
            // The code-43 width is copied into each segment begun after it, so it only affects
            // segments whose code 10 follows the 43.
            var cLocalStartWidth = 0.0; // 43
            var localExtrusion = Vector3.UnitZ; // 210/220/230
            var extendedData = new System.Collections.Generic.Dictionary<string, NodeGroup>();
            currentToken = ReadToken();
            while (currentToken.Code != 0)
            {
                switch (currentToken.Code)
                {
                    case 90:
                        currentToken = ReadToken(); // Num vertices
                        break;
                    case 10:
                        // Each code 10 starts a fresh segment with both widths set to the current
                        // code-43 value.
                        var localBulge2 = new Segment();
                        localBulge2.StartWidth = cLocalStartWidth;
                        localBulge2.EndWidth = cLocalStartWidth;
                        localBulge = localBulge2;
                        localNumVerts = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 20:
                        var localY = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                        // The segment is appended only when its Y arrives, so a 10 with no
                        // following 20 adds nothing. A 20 before any 10 uses the initial segment
                        // with X of 0.0.
                        localBulge.Position = new Vector2(localNumVerts, localY);
                        result.Vertices.Add(localBulge);
                        currentToken = ReadToken(); // y
                        break;
                    case 40:
                        // Applies to localBulge, the segment started by the latest code 10.
                        localBulge.StartWidth = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                        currentToken = ReadToken(); // start width for vertex
                        break;
                    case 41:
                        localBulge.EndWidth = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                        currentToken = ReadToken(); // end width for vertex
                        break;
                    case 42:
                        localBulge.Bulge = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                        currentToken = ReadToken();   // bulge
                        break;
                    case 210:
                        localExtrusion.X = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 220:
                        localExtrusion.Y = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 230:
                        localExtrusion.Z = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 38:
                        result.Elevation = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                        currentToken = ReadToken();   // local elevation
                        break;
                    case 39:
                        result.Thickness = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 43:
                        cLocalStartWidth = double.Parse(currentToken.Value, CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 70:
                        // Only the Closed bit is taken from this flag; other bits are ignored.
                        var statusFlag = (HeaderOptions)(int.Parse(currentToken.Value));
                        result.IsClosed = (statusFlag & HeaderOptions.Closed) == HeaderOptions.Closed;
                        currentToken = ReadToken(); // flag
                        break;
                    case 1001:
                        // Merges groups by application name, the same way as in ReadRecord.
                        var tempXrecord = ReadExtendedData(currentToken.Value);
                        if (extendedData.ContainsKey(tempXrecord.Application.Name))
                            extendedData[tempXrecord.Application.Name].Items.AddRange(tempXrecord.Items);
                        else
                            extendedData.Add(tempXrecord.Application.Name, tempXrecord);
                        break;
                    default:
                        if ((currentToken.Code >= 1000) && (currentToken.Code <= 1071))
                            throw new ModelParseException(currentToken.Code, currentToken.Value, TextResources.GetText(3456));
                        currentToken = ReadToken();
                        break;
                }
            }

            // Stored as read; unlike ReadEntries, no rotation is applied to the segment positions.
            result.Normal = localExtrusion;
            result.ExtendedData = extendedData;
            return result;
        }
    }
}
