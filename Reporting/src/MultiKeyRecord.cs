/*
 * Parses a buffer with the inherited ReadParts into bounds and a list of 2-D point arrays, tagged
 * Value5. Parts returns the stored list itself, so callers share and can change it.
 */
namespace Reporting
{
    using System.Collections.Generic;

    public sealed class MultiKeyRecord : RecordBase
    {
        private BoundingBox header;
        private List<PointXY[]> entryGroups;

        protected internal MultiKeyRecord(int recordId, System.Collections.Specialized.StringDictionary attributes, byte[] data) : base(ObservationKind.Value5, recordId, attributes)
        {
            this.ReadParts(data, out this.header, out this.entryGroups);
        }

        public BoundingBox Bounds
        {
            get
            {
                return this.header;
            }
        }

        public List<PointXY[]> Parts
        {
            get
            {
                return this.entryGroups;
            }
        }
    }
}
