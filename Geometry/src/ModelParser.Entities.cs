/*
 * Parses entities from a stream of code/value tokens, building a Tag in ReadModel and a Marker2 in
 * ReadPath, while ReadBlock passes straight to ReadMesh. Both readers share the currentToken
 * cursor: each first calls ReadToken, then loops until a token with code 0 arrives, filling locals
 * according to each token's code. Decimal values are parsed with the invariant culture.
 * Extended-data groups that start at code 1001 are read by ReadExtendedData and merged by
 * application name, and any other code from 1000 to 1071 raises ModelParseException. ReadPath
 * hands runs of code 40 to ReadNumbers, which moves the cursor itself.
 */
#pragma warning disable 1591

namespace Geometry
{
	using System;
	using System.Collections.Generic;
	
	
	internal sealed partial class ModelParser
	{
		
		/// <summary>
		/// Cursor shared by every reader here: each reader loads it with ReadToken, ReadNumbers
		/// moves it past the values it consumes, and after ReadExtendedData the loops carry on with
		/// whatever it then holds.
		/// </summary>
		private Geometry.IndexedLabel currentToken;
		
		/// <summary>
		/// Builds a Tag from four vertices, a flag value and a normal. The code's last digit picks
		/// the vertex (0 to 3) and its first digit the axis (1 for X, 2 for Y, 3 for Z). Vertices
		/// not supplied stay at zero and the normal defaults to UnitZ, so an entity holding only
		/// 10=1 and 20=2 gives FirstVertex (1,2,0) and Normal (0,0,1).
		/// </summary>
		private Geometry.Tag ReadModel()
		{
			Geometry.Vector3 first = Geometry.Vector3.Zero;
			Geometry.Vector3 second = Geometry.Vector3.Zero;
			Geometry.Vector3 third = Geometry.Vector3.Zero;
			Geometry.Vector3 fourth = Geometry.Vector3.Zero;
			double flags = 0;
			Geometry.Vector3 normal = Geometry.Vector3.UnitZ;
			System.Collections.Generic.Dictionary<string, Geometry.NodeGroup> extendedData = new System.Collections.Generic.Dictionary<string, Geometry.NodeGroup>();
			// Loads the first token to examine; the loop stops at code 0 without consuming it, so
			// that token is still in currentToken when this method returns.
			this.currentToken = this.ReadToken();
			while ((this.currentToken.Code != 0))
			{
				int code = this.currentToken.Code;
				// The split at 70 only narrows which comparisons run; a code up to 70 that matches
				// no branch falls through to the skip at the bottom of the loop.
				if ((code <= 70))
				{
					if ((code == 10))
					{
						// Parsing uses the invariant culture, so "2.5" reads as 2.5 whatever the
						// machine locale; a malformed value makes double.Parse throw and ends the
						// read.
						first.X = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 20))
					{
						first.Y = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 30))
					{
						first.Z = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 11))
					{
						second.X = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 21))
					{
						second.Y = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 31))
					{
						second.Z = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 12))
					{
						third.X = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 22))
					{
						third.Y = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 32))
					{
						third.Z = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 13))
					{
						fourth.X = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 23))
					{
						fourth.Y = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 33))
					{
						fourth.Z = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 70))
					{
						// Flags are kept as a double, so a value of "1" ends up as 1.0 in
						// Tag.Flags.
						flags = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
				}
				else
				{
					if ((code == 210))
					{
						normal.X = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 220))
					{
						normal.Y = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 230))
					{
						normal.Z = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 1001))
					{
						// No ReadToken follows this call, so the loop continues with whatever
						// currentToken holds once ReadExtendedData returns.
						Geometry.NodeGroup group = this.ReadExtendedData(this.currentToken.Value);
						// Groups are keyed by application name; a second group with the same name
						// has its items appended to the first group rather than replacing it.
						if (extendedData.ContainsKey(group.Application.Name))
						{
							extendedData[group.Application.Name].Items.AddRange(group.Items);
						}
						else
						{
							extendedData.Add(group.Application.Name, group);
						}
						continue;
					}
				}
				// Reached only by codes that no branch took. Since 1001 is handled above, any
				// other code from 1000 to 1071 arriving here aborts parsing; every remaining code
				// is skipped by the read below.
				if (((this.currentToken.Code >= 1000) 
							&& (this.currentToken.Code <= 1071)))
				{
					throw new Geometry.ModelParseException(this.currentToken.Code, this.currentToken.Value, Geometry.TextResources.GetText(3456));
				}
				this.currentToken = this.ReadToken();
			}
			Geometry.Tag result = new Geometry.Tag();
			result.FirstVertex = first;
			result.SecondVertex = second;
			result.ThirdVertex = third;
			result.FourthVertex = fourth;
			result.Flags = flags;
			result.Normal = normal;
			result.ExtendedData = extendedData;
			return result;
		}
		
		/// <summary>
		/// Builds a Marker2 from control points, knots and degree. A control point is added each
		/// time code 30 arrives, using the latest 10 and 20 values, and code 41 supplies its
		/// weight. Degree defaults to 3 when no code 71 appears.
		/// </summary>
		private Geometry.Marker2 ReadPath()
		{
			Geometry.Vector3 normal = Geometry.Vector3.UnitZ;
			short degree = ((short)(3));
			int knotCount = 0;
			// Position of the point added last without a weight, or -1 when no such point is
			// waiting for a 41.
			int lastPointIndex = -1;
			double[] knots = default(double[]);
			System.Collections.Generic.List<PathSegment> controlPoints = new System.Collections.Generic.List<PathSegment>();
			double x = 0;
			double y = 0;
			double z = 0;
			// The value -1 means no weight is pending; a 41 that arrives while no unweighted point
			// is waiting is held here until the next 30 uses it.
			double weight = -1;
			double tangentX = 0;
			double tangentY = 0;
			double tangentZ = 0;
			System.Collections.Generic.List<Geometry.Vector3> fitPoints = new System.Collections.Generic.List<Geometry.Vector3>();
			double fitX = 0;
			double fitY = 0;
			double fitZ = 0;
			System.Collections.Generic.Dictionary<string, Geometry.NodeGroup> extendedData = new System.Collections.Generic.Dictionary<string, Geometry.NodeGroup>();
			this.currentToken = this.ReadToken();
			while ((this.currentToken.Code != 0))
			{
				int code = this.currentToken.Code;
				if ((code <= 74))
				{
					if ((code == 10))
					{
						x = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 20))
					{
						y = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 30))
					{
						z = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						// With 10=1, 20=2, 30=0 and then 41=0.5, the point (1,2,0) is added
						// without a weight and remembered, and the 41 then sets its weight to 0.5.
						// If 41=0.5 comes first, the weight waits and goes to the constructor when
						// 30 arrives, and lastPointIndex is cleared.
						if ((weight.Equals(-1) == true))
						{
							controlPoints.Add(new PathSegment(x, y, z));
							lastPointIndex = (controlPoints.Count - 1);
						}
						else
						{
							controlPoints.Add(new PathSegment(x, y, z, weight));
							weight = -1;
							lastPointIndex = -1;
						}
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 40))
					{
						// ReadNumbers consumes the whole run of 40 codes and leaves the cursor
						// past it, so no ReadNextToken here. Code 72 must come before the first
						// 40, otherwise knotCount is still 0, an empty array is read and this token
						// is skipped. For example, with 72 = 8 the next eight tokens must all be 40.
						knots = this.ReadNumbers(knotCount);
						// When knotCount is 0, ReadNumbers returns an empty array without moving
						// the cursor, so this read is what gets past the 40; without it the loop
						// would meet the same token forever.
						if ((knotCount == 0))
						{
							this.currentToken = this.ReadToken();
						}
						continue;
					}
					if ((code == 41))
					{
						// lastPointIndex is not reset after a weight is set, so another 41 before
						// the next 30 replaces that same point's weight.
						if ((lastPointIndex.Equals(-1) == true))
						{
							weight = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						}
						else
						{
							controlPoints[lastPointIndex].Weight = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
							weight = -1;
						}
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 11))
					{
						fitX = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 21))
					{
						fitY = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 31))
					{
						fitZ = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						// A fit point is stored only when its Z arrives, using the latest X and Y;
						// if 11 or 21 is missing, the previous point's value is reused, or 0 for
						// the first point.
						fitPoints.Add(new Geometry.Vector3(fitX, fitY, fitZ));
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 12))
					{
						tangentX = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 22))
					{
						tangentY = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 32))
					{
						tangentZ = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						Geometry.Vector3? startTangent = new Geometry.Vector3(tangentX, tangentY, tangentZ);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 13))
					{
						double endTangentX = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 23))
					{
						double endTangentY = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 33))
					{
						double endTangentZ = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						Geometry.Vector3? endTangent = new Geometry.Vector3(tangentX, tangentY, tangentZ);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 42))
					{
						double knotTolerance = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 43))
					{
						double controlPointTolerance = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 44))
					{
						double fitTolerance = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 70))
					{
						int flags = int.Parse(this.currentToken.Value);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 71))
					{
						// short.Parse and int.Parse here use the current culture and throw on
						// values outside their range, for example a degree above 32767.
						degree = short.Parse(this.currentToken.Value);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 72))
					{
						// A negative count is accepted here but makes ReadNumbers throw
						// ConfigException when the first 40 arrives.
						knotCount = int.Parse(this.currentToken.Value);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 73))
					{
						int controlPointCount = int.Parse(this.currentToken.Value);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 74))
					{
						int fitPointCount = int.Parse(this.currentToken.Value);
						this.currentToken = this.ReadToken();
						continue;
					}
				}
				else
				{
					if ((code == 210))
					{
						normal.X = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 220))
					{
						normal.Y = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 230))
					{
						normal.Z = double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
						this.currentToken = this.ReadToken();
						continue;
					}
					if ((code == 1001))
					{
						Geometry.NodeGroup group = this.ReadExtendedData(this.currentToken.Value);
						if (extendedData.ContainsKey(group.Application.Name))
						{
							extendedData[group.Application.Name].Items.AddRange(group.Items);
						}
						else
						{
							extendedData.Add(group.Application.Name, group);
						}
						continue;
					}
				}
				if (((this.currentToken.Code >= 1000) 
							&& (this.currentToken.Code <= 1071)))
				{
					throw new Geometry.ModelParseException(this.currentToken.Code, this.currentToken.Value, Geometry.TextResources.GetText(3456));
				}
				this.currentToken = this.ReadToken();
			}
			// knots is null here if no code 40 was seen, or an empty array if a 40 came while
			// knotCount was 0.
			return new Geometry.Marker2(controlPoints, knots, degree);
		}
		
		/// <summary>
		/// Reads exactly count values, each of which must carry code 40, starting at the current
		/// token and advancing after each one, so the cursor ends on the token after the last
		/// value. For count 3 and the tokens 40=0, 40=0.5, 40=1 it returns [0, 0.5, 1]. A negative
		/// count, or a token with another code before count values are read, throws
		/// ConfigException. A count of 0 returns an empty array and leaves the cursor where it was.
		/// </summary>
		private double[] ReadNumbers(int count)
		{
			if ((count < 0))
			{
				throw new Geometry.ConfigException(string.Concat(Geometry.TextResources.GetText(3925), count, Geometry.TextResources.GetText(3978)));
			}
			System.Collections.Generic.List<double> values = new System.Collections.Generic.List<double>();
			for (int index = 0; (index < count); index++)
			{
				if ((this.currentToken.Code != 40))
				{
					throw new Geometry.ConfigException(string.Concat(Geometry.TextResources.GetText(3925), count, Geometry.TextResources.GetText(3978)));
				}
				values.Add(double.Parse(this.currentToken.Value, System.Globalization.CultureInfo.InvariantCulture));
				this.currentToken = this.ReadToken();
			}
			return values.ToArray();
		}
		
		/// <summary>
		/// Reads a block by calling ReadMesh with false and returns that result unchanged.
		/// </summary>
		private Geometry.BlockInsert ReadBlock()
		{
			return this.ReadMesh(false);
		}
	}
}
