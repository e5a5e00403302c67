namespace App
{
    /// <summary>
    /// The kind of page a settings record is for (DetailedSettings.Page, stored as its number),
    /// with the kinds the channel wizard tells apart and the selection pages of CoordinateEditor.
    /// </summary>
    public enum PageKind
    {
        None,
        Serial = 5,
        Modem,
        Radio,
        Internet,
        // The channel wizard's pages by the correction source they set up: the channel page
        // (server and stream) for the internet and the modem, the setup page for the radio and
        // the serial port.
        ChannelList = Internet,
        ChannelRange = Modem,
        SetupDefault = Radio,
        SetupCustom = Serial,
        Point = 9,
        Feature,
        PointOrFeature,
        Location,
        MultiplePoints,
        Candidates,
        CandidatesStrict,
        Step,
        TwoPoints,
        Navigate
    }
}
