using System.IO;

namespace ALRINOR.Renvirio.GNSS {
    /// <summary>
    /// Kinds of record in the receiver's binary data format.
    /// </summary>
    internal enum MdbRecordType : byte {
        GPSAlmanac = 1
    }

    /// <summary>
    /// Base of a record in the receiver's binary data format. The format's layout is not in the
    /// sources: the base writes the record's type tag, and FinalizeRecord flushes what was written.
    /// </summary>
    internal abstract class AlrinorMdbRecord {
        /// <summary>
        /// The stream the record is being saved to.
        /// </summary>
        protected Stream m_stream;

        public abstract MdbRecordType Type { get; }

        public virtual void Save(Stream stm) {
            this.m_stream = stm;
            stm.WriteByte((byte)this.Type);
        }

        public abstract void Load(Stream stm);

        /// <summary>
        /// Completes a saved record once all its parts have been written.
        /// </summary>
        protected void FinalizeRecord() {
            this.m_stream.Flush();
        }
    }
}
