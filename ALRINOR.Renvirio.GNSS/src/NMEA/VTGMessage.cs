/*
 * Parses a VTG sentence into true track, magnetic track and speed over ground, each left NaN when
 * its field is empty. IsValid checks the identifier and checksum, then reads fields 1, 3 and 5,
 * skipping the unit letter after each. A parse failure or too few fields makes it return false.
 */
namespace ALRINOR.Renvirio.GNSS.NMEA {
    internal class VTGMessage : NMEAMessage, IVTGMessage {
        private double m_dTrackMag = double.NaN;
        private double m_dTrackTrue = double.NaN;
        private double m_dSpeedOverGround = double.NaN;
        public VTGMessage(string strMsg) {
            this.Message = strMsg;
        }

        public VTGMessage() {
        }

        public override bool IsValid(string strMsg) {
            bool flag = true;
            try {
                string[] strArray = strMsg.Split(',', '*');
                if (!NMEAMessage.CheckMessageIdentifier(strArray[0], VTGMessage.MessageIdentifier) || !NMEAMessage.CheckChecksum(strMsg, strArray[strArray.Length - 1]))
                    return false;
                this.m_dTrackTrue = strArray[1] == "" ? double.NaN : double.Parse(strArray[1], (System.IFormatProvider)NMEAMessage.m_nfi);
                this.m_dTrackMag = strArray[3] == "" ? double.NaN : double.Parse(strArray[3], (System.IFormatProvider)NMEAMessage.m_nfi);
                // Speed comes from field 5 and is parsed with the same m_nfi format as both
                // tracks.
                this.m_dSpeedOverGround = strArray[5] == "" ? double.NaN : double.Parse(strArray[5], (System.IFormatProvider)NMEAMessage.m_nfi);
            } catch (System.Exception) {
                flag = false;
            }
            return flag;
        }

        public override NMEAMessageType MessageType => NMEAMessageType.VTG;

        public double TrackMag => this.m_dTrackMag;

        public double TrackTrue => this.m_dTrackTrue;

        public double SpeedOverGround => this.m_dSpeedOverGround;

        public static string MessageIdentifier => "VTG";
    }
}
