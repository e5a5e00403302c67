/*
 * Base for records holding bounds and parts of 2-D points, tagged Value3. The data constructor
 * fills both through ReadParts; the other constructor leaves Header at its default and EntryGroups
 * null for a derived class to set.
 */
namespace Reporting
{
    using System.Collections.Generic;

    public class KeyRecordBase : RecordBase
    {
        /// <summary>
        /// These fields are internal, so ExtendedKeyRecord can pass them as out arguments to its
        /// own parser.
        /// </summary>
        internal BoundingBox Header;
        internal List<PointXY[]> EntryGroups;

        protected internal KeyRecordBase(int recordId, System.Collections.Specialized.StringDictionary attributes) : base(ObservationKind.Value3, recordId, attributes)
        {
        }

        protected internal KeyRecordBase(int recordId, System.Collections.Specialized.StringDictionary attributes, byte[] data) : base(ObservationKind.Value3, recordId, attributes)
        {
            this.ReadParts(data, out this.Header, out this.EntryGroups);
        }

        public BoundingBox Bounds
        {
            get
            {
                return this.Header;
            }
        }

        public List<PointXY[]> Parts
        {
            get
            {
                return this.EntryGroups;
            }
        }
    }
}
