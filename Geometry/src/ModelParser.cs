/*
 * Holds the state of a text model parser and exposes it through read-only properties: a reader
 * with line and position counters, a message list, a parse state, and one list or dictionary for
 * each kind of parsed item. The constructor sets no field, so each property returns null, or zero
 * for the two counters, until its field is assigned. Every getter returns the field itself rather
 * than a copy, so a caller that adds to or clears a returned list or dictionary changes what the
 * parser holds. Most string-keyed settings maps come with a companion map from the same key type
 * to a list of NamedEntity.
 */
namespace Geometry {
    internal sealed partial class ModelParser {
        /// <summary>
        /// No property exposes label or reader, so only members of this class can reach them.
        /// </summary>
        private IndexedLabel label;
        private System.IO.TextReader reader;
        /// <summary>
        /// LineNumber and Position return these ints with no offset, so whether counting starts at
        /// zero or one rests entirely on the code that assigns them.
        /// </summary>
        private int lineNumber;
        private int position;
        /// <summary>
        /// Messages returns this list as it stands; right after construction that is null, not an
        /// empty list, so callers must check before iterating.
        /// </summary>
        private System.Collections.Generic.List<string> messages;
        private ParseState state;
        /// <summary>
        /// Entities exposes this map directly; reading a key that was never added through the
        /// indexer throws KeyNotFoundException, so lookups by name should use TryGetValue.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, Entity> entities;
        private System.Collections.Generic.List<Block> blocks;
        private System.Collections.Generic.List<Include> includes;
        private System.Collections.Generic.List<Group> groups;
        private System.Collections.Generic.List<Setting> settings;
        private System.Collections.Generic.List<Rule> rules;
        private System.Collections.Generic.List<Tag> tags;
        private System.Collections.Generic.List<BlockInsert> blockInserts;
        private System.Collections.Generic.List<LineEntity> lines;
        private System.Collections.Generic.List<Variable> variables;
        private System.Collections.Generic.List<Macro> macros;
        private System.Collections.Generic.List<Alias> aliases;
        private System.Collections.Generic.List<Attribute2> attributes;
        private System.Collections.Generic.List<Constant> constants;
        private System.Collections.Generic.List<Reference> references;
        private System.Collections.Generic.List<Mapping> mappings;
        private System.Collections.Generic.List<PlotEntity> plotEntities;
        /// <summary>
        /// Marker2 items live in secondaryMarkers and Marker items in markers; the two lists are
        /// separate objects, so filling one leaves the other unchanged.
        /// </summary>
        private System.Collections.Generic.List<Marker2> secondaryMarkers;
        private System.Collections.Generic.List<Marker> markers;
        private System.Collections.Generic.List<Anchor> anchors;
        private System.Collections.Generic.List<Collider> colliders;
        /// <summary>
        /// From here on each settings kind is stored as a pair: a map from a string to the settings
        /// object and a map from a string to a list of NamedEntity. The two maps are separate
        /// objects, so adding a key to one does not add it to the other.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, CaseInsensitiveTag> caseInsensitiveTags;
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> caseInsensitiveTagUsers;
        private System.Collections.Generic.Dictionary<string, ConnectionOptions> connectionOptions;
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> connectionOptionUsers;
        private System.Collections.Generic.Dictionary<string, DiscreteFilter> discreteFilters;
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> discreteFilterUsers;
        private System.Collections.Generic.Dictionary<string, FileSettings> fileSettings;
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> fileSettingUsers;
        private System.Collections.Generic.Dictionary<string, RateSettings> rateSettings;
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> rateSettingUsers;
        private System.Collections.Generic.Dictionary<string, Transform2D> transforms;
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> transformUsers;
        /// <summary>
        /// Unlike its neighbours, nodeHandles has no users map and no property.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, NodeHandle> nodeHandles;
        private System.Collections.Generic.Dictionary<string, ResourceBundle> resourceBundles;
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> resourceBundleUsers;
        /// <summary>
        /// These three maps run from an object back to a string, the reverse of the string-keyed
        /// maps above, and none of them has a property.
        /// </summary>
        private System.Collections.Generic.Dictionary<BlockInsert, string> blockInsertNames;
        private System.Collections.Generic.Dictionary<PlotEntity, string> plotEntityNames;
        private System.Collections.Generic.Dictionary<BlockInstance, string> blockInstanceNames;
        /// <summary>
        /// A single Catalog rather than a collection; the Catalog property returns it, or null
        /// while it is unset.
        /// </summary>
        private Catalog catalog;
        private System.Collections.Generic.Dictionary<string, Handler> handlers;
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> handlerUsers;
        /// <summary>
        /// contentSettings and providers have neither a users map nor a property.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, ContentSettings> contentSettings;
        private System.Collections.Generic.Dictionary<string, Provider> providers;
        private System.Collections.Generic.Dictionary<string, Converter> converters;
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> converterUsers;
        private System.Collections.Generic.Dictionary<string, Formatter> formatters;
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> formatterUsers;
        /// <summary>
        /// Like the reverse maps above, variableNames and markerNames go from an object to a string
        /// and are not exposed.
        /// </summary>
        private System.Collections.Generic.Dictionary<Variable, string> variableNames;
        private System.Collections.Generic.Dictionary<Marker, string> markerNames;
        /// <summary>
        /// extraHandlers holds the same value type as handlers but is a separate map with no users
        /// list and no property, so its entries never appear through Handlers.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, Handler> extraHandlers;
        /// <summary>
        /// Assigns nothing, so every collection property returns null and both counters read zero
        /// until the fields are filled.
        /// </summary>
        public ModelParser() {
        }
        /// <summary>
        /// Because the live list is returned, a caller can append or clear messages without going
        /// through the parser.
        /// </summary>
        public System.Collections.Generic.List<string> Messages {
            get { return messages; }
        }
        public int LineNumber {
            get { return lineNumber; }
        }
        public int Position {
            get { return position; }
        }
        public System.Collections.Generic.Dictionary<string, Entity> Entities {
            get { return entities; }
        }
        /// <summary>
        /// State is read with no check, so before it is assigned it returns the default value of
        /// ParseState.
        /// </summary>
        public ParseState State {
            get { return state; }
        }
        public System.Collections.Generic.List<Block> Blocks {
            get { return blocks; }
        }
        public System.Collections.Generic.List<Include> Includes {
            get { return includes; }
        }
        public System.Collections.Generic.List<PlotEntity> PlotEntities {
            get { return plotEntities; }
        }
        public System.Collections.Generic.List<Setting> Settings {
            get { return settings; }
        }
        public System.Collections.Generic.List<Group> Groups {
            get { return groups; }
        }
        public System.Collections.Generic.List<Rule> Rules {
            get { return rules; }
        }
        public System.Collections.Generic.List<Tag> Tags {
            get { return tags; }
        }
        /// <summary>
        /// SecondaryMarkers returns the Marker2 list, a different field from the Marker list behind
        /// Markers.
        /// </summary>
        public System.Collections.Generic.List<Marker2> SecondaryMarkers {
            get { return secondaryMarkers; }
        }
        public System.Collections.Generic.List<LineEntity> Lines {
            get { return lines; }
        }
        public System.Collections.Generic.List<Variable> Variables {
            get { return variables; }
        }
        public System.Collections.Generic.List<Alias> Aliases {
            get { return aliases; }
        }
        public System.Collections.Generic.List<Attribute2> Attributes {
            get { return attributes; }
        }
        public System.Collections.Generic.List<Macro> Macros {
            get { return macros; }
        }
        public System.Collections.Generic.List<BlockInsert> BlockInserts {
            get { return blockInserts; }
        }
        public System.Collections.Generic.List<Constant> Constants {
            get { return constants; }
        }
        public System.Collections.Generic.List<Reference> References {
            get { return references; }
        }
        public System.Collections.Generic.List<Mapping> Mappings {
            get { return mappings; }
        }
        public System.Collections.Generic.List<Marker> Markers {
            get { return markers; }
        }
        public System.Collections.Generic.List<Anchor> Anchors {
            get { return anchors; }
        }
        public System.Collections.Generic.List<Collider> Colliders {
            get { return colliders; }
        }
        /// <summary>
        /// Each settings kind has two getters, one for the object map and one for its users map;
        /// both hand back the live dictionaries.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, CaseInsensitiveTag> CaseInsensitiveTags {
            get { return caseInsensitiveTags; }
        }
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> CaseInsensitiveTagUsers {
            get { return caseInsensitiveTagUsers; }
        }
        public System.Collections.Generic.Dictionary<string, ConnectionOptions> ConnectionOptions {
            get { return connectionOptions; }
        }
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> ConnectionOptionUsers {
            get { return connectionOptionUsers; }
        }
        public System.Collections.Generic.Dictionary<string, DiscreteFilter> DiscreteFilters {
            get { return discreteFilters; }
        }
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> DiscreteFilterUsers {
            get { return discreteFilterUsers; }
        }
        public System.Collections.Generic.Dictionary<string, FileSettings> FileSettings {
            get { return fileSettings; }
        }
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> FileSettingUsers {
            get { return fileSettingUsers; }
        }
        public System.Collections.Generic.Dictionary<string, RateSettings> RateSettings {
            get { return rateSettings; }
        }
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> RateSettingUsers {
            get { return rateSettingUsers; }
        }
        /// <summary>
        /// ResourceBundles and ResourceBundleUsers return separate dictionaries, so a key present
        /// in one may be absent from the other.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, ResourceBundle> ResourceBundles {
            get { return resourceBundles; }
        }
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> ResourceBundleUsers {
            get { return resourceBundleUsers; }
        }
        public System.Collections.Generic.Dictionary<string, Converter> Converters {
            get { return converters; }
        }
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> ConverterUsers {
            get { return converterUsers; }
        }
        public System.Collections.Generic.Dictionary<string, Transform2D> Transforms {
            get { return transforms; }
        }
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> TransformUsers {
            get { return transformUsers; }
        }
        /// <summary>
        /// Handlers exposes only the handlers map; extraHandlers has no getter.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, Handler> Handlers {
            get { return handlers; }
        }
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> HandlerUsers {
            get { return handlerUsers; }
        }
        public Catalog Catalog {
            get { return catalog; }
        }
        /// <summary>
        /// Formatters and FormatterUsers are the last pair; as with the others, changes made
        /// through them are seen by the parser.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, Formatter> Formatters {
            get { return formatters; }
        }
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<NamedEntity>> FormatterUsers {
            get { return formatterUsers; }
        }
    }
}
