namespace Import
{
    /// <summary>
    /// One imported row handed to a VertexListHandler: a profile vertex (station X, level Y and its
    /// Curve), a section attribute (From, To and Attribute) or a sign (Point, Text and
    /// Complementary). A struct, so a row added to a list is a copy and a reader may reuse one
    /// variable for every row.
    /// </summary>
    public struct TrackEntry
    {
        public double X;
        public double Y;
        public double From;
        public double To;
        public double Point;
        public double Text;
        public AttributeValue Attribute;
        public CurveValue Curve;
        public ComplementaryValue Complementary;

        public struct AttributeValue
        {
            public double Value;
            public bool IsNull;
        }

        /// <summary>A vertical curve given by its tangent length (IsTangent) or by its radius.</summary>
        public struct CurveValue
        {
            public double Value;
            public bool IsTangent;
        }

        /// <summary>Is_Point marks a sign that is centred between its station and the next one,
        /// Distance being that gap.</summary>
        public struct ComplementaryValue
        {
            public double Distance;
            public bool Is_Point;
        }
    }
}
