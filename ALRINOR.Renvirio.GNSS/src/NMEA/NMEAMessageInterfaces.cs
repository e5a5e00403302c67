namespace ALRINOR.Renvirio.GNSS.NMEA {
    /// <summary>
    /// A parsed NMEA sentence.
    /// </summary>
    public interface INMEAMessage {
    }

    /// <summary>
    /// GGA: position fix data.
    /// </summary>
    public interface IGGAMessage : INMEAMessage {
        double Latitude { get; }
    }

    internal interface IGLLMessage : INMEAMessage {
    }

    internal interface IGSTMessage : INMEAMessage {
    }

    internal interface IGSVMessage : INMEAMessage {
    }

    internal interface IRMCMessage : INMEAMessage {
    }

    internal interface IVTGMessage : INMEAMessage {
    }
}
