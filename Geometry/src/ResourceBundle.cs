/*
 * Named container of block definitions and entities, with an origin, connection options, a
 * NodeHandle record and a SourceReference end marker. Setting Options updates both the bundle and
 * the end marker, so the two share one options object. Advance threads a running entity number
 * through the record, the end marker, each definition in dictionary order and finally the bundle
 * itself.
 */
namespace Geometry
{
    using System;
    using System.Collections.Generic;

    public sealed class ResourceBundle : NamedComponent
    {
        private NodeHandle record;
        private readonly SourceReference end;
        private ResourceLoader loader;
        private ConnectionOptions options;
        private Vector3 origin;
        private Dictionary<string, BlockDefinition> definitions;
        private List<Entity> entities;

        internal ResourceBundle(string name, bool checkName) : base(name, TextResources.GetText(0x1b9), checkName)
        {
            // Reserved when the name equals either built-in name, ignoring case; this runs even
            // when checkName is false, so a null name throws here.
            this.isReserved = name.Equals(TextResources.GetText(0x187), StringComparison.InvariantCultureIgnoreCase) || name.Equals(TextResources.GetText(0x1a0), StringComparison.InvariantCultureIgnoreCase);
            this.origin = Vector3.Zero;
            this.options = ConnectionOptions.Default;
            // Keys use the invariant culture and are case-sensitive, so names that differ only in
            // case are separate entries.
            this.definitions = new Dictionary<string, BlockDefinition>(StringComparer.InvariantCulture);
            this.entities = new List<Entity>();
            this.record = new NodeHandle(name);
            // The end marker starts with the same options object as the bundle.
            this.end = new SourceReference(this.options);
        }

        public ResourceBundle(string name) : this(name, true)
        {
        }

        public static ResourceBundle Primary
        {
            // Every read builds a new unchecked bundle, so two reads return distinct objects.
            get { return new ResourceBundle(TextResources.GetText(0x187), false); }
        }

        public static ResourceBundle Secondary
        {
            get { return new ResourceBundle(TextResources.GetText(0x1a0), false); }
        }

        public Vector3 Origin
        {
            get { return this.origin; }
            set { this.origin = value; }
        }

        public ResourceLocator Locator
        {
            get { return this.record.Locator; }
            set { this.record.Locator = value; }
        }

        public ConnectionOptions Options
        {
            get { return this.options; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(TextResources.GetText(1));
                }
                this.options = value;
                this.end.Options = value;
            }
        }

        public Dictionary<string, BlockDefinition> Definitions
        {
            get { return this.definitions; }
            set
            {
                if (value == null)
                {
                    // Null is rejected with NullReferenceException, whereas Options throws
                    // ArgumentNullException.
                    throw new NullReferenceException(TextResources.GetText(1));
                }
                this.definitions = value;
            }
        }

        public List<Entity> Entities
        {
            get { return this.entities; }
            set
            {
                if (value == null)
                {
                    throw new NullReferenceException(TextResources.GetText(1));
                }
                this.entities = value;
            }
        }

        internal NodeHandle Record
        {
            get { return this.record; }
            set { this.record = value; }
        }

        internal SourceReference End
        {
            get { return this.end; }
        }

        internal ResourceLoader Loader
        {
            get { return this.loader; }
            set { this.loader = value; }
        }

        internal override long Advance(long entityNumber)
        {
            // Children are numbered before the bundle. Example: starting at 10 with no
            // definitions, the record gets "a", the end marker "b" and the bundle "c", and 13 is
            // returned.
            entityNumber = this.record.Advance(entityNumber);
            entityNumber = this.end.Advance(entityNumber);
            using (Dictionary<string, BlockDefinition>.ValueCollection.Enumerator enumerator = this.definitions.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    BlockDefinition current = enumerator.Current;
                    entityNumber = current.Advance(entityNumber);
                }
            }
            return base.Advance(entityNumber);
        }
    }
}
