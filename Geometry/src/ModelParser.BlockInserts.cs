/*
 * Parses four kinds of entities from a stream of numbered code and value tokens: block references,
 * line segments, and two entities made of an origin and a direction. Each reader first reads past
 * the current token, then loops over code and value pairs, filling local defaults until a token
 * with code 0 appears. That token stays in the shared currentToken field for the caller. Code 1001
 * hands off to ReadExtendedData, and groups with the same application name are merged; any other
 * code from 1000 to 1071 aborts the parse, and other unknown codes are skipped. The block reader
 * also gathers attribute records through ReadRecord, reads a trailing end sequence, and registers
 * the result in blockInsertNames or in resourceBundleUsers.
 */
namespace Geometry
{
    internal sealed partial class ModelParser
    {
        /// <summary>
        /// Reads one block reference from the token stream. When isBundleEntity is true, the bundle
        /// is not looked up, and the insert is registered in blockInsertNames instead of being added to its
        /// bundle's list. The loop stops on the next code 0 token and leaves it in currentToken for
        /// the caller.
        /// </summary>
        private BlockInsert ReadMesh(bool isBundleEntity)
        {
            // Defaults keep the result usable when a value is absent: position (0,0,0), normal
            // (0,0,1), unit scale and rotation 0. Each code sets only one component, so a stream
            // whose only scale code is 41 = 2 yields scale (2, 1, 1).
            Vector3 position = Vector3.Zero;
            Vector3 normal = Vector3.UnitZ;
            Vector3 scale = new Vector3(1d, 1d, 1d);
            double rotation = 0d;
            string bundleName = null;
            // Stays null when isBundleEntity is true, because the code 2 case then skips the
            // lookup, and the returned insert has a null Block.
            ResourceBundle bundle = null;
            System.Collections.Generic.List<BlockInstance> records = new System.Collections.Generic.List<BlockInstance>();
            System.Collections.Generic.Dictionary<string, NodeGroup> groups = new System.Collections.Generic.Dictionary<string, NodeGroup>();
            // Reads past the token that was current on entry, so the first code examined is the
            // one after it.
            currentToken = ReadToken();
            while (currentToken.Code != 0)
            {
                switch (currentToken.Code)
                {
                    case 2:
                        // If code 2 appears more than once, the last name wins, and outside a
                        // bundle GetBundle runs again for each occurrence.
                        bundleName = currentToken.Value;
                        if (!isBundleEntity)
                        {
                            bundle = GetBundle(bundleName);
                        }

                        currentToken = ReadToken();
                        break;
                    case 10:
                        position.X = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 20:
                        position.Y = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 30:
                        position.Z = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 41:
                        scale.X = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 42:
                        scale.Y = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 43:
                        scale.Z = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 50:
                        rotation = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 210:
                        normal.X = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 220:
                        normal.Y = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 230:
                        normal.Z = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 1001:
                        // This case calls no ReadToken, so the loop relies on ReadExtendedData
                        // leaving currentToken on the token after the group. When a second group
                        // arrives with the same application name, its items are appended to the
                        // first group's Items and the second NodeGroup object is dropped.
                        NodeGroup group = ReadExtendedData(currentToken.Value);
                        if (groups.ContainsKey(group.Application.Name))
                        {
                            groups[group.Application.Name].Items.AddRange(group.Items);
                        }
                        else
                        {
                            groups.Add(group.Application.Name, group);
                        }

                        break;
                    default:
                        // Codes 1000 through 1071 are accepted only inside a group opened by code
                        // 1001; meeting one here stops parsing with ModelParseException. Every
                        // other unrecognized code is skipped.
                        if (currentToken.Code >= 1000 && currentToken.Code <= 1071)
                        {
                            throw new ModelParseException(currentToken.Code, currentToken.Value, TextResources.GetText(3456));
                        }

                        currentToken = ReadToken();
                        break;
                }
            }

            // These defaults survive when no records section follows, so EndSequence then gets an
            // empty handle and the default options.
            string endHandle = string.Empty;
            ConnectionOptions endOptions = Geometry.ConnectionOptions.Default;
            // Records are read only when the code 0 token that ended the first loop has the value
            // of text 3126; otherwise that token is left for the caller and the insert gets no
            // attributes.
            if (currentToken.Value == TextResources.GetText(3126))
            {
                // The loop body reads no token itself, so each ReadRecord call must move
                // currentToken forward; the loop ends once the value matches text 4013. Null
                // results from ReadRecord are dropped, so records may hold fewer entries than were
                // read.
                while (currentToken.Value != TextResources.GetText(4013))
                {
                    if (currentToken.Value == TextResources.GetText(3126))
                    {
                        BlockInstance record = ReadRecord(bundle, isBundleEntity);
                        if (record != null)
                        {
                            records.Add(record);
                        }
                    }
                }

                // Steps past the terminating marker, then reads its fields: code 5 into the end
                // handle and code 8 through ResolveOptions into the end options, ignoring other
                // codes, until the next code 0, which again stays in currentToken.
                currentToken = ReadToken();
                while (currentToken.Code != 0)
                {
                    switch (currentToken.Code)
                    {
                        case 5:
                            endHandle = currentToken.Value;
                            currentToken = ReadToken();
                            break;
                        case 8:
                            endOptions = ResolveOptions(currentToken.Value);
                            currentToken = ReadToken();
                            break;
                        default:
                            currentToken = ReadToken();
                            break;
                    }
                }
            }

            // Only the position passes through Geometry2.Transform, together with the parsed
            // normal and the Defaults scale and offset; Normal, Scale and Rotation are stored
            // exactly as read.
            Vector3 insertionPoint = Geometry2.Transform(position, normal, Geometry2.Defaults.DefaultScale, Geometry2.Defaults.DefaultOffset);
            BlockInsert insert = new BlockInsert
            {
                Block = bundle,
                Position = insertionPoint,
                Rotation = rotation,
                Scale = scale,
                Normal = normal
            };
            insert.EndSequence.Handle = endHandle;
            insert.EndSequence.Layer = endOptions;
            // Clears whatever the BlockInsert constructor may have put in Attributes, so only the
            // records parsed here remain.
            insert.Attributes.Clear();
            insert.Attributes.AddRange(records);
            insert.ExtendedData = groups;
            // The check runs after the insert is built, so an entity with no code 2 token fails
            // only after all its tokens, records included, have been consumed.
            if (bundleName == null)
            {
                throw new System.NullReferenceException(TextResources.GetText(4026));
            }

            if (isBundleEntity)
            {
                // Inside a bundle definition the bundle was never looked up, so only its name is
                // recorded, keyed by the new insert object.
                blockInsertNames.Add(insert, bundleName);
            }
            else
            {
                // resourceBundleUsers must already hold an entry for bundleName, because the
                // indexer reads it before Add is called.
                resourceBundleUsers[bundleName].Add(insert);
            }

            // On return currentToken holds the code 0 token that ended the last loop: the entity's
            // next token, or the one after the end sequence.
            return insert;
        }

        /// <summary>
        /// Reads a line segment: codes 10, 20 and 30 set the start point, 11, 21 and 31 the end
        /// point, 39 the thickness, and 210, 220 and 230 the normal. Missing values keep their
        /// defaults, so a segment with no 11, 21 or 31 codes ends at (0,0,0), and a segment without
        /// normal codes gets (0,0,1). Extended data is collected, merged and checked the same way
        /// as in ReadMesh, and the terminating code 0 token is left in currentToken.
        /// </summary>
        private LineEntity ReadJoint()
        {
            Vector3 startPoint = Vector3.Zero;
            Vector3 endPoint = Vector3.Zero;
            Vector3 normal = Vector3.UnitZ;
            double thickness = 0d;
            System.Collections.Generic.Dictionary<string, NodeGroup> groups = new System.Collections.Generic.Dictionary<string, NodeGroup>();
            currentToken = ReadToken();
            while (currentToken.Code != 0)
            {
                switch (currentToken.Code)
                {
                    case 10:
                        startPoint.X = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 20:
                        startPoint.Y = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 30:
                        startPoint.Z = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 11:
                        endPoint.X = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 21:
                        endPoint.Y = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 31:
                        endPoint.Z = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 39:
                        thickness = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 210:
                        normal.X = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 220:
                        normal.Y = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 230:
                        normal.Z = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 1001:
                        // As in ReadMesh, no token is read here, and groups sharing an application
                        // name are merged into the first one.
                        NodeGroup group = ReadExtendedData(currentToken.Value);
                        if (groups.ContainsKey(group.Application.Name))
                        {
                            groups[group.Application.Name].Items.AddRange(group.Items);
                        }
                        else
                        {
                            groups.Add(group.Application.Name, group);
                        }

                        break;
                    default:
                        // Extended data codes outside a 1001 group abort the parse; other unknown
                        // codes are skipped.
                        if (currentToken.Code >= 1000 && currentToken.Code <= 1071)
                        {
                            throw new ModelParseException(currentToken.Code, currentToken.Value, TextResources.GetText(3456));
                        }

                        currentToken = ReadToken();
                        break;
                }
            }

            // Values are stored as parsed; unlike ReadMesh, no point is transformed by the normal,
            // and the thickness keeps its sign.
            LineEntity line = new LineEntity
            {
                StartPoint = startPoint,
                EndPoint = endPoint,
                Normal = normal,
                Thickness = thickness,
                ExtendedData = groups
            };
            return line;
        }

        /// <summary>
        /// Reads an origin from codes 10, 20 and 30 and a direction from codes 11, 21 and 31, plus
        /// extended data. The direction starts as (1,0,0) and each code replaces a single
        /// component, so a stream whose only direction code is 21 = 1 gives (1,1,0), because X
        /// keeps its default. Parsing stops at the next code 0 token, which stays in currentToken.
        /// </summary>
        private Anchor ReadEmitter()
        {
            Vector3 origin = Vector3.Zero;
            Vector3 direction = Vector3.UnitX;
            System.Collections.Generic.Dictionary<string, NodeGroup> groups = new System.Collections.Generic.Dictionary<string, NodeGroup>();
            currentToken = ReadToken();
            while (currentToken.Code != 0)
            {
                switch (currentToken.Code)
                {
                    case 10:
                        origin.X = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 20:
                        origin.Y = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 30:
                        origin.Z = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 11:
                        direction.X = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 21:
                        direction.Y = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 31:
                        direction.Z = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 1001:
                        // ReadExtendedData is relied on to advance currentToken; a repeated
                        // application name appends its items to the group already stored.
                        NodeGroup group = ReadExtendedData(currentToken.Value);
                        if (groups.ContainsKey(group.Application.Name))
                        {
                            groups[group.Application.Name].Items.AddRange(group.Items);
                        }
                        else
                        {
                            groups.Add(group.Application.Name, group);
                        }

                        break;
                    default:
                        // Codes 1000 through 1071 are only valid after a 1001 header, so meeting
                        // one here throws; any other code is skipped.
                        if (currentToken.Code >= 1000 && currentToken.Code <= 1071)
                        {
                            throw new ModelParseException(currentToken.Code, currentToken.Value, TextResources.GetText(3456));
                        }

                        currentToken = ReadToken();
                        break;
                }
            }

            // Origin and direction are passed on unchanged; the direction is not normalized, so 11
            // = 3 alone yields (3,0,0).
            Anchor anchor = new Anchor
            {
                Origin = origin,
                Direction = direction,
                ExtendedData = groups
            };
            return anchor;
        }

        /// <summary>
        /// Uses the same codes, defaults and extended data handling as ReadEmitter and differs only
        /// in producing a Collider, so the two readers must be changed together to keep reading the
        /// same token layout. An entity with no coordinate codes gets origin (0,0,0) and direction
        /// (1,0,0).
        /// </summary>
        private Collider ReadCollider()
        {
            Vector3 origin = Vector3.Zero;
            Vector3 direction = Vector3.UnitX;
            System.Collections.Generic.Dictionary<string, NodeGroup> groups = new System.Collections.Generic.Dictionary<string, NodeGroup>();
            currentToken = ReadToken();
            while (currentToken.Code != 0)
            {
                switch (currentToken.Code)
                {
                    case 10:
                        origin.X = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 20:
                        origin.Y = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 30:
                        origin.Z = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 11:
                        direction.X = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 21:
                        direction.Y = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 31:
                        direction.Z = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
                        currentToken = ReadToken();
                        break;
                    case 1001:
                        // Same merge rule as the other readers: items from a second group with an
                        // already stored application name join the first group's Items.
                        NodeGroup group = ReadExtendedData(currentToken.Value);
                        if (groups.ContainsKey(group.Application.Name))
                        {
                            groups[group.Application.Name].Items.AddRange(group.Items);
                        }
                        else
                        {
                            groups.Add(group.Application.Name, group);
                        }

                        break;
                    default:
                        if (currentToken.Code >= 1000 && currentToken.Code <= 1071)
                        {
                            throw new ModelParseException(currentToken.Code, currentToken.Value, TextResources.GetText(3456));
                        }

                        currentToken = ReadToken();
                        break;
                }
            }

            // The direction is handed over as read, without normalization: a stream whose only
            // direction code is 11 = 0 gives (0,0,0).
            Collider collider = new Collider
            {
                Origin = origin,
                Direction = direction,
                ExtendedData = groups
            };
            return collider;
        }
    }
}
