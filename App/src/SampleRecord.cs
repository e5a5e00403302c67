/*
 * Holds a label and three doubles and moves them to and from an IPathStream. Load fills the fields
 * in a fixed read order. Flush writes them back in the same order under the stream's lock, taking
 * a version from AllocateId when none is set and creating a record when Timestamp is zero.
 * Propagate passes Timestamp on to the stream.
 */
namespace App {
    using System;
    using System.Threading;

    public sealed class SampleRecord
    {
        public SampleRecord(uint identifier)
        {
            this.Identifier = identifier;
            // A zero Timestamp and a zero Version mark a record that has not been stored yet, and
            // Flush checks for both.
            this.Timestamp = 0L;
            this.Version = 0U;
            this.Label = "";
            this.Primary = 0.0;
            this.Secondary = 0.0;
            this.Tertiary = 0.0;
        }

        public void Load(IPathStream stream, long timestamp, uint identifier)
        {
            this.Timestamp = timestamp;
            this.Identifier = identifier;
            // These reads must match the order Flush writes: the version, the label, then the
            // three doubles.
            this.Version = stream.ReadUInt32();
            this.Label = stream.ReadString();
            this.Primary = stream.ReadDouble();
            this.Secondary = stream.ReadDouble();
            this.Tertiary = stream.ReadDouble();
        }

        public void Flush(IPathStream stream)
        {
            object syncRoot = stream.SyncRoot;
            // Holding the stream's lock keeps allocation, record creation or opening, and the
            // writes from interleaving with other flushes on the same stream.
            Monitor.Enter(syncRoot);
            try
            {
                bool found;
                if (this.Version == 0u)
                {
                    this.Version = stream.AllocateId();
                }

                if (this.Timestamp == 0L)
                {
                    this.Timestamp = stream.CreateRecord(418, 1, this.Identifier);
                    // A non-positive value from CreateRecord means no record was made, so nothing
                    // is written.
                    found = (this.Timestamp > 0L);
                }
                else
                {
                    found = stream.OpenRecord(this.Timestamp);
                }
                if (found)
                {
                    stream.WriteUInt32(this.Version);
                    stream.WriteString(this.Label);
                    stream.WriteDouble(this.Primary);
                    stream.WriteDouble(this.Secondary);
                    stream.WriteDouble(this.Tertiary);
                    stream.CommitRecord();
                }
            }
            finally
            {
                Monitor.Exit(syncRoot);
            }
        }

        public void Propagate(IPathStream stream)
        {
            stream.Propagate(this.Timestamp);
        }

        internal long Timestamp;

        internal uint Version;

        internal uint Identifier;

        public string Label;

        public double Primary;

        public double Secondary;

        public double Tertiary;
    }
}
