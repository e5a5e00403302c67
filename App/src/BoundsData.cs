namespace App
{
    /// <summary>
    /// A measured extent (ItemStorage.ReadBounds/WriteMeasuredEntry). Length, Type and Offset are
    /// the writer's names for the Width, Anchor and Angle slots.
    /// </summary>
    internal struct BoundsData
    {
        public float Width;
        public float Value;
        public JobKind Anchor;
        public float Angle;

        public float Length { get { return Width; } }
        public JobKind Type { get { return Anchor; } }
        public float Offset { get { return Angle; } }
    }
}
