/*
 * Parses a GLL sentence into latitude, longitude, time of fix and a status flag, which are read
 * through read-only properties. IsValid splits the text on commas and the asterisk and rejects it
 * if the identifier or checksum check fails; only then does it fill the fields. Latitude and
 * longitude stay NaN until a parse sets them.
 */
namespace ALRINOR.Renvirio.GNSS.NMEA {
    internal class GLLMessage : NMEAMessage, IGLLMessage {
        private bool m_bValid;
        private System.DateTime m_dtPositionTime;
        private double m_dLongitude = double.NaN;
        private double m_dLatitude = double.NaN;
        public GLLMessage(string strMsg) {
            Message = strMsg;
        }
        public GLLMessage() {
        }
        public override bool IsValid(string strMsg) {
            bool flag = true;
            try {
                // Splitting on '*' as well makes the checksum the last element, which the check
                // below reads. Fields are assigned one at a time, so values parsed before a later
                // failure stay set.
                string[] strArray = strMsg.Split(',', '*');
                if (!NMEAMessage.CheckMessageIdentifier(strArray[0], GLLMessage.MessageIdentifier) || !NMEAMessage.CheckChecksum(strMsg, strArray[strArray.Length - 1]))
                    return false;
                this.m_bValid = strArray[6] == "A";
                this.m_dLatitude = NMEAMessage.ExtractPosition(strArray[1], strArray[2]);
                this.m_dLongitude = NMEAMessage.ExtractPosition(strArray[3], strArray[4]);
                // The time is cut to nine characters to fit "HHmmss.ff", so "123519.123" becomes
                // "123519.12". An empty time field falls back to the current UTC time.
                if (strArray[5].Length > 9)
                    strArray[5] = strArray[5].Remove(9, strArray[5].Length - 9);
                this.m_dtPositionTime = strArray[5] == "" ? System.DateTime.UtcNow : System.DateTime.ParseExact(strArray[5], "HHmmss.ff", (System.IFormatProvider)null);
            } catch (System.Exception) {
                flag = false;
            }
            return flag;
        }
        public override NMEAMessageType MessageType => NMEAMessageType.GLL;

        public double Longitude => this.m_dLongitude;

        public double Latitude => this.m_dLatitude;

        public System.DateTime PositionTime => this.m_dtPositionTime;

        public bool Valid => this.m_bValid;

        public static string MessageIdentifier => "GLL";
    }
}
