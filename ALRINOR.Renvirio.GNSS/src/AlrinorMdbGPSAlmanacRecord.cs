/*
 * Describes the GPS almanac record kind of the Mdb record family: Type reports GPSAlmanac, and
 * Save writes the base record to the stream before finalizing it.
 */
using System;
using System.IO;

namespace ALRINOR.Renvirio.GNSS {
    internal class AlrinorMdbGPSAlmanacRecord : AlrinorMdbRecord {
        private const int MAX_PRN_GPS = 32;
        private const int MAX_PRN_GLONASS = 24;
        /// <summary>
        /// These masks split a byte into bit fields: 63 keeps bits 0–5 and 192 keeps bits 6–7. The
        /// AF1 mask 28 covers bits 2–4, starting at its LSB constant 2, and the AF0 mask 224 covers
        /// bits 5–7, starting at 5.
        /// </summary>
        public const int SAT_ALM_PRN_MASK = 63;
        public const int SAT_ALM_DATA_ID_MASK = 192;
        public const int SAT_ALM_AF1_LSBS_LSB = 2;
        public const int SAT_ALM_AF1_LSBS_MASK = 28;
        public const int SAT_ALM_AF0_LSBS_LSB = 5;
        public const int SAT_ALM_AF0_LSBS_MASK = 224;

        public override MdbRecordType Type => MdbRecordType.GPSAlmanac;

        public override void Save(Stream stm) {
            base.Save(stm);
            this.FinalizeRecord();
        }

        public override void Load(Stream stm) {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
