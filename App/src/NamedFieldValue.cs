namespace App
{
    /// <summary>A vertex of a line record that carries the label of the point it was made at,
    /// and a description.</summary>
    public class NamedFieldValue : PathSegment
    {
        public string Label = "";
        public string Description = "";
    }
}
