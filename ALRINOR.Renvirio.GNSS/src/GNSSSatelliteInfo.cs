namespace ALRINOR.Renvirio.GNSS {
    /// <summary>
    /// One satellite in view: its number, elevation and azimuth in degrees, and signal-to-noise
    /// ratio in dB-Hz.
    /// </summary>
    internal interface IGNSSSatelliteInfo {
        int SatelliteNr { get; }

        int Elevation { get; }

        int Azimuth { get; }

        int SNR { get; }
    }

    internal class GNSSSatelliteInfo : IGNSSSatelliteInfo {
        public GNSSSatelliteInfo(int satID, int elevation, int azimuth, int snr) {
            this.SatelliteNr = satID;
            this.Elevation = elevation;
            this.Azimuth = azimuth;
            this.SNR = snr;
        }

        public int SatelliteNr { get; }

        public int Elevation { get; }

        public int Azimuth { get; }

        public int SNR { get; }
    }
}
