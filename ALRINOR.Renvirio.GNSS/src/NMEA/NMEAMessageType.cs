namespace ALRINOR.Renvirio.GNSS.NMEA {
    /// <summary>
    /// The NMEA sentences a receiver reads or logs.
    /// </summary>
    public enum NMEAMessageType {
        GGA,
        GLL,
        GSA,
        GSV,
        RMC,
        GGQ,
        GST,
        VTG
    }
}
