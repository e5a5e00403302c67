/*
 * Reads the code/value tokens of entity records and turns them into model objects. ReadSymbol
 * reads the shared header of a symbol and looks up its type string in a table of 20 entries built
 * on first use. It then calls the reader for that kind and copies the header values onto the
 * entity it gets back. ReadRecord builds a BlockInstance from three token sections in the same
 * way. Both methods advance the parser's shared currentToken cursor through ReadToken and register
 * their result in the parser's per-name user collections.
 */
using System;
using System.Collections.Generic;

namespace Geometry
{
	internal sealed partial class ModelParser
	{
		/// <summary>
		/// Cache for GetSymbolKinds; it stays null until the first lookup.
		/// </summary>
		private static Dictionary<string, int> symbolKinds;

		/// <summary>
		/// Builds the map on the first call and returns the cached instance after that. The keys
		/// come from the text resources and the values are the kind numbers 0 to 19 that ReadSymbol
		/// switches on.
		/// </summary>
		private static Dictionary<string, int> GetSymbolKinds()
		{
			if (symbolKinds == null)
			{
				// The capacity of 20 matches the number of entries added below, so filling the map
				// does not cause a resize.
				Dictionary<string, int> kinds = new Dictionary<string, int>(20);
				kinds.Add(TextResources.GetText(3210), 0);
				kinds.Add(TextResources.GetText(3217), 1);
				kinds.Add(TextResources.GetText(3230), 2);
				kinds.Add(TextResources.GetText(3249), 3);
				kinds.Add(TextResources.GetText(3264), 4);
				kinds.Add(TextResources.GetText(3277), 5);
				kinds.Add(TextResources.GetText(3288), 6);
				kinds.Add(TextResources.GetText(3301), 7);
				kinds.Add(TextResources.GetText(3310), 8);
				kinds.Add(TextResources.GetText(3331), 9);
				kinds.Add(TextResources.GetText(3342), 10);
				kinds.Add(TextResources.GetText(3353), 11);
				kinds.Add(TextResources.GetText(3370), 12);
				kinds.Add(TextResources.GetText(3381), 13);
				kinds.Add(TextResources.GetText(3390), 14);
				kinds.Add(TextResources.GetText(3403), 15);
				kinds.Add(TextResources.GetText(3414), 16);
				kinds.Add(TextResources.GetText(3425), 17);
				kinds.Add(TextResources.GetText(3432), 18);
				kinds.Add(TextResources.GetText(3443), 19);
				// The map is published only after it is completely filled, so the field never
				// points to a partly built map.
				symbolKinds = kinds;
			}
			return symbolKinds;
		}

		/// <summary>
		/// When deferResolve is true, the block definition is not looked up here. Its name is
		/// stored in blockInstanceNames instead, so the link can be made later. When deferResolve
		/// is false, the lookup happens immediately.
		/// </summary>
		private BlockInstance ReadRecord(ResourceBundle bundle, bool deferResolve)
		{
			// These defaults survive when their code is absent. For example, a record with no code
			// 48 keeps a scale of 1.0, and one with no 210/220/230 keeps the normal UnitZ.
			string text = null;
			ConnectionOptions options = Geometry.ConnectionOptions.Default;
			DataSource source = DataSource.Inherited;
			DiscreteFilter filter = DiscreteFilter.ByLayer;
			Margin margin = Margin.Inherited;
			double scale = 1.0;
			Mode mode = Mode.None;
			Vector3 firstPoint = Vector3.Zero;
			Vector3 secondPoint = Vector3.Zero;
			FileSettings settings = Geometry.FileSettings.Default;
			double height = 0.0;
			double widthFactor = 0.0;
			int horizontalCode = 0;
			int verticalCode = 0;
			double rotation = 0.0;
			Vector3 normal = Vector3.UnitZ;
			// First section: it runs until a code 100 token and keeps only the code 5 value, which
			// becomes the handle. A code 0 here means the record ended before its header did.
			currentToken = ReadToken();
			while (currentToken.Code != 100)
			{
				if (currentToken.Code == 0)
				{
					throw new ParseException(TextResources.GetText(3126), TextResources.GetText(3139));
				}
				if (currentToken.Code == 5)
				{
					text = currentToken.Value;
				}
				currentToken = ReadToken();
			}
			// Second section, closed by the next code 100: these are the shared display
			// properties.
			currentToken = ReadToken();
			while (currentToken.Code != 100)
			{
				switch (currentToken.Code)
				{
				case 0:
					throw new ParseException(TextResources.GetText(3126), TextResources.GetText(3139));
				case 62:
					// A code 420 value takes precedence whichever order the two codes arrive in.
					// If 420 comes first, a later 62 is ignored; if 62 comes first, a later 420
					// overwrites it.
					if (!source.IsTrueColor)
					{
						source = DataSource.FromValue(short.Parse(currentToken.Value));
					}
					break;
				case 420:
					source = DataSource.FromRgb(int.Parse(currentToken.Value));
					break;
				case 370:
					margin = Margin.FromValue(short.Parse(currentToken.Value));
					break;
				case 8:
					options = ResolveOptions(currentToken.Value);
					break;
				case 6:
				{
					string filterName = currentToken.Value;
					// A name that matches one of two resource strings, ignoring case, is replaced
					// by that resource's exact spelling before ResolveFilter sees it. Any other
					// name is passed through as it is.
					if (string.Compare(filterName, TextResources.GetText(124), StringComparison.OrdinalIgnoreCase) == 0)
					{
						filterName = TextResources.GetText(124);
					}
					if (string.Compare(filterName, TextResources.GetText(109), StringComparison.OrdinalIgnoreCase) == 0)
					{
						filterName = TextResources.GetText(109);
					}
					filter = ResolveFilter(filterName);
					break;
				}
				case 48:
					scale = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
					break;
				}
				currentToken = ReadToken();
			}
			string definitionName = null;
			BlockDefinition definition = null;
			object value = null;
			currentToken = ReadToken();
			// Third section: the record-specific fields, read until the code 0 token that begins
			// the next entity. That token is left in currentToken for the caller.
			while (currentToken.Code != 0)
			{
				switch (currentToken.Code)
				{
				case 70:
					mode = (Mode)int.Parse(currentToken.Value);
					break;
				case 50:
					rotation = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
					break;
				case 72:
					horizontalCode = int.Parse(currentToken.Value);
					break;
				case 74:
					verticalCode = int.Parse(currentToken.Value);
					break;
				case 210:
					normal.X = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
					break;
				case 220:
					normal.Y = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
					break;
				case 230:
					normal.Z = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
					break;
				case 1:
					value = currentToken.Value;
					break;
				case 2:
					definitionName = currentToken.Value;
					// If TryGetValue finds no definition with this name, definition stays null,
					// while DefinitionName is still set.
					if (!deferResolve)
					{
						bundle.Definitions.TryGetValue(definitionName, out definition);
					}
					break;
				case 7:
					settings = ResolveSettings(currentToken.Value);
					break;
				case 10:
					firstPoint.X = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
					break;
				case 20:
					firstPoint.Y = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
					break;
				case 30:
					firstPoint.Z = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
					break;
				case 11:
					secondPoint.X = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
					break;
				case 21:
					secondPoint.Y = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
					break;
				case 31:
					secondPoint.Z = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
					break;
				case 40:
					height = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
					break;
				case 41:
					widthFactor = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
					break;
				}
				currentToken = ReadToken();
			}
			// The insertion point is chosen from the alignment. Horizontal alignment uses the code
			// 10/20/30 point; every other alignment uses the code 11/21/31 point.
			Alignment alignment = ResolveAlignment(horizontalCode, verticalCode);
			Vector3 position = ((alignment == Alignment.Horizontal) ? firstPoint : secondPoint);
			BlockInstance record = new BlockInstance();
			record.Handle = text;
			record.Color = source;
			record.Layer = options;
			record.Linetype = filter;
			record.Lineweight = margin;
			record.LinetypeScale = scale;
			record.Definition = definition;
			record.DefinitionName = definitionName;
			record.Position = position;
			record.Normal = normal;
			record.Alignment = alignment;
			record.Value = value;
			record.Mode = mode;
			record.Settings = settings;
			record.Height = height;
			// A width factor of zero, which is the value when code 41 is missing, falls back to
			// the settings' own width factor. For example, widthFactor 0 with settings.WidthFactor
			// 0.8 gives 0.8; widthFactor 1.2 stays 1.2.
			record.WidthFactor = (Geometry2.IsZero(widthFactor) ? settings.WidthFactor : widthFactor);
			record.Rotation = rotation;
			BlockInstance result = record;
			// A name is recorded only for deferred records that actually carried a code 2. Records
			// read immediately already hold their resolved definition.
			if (deferResolve && definitionName != null)
			{
				blockInstanceNames.Add(result, definitionName);
			}
			// The record is listed under the name of its layer, linetype and settings, each looked
			// up by that name in its own user collection.
			connectionOptionUsers[result.Layer.Name].Add(result);
			discreteFilterUsers[result.Linetype.Name].Add(result);
			fileSettingUsers[result.Settings.Name].Add(result);
			return result;
		}

		/// <summary>
		/// On entry, currentToken holds the symbol's type string, which is used both for the kind
		/// lookup and as the context of any ParseException.
		/// </summary>
		private Entity ReadSymbol(bool deferResolve)
		{
			string name = null;
			ConnectionOptions options = Geometry.ConnectionOptions.Default;
			DataSource source = DataSource.Inherited;
			DiscreteFilter filter = DiscreteFilter.ByLayer;
			Margin margin = Margin.Inherited;
			double scale = 1.0;
			bool isVisible = true;
			// This value is captured before the first ReadToken call overwrites currentToken.
			string text = currentToken.Value;
			currentToken = ReadToken();
			// The two header sections follow the same layout as in ReadRecord, with the addition
			// of code 60 for visibility.
			while (currentToken.Code != 100)
			{
				if (currentToken.Code == 0)
				{
					throw new ParseException(text, TextResources.GetText(3139));
				}
				if (currentToken.Code == 5)
				{
					name = currentToken.Value;
				}
				currentToken = ReadToken();
			}
			currentToken = ReadToken();
			while (currentToken.Code != 100)
			{
				switch (currentToken.Code)
				{
				case 0:
					throw new ParseException(text, TextResources.GetText(3139));
				case 62:
					if (!source.IsTrueColor)
					{
						source = DataSource.FromValue(short.Parse(currentToken.Value));
					}
					break;
				case 420:
					source = DataSource.FromRgb(int.Parse(currentToken.Value));
					break;
				case 370:
					margin = Margin.FromValue(short.Parse(currentToken.Value));
					break;
				// Only a value of 1 hides the symbol; any other value leaves it visible.
				case 60:
					if (int.Parse(currentToken.Value) == 1)
					{
						isVisible = false;
					}
					break;
				case 8:
					options = ResolveOptions(currentToken.Value);
					break;
				case 6:
				{
					string filterName = currentToken.Value;
					if (string.Compare(filterName, TextResources.GetText(124), StringComparison.OrdinalIgnoreCase) == 0)
					{
						filterName = TextResources.GetText(124);
					}
					if (string.Compare(filterName, TextResources.GetText(109), StringComparison.OrdinalIgnoreCase) == 0)
					{
						filterName = TextResources.GetText(109);
					}
					filter = ResolveFilter(filterName);
					break;
				}
				case 48:
					scale = double.Parse(currentToken.Value, System.Globalization.CultureInfo.InvariantCulture);
					break;
				}
				currentToken = ReadToken();
			}
			int symbolKind;
			// An unknown or missing type string is reported and yields null after the header has
			// been consumed. The caller therefore gets no entity and no registration for it.
			if (text == null || !GetSymbolKinds().TryGetValue(text, out symbolKind))
			{
				ReportUnknownSymbol();
				return null;
			}
			Entity symbol;
			// Each kind reader continues from the token stream at the point where the two header
			// sections ended.
			switch (symbolKind)
			{
			case 0:
				symbol = ReadLineSymbol();
				break;
			case 1:
				symbol = ReadArrowSymbol();
				break;
			case 2:
				symbol = ReadFilledSymbol(deferResolve);
				break;
			case 3:
				symbol = ReadOutlineSymbol();
				break;
			case 4:
				symbol = ReadOpenSymbol();
				break;
			case 5:
				symbol = ReadBoxSymbol();
				break;
			case 6:
				symbol = ReadMesh(deferResolve);
				break;
			case 7:
				symbol = ReadJoint();
				break;
			case 8:
				symbol = ReadMetadata();
				break;
			case 9:
				symbol = ReadReversedSymbol();
				break;
			case 10:
				symbol = ReadDotSymbol();
				break;
			case 11:
				symbol = ParseShape();
				break;
			case 12:
				symbol = ReadModel();
				break;
			case 13:
				symbol = ParseMarker();
				break;
			case 14:
				symbol = ReadPath();
				break;
			case 15:
				symbol = ReadFrameSymbol();
				break;
			case 16:
				symbol = ReadRecord();
				break;
			case 17:
				symbol = ReadEmitter();
				break;
			case 18:
				symbol = ReadCollider();
				break;
			case 19:
				symbol = ReadAlternateSymbol();
				break;
			default:
				ReportUnknownSymbol();
				return null;
			}
			// These header values are assigned after the kind reader returns, so they replace
			// anything that reader set on the same properties.
			symbol.Handle = name;
			symbol.Layer = options;
			symbol.Color = source;
			symbol.Linetype = filter;
			symbol.Lineweight = margin;
			symbol.LinetypeScale = scale;
			symbol.IsVisible = isVisible;
			// The symbol is indexed by its handle and listed under its layer and linetype names.
			entities.Add(symbol.Handle, symbol);
			connectionOptionUsers[options.Name].Add(symbol);
			discreteFilterUsers[symbol.Linetype.Name].Add(symbol);
			// Each extended-data key gets this symbol added to that key's tag user list; symbols
			// without extended data are skipped.
			if (symbol.ExtendedData != null)
			{
				foreach (string key in symbol.ExtendedData.Keys)
				{
					caseInsensitiveTagUsers[key].Add(symbol);
				}
			}
			return symbol;
		}
	}
}
