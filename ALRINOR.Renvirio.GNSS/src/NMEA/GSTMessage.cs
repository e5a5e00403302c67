/*
 * Parses a comma-separated GST sentence into a UTC fix time and seven error statistics, exposed
 * through read-only properties. The string constructor hands the sentence to the inherited Message
 * property. IsValid splits the text, checks the identifier and checksum, then overwrites the
 * fields in place. All numeric fields start as NaN, so a value never parsed reads as NaN.
 */
namespace ALRINOR.Renvirio.GNSS.NMEA {
    /// <summary>
    /// Parses a GST sentence: UTC time and position error statistics.
    /// </summary>
    internal class GSTMessage : NMEAMessage, IGSTMessage {
        private System.DateTime m_dtPositionTime;
        private double m_dStdDevLat = double.NaN;
        private double m_dStdDevLon = double.NaN;
        private double m_dStdDevHeight = double.NaN;
        private double m_dOriSemiMajorAxis = double.NaN;
        private double m_dStdDevSemiMajorAxis = double.NaN;
        private double m_dStdDevSemiMinorAxis = double.NaN;
        private double m_dStdDevRangeInputs = double.NaN;
        public GSTMessage(string strMsg) {
            this.Message = strMsg;
        }

        public GSTMessage() {
        }

        /// <summary>
        /// Any failing field rejects the whole sentence, though values parsed before the failure
        /// have already been stored in the fields.
        /// </summary>
        public override bool IsValid(string strMsg) {
            bool flag = true;
            try {
                // Splitting on '*' as well as ',' makes the last element the checksum text, e.g.
                // "...,2.1*4F" ends with "4F".
                string[] strArray = strMsg.Split(',', '*');
                // A wrong identifier or checksum returns false before any field is changed.
                if (!NMEAMessage.CheckMessageIdentifier(strArray[0], GSTMessage.MessageIdentifier) || !NMEAMessage.CheckChecksum(strMsg, strArray[strArray.Length - 1]))
                    return false;
                // Trims to nine characters to fit "HHmmss.ff", e.g. "123519.000" becomes
                // "123519.00". A shorter fraction such as "123519.0" still makes ParseExact throw,
                // which rejects the sentence.
                if (strArray[1].Length > 9)
                    strArray[1] = strArray[1].Remove(9, strArray[1].Length - 9);
                // An empty time field falls back to the current UTC time. A parsed time has no
                // date, so ParseExact supplies the current date.
                this.m_dtPositionTime = strArray[1] == "" ? System.DateTime.UtcNow : System.DateTime.ParseExact(strArray[1], "HHmmss.ff", (System.IFormatProvider)null);
                // Fields follow sentence order: range RMS, semi-major and semi-minor error,
                // semi-major orientation, then latitude, longitude and height deviations; empty
                // fields give NaN.
                this.m_dStdDevRangeInputs = strArray[2] == "" ? double.NaN : double.Parse(strArray[2], (System.IFormatProvider)NMEAMessage.m_nfi);
                this.m_dStdDevSemiMajorAxis = strArray[3] == "" ? double.NaN : double.Parse(strArray[3], (System.IFormatProvider)NMEAMessage.m_nfi);
                this.m_dStdDevSemiMinorAxis = strArray[4] == "" ? double.NaN : double.Parse(strArray[4], (System.IFormatProvider)NMEAMessage.m_nfi);
                this.m_dOriSemiMajorAxis = strArray[5] == "" ? double.NaN : double.Parse(strArray[5], (System.IFormatProvider)NMEAMessage.m_nfi);
                this.m_dStdDevLat = strArray[6] == "" ? double.NaN : double.Parse(strArray[6], (System.IFormatProvider)NMEAMessage.m_nfi);
                this.m_dStdDevLon = strArray[7] == "" ? double.NaN : double.Parse(strArray[7], (System.IFormatProvider)NMEAMessage.m_nfi);
                this.m_dStdDevHeight = strArray[8] == "" ? double.NaN : double.Parse(strArray[8], (System.IFormatProvider)NMEAMessage.m_nfi);
            } catch (System.Exception) {
                flag = false;
            }
            return flag;
        }

        public override NMEAMessageType MessageType => NMEAMessageType.GST;

        public double StdDevLat => this.m_dStdDevLat;

        public double StdDevLon => this.m_dStdDevLon;

        public double StdDevHeight => this.m_dStdDevHeight;

        public double OrientationSemiMajorAxis => this.m_dOriSemiMajorAxis;

        public double StdDevSemiMajorAxis => this.m_dStdDevSemiMajorAxis;

        public double StdDevSemiMinorAxis => this.m_dStdDevSemiMinorAxis;

        public double StdDevRangeInputs => this.m_dStdDevRangeInputs;

        public System.DateTime PositionTime => this.m_dtPositionTime;

        /// <summary>
        /// Passed with the first split token to CheckMessageIdentifier in IsValid.
        /// </summary>
        public static string MessageIdentifier => "GST";
    }
}
