/*
 * Record of bounds and parts of 3-D points, tagged Value13. The data constructor parses with
 * ReadPartsZ; the one without data leaves Header default and EntryGroups null, so Parts returns
 * null until they are set.
 */
namespace Reporting
{
    using System.Collections.Generic;

    public sealed class RecordKeyList : RecordBase
    {
        /// <summary>
        /// Internal, so code in the same assembly can assign these directly.
        /// </summary>
        internal BoundingBox Header;
        internal List<PointXYZ[]> EntryGroups;

        protected internal RecordKeyList(int recordId, System.Collections.Specialized.StringDictionary attributes) : base(ObservationKind.Value13, recordId, attributes)
        {
        }

        protected internal RecordKeyList(int recordId, System.Collections.Specialized.StringDictionary attributes, byte[] data) : base(ObservationKind.Value13, recordId, attributes)
        {
            this.ReadPartsZ(data, out this.Header, out this.EntryGroups);
        }

        public BoundingBox Bounds
        {
            get
            {
                return this.Header;
            }
        }

        public List<PointXYZ[]> Parts
        {
            get
            {
                return this.EntryGroups;
            }
        }
    }
}
