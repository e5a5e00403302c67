namespace App
{
    /// <summary>
    /// The kind of page a settings record is for (DetailedSettings.Page, stored as its number),
    /// with the kinds the channel wizard tells apart and the selection pages of CoordinateEditor.
    /// </summary>
    public enum PageKind
    {
        None,
        ChannelList,
        ChannelRange,
        SetupDefault,
        SetupCustom,
        Serial,
        Modem,
        Radio,
        Internet,
        Point,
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
