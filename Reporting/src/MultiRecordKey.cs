/*
 * Like the 2-D parts records, but read with ReadPartsZ, so each part is an array of PointXYZ;
 * tagged Value15. Parts hands out the stored list itself, not a copy.
 */
namespace Reporting
{
    using System.Collections.Generic;

    public sealed class MultiRecordKey : RecordBase
    {
        private BoundingBox header;
        private List<PointXYZ[]> entryGroups;

        protected internal MultiRecordKey(int recordId, System.Collections.Specialized.StringDictionary attributes, byte[] data) : base(ObservationKind.Value15, recordId, attributes)
        {
            this.ReadPartsZ(data, out this.header, out this.entryGroups);
        }

        public BoundingBox Bounds
        {
            get
            {
                return this.header;
            }
        }

        public List<PointXYZ[]> Parts
        {
            get
            {
                return this.entryGroups;
            }
        }
    }
}
