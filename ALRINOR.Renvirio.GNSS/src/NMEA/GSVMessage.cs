/*
 * Parses a GSV sentence into the talker ID, the message number and total, the count of satellites
 * in view, and a list of per-satellite entries built from groups of four fields. IsValid rebuilds
 * every parsed value and the satellite list from one sentence. Each property setter changes one
 * value and clears the inherited message text.
 */
namespace ALRINOR.Renvirio.GNSS.NMEA {
    internal class GSVMessage : NMEAMessage, IGSVMessage {
        private int m_nMessageNumber;
        private int m_nTotalNumberOfMessages;
        private int m_nTotalNumberOfSatsInView;
        private string m_strTalkerID = "GP";
        /// <summary>
        /// This is held as an IEnumerable but created as a List, so IsValid can cast it to IList to
        /// clear and fill it. Callers of SatelliteInfo get this same instance, which the next
        /// IsValid empties and refills.
        /// </summary>
        private System.Collections.Generic.IEnumerable<IGNSSSatelliteInfo> m_lstSatelliteInfo = (System.Collections.Generic.IEnumerable<IGNSSSatelliteInfo>)new System.Collections.Generic.List<IGNSSSatelliteInfo>();
        public GSVMessage(string strMsg) {
            this.Message = strMsg;
        }

        public GSVMessage() {
        }

        public override bool IsValid(string strMsg) {
            bool flag = true;
            try {
                string[] strArray = strMsg.Split(',', '*');
                if (!NMEAMessage.CheckMessageIdentifier(strArray[0], GSVMessage.MessageIdentifier) || !NMEAMessage.CheckChecksum(strMsg, strArray[strArray.Length - 1]))
                    return false;
                // This takes characters 1–2 of the first field, e.g. "GP" from "$GPGSV".
                this.m_strTalkerID = strArray[0].Substring(1, 2);
                // Field 2 is this message's number and field 1 is the total number of messages;
                // empty fields give 0.
                this.m_nMessageNumber = strArray[2] == "" ? 0 : int.Parse(strArray[2]);
                this.m_nTotalNumberOfMessages = strArray[1] == "" ? 0 : int.Parse(strArray[1]);
                this.m_nTotalNumberOfSatsInView = strArray[3] == "" ? 0 : int.Parse(strArray[3]);
                ((System.Collections.Generic.IList<IGNSSSatelliteInfo>)this.m_lstSatelliteInfo).Clear();
                // Groups start at element 4, and the loop stops before the checksum element. For
                // "$GPGSV,3,1,11,03,03,111,00,04,15,270,00,06,01,010,00,13,06,292,00*74" the array
                // has 21 elements, and groups start at 4, 8, 12 and 16.
                for (int index = 4; index < strArray.Length - 1; index += 4) {
                    int satID = strArray[index] == "" ? 0 : int.Parse(strArray[index]);
                    // A value of "0." would make int.Parse throw, so it is read as 0, like an
                    // empty field.
                    int num1 = !(strArray[index + 1] == "") && !(strArray[index + 1] == "0.") ? int.Parse(strArray[index + 1]) : 0;
                    int num2 = strArray[index + 2] == "" ? 0 : int.Parse(strArray[index + 2]);
                    int num3 = strArray[index + 3] == "" ? 0 : int.Parse(strArray[index + 3]);
                    IGNSSSatelliteInfo gnssSatelliteInfo = (IGNSSSatelliteInfo)new GNSSSatelliteInfo(satID, num1, num2, num3);
                    // Entries whose SatelliteNr is 0 are not added to the list.
                    if (gnssSatelliteInfo.SatelliteNr != 0)
                        ((System.Collections.Generic.IList<IGNSSSatelliteInfo>)this.m_lstSatelliteInfo).Add(gnssSatelliteInfo);
                }
            } catch (System.Exception) {
                flag = false;
            }
            return flag;
        }

        public override NMEAMessageType MessageType => NMEAMessageType.GSV;

        public int MessageNumber {
            get => this.m_nMessageNumber;
            // Each setter clears the inherited m_strNMEAMessage, so that stored text no longer
            // stands for the changed value.
            set {
                this.m_nMessageNumber = value;
                this.m_strNMEAMessage = (string)null;
            }
        }

        public int TotalNumberOfMessages {
            get => this.m_nTotalNumberOfMessages;
            set {
                this.m_nTotalNumberOfMessages = value;
                this.m_strNMEAMessage = (string)null;
            }
        }

        public int TotalNumberOfSatsInView {
            get => this.m_nTotalNumberOfSatsInView;
            set {
                this.m_nTotalNumberOfSatsInView = value;
                this.m_strNMEAMessage = (string)null;
            }
        }

        public System.Collections.Generic.IEnumerable<IGNSSSatelliteInfo> SatelliteInfo => this.m_lstSatelliteInfo;

        public string TalkerID {
            get => this.m_strTalkerID;
            set {
                this.m_strTalkerID = value;
                this.m_strNMEAMessage = (string)null;
            }
        }

        public static string MessageIdentifier => "GSV";
    }
}
