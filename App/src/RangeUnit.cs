namespace App
{
    public enum RangeUnit
    {
        None,
        Unit1 = 1,
        Unit2 = 2,
        Unit3 = 3,
        Unit4 = 4,
        Unit5 = 5,
        Unit6 = 6,
        Empty = 7,
        Unit8 = 8,

        // The names the callers use: the column kinds DatabaseRepairer.ToColumnType maps to (by the
        // codes they share with ColumnTypeCode), the default, and the length units.
        Default = None,
        Integer = Unit4,
        DateTime = 9,
        Meter = Unit1,
        Meters = Unit1,
        Foot = Unit2,
        SurveyFoot = Unit3,
        Yard = Unit5,

        // The kinds of a traverse (PassRecord.Unit) the report tells apart.
        Loop = 10,
        Line = 11,
        Point = 12,
        Bearing = 13
    }
}
