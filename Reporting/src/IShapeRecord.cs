namespace Reporting
{
    /// <summary>
    /// One record of a shape file, as ShapeFileReader hands it out; ShapeType tells which record
    /// class it is.
    /// </summary>
    internal interface IShapeRecord
    {
        ObservationKind ShapeType { get; }
    }
}
