using System;
using System.Globalization;

namespace ALRINOR.Renvirio.GNSS.NMEA {
    /// <summary>
    /// Base of the NMEA 0183 sentence parsers: keeps the sentence text and holds the helpers the
    /// parsers share for the identifier, the checksum and latitude/longitude fields.
    /// </summary>
    internal abstract class NMEAMessage : INMEAMessage {
        /// <summary>
        /// Number format for the numeric fields, whose decimal point never depends on the culture.
        /// </summary>
        protected static readonly NumberFormatInfo m_nfi = CultureInfo.InvariantCulture.NumberFormat;

        /// <summary>
        /// The sentence text the fields were parsed from; null once a field has been changed.
        /// </summary>
        protected string m_strNMEAMessage;

        /// <summary>
        /// Setting a sentence parses it into the fields; a sentence that IsValid rejects throws.
        /// </summary>
        public string Message {
            get => this.m_strNMEAMessage;
            set {
                if (value == null || !this.IsValid(value))
                    throw new ArgumentException("Invalid " + this.MessageType + " sentence: " + value);
                this.m_strNMEAMessage = value;
            }
        }

        /// <summary>
        /// Checks the sentence and, when it is valid, stores its fields.
        /// </summary>
        public abstract bool IsValid(string strMsg);

        public abstract NMEAMessageType MessageType { get; }

        /// <summary>
        /// True when the address field is "$", a two-letter talker (GP, GL, GN, ...) and the
        /// sentence identifier.
        /// </summary>
        protected static bool CheckMessageIdentifier(string strField, string strIdentifier) {
            return strField != null && strField.Length == 3 + strIdentifier.Length && strField[0] == '$'
                && char.IsLetter(strField[1]) && char.IsLetter(strField[2])
                && string.CompareOrdinal(strField, 3, strIdentifier, 0, strIdentifier.Length) == 0;
        }

        /// <summary>
        /// True when the sentence has a checksum and it equals the XOR of every character between
        /// "$" and "*". strChecksum is the text after the "*"; a trailing CR/LF is ignored.
        /// </summary>
        protected static bool CheckChecksum(string strMsg, string strChecksum) {
            int nStart = strMsg.IndexOf('$');
            int nEnd = strMsg.IndexOf('*');
            if (nStart < 0 || nEnd < nStart)
                return false;
            int nSum = 0;
            for (int i = nStart + 1; i < nEnd; i++)
                nSum ^= strMsg[i];
            int nExpected;
            return int.TryParse(strChecksum.Trim('\r', '\n', ' '), NumberStyles.AllowHexSpecifier, m_nfi, out nExpected) && nExpected == nSum;
        }

        /// <summary>
        /// Converts a (d)ddmm.mmmm field and its hemisphere letter to signed decimal degrees; south
        /// and west are negative, an empty field gives NaN.
        /// </summary>
        protected static double ExtractPosition(string strPosition, string strHemisphere) {
            if (strPosition == "")
                return double.NaN;
            double dValue = double.Parse(strPosition, m_nfi);
            double dDegrees = Math.Floor(dValue / 100.0);
            double dResult = dDegrees + (dValue - dDegrees * 100.0) / 60.0;
            return strHemisphere == "S" || strHemisphere == "W" ? -dResult : dResult;
        }
    }
}
