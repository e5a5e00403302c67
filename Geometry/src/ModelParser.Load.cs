/*
 * Reads a token-based model description from a stream into the parser's fields, and separately
 * looks up a single header value. Load wraps the stream in a reader and resets the shared tables
 * and lists to empty ones. It then reads tokens and hands each named section to its own reader
 * method, which fills those tables. At the end token it rewinds the stream and links markers to
 * handlers and providers, and variables to converters, using the names recorded during the section
 * reads. FindValue runs its own reader over the same token format and stops at the first matching
 * header entry.
 */
namespace Geometry
{
    internal sealed partial class ModelParser
    {
        /// <summary>
        /// Exceptions thrown inside the section readers or the linking passes reach the caller
        /// unwrapped. Only encoding detection and reader creation are converted to ConfigException.
        /// The stream must be seekable, because it is rewound once parsing ends.
        /// </summary>
        public void Load(System.IO.Stream stream)
        {
            // A null stream is rejected before any field is assigned, so the result of an earlier
            // Load stays intact.
            if (stream == null)
            {
                throw new System.ArgumentNullException(TextResources.GetText(1744), TextResources.GetText(1757));
            }
            // Any exception from these two steps, whatever its type, is rethrown as a
            // ConfigException with the original as its inner exception.
            try
            {
                EncodingDetector.Detect(stream);
                // The second argument makes the reader look for a byte order mark as well. It is
                // stored in a field rather than a local so other members of the class can read
                // from it.
                reader = new System.IO.StreamReader(stream, true);
            }
            catch (System.Exception e)
            {
                throw new ConfigException(TextResources.GetText(1910), e);
            }
            // Every collection and the parse state are created anew, so nothing from a previous
            // Load survives. Most name-keyed dictionaries compare keys case-insensitively under
            // the invariant culture, so "Axis" and "AXIS" land on the same entry.
            entities = new System.Collections.Generic.Dictionary<string, Entity>();
            messages = new System.Collections.Generic.List<string>();
            state = new ParseState();
            caseInsensitiveTags = new System.Collections.Generic.Dictionary<string, CaseInsensitiveTag>(System.StringComparer.InvariantCultureIgnoreCase);
            caseInsensitiveTagUsers = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>>(System.StringComparer.InvariantCultureIgnoreCase);
            connectionOptions = new System.Collections.Generic.Dictionary<string, ConnectionOptions>(System.StringComparer.InvariantCultureIgnoreCase);
            connectionOptionUsers = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>>(System.StringComparer.InvariantCultureIgnoreCase);
            discreteFilters = new System.Collections.Generic.Dictionary<string, DiscreteFilter>(System.StringComparer.InvariantCultureIgnoreCase);
            discreteFilterUsers = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>>(System.StringComparer.InvariantCultureIgnoreCase);
            fileSettings = new System.Collections.Generic.Dictionary<string, FileSettings>(System.StringComparer.InvariantCultureIgnoreCase);
            fileSettingUsers = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>>(System.StringComparer.InvariantCultureIgnoreCase);
            rateSettings = new System.Collections.Generic.Dictionary<string, RateSettings>(System.StringComparer.InvariantCultureIgnoreCase);
            rateSettingUsers = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>>(System.StringComparer.InvariantCultureIgnoreCase);
            transforms = new System.Collections.Generic.Dictionary<string, Transform2D>(System.StringComparer.InvariantCultureIgnoreCase);
            transformUsers = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>>(System.StringComparer.InvariantCultureIgnoreCase);
            // These dictionaries are keyed by a parsed object and hold a name to resolve later.
            // markerNames and variableNames are consumed by the linking passes at the end of this
            // method.
            blockInsertNames = new System.Collections.Generic.Dictionary<BlockInsert, string>();
            plotEntityNames = new System.Collections.Generic.Dictionary<PlotEntity, string>();
            blockInstanceNames = new System.Collections.Generic.Dictionary<BlockInstance, string>();
            nodeHandles = new System.Collections.Generic.Dictionary<string, NodeHandle>(System.StringComparer.InvariantCultureIgnoreCase);
            resourceBundles = new System.Collections.Generic.Dictionary<string, ResourceBundle>(System.StringComparer.InvariantCultureIgnoreCase);
            resourceBundleUsers = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>>(System.StringComparer.InvariantCultureIgnoreCase);
            blocks = new System.Collections.Generic.List<Block>();
            includes = new System.Collections.Generic.List<Include>();
            rules = new System.Collections.Generic.List<Rule>();
            settings = new System.Collections.Generic.List<Setting>();
            tags = new System.Collections.Generic.List<Tag>();
            blockInserts = new System.Collections.Generic.List<BlockInsert>();
            lines = new System.Collections.Generic.List<LineEntity>();
            macros = new System.Collections.Generic.List<Macro>();
            aliases = new System.Collections.Generic.List<Alias>();
            attributes = new System.Collections.Generic.List<Attribute2>();
            groups = new System.Collections.Generic.List<Group>();
            constants = new System.Collections.Generic.List<Constant>();
            references = new System.Collections.Generic.List<Reference>();
            mappings = new System.Collections.Generic.List<Mapping>();
            plotEntities = new System.Collections.Generic.List<PlotEntity>();
            secondaryMarkers = new System.Collections.Generic.List<Marker2>();
            markers = new System.Collections.Generic.List<Marker>();
            variables = new System.Collections.Generic.List<Variable>();
            anchors = new System.Collections.Generic.List<Anchor>();
            colliders = new System.Collections.Generic.List<Collider>();
            contentSettings = new System.Collections.Generic.Dictionary<string, ContentSettings>(System.StringComparer.InvariantCultureIgnoreCase);
            handlers = new System.Collections.Generic.Dictionary<string, Handler>(System.StringComparer.InvariantCultureIgnoreCase);
            handlerUsers = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>>(System.StringComparer.InvariantCultureIgnoreCase);
            providers = new System.Collections.Generic.Dictionary<string, Provider>(System.StringComparer.InvariantCultureIgnoreCase);
            extraHandlers = new System.Collections.Generic.Dictionary<string, Handler>(System.StringComparer.InvariantCultureIgnoreCase);
            markerNames = new System.Collections.Generic.Dictionary<Marker, string>();
            converters = new System.Collections.Generic.Dictionary<string, Converter>(System.StringComparer.InvariantCultureIgnoreCase);
            converterUsers = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>>(System.StringComparer.InvariantCultureIgnoreCase);
            variableNames = new System.Collections.Generic.Dictionary<Variable, string>();
            formatters = new System.Collections.Generic.Dictionary<string, Formatter>(System.StringComparer.InvariantCultureIgnoreCase);
            formatterUsers = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>>();
            // Leading tokens whose Code is 999 are gathered into messages before the main loop.
            // For example, two such tokens followed by a section marker leave two entries, and the
            // loop starts at the marker.
            currentToken = ReadToken();
            while (currentToken.Code == 999)
            {
                messages.Add(currentToken.Value);
                currentToken = ReadToken();
            }
            // The loop ends only at a token whose text equals the end marker. Only the
            // section-start text opens a section; any other token at this level is passed over by
            // the ReadToken at the bottom of the loop.
            while (currentToken.Value != TextResources.GetText(2055))
            {
                if (currentToken.Value == TextResources.GetText(1975))
                {
                    currentToken = ReadToken();
                    // The token after the section start names the section, and these comparisons
                    // use exact, case-sensitive string equality, unlike the dictionary lookups.
                    string sectionName = currentToken.Value;
                    if (sectionName == TextResources.GetText(1570))
                    {
                        ReadHeaderSection();
                    }
                    else if (sectionName == TextResources.GetText(1583))
                    {
                        ReadClassesSection();
                    }
                    else if (sectionName == TextResources.GetText(1598))
                    {
                        ReadTablesSection();
                    }
                    else if (sectionName == TextResources.GetText(1699))
                    {
                        ReadBlocksSection();
                    }
                    else if (sectionName == TextResources.GetText(1712))
                    {
                        ReadEntitiesSection();
                    }
                    else if (sectionName == TextResources.GetText(1729))
                    {
                        ReadObjectsSection();
                    }
                    else if (sectionName == TextResources.GetText(1990))
                    {
                        ReadThumbnailSection();
                    }
                    else
                    {
                        // An unrecognised section name stops parsing with the name attached,
                        // leaving the tables filled only by the sections read so far.
                        throw new UnknownDirectiveException(currentToken.Value, string.Concat(TextResources.GetText(2019), currentToken.Value, TextResources.GetText(2052)));
                    }
                }
                currentToken = ReadToken();
            }
            // On a stream that cannot seek, setting Position throws NotSupportedException, and it
            // does so after all sections have already been parsed.
            stream.Position = 0L;
            // Linking runs only after every section is read, so a marker may name a handler or
            // provider that appears later in the stream than the marker itself.
            foreach (System.Collections.Generic.KeyValuePair<Marker, string> pair in markerNames)
            {
                Marker label = pair.Key;
                // Each label gets its handler from the fallback table by the name recorded during
                // parsing. A name absent from extraHandlers, handlerUsers or
                // providers throws KeyNotFoundException, and Providers.Add throws if that
                // handler already holds the same provider name.
                label.Definition = extraHandlers[pair.Value];
                // The user list is looked up by the resolved handler's own Name, not by the
                // recorded name. That Name must therefore match a handlerUsers key, ignoring case.
                handlerUsers[label.Definition.Name].Add(label);
                label.Definition.Providers.Add(label.ProviderName, providers[label.ProviderName]);
            }
            // Variables are linked the same way after parsing. Each is added to the user list
            // under its recorded name, which collects every variable that refers to a given
            // converter name.
            foreach (System.Collections.Generic.KeyValuePair<Variable, string> pair in variableNames)
            {
                Variable variable = pair.Key;
                // Converters are resolved through GetConverter, while the record list is keyed by
                // the raw name; the name must already have an entry in converterUsers or
                // the indexer throws.
                variable.Converter = GetConverter(pair.Value);
                converterUsers[pair.Value].Add(variable);
            }
        }
        /// <summary>
        /// Needs no parser instance or field. It returns the text of the token after the first
        /// header keyword equal to name, or null when the header lacks it or no header is found.
        /// The match against name is case-sensitive, and every return rewinds the stream to 0.
        /// </summary>
        public static string FindValue(System.IO.Stream stream, string name)
        {
            // This separate reader relies only on byte order mark detection; EncodingDetector is
            // not called here, unlike in Load.
            System.IO.StreamReader textReader = new System.IO.StreamReader(stream, true);
            IndexedLabel token = ReadToken(textReader);
            // The first token is only compared with the end marker. Each pass then reads the next
            // token first, and any token equal to the header section name starts the scan,
            // whatever token precedes it.
            while (token.Value != TextResources.GetText(2055))
            {
                token = ReadToken(textReader);
                if (token.Value == TextResources.GetText(1570))
                {
                    token = ReadToken(textReader);
                    // Inside the header, entries are keyword and value pairs up to the section-end
                    // token. Tokens not listed in KeywordTable.Codes are stepped over one at a
                    // time.
                    while (token.Value != TextResources.GetText(2159))
                    {
                        if (KeywordTable.Codes.ContainsKey(token.Value))
                        {
                            int code = KeywordTable.Codes[token.Value];
                            string key = token.Value;
                            token = ReadToken(textReader);
                            // The value token must carry the code the table assigns to its
                            // keyword. If the table gave a keyword code 10 and the next token had
                            // code 40, this throws even when that keyword is not the one
                            // requested.
                            if (token.Code != code)
                            {
                                throw new TokenMismatchException(key, TextResources.GetText(2062));
                            }
                            if (key == name)
                            {
                                string value = token.Value;
                                stream.Position = 0L;
                                return value;
                            }
                        }
                        token = ReadToken(textReader);
                    }
                    // The header ended without a match, and the search stops here rather than
                    // looking for a later header.
                    stream.Position = 0L;
                    return null;
                }
            }
            // The end marker was reached without any header section being found.
            stream.Position = 0L;
            return null;
        }
    }
}
