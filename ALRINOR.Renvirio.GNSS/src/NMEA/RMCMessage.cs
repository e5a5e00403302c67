/*
 * Parses an RMC sentence into a status flag, position, speed over ground, true track, magnetic
 * variation and time of fix. IsValid checks the identifier and checksum, then reads fields by
 * fixed index. Empty numeric fields stay NaN, and a parse failure or too few fields makes it
 * return false.
 */
namespace ALRINOR.Renvirio.GNSS.NMEA {
    internal class RMCMessage : NMEAMessage, IRMCMessage {
        private bool m_bValid;
        private System.DateTime m_dtPositionTime;
        private double m_dLongitude = double.NaN;
        private double m_dLatitude = double.NaN;
        private double m_dSpeedOverGround = double.NaN;
        private double m_dTrackTrue = double.NaN;
        private double m_dMagneticVariation = double.NaN;
        public RMCMessage(string strMsg) {
            this.Message = strMsg;
        }

        public RMCMessage() {
        }

        public override bool IsValid(string strMsg) {
            bool flag = true;
            try {
                string[] strArray = strMsg.Split(',', '*');
                if (!NMEAMessage.CheckMessageIdentifier(strArray[0], RMCMessage.MessageIdentifier) || !NMEAMessage.CheckChecksum(strMsg, strArray[strArray.Length - 1]))
                    return false;
                // Field 2 is the status letter; only "A" counts as valid.
                this.m_bValid = strArray[2] == "A";
                this.m_dLatitude = NMEAMessage.ExtractPosition(strArray[3], strArray[4]);
                this.m_dLongitude = NMEAMessage.ExtractPosition(strArray[5], strArray[6]);
                // Track is field 8 and speed is field 7; both are parsed with the shared m_nfi
                // number format.
                this.m_dTrackTrue = strArray[8] == "" ? double.NaN : double.Parse(strArray[8], (System.IFormatProvider)NMEAMessage.m_nfi);
                this.m_dSpeedOverGround = strArray[7] == "" ? double.NaN : double.Parse(strArray[7], (System.IFormatProvider)NMEAMessage.m_nfi);
                this.m_dMagneticVariation = strArray[10] == "" ? double.NaN : double.Parse(strArray[10], (System.IFormatProvider)NMEAMessage.m_nfi);
                // The sign of the variation comes from field 11: "E" keeps it positive and any
                // other letter negates it, so "3.1" with "W" gives -3.1.
                if (!double.IsNaN(this.m_dMagneticVariation))
                    this.m_dMagneticVariation *= strArray[11] == "E" ? 1.0 : -1.0;
                // Only the time of day is parsed, cut to the "HHmmss.ff" format. No date is read,
                // so ParseExact supplies the current date, and an empty time field gives UtcNow.
                if (strArray[1].Length > 9)
                    strArray[1] = strArray[1].Remove(9, strArray[1].Length - 9);
                this.m_dtPositionTime = strArray[1] == "" ? System.DateTime.UtcNow : System.DateTime.ParseExact(strArray[1], "HHmmss.ff", (System.IFormatProvider)null);
            } catch (System.Exception) {
                flag = false;
            }
            return flag;
        }

        public override NMEAMessageType MessageType => NMEAMessageType.RMC;

        public bool Valid => this.m_bValid;

        public double Longitude => this.m_dLongitude;

        public double Latitude => this.m_dLatitude;

        public System.DateTime PositionTime => this.m_dtPositionTime;

        public double TrackTrue => this.m_dTrackTrue;

        public double SpeedOverGround => this.m_dSpeedOverGround;

        public double MagneticVariation => this.m_dMagneticVariation;

        public static string MessageIdentifier => "RMC";
    }
}
