namespace Reporting
{
    /// <summary>
    /// How numbers are written and read: Default and Decimal as plain decimal numbers, Sexagesimal
    /// as packed degrees "D.MMSSs" (the form LandXmlFile's latitude attributes use).
    /// </summary>
    public enum ExportFormat
    {
        Default,
        Decimal,
        Sexagesimal
    }
}
