namespace ALRINOR.Renvirio.GNSS.NMEA {
    /// <summary>
    /// A parsed NMEA sentence.
    /// </summary>
    public interface INMEAMessage {
        NMEAMessageType MessageType { get; }

        string Message { get; }
    }

    /// <summary>
    /// GGA: position fix data.
    /// </summary>
    public interface IGGAMessage : INMEAMessage {
        double Latitude { get; }
    }

    internal interface IGLLMessage : INMEAMessage {
        double Latitude { get; }

        double Longitude { get; }

        System.DateTime PositionTime { get; }

        bool Valid { get; }
    }

    internal interface IGSTMessage : INMEAMessage {
        double StdDevLat { get; }

        double StdDevLon { get; }

        double StdDevHeight { get; }

        double OrientationSemiMajorAxis { get; }

        double StdDevSemiMajorAxis { get; }

        double StdDevSemiMinorAxis { get; }

        double StdDevRangeInputs { get; }

        System.DateTime PositionTime { get; }
    }

    internal interface IGSVMessage : INMEAMessage {
        int MessageNumber { get; set; }

        int TotalNumberOfMessages { get; set; }

        int TotalNumberOfSatsInView { get; set; }

        System.Collections.Generic.IEnumerable<IGNSSSatelliteInfo> SatelliteInfo { get; }

        string TalkerID { get; set; }
    }

    internal interface IRMCMessage : INMEAMessage {
        bool Valid { get; }

        double Latitude { get; }

        double Longitude { get; }

        System.DateTime PositionTime { get; }

        double TrackTrue { get; }

        double SpeedOverGround { get; }

        double MagneticVariation { get; }
    }

    internal interface IVTGMessage : INMEAMessage {
        double TrackTrue { get; }

        double TrackMag { get; }

        double SpeedOverGround { get; }
    }
}
